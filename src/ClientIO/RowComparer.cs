/*
 * Orders DataGridViewRows for a manual column sort by comparing the Tag of one named cell in each
 * row, then flipping the sign for descending order. The constructor stores the column name, the
 * cell kind and the direction in static fields, so every instance shares the settings of the
 * comparer built last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace ClientIO
{
    // Implements the manual sorting of items by columns.
    public class RowComparer : IComparer
    {
        private static int sortOrderModifier = 1;

        private static string CellName = null;
        private static string CellType = null;


        /// <summary>
        /// SortOrder.None leaves the direction from the previous construction in place.
        /// </summary>
        public RowComparer(SortOrder sortOrder, string LCellName , string LCellType)
        {
            CellName = LCellName;
            CellType = LCellType;

            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(object x, object y)
        {
            DataGridViewRow DataGridViewRow1 = (DataGridViewRow)x;
            DataGridViewRow DataGridViewRow2 = (DataGridViewRow)y;



            int CompareResult =0;
            switch (CellType)
            {
                case "B":
                        CompareResult =  System.String.Compare(
                                                                (((DataGridViewButtonCell)(DataGridViewRow1.Cells[CellName])).Tag).ToString(),
                                                                (((DataGridViewButtonCell)(DataGridViewRow2.Cells[CellName])).Tag).ToString()
                        );
                    break;

                case "N":
                    // Tags are padded to ten characters with zeros so text order follows numeric
                    // order: "7" becomes "0000000007" and sorts before "0000000012".
                    CompareResult = System.String.Compare(
                                                                (DataGridViewRow1.Cells[CellName].Tag).ToString().PadLeft(10,'0'),
                                                                (DataGridViewRow2.Cells[CellName].Tag).ToString().PadLeft(10, '0')
                    );
                    break;

                // Any other cell kind makes all rows compare equal.
                default:
                    break;
            }

        
            return CompareResult * sortOrderModifier;
        }
    }
}
