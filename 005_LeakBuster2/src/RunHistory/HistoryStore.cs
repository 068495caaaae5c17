using System.Globalization;
using System.Windows.Forms;

namespace RunHistory
{
    /// <summary>
    /// The history of a step's runs (steps 2 and 3): one grid row per run, the newest first.
    /// </summary>
    internal class HistoryStore
    {
        internal DataGridView Grid = new DataGridView();

        // The culture the history rows are written and read in.
        internal static CultureInfo GetCulture()
        {
            return CultureInfo.InvariantCulture;
        }

        // Starts an empty, read-only history grid.
        internal void ResetGrid()
        {
            Grid = new DataGridView();
            Grid.AllowUserToAddRows = false;
            Grid.ReadOnly = true;
        }

        // Takes the look of another history grid, and its columns when asked.
        internal void CopyStyleFrom(bool withColumns, DataGridView source)
        {
            Grid.DefaultCellStyle = source.DefaultCellStyle.Clone();
            Grid.ColumnHeadersDefaultCellStyle = source.ColumnHeadersDefaultCellStyle.Clone();
            if (withColumns)
            {
                foreach (DataGridViewColumn column in source.Columns)
                {
                    Grid.Columns.Add((DataGridViewColumn)column.Clone());
                }
            }
        }

        // Fits the columns to the rows after a run was added.
        internal void RefreshLayout()
        {
            Grid.AutoResizeColumns();
        }
    }
}
