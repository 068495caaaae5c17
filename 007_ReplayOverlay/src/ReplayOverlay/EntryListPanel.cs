/*
 * Lays out a list of replay entries on a black panel as pairs of labels, a card code followed by a
 * name. The entries are placed in columns of three, and the panel resizes to fit them. LoadEntries
 * clears the panel, including the two labels built by InitializeComponent. Those labels are still
 * used after that, because each new label copies its font and colour from them.
 */
using ReplayModel;
using ReplayEvents;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Resources2;
using Formatting;
using Replayer;

namespace ReplayOverlay
{
    internal class EntryListPanel : UCDPI
    {
        private System.ComponentModel.IContainer components;
        private Label nameLabel;
        private Label codeLabel;

        internal EntryListPanel()
        {
            this.components = null;
            this.InitializeComponent();
        }

        internal void LoadEntries(EntryListEventArgs e)
        {
            List<ReplayEntry> entries = e.Entries;
            // The template label fields still reference their labels after the clear, so later
            // LoadEntries calls can still copy their Font and ForeColor.
            this.Controls.Clear();
            int left = 3;
            int top = 9;
            this.Width = 3;
            this.Height = 50;
            for (int index = 0; index < entries.Count; ++index)
            {
                // Every third entry opens a new column 30 pixels right of the current Width, and
                // top resets to 9; for example, index 3 starts at Width + 30.
                if (index%3 == 0 && index != 0)
                {
                    left = this.Width + 30;
                    top = 9;
                }
                ReplayEntry entry = entries[index];
                Label label1 = new Label();
                label1.Font = this.codeLabel.Font;
                label1.ForeColor = this.codeLabel.ForeColor;
                label1.Location = new Point(left, top);
                label1.AutoSize = true;
                label1.Text = CardImages.ToText(entry.GetCard(e));
                this.Controls.Add(label1);
                Label label2 = new Label();
                label2.Font = this.nameLabel.Font;
                label2.ForeColor = this.nameLabel.ForeColor;
                // The name sits 40 pixels to the right of its code label on the same row.
                label2.Location = new Point(left + 40, top);
                label2.AutoSize = true;
                label2.Text = entry.Name + (entry.IsMarked ? TextLookup.Get(5200) : "");
                this.Controls.Add(label2);
                // Width tracks the rightmost name label plus 5, which places the next column past
                // the widest name so far.
                if (label2.Right > this.Width)
                    this.Width = label2.Right + 5;
                top = top + label1.Height + 2;
                if (index < 3)
                {
                    // The first column is the tallest, so Height follows its last row; with no
                    // entries the panel stays 3 by 50.
                    this.Height = label1.Bottom + 10;
                }
            }
        }

        protected override void Dispose(bool e)
        {
            if (e && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(e);
        }

        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.codeLabel = new Label();
            this.SuspendLayout();
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new Font(TextLookup.Get(5218), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.nameLabel.ForeColor = Color.White;
            this.nameLabel.Location = new Point(36, 9);
            this.nameLabel.Name = TextLookup.Get(5262);
            this.nameLabel.Size = new Size(82, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = TextLookup.Get(5298);
            this.codeLabel.AutoSize = true;
            this.codeLabel.Font = new Font(TextLookup.Get(5320), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.codeLabel.ForeColor = Color.DarkRed;
            this.codeLabel.Location = new Point(3, 9);
            this.codeLabel.Name = TextLookup.Get(5364);
            this.codeLabel.Size = new Size(27, 13);
            this.codeLabel.TabIndex = 0;
            this.codeLabel.Text = TextLookup.Get(5394);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.codeLabel);
            this.Name = TextLookup.Get(5404);
            this.Size = new Size(133, 122);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
