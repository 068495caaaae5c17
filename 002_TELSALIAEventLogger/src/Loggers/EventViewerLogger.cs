/*
 * Writes entries to the Windows event log under one source. The constructor resolves defaults,
 * re-registers the source against the requested log and writes a first Info entry. The logging
 * methods map levels to event entry types.
 */
using System;
using System.Diagnostics;

namespace TELSALIA.EventLogger.Loggers
{
    public class EventViewerLogger : LoggerUtils, ILogger
    {
        private readonly string m_source;

        public EventViewerLogger(string source, string log)
        {
            if (string.IsNullOrEmpty(source))
            {
                source = GetAssemblyName();
            }

            if (string.IsNullOrEmpty(log))
            {
                log = "Application";
            }

            m_source = source;

            // Deleting any existing registration first means the source is always recreated below
            // bound to log, even if it was registered to another log; both branches then create
            // it.
            if (EventLog.SourceExists(source))
            {
                EventLog.DeleteEventSource(source);
            }

            if (!EventLog.Exists(log))
            {
                EventLog.CreateEventSource(source, log);
            }
            else
            {
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, log);
                }
            }

            Info("Event logger initialized");
        }

        public void Error(Exception ex, string message = "Error reported without message")
        {
            EventLog.WriteEntry(m_source, GetLogMessage(ex, message), EventLogEntryType.Error);
        }

        public void Warning(Exception ex, string message = "Warning reported without message")
        {
            EventLog.WriteEntry(m_source, GetLogMessage(ex, message), EventLogEntryType.Warning);
        }

        public void Warning(string message)
        {
            EventLog.WriteEntry(m_source, message, EventLogEntryType.Warning);
        }

        public void Info(string message)
        {
            EventLog.WriteEntry(m_source, message, EventLogEntryType.Information);
        }

        /// <summary>
        /// The event log has no debug entry type, so debug messages become Information entries
        /// marked with a DEBUG: prefix.
        /// </summary>
        public void Debug(string message)
        {
            EventLog.WriteEntry(m_source, "DEBUG: " + message, EventLogEntryType.Information);
        }
    }
}
