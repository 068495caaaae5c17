using System;
using System.Drawing;
using System.Windows.Forms;
using PokerStrategy;

namespace LeakBuster2._5.Step_8
{
    /// <summary>
    /// One result group of step 8: its label, hand count and bb/100 in a header that expands to
    /// the group's messages. A click on the header raises FilterClicked with the group as sender;
    /// the expand button raises ExpandedChanged after the panel has changed its height.
    /// </summary>
    internal class UCStep8FilterResult : UserControl
    {
        private readonly ActionCandidate candidate;
        private Label titleLabel;
        private Label resultLabel;
        private Label messagesLabel;
        private Button expandButton;
        private bool expanded;

        internal event EventHandler ExpandedChanged;
        internal event EventHandler FilterClicked;

        public UCStep8FilterResult(ActionCandidate candidate)
        {
            this.candidate = candidate;
            InitializeComponent();
            // Counts actions, or HandIds when there are no actions and HandIds exists: no actions
            // and 40 ids shows 40 hands.
            int count = candidate.Actions.Count > 0 || candidate.HandIds == null ? candidate.Actions.Count : candidate.HandIds.Count;
            titleLabel.Text = candidate.Label;
            // Rounds to one decimal, half to even: 2.25 shows 2.2.
            resultLabel.Text = count + " hands, " + Math.Round(candidate.BlindsWonPercent, 1) + " bb/100";
            // An expected value of exactly zero shows green.
            resultLabel.ForeColor = candidate.ExpectedValue < 0 ? Color.DarkRed : Color.DarkGreen;
            messagesLabel.Text = ActionCandidate.FormatMessages(candidate);
        }

        private void OnExpandClick(object sender, EventArgs e)
        {
            expanded = !expanded;
            expandButton.Text = expanded ? "-" : "+";
            messagesLabel.Visible = expanded;
            // Collapsed height is 48 + 4 = 52, the initial size; expanded follows the wrapped
            // messages.
            Height = expanded ? messagesLabel.Bottom + 4 : resultLabel.Bottom + 4;
            if (ExpandedChanged != null)
                ExpandedChanged(this, EventArgs.Empty);
        }

        private void OnHeaderClick(object sender, EventArgs e)
        {
            // The sender is the candidate, not this control.
            if (FilterClicked != null)
                FilterClicked(candidate, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            titleLabel = new Label();
            resultLabel = new Label();
            messagesLabel = new Label();
            expandButton = new Button();
            SuspendLayout();
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.Location = new Point(2, 2);
            titleLabel.Size = new Size(140, 30);
            titleLabel.Cursor = Cursors.Hand;
            titleLabel.Click += new EventHandler(OnHeaderClick);
            resultLabel.Location = new Point(2, 32);
            resultLabel.Size = new Size(140, 16);
            resultLabel.Cursor = Cursors.Hand;
            resultLabel.Click += new EventHandler(OnHeaderClick);
            expandButton.Location = new Point(144, 2);
            expandButton.Size = new Size(22, 22);
            expandButton.Text = "+";
            expandButton.Click += new EventHandler(OnExpandClick);
            messagesLabel.AutoSize = true;
            messagesLabel.MaximumSize = new Size(162, 0);
            messagesLabel.Location = new Point(2, 52);
            messagesLabel.Visible = false;
            BackColor = Color.WhiteSmoke;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(titleLabel);
            Controls.Add(resultLabel);
            Controls.Add(expandButton);
            Controls.Add(messagesLabel);
            Size = new Size(168, 52);
            Click += new EventHandler(OnHeaderClick);
            ResumeLayout(false);
        }
    }
}
