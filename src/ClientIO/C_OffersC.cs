/*
 * Loads price offers from the local SQLite table offerc and either fills a DataGridView with them
 * or, when no grid is given, only sets a status icon on a tab page. C_OffersCList builds the
 * filtered SQL, deserializes each row's JSON into an OfferC and turns it into a GOffersC display
 * item. It then lays out the columns and hands the items, through the static lxgConcentrate, to
 * C_OffersCListA on a background thread. That thread builds the grid rows and applies them through
 * Invoke. The static scroll index, current row and MyId carry state from the UI-thread call to the
 * worker, so they must be set before the thread starts. The last region wraps three server
 * requests for offers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ChatIO;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System.Data.SQLite;

namespace ClientIO
{
    /// <summary>
    /// Holds the offer-list logic for the grid, the tab badge check and the offer server calls. The
    /// grid filling is split across an instance method and a static thread method that share static
    /// fields.
    /// </summary>
    public class C_OffersC
    {
        #region Tabpage

        /// <summary>
        /// Badge result of a call made without a grid: "**" when an offer in state "A" is met, "*"
        /// when an offer has a bold chat. C_OffersCList never clears it, so a call that finds
        /// neither leaves the value from an earlier call on the same instance.
        /// </summary>
        public string Tag = "";
        /// <summary>
        /// First visible grid row, saved before the grid is rebuilt and restored by C_OffersCListA
        /// after the rows are added.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;
        #endregion
        #region DataGridView

        /// <summary>
        /// Handoff from C_OffersCList to the worker thread; it refers to the same list the caller
        /// passed in, not a copy.
        /// </summary>
        public static List<GOffersC> lxgConcentrate = null;
        /// <summary>
        /// Index of the row that was current before the rebuild; the worker clamps it to the new
        /// row count and selects it again.
        /// </summary>
        public static int currow = 0;

        /// <summary>
        /// With a grid, reads the filter combos, queries the offers, fills xgConcentrate, rebuilds
        /// the columns and starts the row-building thread, returned through ltread. With dgw null,
        /// the combos are not read, no items are kept and only the tab image is set. order 0 sorts
        /// by was_read ascending, any other value sorts by newest id first.
        /// </summary>
        public void C_OffersCList
                (ref Thread ltread, TabPage tabpage, PredefinedListResponse objekty, DataGridView dgw, List<GOffersC> xgConcentrate,
                 ComboBox comboAction, ComboBox cmbProductConcentrate, ComboBox cmbOrigin, ComboBox cmbPackaging, int order,int white_red_rose)
        {
            //save last scrolling row index
            if (dgw != null)
            {
              // FirstDisplayedScrollingRowIndex is -1 when no row is shown, so that case is stored
              // as 0.
              if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1))
                    lFirstDisplayedScrollingRowIndex = 0;
                else
                    lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

                // for current row
                currow = 0;
                // A NullReferenceException while reading the current row is swallowed, leaving
                // currow at 0.
                try
                {
                    if (dgw.CurrentRow != null)
                    {
                        int l = dgw.CurrentRow.Index;
                        currow  = dgw.CurrentRow.Index;
                    }
                }
                catch (NullReferenceException e) { }


                //clear last items  
                dgw.Tag = "";
                // Clearing all columns makes the ColumnCount check always true, so the status
                // image column "S" is rebuilt as column 0 on every call; the worker fills it with
                // state pictures.
                dgw.Columns.Clear(); 
                if (dgw.ColumnCount == 0)
                {
                    DataGridViewImageColumn image = null;
                    Bitmap MyImage = null;

                    image = new DataGridViewImageColumn
                    {
                        DataPropertyName = "S",
                        Name = "S",
                        ToolTipText = "Status",
                        Width = 30
                    };
                    MyImage = (Bitmap)ProgramProp.RSM.GetObject("noread");
                    dgw.Columns.Add(image);
                }
                dgw.DataSource = null;
                // Empties the caller's list before refilling it.
                xgConcentrate.Clear();
            }

            string sTemp = "";
            if (order == 0)
                sTemp = " order by offerc.was_read asc";
            else
                sTemp = " order by offerc.id desc ";

            List<SQLiteParameter> sqlParams = new List<SQLiteParameter>();
            string sWhere = "";
            string option = " AND ";
            // Base filter: not hidden and valid until today or later, and at least one of these:
            // the user's own offer, an active offer answering a request (the requestc join only
            // matches the user's own active requests), an active public offer, or an offer with a
            // type-2 chat for this client.
            sWhere = " WHERE (offerc.is_hidden = 0)  AND  date(offerc.valid_until) >= @today  AND (( offerc.my = 1 )  OR ( offerc.active = 1 AND offerc.id_inquiry = requestc.id )  OR ( offerc.active = 1 AND offerc.is_public = 1 )  OR ( offerc.id = chat.id_offer AND chat.id_client = @id_client) )";
            sqlParams.Add(new SQLiteParameter("@today", DateTime.Today.ToString("yyyy-MM-dd")));
            // Without a logged-in user the client id is 0.
            sqlParams.Add(new SQLiteParameter("@id_client", SessionID.user == null ? 0 : SessionID.user.id));

            if (dgw != null)
            {
                //action
                if (comboAction.SelectedIndex == 1) sWhere += " AND ( offerc.my = 1 ) ";
                // Action index 1 keeps only own offers, index 2 only offers that are not own;
                // other indexes add nothing.
                if (comboAction.SelectedIndex == 2) sWhere += " AND ( offerc.my = 0 ) ";

                //all origin
                if ((int)cmbOrigin.SelectedValue > 0)
                {
                    string sORIGIN;
                    sORIGIN = objekty._ORIGIN.TryGetValue((int) cmbOrigin.SelectedValue, out Origin o) ? o.name : "";
                    // Choosing the origin named "EU" widens the filter to every origin flagged eu.
                    // Example: selected id 5 with eu origins 3 and 7 gives "IN (5 , 3 , 7)".
                    if (sORIGIN.Equals("EU"))
                    {
                        string xorigin = cmbOrigin.SelectedValue.ToString();
                        foreach (KeyValuePair<int, Origin> pair in objekty._ORIGIN)
                        {
                            if (pair.Value.eu.Equals(true))
                            {
                                xorigin += xorigin.Equals("") ? "" : " , ";
                                xorigin += pair.Value.id.ToString();
                            }
                        }
                        // The IN list is built from integer ids, so it is concatenated rather than
                        // passed as parameters.
                        sWhere = sWhere + option + " offerc.id_origin IN (" + xorigin + ") ";
                    }
                    else
                    {
                        sWhere = sWhere + option + "offerc.id_origin = @id_origin";
                        sqlParams.Add(new SQLiteParameter("@id_origin", (int)cmbOrigin.SelectedValue));
                    }
                }
                // Product and packaging filters apply only when a value above 0 is selected, so 0
                // means no filter.
                if ((int) cmbProductConcentrate.SelectedValue > 0)
                {
                    sWhere = sWhere + option + "offerc.id_product_concentrate = @id_product_concentrate";
                    sqlParams.Add(new SQLiteParameter("@id_product_concentrate", (int)cmbProductConcentrate.SelectedValue));
                }
                if ((int) cmbPackaging.SelectedValue > 0)
                {
                    sWhere = sWhere + option + "offerc.id_packaging = @id_packaging";
                    sqlParams.Add(new SQLiteParameter("@id_packaging", (int)cmbPackaging.SelectedValue));
                }
            }


            int x = -1;
            try
            {
                string ss = "offerc";

                using (var cmd = Db.ConC.CreateCommand())
                {
                    string sORIGIN    = "", 
                           sPARITY    = "",
                           sCURRENCY  = "",
                           sCONCETRATE = "";

                    // DISTINCT is needed because the chat join can return one row per chat for the
                    // same offer; identical id, was_read and json rows collapse to one.
                    cmd.CommandText =  "SELECT DISTINCT offerc.id,offerc.was_read, offerc.json FROM offerc " +
                                       " LEFT OUTER join requestc on requestc.id = offerc.id_inquiry AND requestc.my = 1 AND requestc.active = 1 " +
                                       " LEFT OUTER join chat on chat.id_offer = offerc.id  AND chat.type = 2 " + sWhere + sTemp;
                    cmd.Parameters.AddRange(sqlParams.ToArray());

                    SQLiteDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        // The display data comes from the stored JSON, not from the table columns;
                        // only was_read is read separately.
                        string sjson = (string) dr["json"];
                        OfferC O = JsonConvert.DeserializeObject<OfferC>(sjson);

                        // Ids without an entry in the predefined lists show as an empty name
                        // instead of failing.
                        sORIGIN =    objekty._ORIGIN.TryGetValue(O.id_origin,                 out Origin    o) ? o.name : "";
                        sPARITY =    objekty._PARITY.TryGetValue(O.id_parity,                 out Parity    p) ? p.name : "";
                        sCURRENCY =  objekty._CURRENCY.TryGetValue(O.id_currency,             out Currency  c) ? c.name : "";
                        sCONCETRATE = objekty._PRODUCT_CONCENTRATE.TryGetValue(O.id_product_concentrate, out Concentrate C) ? C.name : "";

                        // Quantity 0 shows blank; 12500 shows as "12,500" with the current
                        // culture's group separator.
                        String sqty = O.quantity == 0 ? "" : String.Format("{0:0,0}", O.quantity);

                        bool xbold = false;
                        bool xexpired = false;
                        bool? xcancel = false;
                        // Asks whether this offer's chats for the current user should show bold
                        // and fills xcancel and xexpired. Without a user the id -1 is used here,
                        // where the main query uses 0.
                        xbold = Util_Chats.GetChatBold_Expired(1, false, ref xcancel, ref xexpired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_offer = " + O.id.ToString() + " and id_client = " + (SessionID.user == null ? "-1" : SessionID.user.id.ToString()));

                        // Whole days left, truncated toward zero: 2.7 days left gives 2, and a
                        // past date gives 0 or a negative number.
                        var V = (int) O.valid_until.Subtract(DateTime.Now).TotalDays;

                        // Column 1 is was_read; a NULL there means the offer was never read.
                        DateTime? dtRead = dr[1] == DBNull.Value ? (DateTime?) null : Convert.ToDateTime(dr["was_read"]);

                        string state = (new Util_State()).GetOfferCState(dtRead, O);

                        // Badge mode stops at the first offer that decides the badge, so "**" is
                        // set only if an offer in state "A" comes before the first bold one in the
                        // query order.
                        if (dgw == null)
                        {
                            if (state == "A")
                            {
                                Tag = "**";
                                break;
                            }

                            if (xbold && !Tag.Equals("**"))
                            {
                                Tag = "*";
                                break;
                            }

                        }

                        // Fixed notification flags for the check below: app and the isNot flag on,
                        // email, SMS and salts off; only the product flags vary per offer.
                        bool isApp = true;
                        bool isEmail = false;
                        bool isNot = true;
                        bool isSMS = false;
                        bool isSalts = false;
                        bool isConcentrate = false;
                        bool isAntiSalts = false;
                        bool isCopperSulphate = false;

                        isCopperSulphate = O.id_product_concentrate == (int)ProductConcentrate.CopperSulphate;
                        isAntiSalts = O.id_product_concentrate == (int)ProductConcentrate.AntiSalts;
                        isConcentrate = O.id_product_concentrate == (int)ProductConcentrate.Concentrate;

                        bool? xmwns = Util.IsSetNotify(O.id, isApp, isEmail, isAntiSalts, isConcentrate, isCopperSulphate, isNot, isSMS, isSalts, 0, 0, false);

                        if (dgw != null)
                        {
                            // Offers with a bold or cancelled chat are inserted at index 0, so
                            // they end up above the rest, in reverse query order among themselves.
                            if (xbold || xcancel == true)
                                xgConcentrate.Insert(0, new GOffersC
                                {
                                    READ_STATE1 = state,
                                    MWNS = xmwns,
                                    ID = O.id,
                                    V = V,
                                    QUANTITY = sqty,
                                    ORIGIN = sORIGIN,
                                    CURRENCY = sCURRENCY,
                                    PRICE = decimal.Parse(O.price.ToString("0.00")),
                                    PARITY = sPARITY,
                                    PLACE = O.place,
                                    COLOR = sCONCETRATE,
                                    PUBLIC = O.my == false ? (bool?) null : O.is_public,
                                    SELECT = O.my == false ? (bool?) null : false
                                });
                            else
                                xgConcentrate.Add(new GOffersC
                                {
                                    READ_STATE1 = state,
                                    MWNS = xmwns,
                                    ID = O.id,
                                    V = V,
                                    QUANTITY = sqty,
                                    ORIGIN = sORIGIN,
                                    CURRENCY = sCURRENCY,
                                    PRICE = decimal.Parse(O.price.ToString("0.00")),
                                    PARITY = sPARITY,
                                    PLACE = O.place,
                                    COLOR = sCONCETRATE,
                                    PUBLIC = O.my == false ? (bool?) null : O.is_public,
                                    SELECT = O.my == false ? (bool?) null : false
                                });
                        }
                        // Without a grid, rows that don't decide the badge only pass through this
                        // counter.
                        x++;
                    }
                    dr.Close();
                }
            }
            catch (SQLiteException eSQL)
            {
                // A database error is only printed, and the grid is still built from the items
                // read before it.
                Console.WriteLine(eSQL.ToString());
            }

            if (dgw == null)
            {
                // Invoke runs the change on the tab page's UI thread. "*" gives image 0, "**"
                // gives image 1, and anything else gives -1, which shows no image.
                tabpage.Invoke(
                    new Action(() => tabpage.ImageIndex = Tag == "*" ? 0 : Tag == "**" ? 1 : -1));
            }
            else
            {
                dgw.Rows.Clear();
                // The grid stays hidden until C_OffersCListA has built enough rows to show the remembered
                // current row.
                dgw.Visible = false; 

                MyId = "0";
                // Captured here on the calling thread for the worker's chat queries; "0" when no
                // user is logged in.
                if (SessionID.user != null) MyId = SessionID.user.id.ToString();

                // Columns follow the property order of GOffersC. C_OffersCListA copies values by the same
                // order and reads cells by position, so the two must stay in step.
                foreach (var prop in typeof(GOffersC).GetProperties())
                {
                    dgw.Columns.Add(prop.Name, prop.Name);
                }

                // Column 1 holds the state code; the worker reads it to choose the picture in
                // column 0.
                dgw.Columns[1].Visible = false;

                // One width per column, taken in order, so the grid may have at most 20 columns:
                // the image column plus up to 19 GOffersC properties.
                int[] c = {21, 120, 60, 45, 70, 100, 100, 80, 74, 55, 55, 76, 65, 60, 60, 1, 1, 1, 1, 1};
                int z = 0;

                foreach (DataGridViewColumn column in dgw.Columns)
                {
                    column.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                    // Only the last column is left editable; every other column is read-only.
                    column.ReadOnly = dgw.ColumnCount == z + 1 ? false : true;
                    column.MinimumWidth = c[z];
                    column.Width = c[z++];
                }
                dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
                
                dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
                dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
                dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_KG";

                //hidden
                dgw.Columns[1].Visible = false;

                dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";
                // Called after the default widths and headers are set.
                Util_Tables.LoadLayoutDatagrid(dgw);
                lxgConcentrate = xgConcentrate;
                // The caller receives the thread through ltread. IsBackground lets the application
                // exit while the thread still runs.
                ltread = new Thread(C_OffersCListA);
                ltread.Name = "myThread";
                ltread.IsBackground = true;
                // The grid is passed as the thread's argument and cast back in C_OffersCListA.
                ltread.Start (dgw);
            }
        }

        /// <summary>
        /// Client id as text, concatenated into the worker's chat SQL.
        /// </summary>
        public static String MyId = "0";
        /// <summary>
        /// Thread body. It builds one DataGridViewRow per item off the UI thread and touches the
        /// grid through Invoke when adding rows, selecting or showing it. It expects
        /// lxgConcentrate, currow, lFirstDisplayedScrollingRowIndex and the columns to be set up by
        /// C_OffersCList first.
        /// </summary>
        public static void C_OffersCListA(object ldgw)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {
                foreach (GOffersC i in lxgConcentrate)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // Creates cells matching the grid's current columns. Items are copied from
                    // cell 1 on, since cell 0 is the status image.
                    row.CreateCells(dgw);
                    row.Cells[0].Value = null;
                    int z = 1;
                    foreach (System.Reflection.PropertyInfo prop in i.GetType().GetProperties())
                    {
                        row.Cells[z++].Value = prop.GetValue(i, null);
                    }

                    try
                    {
                        // Shows the grid early. The first time more rows are collected than the
                        // larger of currow and 25, they are added and the grid is made visible.
                        // Example: with currow 40 this happens once 41 rows exist, so the
                        // remembered row can be selected at once. Later rows wait for the final
                        // AddRange.
                        if (!dgw.Visible && ((rows.Count > (currow > 25  ? currow : 25)) && (dgw.RowCount == 0)))
                        {
                            dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                            rows.Clear();
                            dgw.Invoke(new Action(() => dgw.Visible = true));
                            // Clamps the remembered row to the last existing row before selecting
                            // it.
                            currow = currow > dgw.RowCount - 1 ?  dgw.RowCount - 1 : currow;
                            if (dgw.CurrentRow != null)
                                dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                        }
                    }
                    catch (NullReferenceException  e)
                    {
                    }

                    //STATE NEW
                    if (!row.Cells[1].Value.Equals(""))
                    {
                        // A non-empty state code sets the picture and tooltip; an empty one gets a
                        // blank text cell instead of the image.
                        row.Cells[0].Value = (new Util_State()).GetPictureState(row.Cells[1].Value.ToString());
                        row.Cells[0].ToolTipText = (new Util_State()).GetTootipState(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell xcell = new DataGridViewTextBoxCell();
                        xcell.Value = "";
                        GridCell.Set(row.Cells, 0, xcell);
                    }

                    //SELECT (Choise)
                    if (row.Cells[2].Value == null)
                    {
                        DataGridViewTextBoxCell xcell = new DataGridViewTextBoxCell();
                        xcell.Value = "";
                        row.Cells[2].ReadOnly = true;
                        GridCell.Set(row.Cells, 2, xcell);
                    }
                    else
                    {
                        DataGridViewCheckBoxCell xcell = new DataGridViewCheckBoxCell();
                        xcell.Value = row.Cells[2].Value;
                        GridCell.Set(row.Cells, 2, xcell);
                        row.Cells[2].ReadOnly = true;
                        row.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }

                    //is_public (External / Internal) or ('my' - parameter is_public)
                    if (row.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        row.Tag = "";
                        row.Cells[dgw.ColumnCount - 1].Value = null;
                        DataGridViewTextBoxCell xcell = new DataGridViewTextBoxCell();
                        xcell.Value = "";
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, xcell);
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = true;

                        row.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                    }
                    else
                    {
                        // Own rows get row.Tag "M" and an editable checkbox in the last column
                        // that starts unchecked. This is the only editable cell, matching the
                        // column set up by C_OffersCList.
                        row.Tag = "M";
                        DataGridViewCheckBoxCell xcell = new DataGridViewCheckBoxCell();
                        xcell.Value = false;
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, xcell);
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = false;
                        row.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        // The cell two before the last becomes a read-only checkbox showing the
                        // copied value.
                        xcell = new DataGridViewCheckBoxCell();
                        xcell.Value = row.Cells[dgw.ColumnCount - 3].Value;
                        GridCell.Set(row.Cells, dgw.ColumnCount - 3, xcell);
                        row.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                        row.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    // Paints the last cell white in both foreground and background.
                    row.Cells[dgw.ColumnCount -1].Style.ForeColor = row.Cells[ row.Cells.Count -1].Style.BackColor = Color.White;

                    row.Cells[0].ReadOnly = true;
                    row.Cells[1].ReadOnly = true;
                    row.Cells[2].ReadOnly = true;
                    row.Cells[3].ReadOnly = true;
                    row.Cells[4].ReadOnly = true;
                    row.Cells[5].ReadOnly = true;
                    row.Cells[6].ReadOnly = true;
                    row.Cells[7].ReadOnly = true;
                    row.Cells[8].ReadOnly = true;

                    int v1 = 0;
                    int v2 = 0;
                    // Counts this user's type-2 chats for the offer whose id is in cell 3; v1
                    // stays 0, so only this count decides the chat button.
                    v2 = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 2 and id_client = " + MyId + " and id_offer = " + row.Cells[3].Value + " ) ");

                    //bubble
                    if ((v1 + v2) > 0)
                    {
                        bool xbold = false;
                        bool xexpired = false;
                        bool? xcancel = false;
                        xbold = Util_Chats.GetChatBold_Expired(2, false, ref xcancel, ref xexpired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_offer = " + row.Cells[3].Value + " and id_client = " + MyId);

                        DataGridViewButtonColumn xbutton = new DataGridViewButtonColumn();
                        xbutton.Name = "ChatButton";
                        xbutton.Text = "CHAT";
                        xbutton.ToolTipText = "CHAT";
                        xbutton.Visible = true;

                        // The cell two before the last becomes a button labelled "CHAT".
                        GridCell.Set(row.Cells, dgw.ColumnCount - 2, new DataGridViewButtonCell { Value = xbutton });
                        row.Cells[dgw.ColumnCount - 2].Value = "CHAT";
                        if (xbold == true || xcancel == true)
                        {
                            DataGridViewCellStyle style = new DataGridViewCellStyle();
                            if (xbold == true)
                                style.Font = new Font(dgw.Font, FontStyle.Bold);

                            // A cancelled chat gets the expiration color, with the selection
                            // colors set to match so the mark stays visible when the row is
                            // selected.
                            if (xcancel == true)
                            {
                                ((DataGridViewButtonCell) row.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;
                                style.BackColor = ValidColor.expiration;
                                style.SelectionForeColor = Color.Black;
                                style.SelectionBackColor = ValidColor.expiration;
                            }

                            row.Cells[dgw.ColumnCount - 2].Style = style;    
                        }
                        // Only chat button cells get the tag "BUTTON".
                        row.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";
                    }

                    rows.Add(row);
                } //CLOSE FOR 

                // Adds every row collected since the early batch, or all rows if none was shown
                // early.
                dgw.Invoke(new Action(() => dgw.Rows.AddRange(rows.ToArray())));
                dgw.Invoke(new Action(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));

                // Clamps the remembered row to the last row, as in the early batch.
                currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1  : currow;
                if (dgw.CurrentRow != null)
                    dgw.Invoke(new Action(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
                
                dgw.Invoke(new Action(() => dgw.Visible = true));
                dgw.Invoke(new Action(() => dgw.ScrollBars = ScrollBars.Both));

                if (dgw.RowCount > 0)
                {
                    // Keeps the restored scroll position no larger than the row count.
                    if (dgw.RowCount < lFirstDisplayedScrollingRowIndex)
                        lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                    dgw.Invoke(new Action(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
                }
            }
            catch (SQLiteException eSQL)
            {
                Console.WriteLine(eSQL.ToString());
            }
            catch (ThreadInterruptedException e)
            {
                 // Sets the interrupt flag again before leaving.
                 Thread.CurrentThread.Interrupt();
                 return;
            }
            catch (ThreadAbortException e)
            {
                return;
            }
            catch (ArgumentOutOfRangeException e)
            {
                // An out-of-range grid index ends the thread before the grid is focused.
                return;
            }
            dgw.Invoke(new Action(() => dgw.Focus()));

        }

        #endregion//DataGridView

        #region Server Response

        //OFFERC DELETE
        public OfferCDeleteResponse OffersCDelete(OfferCDelete OD)
        {
            // Delete and create requests both pass true, true to run.
            return new Sever<OfferC, OfferCDeleteResponse>().run(OD, true, true);
        }

        //OFFERC CREATE
        public OfferCCreateResponse OfferCCreate(OfferCCreate O)
        {
            return new Sever<OfferC, OfferCCreateResponse>().run(O, true, true);
        }

        //OFFERC WAS READ
        public OfferCWasReadResponse OfferCWasRead(OfferCWasRead O)
        {
            // The read mark is sent with false, false, unlike delete and create.
            return new Sever<OfferC, OfferCWasReadResponse>().run(O, false, false);
        }
        #endregion
    }
}
