/*
 * A picture-based check box that behaves like one option in a radio group: turning one on turns
 * off every other ToggleCheckBox in the same parent container. A click or SetChecked(true) swaps
 * the image, clears the siblings and then raises CheckedChanged, while unchecking only swaps the
 * image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utilities;

namespace CheckBoxControls
{
    class ToggleCheckBox : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picCheckBox;

        //Create a custom Event CheckedChanged
        public event EventHandler CheckedChanged;

        //Variable for Checked
        private bool _checked = false;

        public ToggleCheckBox()
        {
            InitializeComponent();
        }

        public bool GetChecked()
        {
            return _checked;
        }

        /// <summary>
        /// Unchecking stops right after the image change, so no event is raised for it. This early
        /// return also keeps the sibling loop from recursing, because siblings are only ever set to
        /// false.
        /// </summary>
        public void SetChecked(bool value)
        {
            _checked = value;
            ChangeVisuals();
            if (!_checked)
                return;

            //Loop all Controls in the same Container -> then look for PerfraceCheckBoxes
            //if found-> Uncheck it
            PriorityCheckBox();
            
            if (CheckedChanged != null)
                CheckedChanged(this, null);
        }

        private void PriorityCheckBox()
        {
            if (DesignModeGuard.IsDesignMode(this))
                return;

            // Walks only the direct children of the parent, so boxes placed in other panels are
            // left alone.
            foreach (Control c in this.Parent.Controls)
            {
                if (c is ToggleCheckBox && c != this)
                    (c as ToggleCheckBox).SetChecked(false);

            }
        }

        private void picCheckBox_MouseClick(object sender, EventArgs e)
        {
            // A click on a box that is already on does nothing, so the user cannot clear a
            // selection by clicking it; only another box or SetChecked(false) can clear it.
            if (_checked)
                return;

            _checked = !_checked;
            ChangeVisuals();
            PriorityCheckBox();

            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }

        private void ChangeVisuals()
        {
            picCheckBox.Image = (_checked) ? LeakBuster2._5.Properties.Resources.APC_CheckOn : LeakBuster2._5.Properties.Resources.APC_CheckOff;
        }

        private void picCheckBox_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void picCheckBox_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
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
            this.picCheckBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picCheckBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picCheckBox
            // 
            this.picCheckBox.Image = LeakBuster2._5.Properties.Resources.APC_CheckOff;
            this.picCheckBox.Location = new System.Drawing.Point(0, 0);
            this.picCheckBox.Name = "picCheckBox";
            this.picCheckBox.Size = new System.Drawing.Size(12, 12);
            this.picCheckBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCheckBox.TabIndex = 0;
            this.picCheckBox.TabStop = false;
            this.picCheckBox.MouseLeave += new System.EventHandler(this.picCheckBox_MouseLeave);
            this.picCheckBox.Click += new System.EventHandler(this.picCheckBox_MouseClick);
            this.picCheckBox.MouseEnter += new System.EventHandler(this.picCheckBox_MouseEnter);
            // 
            // ToggleCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.picCheckBox);
            this.Name = "ToggleCheckBox";
            this.Size = new System.Drawing.Size(12, 12);
            ((System.ComponentModel.ISupportInitialize)(this.picCheckBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
