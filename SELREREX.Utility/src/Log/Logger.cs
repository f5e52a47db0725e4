/*
 * Writes timestamped error lines to one file per calendar day in LogDirectory, with every writer
 * going through one lock.
 */
using System;
using System.IO;

namespace SELREREX.Utility.Log
{
    /// <summary>
    /// Appends errors to a daily log file under the program's Log folder.
    /// </summary>
    public static class Logger
    {
        private static readonly object locker = new object();

        public static string LogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void Error(string message)
        {
            Error(message, null);
        }

        public static void Error(string message, Exception ex)
        {
            lock (locker)
            {
                // Runs on every call, so the folder may be deleted or LogDirectory changed while
                // the program runs; the call does nothing when the folder exists.
                Directory.CreateDirectory(LogDirectory);
                string file = Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log");
                // The exception's ToString follows the message, keeping its type, message and
                // stack trace in the same entry.
                File.AppendAllText(file, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} ERROR {1}{2}{3}", DateTime.Now, message, ex == null ? "" : " " + ex, Environment.NewLine));
            }
        }
    }
}
