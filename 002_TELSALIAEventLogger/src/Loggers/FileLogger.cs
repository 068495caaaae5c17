/*
 * Sends log entries to a size-rolling text file through log4net. The constructor configures the
 * log4net logger named root in code: it enables all levels, attaches a rolling file appender for
 * the chosen path and marks the repository configured. It then checks that the file was created
 * before writing a first entry. The logging methods forward to that logger, formatting exceptions
 * with LoggerUtils.
 */
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;

namespace TELSALIA.EventLogger.Loggers
{
    public class FileLogger : LoggerUtils, ILogger
    {
        private const string DefaultFileAppenderName = "FileAppender";

        private const string DefaultFileAppenderFile = "log.txt";

        /// <summary>
        /// Each line holds the date, thread, level padded to five characters, logger name, NDC
        /// property and message.
        /// </summary>
        private const string DefaultConversionPattern = "%date [%thread] %-5level %logger [%property{NDC}] - %message%newline";

        private readonly ILog m_log4NetLogger;

        public FileLogger(string path)
        {
            var logger = (LogImpl) LogManager.GetLogger("root");
            m_log4NetLogger = logger;

            var rootLogger = (log4net.Repository.Hierarchy.Logger) logger.Logger;
            rootLogger.Level = Level.All;

            var filename = string.Empty;

            // With no path, the file goes to a folder named after the assembly under the base
            // directory, and that folder is created; a given path is used as is.
            if (string.IsNullOrEmpty(path))
            {
                var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetAssemblyName());
                filename = Path.Combine(directory, DefaultFileAppenderFile);
                EnsurePathExists(Path.GetDirectoryName(filename));
            }
            else
            {
                filename = Path.Combine(path, DefaultFileAppenderFile);
            }
            var fileAppender = CreateDefaultFileAppender(filename);

            rootLogger.AddAppender(fileAppender);
            fileAppender.ActivateOptions();

            // Without this flag the log4net hierarchy treats the repository as unconfigured and
            // drops entries.
            LogManager.GetRepository().Configured = true;

            // Throwing when the file is missing lets Log fall back to the event log.
            if (!File.Exists(filename))
            {
                throw new Exception();
            }
            Info("File logger initialized");
        }

        private static RollingFileAppender CreateDefaultFileAppender(string filename)
        {
            RollingFileAppender fileAppender;

            // Rolls by size: once log.txt reaches 2048 * 1024 = 2,097,152 bytes (2 MB) it is
            // rolled, keeping up to 20 backups; StaticLogFileName keeps the active file named
            // log.txt.
            fileAppender = new RollingFileAppender
            {
                Name = DefaultFileAppenderName,
                File = filename,
                AppendToFile = true,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                MaxSizeRollBackups = 20, 
                MaxFileSize = 2048L * 1024,
                StaticLogFileName = true,
                Threshold = Level.All
            };

            var layoutAppender = new PatternLayout {ConversionPattern = DefaultConversionPattern};
            layoutAppender.ActivateOptions();
            fileAppender.Layout = layoutAppender;

            fileAppender.ActivateOptions();

            return fileAppender;
        }

        public void Error(Exception ex, string message = "Error reported without message")
        {
            m_log4NetLogger.Error(GetLogMessage(ex, message));
        }

        public void Warning(Exception ex, string message = "Warning reported without message")
        {
            m_log4NetLogger.Warn(GetLogMessage(ex, message));
        }

        public void Warning(string message)
        {
            m_log4NetLogger.Warn(message);
        }

        public void Info(string message)
        {
            m_log4NetLogger.Info(message);
        }

        public void Debug(string message)
        {
            m_log4NetLogger.Debug(message);
        }
    }
}
