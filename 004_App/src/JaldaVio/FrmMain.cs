using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JaldaVio
{
    /// <summary>
    /// The program's main window: the equity calculator with one hand panel per player.
    /// </summary>
    public class FrmMain : FrmDPI
    {
        /// <summary>The running main window, reached by the hand panels.</summary>
        internal static FrmMain Fw4WxiaaKP;

        public FrmMain()
        {
            Fw4WxiaaKP = this;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "FrmMain";
            this.Text = "Equity calculator";
            this.ResumeLayout(false);
        }
    }
}
