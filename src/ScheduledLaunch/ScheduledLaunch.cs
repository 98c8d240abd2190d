using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using System;
using Microsoft.Win32;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Com.HP.App.HPAppTools;


namespace ScheduledLaunch
{
    /// <summary>
    /// This class contains all of the logic for performing the Scheduled Launch functionality.
    /// </summary>
    internal class ScheduledLaunch
    {
        #region MemberVariables

        private bool _test;

        // Registry containing the Application ID registy key
        private string _registryKey;

        // The Application ID entry created under the registry key.
        // This entry is expected to always be present.
        private string _applicationID;

        // The entry located at the registry key and containing the Application location,
        // and parameters for launching.
        private string _appRegKeyName;

        // This value contains the delay time (in seconds) the first time
        // an application is launched.
        private long _delayTime;

        // Contains the resources found in the Manifest file.  Custom resources
        // can be overridden.
        private string _resources;    // Resource info

        //parameters read from the registry
        private string _applicatonPath;
        private string _applicationName;
        private string _applicationParams;

        // This is the amount of time the main thread will sleep before
        // waking up and determining if it is time to Launch the app.
        private int _launchTimerInterval;

        // This class holds all of the data regarding Scheduled Launch which is
        // stored in an Xml file.
        private ScheduledDataXML _scheduledDataXML;

        // This flag indicates if the scheduled launch should continue to remind
        // the user via the Cancel dialog box.  
        // True - user has chosen to be reminded to launch app at a later time.
        // False - user never wants to be reminded again.
        private bool _continueReminding;

        private bool _initialized;

        #endregion // MemberVariables

        #region WindowsAPI

        [DllImport("KERNEL32.DLL", EntryPoint = "SetProcessWorkingSetSize", CallingConvention = CallingConvention.StdCall)]
        //------------------------------------------------------------------------------------       
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minimumWorkingSetSize, int maximumWorkingSetSize);
        #endregion // WindowsAPI


        #region methods
        
        //----------------------------------------------------------
        /// <summary>
        /// Constructor for ScheduledLaunch
        /// </summary>
        public ScheduledLaunch(string registryKey, bool test)
        {
            _initialized = false;
            _continueReminding = false;
            _registryKey = registryKey;
            _test = test;
            _applicationID = ManifestXML.applicationID;
            long delayTimeDays = ManifestXML.delayTimeDays;
            long delayTimeSeconds = ManifestXML.delayTimeSeconds;

            // If both the Days version and the Seconds version are present, then ignore the
            // Days version and use the Seconds version.
            if (delayTimeSeconds != 0)
            {
                // A nonzero seconds value always wins over the days value, even when both are
                // given.
                _delayTime = delayTimeSeconds;
            }
            else
            {
                // With no seconds value and no days value in the manifest the delay is zero, so
                // the first reminder falls due at once. Example: 3 days gives 3 * 86400 = 259200
                // seconds.
                _delayTime = delayTimeDays * 24 * 60 * 60;
            }

            if (ManifestXML.resourceName != null)
            {
                _resources = ManifestXML.resourceName;
            }
            else
            {
                _resources = string.Empty;
            }
            
            if (ManifestXML.launchTimerInterval != 0)
            {
                // The interval is in seconds and is multiplied by 1000 before sleeping, so very
                // large values can overflow the int millisecond argument.
                _launchTimerInterval = ManifestXML.launchTimerInterval;
            }
            else
            {
                // Falls back to 3600 seconds, so the wait loop wakes about once an hour.
                _launchTimerInterval = IScheduledLaunchConstants.DefaultLaunchTimerInterval;
            }
            
            Log.WriteLine(ToString() + ": _delayTime retrieved from manifest = " + _delayTime.ToString() + " seconds");

            // The data store is keyed by the application ID, so each registered application keeps
            // its own schedule.
            _scheduledDataXML = new ScheduledDataXML(_applicationID);

            // In test mode the registry is never read and the object counts as initialized with no
            // path, name or parameters set.
            if (false == _test)
            {
                // If a subkey of the registryKey exists, use the HKLM version of this key
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(registryKey);
                
                // If no subkey of the registryKey exists there, check for a WOW6432Node version
                // of this registry key.
                if (null == regKey)
                {
                    // If not, then check for a WOW6432Node version of this reg key.
                    Log.WriteLine("Specified Registry key '" + registryKey + "' not found in Registry.  Checking for WOW6432 entry...");

                    string wow64Key = GetWOW64BitRegistryKey(registryKey);

                    // If wow6432 version is present, then that becomes our working registry key
                    if (null != wow64Key)
                    {
                        // From here on the rewritten key replaces the one passed in, so
                        // _appRegKeyName and every later message name the Wow6432Node path.
                        registryKey = wow64Key;
                        regKey = Registry.LocalMachine.OpenSubKey(registryKey);
                    }
                }

                // If the registry key is still not found, then show 
                // an error scenario and abort processing.
                if (null != regKey)
                {
                    regKey.Close();
                    // The application's values live in a subkey named by the application ID under
                    // the working key.
                    _appRegKeyName = registryKey + "\\" + _applicationID;
                    RegistryKey rK = Registry.LocalMachine.OpenSubKey(_appRegKeyName);
                    if (rK != null)
                    {
                        _applicatonPath = (string)rK.GetValue(IScheduledLaunchConstants.RegStringAppPath);
                        if (_applicatonPath != null)
                        {

                            _applicationName = (string)rK.GetValue(IScheduledLaunchConstants.RegStringAppName);
                            if (_applicationName != null)
                            {

                                _applicationParams = (string)rK.GetValue(IScheduledLaunchConstants.RegStringAppParams);
                                if (_applicationParams == null)
                                {
                                    // Parameters are optional; an empty string makes LaunchTheApp
                                    // start the program with no arguments instead of failing on
                                    // null.
                                    _applicationParams = "";
                                }

                                Log.WriteLine("ScheduledLaunch initialization successful.");
                                Log.WriteLine("  applicationPath = " + _applicatonPath);
                                Log.WriteLine("  applicationName = " + _applicationName);
                                Log.WriteLine("  applicationParams = " + _applicationParams);

                                // Only reached when both path and name are present; every other
                                // branch leaves _initialized false after warning the user.
                                _initialized = true;
                            }
                            else
                            {
                                Log.WriteLine("Application Registry value: 'ApplicationName' not found in Registry under: ' " + registryKey + "\\" + _applicationID + "'");
                                MessageBox.Show("Application Registry value:\r\n 'ApplicationName'\r\n not found in Registry under:\r\n ' " + registryKey + "\\" + _applicationID + "'",
                                    MainProgram._applicationName + ".exe",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            Log.WriteLine("Application Registry value: 'ApplicationPath' not found in Registry under: ' " + registryKey + "\\" + _applicationID + "'");
                            MessageBox.Show("Application Registry value:\r\n 'ApplicationPath'\r\n not found in Registry under:\r\n ' " + registryKey + "\\" + _applicationID + "'",
                                MainProgram._applicationName + ".exe",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                        }
                        rK.Close();
                    }
                    else
                    {
                        Log.WriteLine("Application Registry key: '" + _applicationID + "' not found in Registry under: ' " + registryKey + "'");
                        MessageBox.Show("Application Registry key:\r\n '" + _applicationID + "'\r\n not found in Registry under:\r\n ' " + registryKey + "'",
                                MainProgram._applicationName + ".exe",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    Log.WriteLine("Specified Registry key '" + registryKey + "' not found in Registry in either this exact location, or the WOW6432 location.");
                    MessageBox.Show("Specified Registry key '" + registryKey + "' not found in Registry in either this exact location, or the WOW6432 location.",
                        MainProgram._applicationName + ".exe",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                }
            }
            else
            {
                _initialized = true;
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method is called to get the WOW64 version of the Registry path passed in.
        /// If the key passed in does not contain the entry SOFTWARE, then it is not appropriate
        /// to change it.  Otherwise, add the WOW64 info.  If the key already contains this
        /// info, null is returned.
        /// </summary>
        private string GetWOW64BitRegistryKey(string registryKey)
        {
            string registryKeyWow64 = null;
            Log.WriteLine("GetWOW64BitRegistryKey: registryKey passed in: " + registryKey);
            
            // The result is built from the lower-cased text, so all of the key except the inserted
            // part comes back in lower case.
            string registryKeyLw = registryKey.ToLower();
            Log.WriteLine("GetWOW64BitRegistryKey: registryKey converted to lower case: " + registryKeyLw);

            // A key that already names Wow6432Node gets null back, so the caller does not retry
            // the same lookup.
            if (-1 == registryKeyLw.IndexOf("wow6432node"))
            {
                // If the key doesn't already contain Wow6432Node, then fix it up
                int softwareIndex = registryKeyLw.IndexOf("software");
                if (softwareIndex >= 0)
                {

                    StringBuilder sb = new StringBuilder(registryKeyLw);
                    // Only the first "software", the top-level key, is replaced.
                    sb.Replace("software", "SOFTWARE\\Wow6432Node", softwareIndex, "software".Length);
                    registryKeyWow64 = sb.ToString();

                    Log.WriteLine("GetWOW64BitRegistryKey: returning modified registryKey: " + registryKeyWow64);
                }
                else
                {
                    Log.WriteLine("GetWOW64BitRegistryKey: Innappropriate registry key: " + registryKey + ".  Does not contain 'SOFTWARE'.  Returning null.");
                }
            }
            else
            {
                Log.WriteLine("GetWOW64BitRegistryKey: key passed in (" + registryKey + ") already has Wow6432Node.  Returning null.");
            }

            return registryKeyWow64;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method is called to launch the program now.  It will call a method to actually
        /// launch the app, passing in the command line parameters.
        /// </summary>
        public void LaunchNow()
        {
            Log.WriteLine(ToString() + ": Entering LaunchNow().");

            LaunchTheApp();

            Log.WriteLine(ToString() + ": Exiting LaunchNow().");
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method is called to prompt the user to launch the app now
        /// </summary>
        public void RemindNow()
        {
            Log.WriteLine(ToString() + ": Entering RemindNow().");
            bool dontRemind = false;
            
            if (false == _test)
            {
                dontRemind = _scheduledDataXML.dontRemind;

                // Launch time should be set when doing the remindLater function.
                // If it's not set, then make sure it is now.
                string theLaunchTime = _scheduledDataXML.launchTime;
                // A null or empty launch time is stored as now plus zero, so the schedule counts
                // as already due.
                if ((null == theLaunchTime) || (theLaunchTime.Equals(string.Empty)))
                {
                    // In a rare case where this app launch was initated by the operating
                    // system without having been scheduled, the Xml file wouldn't have
                    // been created yet, and it must be created now and the launch time set.  
                    // RemindNow() could be triggered in this situation where the user
                    // clicks on the icon representing this asset.
                    SaveLaunchTime(0);
                }
                else
                {
                    Log.WriteLine("Launch time already saved: " + theLaunchTime);
                }
            }

            // In test mode dontRemind stays false and the saved flag is not read, so the dialog
            // always shows.
            if (false == dontRemind)
            {
                DialogMain mainDialog = new DialogMain(_resources);

                Log.WriteLine("Showing the main dialog.");
                mainDialog.ShowDialog();

                if (mainDialog.DialogResult == DialogResult.OK)
                {
                    Log.WriteLine("User Clicked OK on the main dialog.");
                    LaunchTheApp();
                    _continueReminding = false;

                }
                else
                {
                    Log.WriteLine("User Clicked Cancel on the main dialog.");

                    /* Show Don't remind in the future dialog box */
                    CancelOptions defaultSelection = CancelOptions.day;

                    // Closing the Cancel dialog without OK applies the default, a one-day
                    // postponement.
                    CancelOptions theSelection = defaultSelection;
                    DialogCancel cancelDialog = new DialogCancel(theSelection, _resources);

                    Log.WriteLine("Showing the Cancel dialog.");
                    cancelDialog.ShowDialog();
                    if (cancelDialog.DialogResult == DialogResult.OK)
                    {
                        Log.WriteLine("User Clicked OK on the Cancel dialog.");
                        theSelection = cancelDialog.cancelSelection;
                        switch (theSelection)
                        {
                            case CancelOptions.day:
                                Log.WriteLine("  Remind option: day");
                                break;
                            case CancelOptions.week:
                                Log.WriteLine("  Remind option: week");
                                break;
                            case CancelOptions.never:
                                Log.WriteLine("  Remind option: never");
                                break;
                        }
                        HandleCancelDialogOptions(theSelection);
                    }
                    else
                    {
                        Log.WriteLine("User canceled out of the Cancel dialog.");
                        // Dismissing the Cancel dialog still postpones the reminder rather than
                        // leaving the schedule untouched.
                        HandleCancelDialogOptions(defaultSelection);

                        switch (defaultSelection)
                        {
                            case CancelOptions.day:
                                Log.WriteLine("  Remind option: day");
                                break;
                            case CancelOptions.week:
                                Log.WriteLine("  Remind option: week");
                                break;
                            case CancelOptions.never:
                                Log.WriteLine("  Remind option: never");
                                break;
                        }
                    }
                    cancelDialog.Dispose();
                }
                mainDialog.Dispose();
            }
            else
            {
                Log.WriteLine("Saved data indicates that the user does not want to be reminded ever!");
            }

            Log.WriteLine(ToString() + ": Exiting RemindNow().");
        }

      
        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method is called to prompt the user to launch the app at a later time.  It will
        /// check if the user has done the operation before and presented a Don't remind in the future
        /// option.  If the option is detected, it will not prompt the user, and simply
        /// return.  Otherwise, a dialog is presented to the user with options to
        /// launch now or set a timer for launching later.
        /// </summary>
        public void RemindLater()
        {
            Log.WriteLine(ToString() + ": Entering RemindLater().");

            try
            {
                // Any exception in the whole reminder sequence, including the wait and the
                // dialogs, is only logged and never leaves this method.
                bool dontRemind = _scheduledDataXML.dontRemind;
                Log.WriteLine(ToString() + ": retrieved from file - dontRemind = " + dontRemind);
                if (false == dontRemind)
                {
                    string lastLaunched = _scheduledDataXML.lastLaunch;
                    Log.WriteLine(ToString() + ": retrieved from file - lastLaunched = " + lastLaunched);
                    // A recorded last launch ends the reminder for good, whatever the launch time
                    // says.
                    if ((null != lastLaunched) && (!lastLaunched.Equals(string.Empty)))
                    {
                        Log.WriteLine("Saved data indicates that the applicaton " + _applicationName + " has already been launched.");
                    }
                    else
                    {
                        string launchTime = _scheduledDataXML.launchTime;
                        Log.WriteLine(ToString() + ": retrieved from file - launchTime = " + launchTime);
                        // A launch time is computed only once; a saved one is kept across restarts
                        // so the delay does not start again each run.
                        if ((null == launchTime) || (launchTime.Equals(string.Empty)))
                        {
                            Log.WriteLine("Saving Launch Time in file: _delayTime = " + _delayTime);
                            SaveLaunchTime(_delayTime);
                        }
                        else
                        {
                            Log.WriteLine("Launch time already saved in file: " + launchTime);
                        }

                        // A false result means the launch time was reached without a launch, so
                        // the user is asked now.
                        if (false == WaitUntilLaunchTime())
                        {
                            RemindNow();
                        }
                    }
                }
                else
                {
                    Log.WriteLine("Saved data indicates that the user does not want to be reminded ever!");
                }
            }
            catch (Exception ex) // fail silently, but log error msg in log file.
            {
                Log.WriteLine("Exception caught in RemindLater:  " + ex.Message);
            }

            Log.WriteLine(ToString() + ": Exiting RemindLater().");
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Critical method called to actually launch the application.  This method gets
        /// called from LaunchNow events as well as RemindMeLater events.  It attemps
        /// to start the application by opening a process and passing in any
        /// parameters specified.
        /// </summary>
        private void LaunchTheApp()
        {
            string applicationPath = _applicatonPath + @"\" + _applicationName;

            // A missing file only warns the user; no launch is recorded and reminders stay on.
            if (File.Exists(applicationPath))
            {
                if (_applicationParams.Equals(string.Empty))
                {
                    Log.WriteLine("Launching applictation: " + applicationPath);
                    Process.Start(applicationPath);
                }
                else
                {
                    Log.WriteLine("Launching applictation: " + applicationPath + " " + _applicationParams);
                    Process.Start(applicationPath, _applicationParams);
                }
            }
            else
            {
                Log.WriteLine("Specified application '" + applicationPath + "' does not exist.");
                MessageBox.Show("Specified application '" + applicationPath + "' does not exist.",
                    MainProgram._applicationName + ".exe",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return;
            }

            DateTime theTime = DateTime.Now;
            string theTimeString = ConvertDateTimeToString(theTime);
            // Writing lastLaunch also ends any WaitUntilLaunchTime loop that polls the same store.
            _scheduledDataXML.lastLaunch = theTimeString;

            DontRemindInTheFuture();
            // Once the app is launched, there is no more need to continue reminding
            _continueReminding = false;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Utility function to convert a DateTime struct into a udt string of the form:
        /// [YYYY][MM][DD][hh][mm][ss]
        /// </summary>
        private string ConvertDateTimeToString(DateTime theTime)
        {
            StringBuilder theTimeBuilder = new StringBuilder();
  
            int month = theTime.Month;
            int day = theTime.Day;
            int hour = theTime.Hour;
            int min = theTime.Minute;
            int sec = theTime.Second;

            // Every field but the year is padded to two digits, so strings compare in time order
            // as numbers. Example: 2012-01-25 05:05:09 becomes 20120125050509.
            theTimeBuilder.Append(theTime.Year.ToString());
            if (month < 10)
            {
                theTimeBuilder.Append("0");
            }
            theTimeBuilder.Append(theTime.Month.ToString());
            if (day < 10)
            {
                theTimeBuilder.Append("0");
            }
            theTimeBuilder.Append(theTime.Day.ToString());
            if (hour < 10)
            {
                theTimeBuilder.Append("0");
            }
            theTimeBuilder.Append(theTime.Hour.ToString());
            if (min < 10)
            {
                theTimeBuilder.Append("0");
            }
            theTimeBuilder.Append(theTime.Minute.ToString());
            if (sec < 10)
            {
                theTimeBuilder.Append("0");
            }
            theTimeBuilder.Append(theTime.Second.ToString());

            string theResult = theTimeBuilder.ToString();

            return theResult;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Utility function to get the calculated launch time and convert it to a udt string 
        /// of the form:
        /// [YYYY][MM][DD][hh][mm][ss]
        /// </summary>
        private string GetLaunchTime(long delayTimeSeconds)
        {
            DateTime currentTime = DateTime.Now;
            // Uses local time; with a delay of 0 the result is the current second.
            DateTime theTime = currentTime.AddSeconds(delayTimeSeconds);

            string theResult = ConvertDateTimeToString(theTime);

            return theResult;

        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Utility function to perfom calculations and save launch time to the saved file.
        /// </summary>
        private void SaveLaunchTime(long delayTimeSeconds)
        {
            string launchTime = GetLaunchTime(delayTimeSeconds);
            _scheduledDataXML.launchTime = launchTime;
            Log.WriteLine("Saving LaunchTime to file: " + launchTime);
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Loops until either the launch time has been reached, or until the app is launched
        /// for some other reason.
        /// </summary>
        private bool WaitUntilLaunchTime()
        {
            bool loop = true;
            bool appLaunched = false;

            DateTime currentTime = DateTime.Now;
            string currentTimeString = ConvertDateTimeToString(currentTime);
            Log.WriteLine("WaitUntilLaunchTime:  currentTime = " + currentTimeString);
            
            string lastLaunched = _scheduledDataXML.lastLaunch;
            string launchTime = _scheduledDataXML.launchTime;

            if ((null != lastLaunched) && (!lastLaunched.Equals(string.Empty)))
            {
                Log.WriteLine("Saved data indicates that the applicaton " + _applicationName + " has already been launched.");
                appLaunched = true;
            }
            else
            {
                Log.WriteLine("Entering wait loop.  Timer interval = " + _launchTimerInterval + " seconds.");
                while (loop)
                {
                    // Memory is trimmed on each pass because the process may sleep here for days.
                    RefreshMemory();

                    DateTime theCurrentTime = DateTime.Now;
                    string comparisonTimeString = ConvertDateTimeToString(theCurrentTime);
                    long comparisonTime = long.Parse(comparisonTimeString);

                    //if it's time to launch, wake up and exit out of this loop.
                    if (comparisonTime >= long.Parse(launchTime))
                    {
                        Log.WriteLine("LaunchTime detected:  comparisonTime = " + comparisonTimeString);
                        loop = false;
                    }
                    else
                    {
                        // The check runs only once per interval, so the launch can come up to one
                        // interval after the due time.
                        Thread.Sleep(_launchTimerInterval * 1000);
                    }

                    // If this app has been launched, it could have been launched by the
                    // user directly, or it could have been launched via the user clicking OK
                    // on either the RemindNow dialog or the RemindLater dialog, in which case 
                    // all processing can stop.
                    lastLaunched = _scheduledDataXML.lastLaunch;
                    if ((null != lastLaunched) && (!lastLaunched.Equals(string.Empty)))
                    {
                        Log.WriteLine("Saved data indicates that the applicaton " + _applicationName + 
                            " was launched at " + lastLaunched + " while we were waiting.");
                        appLaunched = true;
                        loop = false;
                        _continueReminding = false;
                    }
                }
            }

            Log.WriteLine("WaitUntilLaunchTime:  Done waiting.  appLaunched = " + appLaunched.ToString());

            return appLaunched;
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method extracts the policy from the options chosen in the Cancel dialog
        /// and either sets the delayTime to 1 day, or sets the delayTime to 1 week
        /// (unless delayTimeSeconds is given in the manifest) and sets the
        /// continueReminding flag to true, or saves the don't remind flag.
        /// </summary>
        private void HandleCancelDialogOptions(CancelOptions cancelResult)
        {
            if (false == _test)
            {
                 // Clear the saved launch time so that a new one is
                 // calculated the next time a reminder is scheduled.
                _scheduledDataXML.launchTime = "";
            }

            long delayTimeSeconds = ManifestXML.delayTimeSeconds;

            switch (cancelResult)
            {
                case CancelOptions.day:
                    // A manifest seconds value overrides both the day and the week choice, so then
                    // they give the same delay.
                    if (delayTimeSeconds != 0)
                    {
                        _delayTime = delayTimeSeconds;
                    }
                    else
                    {
                        // One day is 86400 seconds; a week below is 604800.
                        _delayTime = 24 * 60 * 60;
                    }
                    _continueReminding = true;
                    break;
               case CancelOptions.week:
                    if (delayTimeSeconds != 0)
                    {
                        _delayTime = delayTimeSeconds;
                    }
                    else
                    {
                        _delayTime = 7 * 24 * 60 * 60;
                    }
                    _continueReminding = true;
                    break;
                case CancelOptions.never:
                    DontRemindInTheFuture();
                    _continueReminding = false;
                    break;
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// This method saves the setting that tells Scheduled Launch that the user 
        /// doesn't want to be reminded.
        /// </summary>
        private void DontRemindInTheFuture()
        {
            Log.WriteLine("User does not want to be reminded ever!  Save this info to file.");

            if (false == _test)
            {
                _scheduledDataXML.dontRemind = true;
            }
        }


        //------------------------------------------------------------------------------------
        /// <summary>
        /// Method to release memory.
        /// </summary>
        private void RefreshMemory()
        {
            try
            {
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();

                if (System.Environment.OSVersion.Platform == PlatformID.Win32NT) 
                {
                    // Passing -1 for both sizes asks Windows to trim the working set of this
                    // process.
                    SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
                    System.GC.GetTotalMemory(true);
                }
            }
            catch (Exception ex) // fail silently, but log error msg in log file.
            {
                // Failures go to the console, not to the log file.
                System.Console.WriteLine("RefreshMemory(): " + ex.Message);
            }
        }
        #endregion // methods

        public bool continueReminding
        {
            get { return _continueReminding; }
        }

        public bool initialized
        {
            get { return _initialized; }
        }

    }// class ScheduledLaunch

    /// <summary>
    /// This property is a repository of constants and must not contain mutable values.
    /// </summary>
    public struct IScheduledLaunchConstants
    {
        #region constants
        /// <summary>
        /// These are static readonly fields rather than const, so they are set at run time and not
        /// inlined into callers.
        /// </summary>
        public static readonly string AppName           = "hppschlnch";
        public static readonly string FriendlyAppName   = "ScheduledLaunch";
        public static readonly string ParamRemindLater  = "remindlater";
        public static readonly string ParamRemindNow    = "remindnow";
        public static readonly string ParamRemindOnce   = "remindonce";
        public static readonly string ParamLaunchNow    = "launchnow";
        public static readonly string AttrDelayTimeDays = "delayTimeDays";
        public static readonly string AttrLaunchTimerInterval = "launchTimerInterval";
        public static readonly string AttrResources     = "resources";
        public static readonly string AttrDelayTimeSeconds = "delayTimeSeconds";

        // Constants - registry
        public static readonly string RegStringAppPath      = "ApplicationPath";
        public static readonly string RegStringAppName      = "ApplicationName";
        public static readonly string RegStringAppParams    = "ApplicationParams";
        public static readonly string RegStringLaunchTime   = "LaunchTime";
        public static readonly string RegStringLastLaunched = "LastLaunched";
        public static readonly string RegStringDontRemind   = "DontRemind";

        // Constants - default (can be overridden by Manifest)
        public static readonly int DefaultLaunchTimerInterval = 3600;
        #endregion // constants
    }// struct IScheduledLaunchConstants
}// namespace ScheduledLaunch
