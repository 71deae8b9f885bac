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

        /// <summary>
        /// The grid that has the focus under owner leaves its current cell. Mono raises CellClick at
        /// mouse down, while a button cell is still pressed; a list rebuilt from that click then
        /// fails in Columns.Clear (Mono empties the columns before the rows, and the pressed cell
        /// repaints itself on leaving, in a column that is gone).
        /// </summary>
        public static void Leave(Control owner)
        {
            Control c = owner;
            while (c is ContainerControl && ((ContainerControl)c).ActiveControl != null) c = ((ContainerControl)c).ActiveControl;
            if (c is DataGridView) ((DataGridView)c).CurrentCell = null;
        }
    }
}
