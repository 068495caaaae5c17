using System;
using System.Drawing;
using System.Windows.Forms;

namespace LeakBuster2._5
{
    /// <summary>
    /// Step 7 of the leak-analysis window: the list of step 7's items (ItemNames, 1-based in the
    /// callers), one of which another step can run (Mainf.RunFilter). The source holds no item
    /// names, so the list is empty.
    /// </summary>
    public class UCStep7 : UserControl
    {
        internal static UCStep7 Instance;

        internal static string[] ItemNames = new string[0];

        /// <summary>Step 7's item names, ranked 1 to n in the order of ItemNames.</summary>
        internal static class HandNames
        {
            internal static string[] GetAll()
            {
                return ItemNames;
            }
        }

        private ListBox itemList;

        public UCStep7()
        {
            InitializeComponent();
            Instance = this;
        }

        // Selects the named item; false when step 7 has no such item.
        internal bool SelectItem(string name)
        {
            int index = itemList.Items.IndexOf(name);
            itemList.SelectedIndex = index;
            return index >= 0;
        }

        // Resets the step: no item chosen.
        internal void ClearSelection()
        {
            itemList.SelectedIndex = -1;
        }

        private void InitializeComponent()
        {
            this.itemList = new ListBox();
            this.SuspendLayout();
            this.itemList.Dock = DockStyle.Left;
            this.itemList.Width = 300;
            this.itemList.Items.AddRange(ItemNames);
            this.Controls.Add(this.itemList);
            this.Size = new Size(800, 600);
            this.ResumeLayout(false);
        }
    }
}
