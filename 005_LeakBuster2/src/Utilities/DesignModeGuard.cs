using System.ComponentModel;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Tells whether a control runs inside a designer, where its runtime work must not run.
    /// Debugger (set by the developer harness forms) makes every control count as running.
    /// </summary>
    internal static class DesignModeGuard
    {
        internal static bool Debugger;

        internal static bool IsDesignMode(Control control)
        {
            if (Debugger)
            {
                return false;
            }
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (control.Site != null && control.Site.DesignMode);
        }
    }
}
