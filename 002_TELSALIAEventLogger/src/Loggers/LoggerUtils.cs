/*
 * Static helpers shared by the file and event log loggers: directory creation, naming by assembly
 * and exception formatting.
 */
using System;
using System.IO;
using System.Reflection;

namespace TELSALIA.EventLogger.Loggers
{
    public abstract class LoggerUtils
    {
        /// <summary>
        /// Ensures the path provided exists. 
        /// </summary>
        /// <param name="path">Path that must exist</param>
        protected static void EnsurePathExists(string path)
        {
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (UnauthorizedAccessException exception)
                {
                    // Rethrows with the folder path in the message, keeping the original as the
                    // inner exception.
                    throw new UnauthorizedAccessException(string.Format("Unable to create folder for logging at '{0}'", path),
                        exception);
                }
            }
        }

        protected static string GetAssemblyName()
        {
            var assembly = Assembly.GetEntryAssembly();
            // The entry assembly can be null, e.g. when called from unmanaged code; then this
            // library's own assembly name is used.
            if (assembly == null)
            {
                return Assembly.GetExecutingAssembly().GetName().Name;
            }
            return assembly.GetName().Name;
        }

        /// <summary>
        /// Includes only the first inner exception, unlike DatabaseLogger's recursive format; ex
        /// must not be null.
        /// </summary>
        protected static string GetLogMessage(Exception ex, string message)
        {
            var logMessage = message + ": \r\n";
            logMessage += "EXCEPTION: " + ex.Message + "\r\n" + ex.StackTrace + "\r\n";
            if (ex.InnerException != null)
            {
                logMessage += "INNER EXCEPTION: " + ex.InnerException.Message + "\r\n" + ex.InnerException.StackTrace + "\r\n";
            }
            return logMessage;
        }
    }
}
