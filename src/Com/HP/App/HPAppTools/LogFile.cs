/*
 * Appends timestamped lines to a log file in the temp folder and echoes each message to the
 * console. The constructor fixes two paths, the live log and a store file beside it, and writes a
 * header only when the live log doesn't exist yet. Each write passes through WriteData under a
 * process-wide lock, then rotates the live log into the store file once it reaches the shared size
 * limit.
 */
using System;
using System.IO;


namespace Com.HP.App.HPAppTools {
    public class LogFile {
        /// <summary>
        /// Static, so one limit covers every instance; a write that leaves the log at this many
        /// bytes or more triggers rotation.
        /// </summary>
        protected internal static long m_maxSize = 1000000;
        private string _logFile = "hpapp.log";
        private string _logFileStoreString = "_store";
        private string _logFileStore = "hpapp_store.log";

        private enum WriteOptions {Init, WriteLine1, WriteLine2, WriteLine3};

        private LogFile () {
            // can not get a default constructor
            // Have to pass in a name for the file
        }

		public static long MaxSize
		{
			set { m_maxSize = value; }
		}

        public LogFile ( string logName, string extension ) {
			System.Text.StringBuilder tempPath = new System.Text.StringBuilder( Path.GetTempPath() );
			if (!Directory.Exists (tempPath.ToString ())) {
				Directory.CreateDirectory ( tempPath.ToString () );
			}
			if (logName == null || logName.Equals( String.Empty ) ) {
				logName = "hpapp";
			}
			if ( extension == null || extension.Equals( String.Empty ) ) {
				extension = "log";
			}

            // Path.GetTempPath ends with a separator, so logName "app" and extension "txt" give
            // "<temp>app.txt" and "<temp>app_store.txt".
            _logFile = tempPath.ToString () + logName + "."+ extension;
            _logFileStore = tempPath.ToString () + logName + _logFileStoreString +"." + extension;
            if ( ! File.Exists( _logFile ) ) {
                    WriteData(WriteOptions.Init, "Log File Initialized.",null );
            }
        } // LogFile


        public void WriteLine ( string msg ) {
            Console.WriteLine( msg );
            WriteData( WriteOptions.WriteLine2, msg,null );
        }

        public void WriteLine ( string msg, params object[] formatParams ) {
            Console.WriteLine( msg, formatParams );
            WriteData( WriteOptions.WriteLine3, msg, formatParams );
        }

        private void WriteData ( WriteOptions type, string msg,params object[] formatParams ) {
			// Locking the type rather than the instance serializes writes from every LogFile
			// object in the process.
			lock ( typeof( LogFile ) ) {
				DateTime dt = DateTime.Now;
				string time = dt.ToString( "r" ) + "; ";
				try {
					FileInfo logFileInfo = new FileInfo( _logFile );
					StreamWriter w = File.AppendText( _logFile );
					switch ( type ) {
						case WriteOptions.Init:
							w.Write( "Log file name: " );
							w.Write( _logFile );
							w.WriteLine();
							w.Write( time );
							w.Write( "  " );
							w.Write( msg );
							w.WriteLine();
						break;
						case WriteOptions.WriteLine1:
							w.Write( time );
							w.Write( "  " );
							w.WriteLine();
						break;
						case WriteOptions.WriteLine2:
							w.Write( time );
							w.Write( "  " );
							w.Write( msg );
							w.WriteLine();
						break;
						case WriteOptions.WriteLine3:
							w.Write( time );
							w.Write( "  " );
                            w.Write( msg, formatParams );
							w.WriteLine();
						break;
					}
					w.Close();
					// With the default limit, a write that ends at 1000000 bytes renames the log
					// to the store path, and the next write starts a new file.
					if ( logFileInfo.Length >= m_maxSize ) {
						try {
							logFileInfo.MoveTo( _logFileStore );
						} catch {
							if ( File.Exists( _logFileStore ) ) {
								File.Delete( _logFileStore );
							} else if ( Directory.Exists( _logFileStore ) ) {
								Directory.Delete( _logFileStore );
							}
							logFileInfo.MoveTo( _logFileStore );
						}
					}
				} catch ( UnauthorizedAccessException e ) {
					Console.WriteLine( "Guest is attempting to open file: {0}", e.Message );
				} catch ( Exception e ) {
					Console.WriteLine( "Exception thrown: {0}", e.Message );
				}
			}
        }

        public void Clear () {
            File.Delete( _logFile );
        }

        public string GetText () {
            return ( File.ReadAllText( _logFile ) );
        }

        public void CleanUp () {
            File.Delete( _logFile );
        }

    } // LogFile
}
