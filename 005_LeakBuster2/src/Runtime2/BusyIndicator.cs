using System.Windows.Forms;

namespace Runtime2
{
    /// <summary>
    /// Shows the wait cursor while a screen is busy.
    /// </summary>
    internal static class BusyIndicator
    {
        internal static void Start()
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        internal static void Stop()
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
