using System.Windows.Forms;

namespace LeakBuster2._5
{
    public partial class FrmTestSimpleStep1 : Form
    {
        public FrmTestSimpleStep1()
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, which creates ucOldPayOptions.
            ucOldPayOptions.Initialize(true , null);
        }
    }
}
