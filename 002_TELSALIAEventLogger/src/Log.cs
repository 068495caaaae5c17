/*
 * Facade that picks one concrete ILogger at construction and forwards every call to it. Each
 * constructor routes to a file, database or Windows event log target. The file and database
 * initializers fall back to the event log with default source and log when their logger's
 * constructor throws. LogTarget records which target was built. Every public method wraps the
 * forwarded call in an empty catch, so logging never throws into the caller.
 */
using System;
using TELSALIA.EventLogger.Loggers;

namespace TELSALIA.EventLogger
{
    public class Log : ILogger
    {
        /// <summary>
        /// Stays null, with LogTarget left at its default None, if even the event log fallback
        /// throws; the forwarding methods then swallow the resulting exception.
        /// </summary>
        private ILogger m_logger;

        public LogTarget LogTarget { get; private set; }

        public Log(string applicationName)
        {
            // Uses the process's current working directory, so the log lands in log.txt there.
            InitializeFileLogger(Environment.CurrentDirectory, applicationName);
        }


        public Log(string path, LogTarget target, string applicationName)
        {
            // Any target other than File, including EventViewer and None, is treated as Database,
            // with path used as the connection string.
            if (target == LogTarget.File)
            {
                InitializeFileLogger(path, applicationName);
            }
            else
            {
                InitializeDatabaseLogger(path, applicationName);
            }
        }
 
       public Log(string source, string log, string applicationName)
        {
            InitializeEventViewer(source, log, applicationName);
        }
 
 
        private void InitializeDatabaseLogger(string connectionString, string applicationName) {
            try
            {
                m_logger = new DatabaseLogger(connectionString, applicationName);
                LogTarget = LogTarget.Database;
            }
            catch
            {
                // Empty source and log make EventViewerLogger default to the assembly name and the
                // Application log.
                InitializeEventViewer("", "", applicationName);
            }
        }
 
        private void InitializeFileLogger(string path, string applicationName)
        {
            try
            {
                m_logger = new FileLogger(path);
                LogTarget = LogTarget.File;
            }
            catch
            {
                InitializeEventViewer("", "", applicationName);
            }
        }
        private void InitializeEventViewer(string source, string log, string applicationName)
        {
            try
            {
                m_logger = new EventViewerLogger(source, log);
                LogTarget = LogTarget.EventViewer;
            }
            catch
            {
            }
        }
 
        public void Error(Exception ex, string message = "Error reported without message")
        {
            try
            {
                m_logger.Error(ex, message);
            }
            catch
            {
            }
        }
 
        public void Warning(Exception ex, string message = "Warning reported without message")
        {
            try
            {
                m_logger.Warning(ex, message);
            }
            catch
            {
            }
        }
 
        public void Warning(string message)
        {
            try
            {
                m_logger.Warning(message);
            }
            catch
            {
            }
        }
 
        public void Info(string message)
        {
            try
            {
                m_logger.Info(message);
            }
            catch
            {
            }
        }
 
        public void Debug(string message)
        {
            try
            {
                m_logger.Debug(message);
            }
            catch
            {
            }
        }
 
    }
}
