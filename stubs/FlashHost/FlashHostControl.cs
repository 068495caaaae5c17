// Stand-in for the Flash player host (an ActiveX movie player that no registry serves and that does
// not run here). It plays nothing: it shows which movie it was asked to play, its module name and
// file, and whether the file is there.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FlashHost
{
    public class FlashHostControl : UserControl
    {
        private readonly Label movieLabel = new Label();

        public FlashHostControl()
        {
            movieLabel.Dock = DockStyle.Fill;
            movieLabel.TextAlign = ContentAlignment.MiddleCenter;
            movieLabel.BackColor = Color.Black;
            movieLabel.ForeColor = Color.White;
            Controls.Add(movieLabel);
        }

        public void PlayMovie(string path, string moduleName, bool fullScreen)
        {
            movieLabel.Text = moduleName + "\n" + path + (File.Exists(path) ? "" : "\n(file not found)");
        }
    }
}
