using System;
using System.Windows.Forms;

namespace Replayer
{
    /// <summary>
    /// User-control base that shrinks its controls' fonts by the screen DPI ratio when it loads,
    /// the same fix as JaldaVio.FrmDPI does for forms.
    /// </summary>
    public class UCDPI : UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            JaldaVio.FrmDPI.FixDPI(this);

            base.OnLoad(e);
            AutoScaleMode = AutoScaleMode.None;
        }
    }
}
