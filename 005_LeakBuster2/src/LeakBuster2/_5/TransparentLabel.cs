using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// A label drawn over its parent's picture (the splash screen's progress text).
    /// </summary>
    internal class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
