using System;
using System.Windows.Forms;

namespace Diagnostics2
{
    /// <summary>
    /// Logs an error of a screen and shows it to the user.
    /// </summary>
    internal static class ErrorReporter
    {
        internal static void Report(Exception ex, string context = "")
        {
            Logger.Log(context + " " + ex);
            MessageBox.Show(ex.Message, string.IsNullOrEmpty(context) ? "Error" : context, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
