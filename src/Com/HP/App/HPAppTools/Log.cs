/*
 * Sends log lines to one static LogFile; the constructor must run before either WriteLine
 * overload, which passes the text and format arguments to that file.
 */
namespace Com.HP.App.HPAppTools
{
    internal class Log
    {
        private static LogFile _logFile;

        public bool _initialized = false;

        public Log(string logName, string extension)
        {
            // Each new Log replaces the file shared by every caller.
            _logFile = new LogFile(logName, extension);
            _initialized = true;
        }

        public static void WriteLine(string msg)
        {
            _logFile.WriteLine(msg);
        }

        public static void WriteLine(string msg, params object[] formatParams)
        {
            _logFile.WriteLine(msg, formatParams);
        }
    }
}
