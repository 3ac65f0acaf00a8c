using System;
using System.IO;

namespace welsavo.Upgrader.Helpers
{
    class Logger
    {
        internal static void WriteLine(string logText)
        {
            // The first write creates the file with a header line. Later entries begin with CRLF,
            // so each sits on its own line.
            // Threads write one at a time.
            lock (locker)
            {
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + " Fist time to create file");
                }
                File.AppendAllText(logFile, "\r\n" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + " " + logText);
            }
        }
        private static readonly object locker = new object();
        private static string dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The log sits beside the executable, with local-time stamps.
        /// </summary>
        private static string logFile = Path.Combine(dir, "update.log");
    }
}
