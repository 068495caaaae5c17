using System;
using System.Drawing;
using System.Windows.Forms;

namespace EquityStatsUi
{
	/// <summary>
	/// A player's equity set against the fair share of a pot among all hands.
	/// </summary>
	internal class EquityStatsDialog : JaldaVio.FrmDPI
	{
		private Label equityLabel;
		private Label fairShareLabel;
		private Label edgeLabel;
		private Button closeButton;

		/// <param name="ratio">the player's equity in percent</param>
		/// <param name="otherHands">number of hands played against it</param>
		public EquityStatsDialog(float ratio, int otherHands)
		{
			this.InitializeComponent();
			// With 2 other hands, each of the 3 hands has a fair share of 100 / 3 = 33.33 %.
			double fairShare = 100d / (otherHands + 1);
			this.equityLabel.Text = "Equity: " + Math.Round(ratio, 2) + " %";
			this.fairShareLabel.Text = "Fair share against " + otherHands + (otherHands == 1 ? " other hand: " : " other hands: ") + Math.Round(fairShare, 2) + " %";
			// Only a non-negative edge gets a "+", since a negative one prints its own minus:
			// equity 40 against 2 other hands gives 33.33 and +6.67.
			this.edgeLabel.Text = "Edge over the fair share: " + (ratio >= fairShare ? "+" : "") + Math.Round(ratio - fairShare, 2) + " %";
		}

		private void InitializeComponent()
		{
			this.equityLabel = new Label();
			this.fairShareLabel = new Label();
			this.edgeLabel = new Label();
			this.closeButton = new Button();
			this.SuspendLayout();
			this.equityLabel.Location = new Point(12, 12);
			this.equityLabel.Name = "equityLabel";
			this.equityLabel.Size = new Size(300, 18);
			this.fairShareLabel.Location = new Point(12, 36);
			this.fairShareLabel.Name = "fairShareLabel";
			this.fairShareLabel.Size = new Size(300, 18);
			this.edgeLabel.Location = new Point(12, 60);
			this.edgeLabel.Name = "edgeLabel";
			this.edgeLabel.Size = new Size(300, 18);
			this.closeButton.DialogResult = DialogResult.OK;
			this.closeButton.Location = new Point(237, 88);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Close";
			this.AcceptButton = this.closeButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(324, 123);
			this.Controls.Add(this.equityLabel);
			this.Controls.Add(this.fairShareLabel);
			this.Controls.Add(this.edgeLabel);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EquityStatsDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Equity statistics";
			this.ResumeLayout(false);
		}
	}
}
