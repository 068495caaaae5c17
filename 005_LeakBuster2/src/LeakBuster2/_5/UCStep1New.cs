using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// Step 1 of the leak-analysis window: the start page, where step 2 shows its progress text
    /// (GetWaitLabel) and draws its gauge of the hands found (GetGaugePicture).
    /// </summary>
    public class UCStep1New : UserControl
    {
        internal static UCStep1New Instance;

        // The kind of game the analysed hands are graded as.
        internal static ResultKind GameKind = ResultKind.Cash;

        private Label waitLabel;
        private PictureBox gaugePicture;

        public UCStep1New()
        {
            InitializeComponent();
            Instance = this;
        }

        internal Control GetWaitLabel()
        {
            return waitLabel;
        }

        internal PictureBox GetGaugePicture()
        {
            return gaugePicture;
        }

        private void InitializeComponent()
        {
            this.waitLabel = new Label();
            this.gaugePicture = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.gaugePicture)).BeginInit();
            this.SuspendLayout();
            this.waitLabel.Location = new Point(12, 12);
            this.waitLabel.Size = new Size(400, 20);
            this.gaugePicture.Location = new Point(12, 40);
            this.gaugePicture.Size = new Size(400, 300);
            this.gaugePicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.waitLabel);
            this.Controls.Add(this.gaugePicture);
            this.Size = new Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.gaugePicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
