using System;
using System.Windows.Forms;

namespace ClientIO
{
    /// <summary>
    /// Replaces one cell of a grid row. Mono's DataGridViewCellCollection indexer inserts the new
    /// cell in front of the old one instead of replacing it, which leaves the row a cell too long
    /// (the grid then refuses it); on Mono the old cell is removed and the new one put in its place.
    /// </summary>
    public static class GridCell
    {
        private static readonly bool mono = Type.GetType("Mono.Runtime") != null;

        public static void Set(DataGridViewCellCollection cells, int index, DataGridViewCell cell)
        {
            if (!mono)
            {
                cells[index] = cell;
                return;
            }
            cells.RemoveAt(index);
            cells.Insert(index, cell);
        }

        public static void Set(DataGridViewCellCollection cells, string column, DataGridViewCell cell)
        {
            if (!mono) cells[column] = cell;
            else Set(cells, cells[column].ColumnIndex, cell);
        }
    }
}
