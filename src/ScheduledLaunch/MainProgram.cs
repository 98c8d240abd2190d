/*
 * Runs the scheduled launch tool as a chain of steps, each of which must succeed before the next
 * runs: set up the log and UI culture, parse and validate the command line, load the manifest,
 * then drive the launch or reminder loop. A failed parameter check shows a usage dialog, while the
 * other failures are only logged. The mode flags set during parsing are the state the loop reads
 * and, for remind-now, rewrites.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.Threading;
using Com.HP.App.HPAppTools;

using CommandLine.Utility;

namespace ScheduledLaunch
{
    public class MainProgram
    {
        /// <summary>
        /// Public and static; set in InitializeApplication and used for the help dialog's title and
        /// example command, so it is null until that step runs.
        /// </summary>
        public static string _applicationName = null;

        // Location of manifest file    
        private string _manifestFileName = null;

        // Registry key to find install location  
        private string _registryKey = null;

        //  Options   
        private bool _launchNow = false;
        private bool _remindNow = false;
        /// <summary>
        /// Only an unrecognized 'o' value clears this; the other options add flags beside it, and
        /// the loop checks remind-later last.
        /// </summary>
        private bool _remindLater = true;   //  _remindLater will be true, unless other parameters specified
        private bool _remindOnce = false;
        private bool _test = false;

        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainProgram program = new MainProgram();
            program.runProgram(args);
        }

        private void runProgram(string[] args)
        {
            if (InitializeApplication())
            {
                if (ProcessCommandLineParameters(args))
                {
                    if (InitializeManifest())
                    {
                        ExecuteScheduledLaunch();
                        Log.WriteLine("ScheduledLaunch execution complete.  Exiting normally.");
                    }
                    else
                    {
                        Log.WriteLine("Manifest failed to initialize.  Exiting...");
                    }
                }
                else
                {
                    ShowHelpDialog();
                    Log.WriteLine("Incorrect or incomplete command line parameters specified.  Exiting...");
                }
            }
            else
            {
                System.Console.WriteLine("Application failed to initialize properly.  Exiting...");
                Log.WriteLine("Application failed to initialize properly.  Exiting...");
            }
        }

        /// <summary>
        /// Returns whether the log file initialized; the culture is set either way.
        /// </summary>
        private bool InitializeApplication()
        {
            bool rc = false;
            _applicationName = IScheduledLaunchConstants.AppName;

            Log logFile = new Log(_applicationName, "log");
            rc = logFile._initialized;

            // Set CurrentThread.CurrentUICulture physically, from OS settings.
            String curLanguage = CultureInfo.CurrentCulture.Name;

            Log.WriteLine("InitializeApplication().  Setting CurrentThread.CurrentUICulture = " + curLanguage);

            // Building the UI culture from the format culture's name makes resource lookups follow
            // the user's regional setting, so a "de-DE" format culture gives a "de-DE" UI culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(curLanguage);

            return rc;
        }

        private bool ProcessCommandLineParameters(String[] args)
        {
            bool rc = false;
            bool help = false;

            Log.WriteLine("CommandLine : " + Environment.CommandLine);

            // The Arguments dictionary maps each switch name to its value, or to "true" for a
            // switch given without one, and returns null for absent switches.
            CommandLine.Utility.Arguments argsClass = new CommandLine.Utility.Arguments(args);

            //  Help
            if (argsClass["h"] != null)
            {
                help = true;
                Log.WriteLine("help parameter 'h': " + help);
            }
            else if (argsClass["H"] != null)
            {
                help = true;
                Log.WriteLine("help parameter 'H': " + help);
            }
            else if (argsClass["?"] != null)
            {
                help = true;
                Log.WriteLine("help parameter '?': " + help);
            }
            else if (argsClass["help"] != null)
            {
                help = true;
                Log.WriteLine("help parameter 'help': " + help);
            }

            //  Test program
            if (argsClass["t"] != null)
            {
                _test = true;
            }
            else if (argsClass["T"] != null)
            {
                _test = true;
            }

            //  Where to look in registry for application info
            if (argsClass["r"] != null)
            {
                _registryKey = argsClass["r"];
                Log.WriteLine("Registry key parameter: " + _registryKey);
            }
            else if (argsClass["R"] != null)
            {
                _registryKey = argsClass["R"];
                Log.WriteLine("Registry key parameter: " + _registryKey);
            }

            //  Manifest file
            if (argsClass["f"] != null)
            {
                _manifestFileName = argsClass["f"];
                Log.WriteLine("Manifest file parameter: " + _manifestFileName);
            }
            else if (argsClass["F"] != null)
            {
                _manifestFileName = argsClass["F"];
                Log.WriteLine("Manifest file parameter: " + _manifestFileName);
            }
            
            // Test mode takes precedence: any 'o' option is ignored and the reminder is shown at
            // once.
            if (_test)
            {
                //  Test mode, remind user immediately
                _remindNow = true;
                Log.WriteLine("Test parameter set.  Setting _remindNow to true.");
            }
            else if (argsClass["o"] != null)
            {
                if (argsClass["o"].ToLower().Equals(IScheduledLaunchConstants.ParamLaunchNow))
                {
                    //  Immediately launch application
                    _launchNow = true;
                }
                else if (argsClass["o"].ToLower().Equals(IScheduledLaunchConstants.ParamRemindNow))
                {
                    //  Immediately remind user
                    _remindNow = true;
                }
                else if (argsClass["o"].ToLower().Equals(IScheduledLaunchConstants.ParamRemindLater))
                {
                    //  Normal execution, remind user to launch, at specified intervals
                    _remindLater = true;
                }
                else if (argsClass["o"].ToLower().Equals(IScheduledLaunchConstants.ParamRemindOnce))
                {
                    //  Show reminder once, then exit whether user indicates they want to launch or not.
                    _remindOnce = true;
                    // Remind-once also sets remind-now, so the loop's single pass shows the
                    // reminder immediately rather than waiting for the delay.
                    _remindNow = true;
                }
                else
                {
                    Log.WriteLine("Illegal 'o' parameter provided! ");
                    // Clearing the default makes the validity check below fail, so "-r K -f m.xml
                    // -o bogus" leaves all four flags false and the method returns false.
                    _remindLater = false;
                }
                Log.WriteLine("Option parameter: " + argsClass["o"]);
            }
            else
            {
                Log.WriteLine("No option parameter 'o' provided");
            }

            Log.WriteLine("  _launchNow = " + _launchNow.ToString());
            Log.WriteLine("  _remindNow = " + _remindNow.ToString());
            Log.WriteLine("  _remindLater = " + _remindLater.ToString());
            Log.WriteLine("  _remindOnce = " + _remindOnce.ToString());

            // The parameters are valid only with test mode or a registry key, plus a manifest name
            // and at least one mode flag; "-t -f m.xml" passes without -r, so the registry key can
            // reach ScheduledLaunch as null.
            if ((_test) || (_registryKey != null))
            {
                if (_manifestFileName != null)
                {
                    if (_remindLater || _remindNow || _launchNow || _remindOnce)
                    {
                        rc = true;
                    }
                }
            }

            // A help switch overrides everything, so even complete parameters end in the usage
            // dialog.
            if (help == true)
            {
                rc = false;
            }


            return rc;
        }

        private void ShowHelpDialog()
        {
            System.Text.StringBuilder usageBuilder = new System.Text.StringBuilder();
            usageBuilder.Append("Scheduled Launch app").Append("\r\n\r\n")
                    .Append("INVALID OR MISSING PARAMETERS").Append("\r\n\r\n")
                    .Append("Valid Parameters:").Append("\r\n")
                    .Append("-r <registry entry in HKEY_CURRENT_CONFIG to find application information> (Required)").Append("\r\n")
                    .Append("-f <manifest file> (Required)").Append("\r\n")
                    .Append("-o remindLater (Optional.  Causes user to be prompted, after waiting the delay time specified in manifest.) (Default if no 'o' param is specified.)").Append("\r\n")
                    .Append("-o remindNow (Optional.  Causes user to be prompted, ignoring delay time in manifest.)").Append("\r\n")
                    .Append("-o remindOnce (Optional.  Causes user to be prompted, ignoring delay time in manifest, and terminates regardless of what the user selects.)").Append("\r\n")
                    .Append("-o launchNow (Optional.  Causes app to be launched now, with no reminder, and ignoring delay time in manifest.)").Append("\r\n")
                    .Append("\r\n").Append("Example:").Append("\r\n")
                    .Append(_applicationName).Append(".exe")
                    .Append(" -r SOFTWARE\\\\MellaDor\\\\ScheduledLaunch")
                    .Append(" -f PQOptimizerVideo.xml")
                    .Append(" -o remindLater")
                    .Append("\r\n\r\n")
                    .Append("U/I Test Mode:").Append("\r\n")
                    .Append("-t (Required)").Append("\r\n")
                    .Append("-f <manifest file> (Required)").Append("\r\n\r\n");

            // The version comes from the assembly that defines the ScheduledLaunch type.
            usageBuilder.Append("\r\n\r\n").Append("Version: ").Append(RetrieveVersion());

            MessageBox.Show(usageBuilder.ToString(), _applicationName + ".exe", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        // Find and read manifest file
        private bool InitializeManifest()
        {
            // The manifest name is resolved against the executable's folder, not the working
            // directory, and it can't be null here because the parameter check requires it.
            // ManifestXML keeps what it parses in static fields, so only the success flag is
            // needed from this instance.
            ManifestXML manifestXML = new ManifestXML(Application.StartupPath + "\\" + _manifestFileName);
            return manifestXML._initialized;
        }

        private void ExecuteScheduledLaunch()
        {
            ScheduledLaunch scheduledLaunch = new ScheduledLaunch(_registryKey, _test);

            if (scheduledLaunch.initialized)
            {
                // Each pass runs one action chosen by the flags, in the order launch-now,
                // remind-now, remind-later. The loop repeats while the launcher reports
                // continueReminding and remind-once is off. With "-o remindNow", pass one reminds
                // now and switches to remind-later for every later pass. With "-o remindOnce",
                // pass one reminds now and the loop ends whatever continueReminding says.
                do {
                    Log.WriteLine("MainProgram.ExecuteScheduledLaunch():  Executing ScheduledLaunch functionality");

                    if (_launchNow)
                    {
                        // Nothing in this branch changes the flags, so with launch-now any
                        // repetition depends only on continueReminding.
                        scheduledLaunch.LaunchNow();
                    }
                    else if (_remindNow)
                    {
                        scheduledLaunch.RemindNow();

                        // When remind-now requested, fall through to remind-later operation, once now-reminder complete.
                        _remindNow = false;
                        _remindLater = true;
                    }
                    else if (_remindLater)
                    {
                        scheduledLaunch.RemindLater();
                    }

                    Log.WriteLine("MainProgram.ExecuteScheduledLaunch():  continueReminding = " + scheduledLaunch.continueReminding.ToString() + ", _remindOnce = " + _remindOnce.ToString());
                } while ((scheduledLaunch.continueReminding == true) && (_remindOnce == false));
            }
        }

        //Retrieve version number
        private string RetrieveVersion()
        {
            Assembly thisExe = Assembly.GetAssembly(typeof(ScheduledLaunch));
            AssemblyName name = thisExe.GetName();
            return (name.Version.ToString());
        }
    }
}
