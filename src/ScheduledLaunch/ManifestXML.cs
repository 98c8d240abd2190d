using System;
using System.Xml;
using Com.HP.App.HPAppTools;
using System.IO ;
using System.Windows.Forms;

namespace ScheduledLaunch
{
    /// <summary>
    /// Reads the manifest once; values are kept in static fields so any class can read them without
    /// holding the instance.
    /// </summary>
    internal class ManifestXML
    {
        #region PrivateAttributes

        //  ApplicationID is unique identifier for application being scheduled to launch
        private static string _applicationID = null;
        
        //  Delay time in days is total number of days
        //  before initial notification or reminder is given
        private static long _delayTimeDays = 0;
        /// <summary>
        /// Delay in seconds; when nonzero it replaces the day delay. 0 when the attribute is absent.
        /// </summary>
        private static long _delayTimeSeconds = 0;
        
        //  Launch timer interval determines period of time
        //  that will elapse between checks for scheduled task
        private static int _launchTimerInterval = 0;

        //  Name of resource file used in application
        private static String _resources = null;

        //  Manifest is properly initialized
        public bool _initialized = false;

        #endregion

        #region PublicInterface
        //  Constructor argument is fully qualified filename of the manifest

        public ManifestXML( string manifestFileName )
        {
			Log.WriteLine ("ManifestXML being created from: " + manifestFileName);
			_initialized = false;

            if ( manifestFileName != null ) 
            {
			    if ( File.Exists( manifestFileName ) )
			    {
				    try
				    {
					    // The XmlTextReader will return all XML elements in order, 
					    // one element at a time.
					    XmlTextReader xtr = new XmlTextReader (manifestFileName);
					    // A null resolver stops external DTDs and entities from being fetched
					    // during parsing.
					    xtr.XmlResolver = null;
		
					    // Disposing the reader closes the manifest file on a break or an exception too.
					    using (xtr)
					    while (xtr.Read())
					    {
						    // Process node if it is the start of an element in the form:
						    // <ElementName /> or possibly <ElementName> </ElementName>
						    if (xtr.IsStartElement())
						    {
							    Log.WriteLine("XML Node - Start Element = " + xtr.Name);

							    // Any element with attributes is treated as an application entry,
							    // and its element name becomes the application ID.
							    if (xtr.HasAttributes)
							    {
								    _applicationID = xtr.Name;

								    string delay = xtr [IScheduledLaunchConstants.AttrDelayTimeDays];
								    if (delay != null) {
									    _delayTimeDays = Int64.Parse( delay );
								    }
								    else 
								    {
									    // -1 marks the day delay as missing and fails the validity
									    // check below, so the day attribute is required.
									    _delayTimeDays = -1;
								    }

								    // Name of required resources (file)
								    if (xtr [IScheduledLaunchConstants.AttrResources] != null)
								    {
									    _resources = xtr [IScheduledLaunchConstants.AttrResources];
								    }
								    else
								    {
									    _resources = null;
								    }

								    // Interval for checking during already running session
								    if (xtr [IScheduledLaunchConstants.AttrLaunchTimerInterval] != null) {
									    // Parse failures throw, and the catch below leaves
									    // _initialized false. The statics keep whatever was set
									    // before the throw.
									    _launchTimerInterval = Int32.Parse( xtr [IScheduledLaunchConstants.AttrLaunchTimerInterval] );
								    }
								    else
								    {
									    _launchTimerInterval = 0;
								    }

								    // Short delay based upon seconds
								    if (xtr [IScheduledLaunchConstants.AttrDelayTimeSeconds] != null) {
									    _delayTimeSeconds = Int64.Parse( xtr [IScheduledLaunchConstants.AttrDelayTimeSeconds] );
								    }
								    else
								    {
									    _delayTimeSeconds = 0;
								    }

								    // The first valid entry wins and reading stops. An invalid
								    // entry is skipped, but its values stay in the statics until a
								    // later entry overwrites them.
								    if ( _applicationID != null && !_applicationID.Equals( String.Empty ) 
									    && _resources != null && !_resources.Equals( String.Empty )
									    && _delayTimeDays >= 0) {
									    _initialized = true;
									    Log.WriteLine("ManifestXML object created successfully.");
									    Log.WriteLine("  _applicationID = " + _applicationID);
									    Log.WriteLine("  _delayTimeDays = " + _delayTimeDays);
									    Log.WriteLine("  _resources = " + _resources);
									    Log.WriteLine("  _launchTimerInterval = " + _launchTimerInterval);
									    Log.WriteLine("  _delayTimeSeconds = " + _delayTimeSeconds);
									    break;
								    }
								    else {
									    Log.WriteLine ("Invalid or incomplete entry found in manifest file:");
									    Log.WriteLine ("  applicationID must be present, resource specified, and delayTimeDays must be >= 0");
								    }
							    }
						    }
					    }
				    }
				    catch ( Exception e ) 
				    {
					    Log.WriteLine ("Exception thrown in ManifestXML constructor:  " + e.Message);
				    }
			    }
			    else 
			    {
				    Log.WriteLine("Manifest file " + manifestFileName + " not found.");
				    // Shown only when the file is missing; parse errors are only logged.
				    System.Windows.Forms.MessageBox.Show("Manifest file '" + manifestFileName + "' can not be found.", "Manifest file not found.", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			    }
            }
			Log.WriteLine ("ManifestXML initialized = " + _initialized.ToString ());

        }   //  ManifestXML() constructor
        #endregion  //  PublicInterface

        #region PublicAttributes
        public static string applicationID
        {
            get { return _applicationID; }
        }

        public static long delayTimeDays
        {
            get { return _delayTimeDays; }
        }

        public static string resourceName
        {
            get { return _resources; }
        }

        public static int launchTimerInterval
        {
            get { return _launchTimerInterval; }
        }

        public static long delayTimeSeconds
        {
            get { return _delayTimeSeconds; }
        }
        #endregion
    }
}
