using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Com.HP.App.HPAppTools;
using System.Windows.Forms;


namespace ScheduledLaunch
{
    /// <summary>
    /// Per-application reminder state, stored as XML under the common application data folder, so
    /// it is shared by all users.
    /// </summary>
    internal class ScheduledDataXML
    {
        string _dataFileName;
        ScheduledData _scheduledData;

        public ScheduledDataXML( string applicationID)
        {
            // Get folder location and create if new
            StringBuilder commonApplicationData = new StringBuilder ( Environment.GetFolderPath (Environment.SpecialFolder.CommonApplicationData) );
            // Each level is created separately: first the IXVEVO folder, then the app folder
            // inside it.
            commonApplicationData.Append ( "\\HP"  );
            if (!Directory.Exists(commonApplicationData.ToString()))
                Directory.CreateDirectory(commonApplicationData.ToString());
            commonApplicationData.Append("\\" + IScheduledLaunchConstants.FriendlyAppName);
            if (!Directory.Exists(commonApplicationData.ToString()))
                Directory.CreateDirectory(commonApplicationData.ToString());
            // One file per application ID, for example
            // "<CommonAppData>\IXVEVO\<FriendlyAppName>\<applicationID>.xml".
            _dataFileName = commonApplicationData.ToString() + "\\" + applicationID + ".xml";
			if (File.Exists (_dataFileName)) {
				InitDataFromFile ();
			}
			// A file that can't be read is replaced, as a missing one is created.
			if (_scheduledData == null) {
				_scheduledData = new ScheduledData ();
				_scheduledData.LaunchTime = "";
				_scheduledData.LastLaunched = "";
				_scheduledData.DontRemind = false;
				// A new file is written at once, so later getters always have a file to read.
				SaveDataToFile ();
			}
        }

        #region PublicAttributes

        /// <summary>
        /// Gets/sets the scheduled launch time
        /// </summary>
        public string launchTime
        {
            set { _scheduledData.LaunchTime = value;
                  SaveDataToFile ();}
            // Every getter rereads the file, so changes written by another process are seen. If
            // the read fails, the last cached value is returned.
            get { InitDataFromFile ();
                  return(_scheduledData.LaunchTime);}
        }

        /// <summary>
        /// Gets/sets the last launch date
        /// </summary>
        public string lastLaunch
        {
            set {
                _scheduledData.LastLaunched = value;
                SaveDataToFile ();}
            get { InitDataFromFile ();
                  return(_scheduledData.LastLaunched);}
        }

        /// <summary>
        /// Gets/sets the remind user flag
        /// </summary>
        public bool dontRemind
        {
            set {
                _scheduledData.DontRemind = value;
                SaveDataToFile ();}
            get { InitDataFromFile ();
                  return(_scheduledData.DontRemind);}
        }
        #endregion

		/// <summary>
		/// FileMode.Create truncates, so each save replaces the whole file. Failures are only
		/// logged, so a caller cannot tell that a save was lost.
		/// </summary>
		private void SaveDataToFile() {
			try {
				Log.WriteLine("ScheduledDataXML.SaveDataToFile(): Saving data to " + _dataFileName + ".");
				// FileShare.ReadWrite lets other instances keep reading while this one writes.
				using (FileStream fileStream = new FileStream(_dataFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScheduledData));
					xmlSerializer.Serialize(fileStream, _scheduledData);
				}
				Log.WriteLine("ScheduledDataXML.SaveDataToFile(): Done with Serialize to " + _dataFileName + ".  fileStream closed.");
			}
			catch(UnauthorizedAccessException e) {
				Log.WriteLine("Guest is attempting to open file: " + e.Message);
			}
			catch(Exception e) {
				Log.WriteLine("Exception thrown in ScheduledDataXML.SaveDataToFile(): " + e.Message);
			}
		}	// SaveDataToFile()

		/// <summary>
		/// On any failure _scheduledData is left unchanged; at construction time it stays null, and
		/// the constructor then starts afresh.
		/// </summary>
		private void InitDataFromFile() {
			try {
				using (Stream xmlStream = new FileStream(_dataFileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
					XmlSerializer deserializer = new XmlSerializer(typeof(ScheduledData));
					_scheduledData = (ScheduledData)deserializer.Deserialize(xmlStream);
				}
			}
			catch(Exception e) {
				Log.WriteLine("ScheduleData.InitDataFromFile():  Exception - " + e.Message);
			}
		}	// InitDataFromFile

    }	// class ScheduledDataXML
}
