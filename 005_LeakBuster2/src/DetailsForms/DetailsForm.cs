using System.Drawing;
using System.Windows.Forms;

namespace DetailsForms
{
    /// <summary>
    /// A window that shows a screen's details text under a title.
    /// </summary>
    internal class DetailsForm : Form
    {
        private TextBox contentBox;

        internal DetailsForm()
        {
            InitializeComponent();
        }

        // The callers pass false for the last argument; it asks for nothing else.
        internal void ShowContent(string title, string content, bool flag)
        {
            Text = title;
            contentBox.Text = content;
        }

        private void InitializeComponent()
        {
            this.contentBox = new TextBox();
            this.SuspendLayout();
            this.contentBox.Dock = DockStyle.Fill;
            this.contentBox.Multiline = true;
            this.contentBox.ReadOnly = true;
            this.contentBox.ScrollBars = ScrollBars.Vertical;
            this.ClientSize = new Size(480, 360);
            this.Controls.Add(this.contentBox);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
