using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Scoring;

namespace HandEditing
{
	/// <summary>
	/// Edits a player's hand or range in place: a list of parts separated by commas ("QQ+, AKs",
	/// "AhKh", "AQs(50*" for a weight of 50 %). A known hand may not hold a card that another hand holds.
	/// </summary>
	internal class HandEditDialog : JaldaVio.FrmDPI
	{
		private ScoreCalculator hand;
		private List<ScoreCalculator> others = new List<ScoreCalculator>();
		private Label rangeLabel;
		private TextBox rangeBox;
		private Label errorLabel;
		private Button okButton;
		private Button cancelButton;

		public HandEditDialog()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Sets the hand to edit and the other players' hands it is checked against.
		/// </summary>
		internal void SetHandToEdit(ScoreCalculator hand, List<ScoreCalculator> others)
		{
			this.hand = hand;
			this.others = others;
			this.Text = hand.Title;
			this.rangeBox.Text = hand.BuildEntryString(false, true);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			List<string> entries = new List<string>();
			// Blank parts are dropped, so "QQ+, , AKs" gives two entries.
			foreach (string part in this.rangeBox.Text.Split(','))
			{
				if (part.Trim().Length > 0)
				{
					entries.Add(part.Trim());
				}
			}
			ScoreCalculator edited = new ScoreCalculator();
			edited.Entries = entries;
			string notation = edited.Notation;
			if (notation != null)
			{
				string clash = null;
				// A known hand's notation is four characters, two cards of two each: "AhKh" gives
				// "Ah" and "Kh". The same card given twice is refused.
				if (notation.Substring(0, 2) == notation.Substring(2, 2))
				{
					clash = notation.Substring(0, 2) + " is given twice.";
				}
				foreach (ScoreCalculator other in this.others)
				{
					string held = other.Notation;
					// Each of the other known hand's two cards is compared with both of the edited
					// hand's cards. The search stops at the first clash.
					for (int i = 0; clash == null && held != null && i < 4; i += 2)
					{
						if (held.Substring(0, 2) == notation.Substring(i, 2) || held.Substring(2, 2) == notation.Substring(i, 2))
						{
							clash = notation.Substring(i, 2) + " is held by " + other.Title + ".";
						}
					}
				}
				if (clash != null)
				{
					this.errorLabel.Text = clash;
					return;
				}
			}
			// This is reached only without a clash, so a refused edit leaves the hand unchanged
			// and the dialog open.
			this.hand.Entries = entries;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.rangeLabel = new Label();
			this.rangeBox = new TextBox();
			this.errorLabel = new Label();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.rangeLabel.Location = new Point(12, 12);
			this.rangeLabel.Name = "rangeLabel";
			this.rangeLabel.Size = new Size(360, 18);
			this.rangeLabel.Text = "Hand or range (e.g. AhKh or QQ+, AKs, AQs(50*):";
			this.rangeBox.Location = new Point(12, 34);
			this.rangeBox.Name = "rangeBox";
			this.rangeBox.Size = new Size(360, 20);
			this.errorLabel.ForeColor = Color.DarkRed;
			this.errorLabel.Location = new Point(12, 60);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new Size(360, 18);
			this.okButton.Location = new Point(216, 84);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.OkButton_Click);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(297, 84);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(384, 119);
			this.Controls.Add(this.rangeLabel);
			this.Controls.Add(this.rangeBox);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HandEditDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
