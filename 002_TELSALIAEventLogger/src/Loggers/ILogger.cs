/*
 * Common contract for all logging targets; Log both implements it and delegates to one.
 */
using System;

namespace TELSALIA.EventLogger.Loggers
{
    public interface ILogger
    {
        void Error(Exception ex, string message = "Error reported without message");
        void Warning(Exception ex, string message = "Warning reported without message");
        void Warning(string message);
        void Info(string message);
        void Debug(string message);
    }
}
