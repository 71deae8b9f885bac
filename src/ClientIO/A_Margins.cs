/*
 * Fills a grid with margin values read from the local SQLite Margin table, giving one row per
 * origin and quantity-range pair and one column per price range. It also copies each row's leading
 * fields into the caller's GMargins list. The price-range columns are built from the supplied
 * PredefinedListResponse, and each margin lands in the column at 4 plus its id_price_range. The
 * first visible row is kept in a static field, so a reload scrolls back to about the same place.
 * Margin updates are passed to the generic ServerIO.Sever runner.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data.SQLite;

using Newtonsoft.Json;

using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    public class A_Margins
    {

        /// <summary>
        /// Shared by all instances; holds the first visible row index from the previous call so
        /// MarginsList can scroll back to it after rebuilding the grid.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex = 0;
       
        /// <summary>
        /// Clears and rebuilds both the grid and xg on every call. cmbOrigin's SelectedValue picks
        /// the filter: above 0 limits rows to that origin, below 0 limits them to origin 0, and 0
        /// applies no filter.
        /// </summary>
        public void MarginsList(PredefinedListResponse objekty, DataGridView dgw, List<GMargins> xg, ComboBox cmbOrigin)
        {
            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so 0 is stored instead
            // to keep the later restore in range.
            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
            else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;
            dgw.DataSource = null;
            dgw.Rows.Clear();
            dgw.Refresh();

            xg.Clear();

            string sQ = "";
            if ((int)(cmbOrigin.SelectedValue) > 0) sQ = " where id_origin = @id_origin";
            if ((int)(cmbOrigin.SelectedValue) < 0) sQ = " where id_origin = 0";

            // The five fixed columns are created only on an empty grid, so later reloads reuse
            // them and the price-range columns keep their positions.
            if (dgw.ColumnCount == 0)
            {
                DataGridViewColumn Knapidorigin = new DataGridViewTextBoxColumn();
                Knapidorigin.DataPropertyName = "IDORIGIN";
                Knapidorigin.Name = "IDORIGIN";
                Knapidorigin.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgw.Columns.Add(Knapidorigin);

                DataGridViewColumn KnapORIGIN = new DataGridViewTextBoxColumn();
                KnapORIGIN.DataPropertyName = "ORIGIN";
                KnapORIGIN.Name = "ORIGIN";
                dgw.Columns.Add(KnapORIGIN);

                DataGridViewColumn KnapFLAG = new DataGridViewTextBoxColumn();
                KnapFLAG.DataPropertyName = "FLAG";
                KnapFLAG.Name = "FLAG";
                KnapFLAG.Width = 60;
                dgw.Columns.Add(KnapFLAG);

                DataGridViewColumn KnapCC = new DataGridViewTextBoxColumn();
                KnapCC.DataPropertyName = "CC";
                KnapCC.Name = "CC";
                KnapCC.Width = 30;
                dgw.Columns.Add(KnapCC);

                DataGridViewColumn KnapQ = new DataGridViewTextBoxColumn();
                KnapQ.DataPropertyName = "Q_RANGE";
                KnapQ.Name = "Q_RANGE";
                KnapQ.Width = 70;
                dgw.Columns.Add(KnapQ);
            }


            // Price-range columns are added only while the grid holds exactly the five fixed
            // columns, which stops them being appended again on each reload. Column 5 gets index
            // 1, column 6 gets index 2, and so on, each headed by its more_than-maximum span.
            if (dgw.ColumnCount  == 5 ) {
                for (int xfx = 1; xfx < objekty._PRICE_RANGE.Count + 1; xfx++)
                {
                    string sNames = objekty._PRICE_RANGE[xfx].more_than.ToString() + "-" + objekty._PRICE_RANGE[xfx].maximum.ToString();
                    int id_knap = objekty._PRICE_RANGE[xfx].id;

   
                        DataGridViewColumn Knap1 = new DataGridViewTextBoxColumn();


                    Knap1.DataPropertyName = xfx.ToString();
                    Knap1.Name = sNames;
                    Knap1.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dgw.Columns.Add(Knap1);
                  
                }
            }
            try
            {
                // Both start at 0; bFirstRow makes sure the first margin always starts a row.
                int iFirter1 = 0;
                bool bFirstRow = true;
                int iFirter2 = 0;
                int idx = 0;

                using (SQLiteCommand Command = Db.ConC.CreateCommand())
                {
                    // Ordering by origin and then quantity range puts all margins of one pair next
                    // to each other, which the row-grouping test below depends on.
                    Command.CommandText = "SELECT DISTINCT id, json FROM " + "Margin" + sQ + " order by id_origin, id_quantity_range ";
                    if ((int)(cmbOrigin.SelectedValue) > 0)
                        Command.Parameters.AddWithValue("@id_origin", (int)cmbOrigin.SelectedValue);
                    var SelectResults = Command.ExecuteReader();

                    while (SelectResults.Read())
                    {

                        string json = (string)SelectResults["json"];
                        StructuriesObjects.Margin o = JsonConvert.DeserializeObject<StructuriesObjects.Margin>(json);
                        string sO = "";
                        string sQ1 = "";
                        // A new row starts whenever the origin or the quantity range differs from
                        // the previous record. For example, records (origin 2, range 1), (2, 1),
                        // (2, 3) give two rows, and the second row starts at the third record.
                        if (bFirstRow || iFirter1 != o.id_origin || iFirter2 != o.id_quantity_range)
                        {
                            sO = objekty._ORIGIN.TryGetValue(o.id_origin, out Origin oo) ? oo.name : "";
                            // The label adds one to the lower bound, so more_than 100 and maximum
                            // 500 reads 101-500. An id missing from the lookup gives an empty
                            // label.
                            sQ1 = objekty._QUANTITY_RANGE.TryGetValue(o.id_quantity_range, out QuantityRrange oq) ? (oq.more_than + (float)1).ToString() + "-" + oq.maximum.ToString() : "";
                            // xg gets exactly one entry per grid row, holding the fixed-column
                            // values taken from the first margin of that row.
                            xg.Add(new GMargins() { IDORIGIN = o.id_origin, ORIGIN = sO, FLAG = o.margin.ToString(), CC = o.id_price_range.ToString(), Q_RANGE = sQ1 });
    

                            iFirter1 = o.id_origin;
                            iFirter2 = o.id_quantity_range;
                            bFirstRow = false;
                          
                            dgw.Rows.Add(
                                    o.id_origin,
                                    sO,
                                    o.margin.ToString(),
                                    o.id_price_range.ToString(),
                                    sQ1);
                            // The quantity-range id is kept in the Q_RANGE cell's tooltip, because
                            // the visible text is only the formatted span.
                            dgw.Rows[dgw.RowCount - 1].Cells[4].ToolTipText = o.id_quantity_range.ToString();
                    
                           
                        }
                        idx = o.id_price_range;
                        // The fixed columns occupy indexes 0 to 4, so id_price_range 1 maps to
                        // cell 5, the first price-range column, and id 3 maps to cell 7. Every
                        // record, including the one that opened the row, writes into the current
                        // last row.
                        dgw.Rows[dgw.RowCount - 1].Cells[4 + idx].Value = o.margin.ToString(); // bunka
                        // Tag holds the same margin text as Value at load time, and the tooltip
                        // holds the margin record id.
                        dgw.Rows[dgw.RowCount - 1].Cells[4 + idx].Tag = o.margin.ToString(); // bunka
                        dgw.Rows[dgw.RowCount - 1].Cells[4 + idx].ToolTipText = o.id.ToString(); // bunka
                   
              


                    }
                    SelectResults.Close();

                    dgw.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                    if (dgw.RowCount > 0)
                    {
                        // Clamp the saved position to the last row: a saved index of 12 with 8
                        // rows becomes 7.
                        if (dgw.RowCount <= lFirstDisplayedScrollingRowIndex)
                            lFirstDisplayedScrollingRowIndex = dgw.RowCount - 1;
                        dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex;
                    }
                } // using table
            }
            catch (SQLiteException ez)
            {
                // Only SQLite errors are caught; they are written to the console, and the grid
                // keeps whatever rows were added before the failure.
                Console.WriteLine(ez);
            }
        }

        #region margins

        #region write

        /// <summary>
        /// Returns the response of ServerIO.Sever typed on Margin. Both flags are true here,
        /// whereas A_Users.UserRegister passes false for the first flag.
        /// </summary>
        public MarginUpdateResponse MarginUpdate(MarginUpdate MU)
        {
            return new ServerIO.Sever<StructuriesObjects.Margin, MarginUpdateResponse>().run(MU, true, true);
        }

        #endregion

        #endregion

    }
}
