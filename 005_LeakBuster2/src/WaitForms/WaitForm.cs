using System.Drawing;
using System.Windows.Forms;

namespace WaitForms
{
    /// <summary>
    /// The small "please wait" window a screen shows over itself while its worker runs.
    /// </summary>
    internal class WaitForm : Form
    {
        private Label messageLabel;
        private ProgressBar progressBar;

        internal WaitForm(bool marquee)
        {
            InitializeComponent();
            SetMarquee(marquee);
        }

        /// <summary>
        /// Marquee animates with no known progress; Blocks draws the bar's Value, which nothing
        /// here sets.
        /// </summary>
        internal void SetMarquee(bool marquee)
        {
            progressBar.Style = marquee ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
        }

        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            this.messageLabel.Location = new Point(12, 9);
            this.messageLabel.Size = new Size(196, 20);
            this.messageLabel.Text = "Please wait...";
            this.progressBar.Location = new Point(12, 34);
            this.progressBar.Size = new Size(196, 18);
            this.ClientSize = new Size(220, 64);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
