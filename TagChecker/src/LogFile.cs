using System;
using System.IO;

namespace TagChecker
{
    /// <summary>
    /// The debug log: InitGlobals sets its folder and the day's file name.
    /// </summary>
    public class LogFile
    {
        private static string logfilepath = string.Empty;
        private static string logfilename = string.Empty;

        /// <summary>
        /// The folder, ending in a separator.
        /// </summary>
        public static string LogFilePath
        {
            get { return logfilepath; }
            set { logfilepath = value; }
        }

        public static string LogFileName
        {
            get { return logfilename; }
            set { logfilename = value; }
        }

        /// <summary>
        /// Appends one timestamped line. A line that cannot be written is dropped.
        /// </summary>
        public static void LogToFile(string Message)
        {
            try
            {
                File.AppendAllText(LogFilePath + LogFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
