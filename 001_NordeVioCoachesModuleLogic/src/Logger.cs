using System;
using System.IO;

namespace NordeVio.CoachesModule.Logic
{
    /// <summary>
    /// Log of the coaches module: appends timestamped lines to CoachesModule.log beside the program. Standing in
    /// the manager's own namespace, it is the Logger the manager reaches before the global one.
    /// </summary>
    internal class Logger
    {
        private static readonly Logger instance = new Logger();

        public static Logger Instance
        {
            get { return instance; }
        }

        public void Write(string message)
        {
            try
            {
                lock (this)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoachesModule.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // Logging never throws into the caller.
            }
        }
    }
}
