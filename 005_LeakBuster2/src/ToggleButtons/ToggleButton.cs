using System.Drawing;
using System.Windows.Forms;

namespace ToggleButtons
{
    /// <summary>
    /// A button that stays pressed while On (the position and band choices of the step screens).
    /// </summary>
    internal class ToggleButton : Button
    {
        private bool on;

        internal bool On
        {
            get { return on; }
            set
            {
                on = value;
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                BackColor = value ? SystemColors.ControlDark : SystemColors.Control;
                UseVisualStyleBackColor = !value;
            }
        }
    }
}
