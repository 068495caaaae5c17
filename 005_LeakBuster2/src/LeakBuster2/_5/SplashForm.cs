/*
 * Shows a borderless, fixed-size window whose picture fills the form, with a progress bar and a
 * caption drawn over it; callers push each loading step through ReportProgress.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    public class SplashForm : Form
    {
        private IContainer components;

        private PictureBox picSplash;

        private DevComponents.DotNetBar.Controls.ProgressBarX progressBarX1;

        private TransparentLabel lblProgressDescription;

        public SplashForm()
        {
            InitializeComponent();
        }

        //update the progress bar and text being displayed
        public void ReportProgress(int value, string description)
        {
            this.progressBarX1.Value = value;

            this.lblProgressDescription.Text = string.Format("Loading {0}...", description);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.picSplash = new System.Windows.Forms.PictureBox();
            this.progressBarX1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblProgressDescription = new TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picSplash)).BeginInit();
            this.SuspendLayout();
            // 
            // picSplash
            // 
            this.picSplash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picSplash.Image = global::LeakBuster2._5.Properties.Resources.SplashScreen;
            this.picSplash.Location = new System.Drawing.Point(0, 0);
            this.picSplash.Name = "picSplash";
            this.picSplash.Size = new System.Drawing.Size(588, 463);
            this.picSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSplash.TabIndex = 0;
            this.picSplash.TabStop = false;
            // 
            // progressBarX1
            // 
            this.progressBarX1.BackgroundStyle.Class = "";
            this.progressBarX1.ChunkColor = System.Drawing.Color.DarkRed;
            this.progressBarX1.Location = new System.Drawing.Point(12, 428);
            this.progressBarX1.Maximum = 1000;
            this.progressBarX1.Name = "progressBarX1";
            this.progressBarX1.Size = new System.Drawing.Size(564, 23);
            this.progressBarX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressBarX1.TabIndex = 1;
            this.progressBarX1.Value = 0;
            // 
            // lblProgressDescription
            // 
            this.lblProgressDescription.ForeColor = System.Drawing.Color.White;
            this.lblProgressDescription.Location = new System.Drawing.Point(12, 412);
            this.lblProgressDescription.Name = "lblProgressDescription";
            this.lblProgressDescription.Size = new System.Drawing.Size(250, 13);
            this.lblProgressDescription.TabIndex = 2;
            this.lblProgressDescription.TabStop = false;
            this.lblProgressDescription.Text = "LeakBuster NL  ~~kestrel";
            this.lblProgressDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // SplashForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(588, 463);
            this.Controls.Add(this.lblProgressDescription);
            this.Controls.Add(this.progressBarX1);
            this.Controls.Add(this.picSplash);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(588, 463);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(588, 463);
            this.Name = "SplashForm5";
            this.ShowIcon = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LeakBuster NL         ~~kestrel";
            ((System.ComponentModel.ISupportInitialize)(this.picSplash)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
