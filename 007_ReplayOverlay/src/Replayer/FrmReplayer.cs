using System;
using System.Drawing;
using System.Windows.Forms;
using LeakBuster.BL;

namespace LeakBuster2._5
{
    /// <summary>
    /// Window of the hand replayer, and the way into it: LoadHand reads a hand's standardized
    /// history and shows it in the given replayer, or in a new window when none is given.
    /// </summary>
    public class FrmReplayer : Form
    {
        private Replayer.UCReplayer replayer;

        public FrmReplayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A hand with no history (its history query or conversion failed) shows an empty replay.
        /// </summary>
        public static void LoadHand(IHM2PlayerHand hand, Replayer.UCReplayer replayer, IWin32Window owner)
        {
            if (replayer == null)
            {
                FrmReplayer frm = new FrmReplayer();
                replayer = frm.replayer;
                frm.Show(owner);
            }
            string hh = null;
            try
            {
                hh = hand.GetStandardizedHandHistory();
            }
            catch (Exception ex)
            {
                Logger.Log("Replay: no hand history. " + ex.Message);
            }
            replayer.LoadHand(hh);
        }

        private void InitializeComponent()
        {
            replayer = new Replayer.UCReplayer();
            SuspendLayout();
            // 
            // replayer
            // 
            replayer.Dock = DockStyle.Fill;
            replayer.Name = "replayer";
            // 
            // FrmReplayer
            // 
            ClientSize = new Size(423, 300);
            Controls.Add(replayer);
            Name = "FrmReplayer";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
