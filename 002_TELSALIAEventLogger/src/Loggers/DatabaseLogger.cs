/*
 * Writes log entries as rows into the GS_Error table of a SQL Server database. Each call queues a
 * thread-pool work item that opens its own connection, inserts one row with a parameterized
 * command and closes it. The caller therefore returns before the write happens and never sees its
 * failure. The constructor only stores its arguments and does not touch the database.
 */
using System;
using System.Data.SqlClient;
using System.Threading;

namespace TELSALIA.EventLogger.Loggers
{
    public class DatabaseLogger : ILogger
    {
        private readonly string m_connectionString;
        private readonly string m_applicationName;

        public DatabaseLogger(string connectionString, string applicationName)
        {
            m_connectionString = connectionString;
            m_applicationName = applicationName;
        }

        private void Log(LogLevel level, string message, Exception ex = null)
        {
            // Fire-and-forget: ordering between queued entries is not guaranteed, and any
            // connection or insert error is dropped in the catch below.
            ThreadPool.QueueUserWorkItem((stateInfo) =>
            {
                try
                {
                    using (var conn = new SqlConnection(m_connectionString))
                    {
                    conn.Open();

                    var exMessage = ex != null ? GetExceptionMessage(ex) : "";

                    var commandText =
                        "INSERT INTO GS_Error (Application, Type, Message, Timestamp, Exception) VALUES (@application, @type, @message, @timestamp, @exception)";

                    var command = new SqlCommand(commandText, conn);
                    command.Parameters.AddWithValue("@application", m_applicationName ?? "");
                    // Stored as the enum's integer, e.g. LogLevel.Warning becomes 2.
                    command.Parameters.AddWithValue("@type", (int) level);
                    command.Parameters.AddWithValue("@message", message ?? "");
                    // Local time at the moment the work item runs, not when the caller logged.
                    command.Parameters.AddWithValue("@timestamp", DateTime.Now);
                    command.Parameters.AddWithValue("@exception", exMessage);
                    command.ExecuteNonQuery();

                    conn.Close();
                    }
                }
                catch
                {
                    //Ignore as we don't want to throw
                }
            });
        }

        /// <summary>
        /// Recursively appends each inner exception's message and stack trace, so the whole chain
        /// is stored; e.g. two levels give the outer text followed directly by the inner text.
        /// </summary>
        private static string GetExceptionMessage(Exception ex)
        {
            var exMessage = ex.Message + "\r\n STACK TRACE" + ex.StackTrace;
            if (ex.InnerException != null)
            {
                exMessage += GetExceptionMessage(ex.InnerException);
            }
            return exMessage;
        }

        public void Error(Exception ex, string message = "Error reported without message")
        {
            Log(LogLevel.Error, message, ex);
        }

        public void Warning(Exception ex, string message = "Warning reported without message")
        {
            Log(LogLevel.Warning, message, ex);
        }

        public void Warning(string message)
        {
            Log(LogLevel.Warning, message);
        }

        public void Info(string message)
        {
            Log(LogLevel.Info, message);
        }

        public void Debug(string message)
        {
            Log(LogLevel.Debug, message);
        }
    }
}
