using System;

namespace Diagnostics2
{
    /// <summary>
    /// Logs an error of a screen and shows it to the user in the program's error dialog.
    /// </summary>
    internal static class ErrorReporter
    {
        internal static void Report(Exception ex, string context = "")
        {
            Logger.Log(context + " " + ex);
            ErrorReporting.ExceptionDialog.ShowError(ex);
        }
    }
}
