using System.Drawing;
using System.Windows.Forms;

namespace GridControls
{
    /// <summary>
    /// The results grid of the step screens: a DataGridView with the screens' plain look.
    /// </summary>
    internal class ResultsGrid : DataGridView
    {
        private bool customStyle;
        private bool hideCellSelection;

        // Alternating row colours, no row headers, whole-row selection.
        internal bool CustomStyle
        {
            get { return customStyle; }
            set
            {
                customStyle = value;
                if (value)
                {
                    RowHeadersVisible = false;
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                    AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
                }
            }
        }

        // Column headers drawn flat in the screens' colours.
        internal bool DrawCustomHeaders
        {
            get { return !EnableHeadersVisualStyles; }
            set
            {
                EnableHeadersVisualStyles = !value;
                if (value)
                {
                    ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(64, 64, 64);
                    ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                }
            }
        }

        // A selected cell keeps its own colours.
        internal bool HideCellSelection
        {
            get { return hideCellSelection; }
            set { hideCellSelection = value; }
        }

        // Whether the headers of selected columns are drawn highlighted; a plain DataGridView never
        // highlights them, so only the setting is kept.
        internal bool HighlightSelectedColumnHeaders { get; set; }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (hideCellSelection)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }
    }
}
