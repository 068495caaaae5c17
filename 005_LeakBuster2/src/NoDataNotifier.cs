using System.Windows.Forms;

/// <summary>
/// Tells the user that the chosen filters select no hands.
/// </summary>
internal static class NoDataNotifier
{
    internal static void Show()
    {
        MessageBox.Show("No hands match the chosen filters.", "No data", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
