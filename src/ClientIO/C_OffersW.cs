/*
 * Loads wine offers from a local SQLite table and either shows them in a DataGridView or only sets
 * a tab icon. An offer is listed only if it is not hidden and still valid, and it is one of these:
 * marked my, active and linked to an active request of mine, active and public, or has a chat with
 * the current user. OffersWList (filtered by wine colour and combo boxes) and OffersWSearch
 * (filtered by checked varieties) both build the SQL, deserialize each row's JSON into an OfferW,
 * turn it into a GOffers record, and put offers with a bold chat or an answer at the front. For a
 * grid, they rebuild the columns on the calling thread, copy the records into the static
 * lxgoffers, and start a background thread (OffersWListA or OffersWListAS). That thread builds the
 * rows and adds them to the grid through Invoke, then restores the saved current row and scroll
 * position from static fields. Three small wrappers send create, delete and was-read requests
 * through Sever.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Globalization;
using Newtonsoft.Json;
using System.Threading;
using QuameLin;
using StructuriesObjects;
using static QuameLin.ProgramProp;
using ChatIO;
using ServerIO;

namespace ClientIO
{
    /// <summary>
    /// Client Input Output - Offers of wines
    /// </summary>
    public class C_OffersW
    {
        /// <summary>
        /// Marker set by a badge run of OffersWList (no grid). It becomes "**" when a row's state
        /// is "A" and "*" when a row has a bold chat, and the tab image index is chosen from it.
        /// OffersWList only sets it and never resets it, so it keeps its value between calls on the
        /// same instance.
        /// </summary>
        public string Tag = "";

        /// <summary>
        /// Shared by every instance and by the fill thread: the list and search calls both hand
        /// the thread a snapshot.
        /// </summary>
        public static List<GOffers> lxgoffers = null;
        /// <summary>
        /// Index of the grid's current row, saved before a rebuild. The worker thread uses it to
        /// size its first batch and to reselect that row, after clamping it to RowCount - 1.
        /// </summary>
        public static int currow = 0;
        /// <summary>
        /// First visible row index saved before a rebuild, stored as 0 when the grid reports -1.
        /// The worker restores it once all rows are added.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;
        /// <summary>
        /// Current user id as text, "0" without a session. It is set on the calling thread before
        /// the worker starts and is spliced into the worker's chat count and chat style queries.
        /// </summary>
        public static string MyId = "0";

        /// <summary>
        /// Builds the offer query for one wine colour, matching white_red_rose against
        /// _VARIETY.white_red_rose. With dgw null, the combo boxes are not read, no records are
        /// kept, and only tabpage's icon changes. With a grid, the started fill thread is handed
        /// back through ltread.
        /// </summary>
        public void OffersWList(ref Thread ltread, TabPage tabpage, PredefinedListResponse objekty, DataGridView dgw, List<GOffers> xgoffers, ComboBox comboAction, ComboBox cmbCategory, ComboBox cmbVariety, ComboBox cmbOrigin, ComboBox cmbAlcohoContent, int order, int white_red_rose)
        {
            // Every condition is appended with a leading " AND ", because the base query already
            // ends in its own WHERE on the variety colour.
            string morder, where = "", and = " AND ";
            int fc = -1;

            if (dgw != null)
            {
                // currow defaults to the first row. CurrentRow is null when the grid has no rows;
                // the catch then leaves currow at 0.
                currow = 0;
                try { int rowindex = dgw.CurrentRow.Index; currow = dgw.CurrentRow.Index; } catch (NullReferenceException) { }
                // FirstDisplayedScrollingRowIndex is -1 for an empty grid. Storing 0 instead keeps
                // the later restore on a valid index.
                if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
                else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

                dgw.Tag = "";
                // Clearing leaves zero columns, so the status image column "S" is always added
                // back as column 0, ahead of the property columns added after the query.
                dgw.Columns.Clear();
                if (dgw.ColumnCount == 0)
                {
                    DataGridViewImageColumn dc = null;
                    System.Drawing.Bitmap Logo = null;

                    dc = new DataGridViewImageColumn();
                    Logo = (System.Drawing.Bitmap)ProgramProp.RSM.GetObject("noread");
                    dc.DataPropertyName = "S";
                    dc.Name = "S";
                    dc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    dc.ToolTipText = "Status";
                    dc.Width = 30;
                    dgw.Columns.Add(dc);

                }
                // Unbinds any data source and empties the caller's list, so it ends up holding
                // only this query's records.
                dgw.DataSource = null;
                xgoffers.Clear();
            }
            // Order 0 sorts by was_read ascending; any other value lists the newest offer ids
            // first.
            if (order == 0) morder = " order by offerw.was_read asc";
            else morder = " order by offerw.id desc "; //order <= 2

            where = "";  

            where = where + " AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' "; // only valid offers

            where = where + " AND (offerw.is_hidden = 0) " + // is not hidden
              " AND (( offerw.my = 1 ) " + // my
              " OR ( offerw.active = 1 AND offerw.id_inquiry = requestw.id ) " + // not my and my interest
              " OR ( offerw.active = 1 AND offerw.is_public = 1 ) " + // public
              " OR ( offerw.id = chat.id_offer AND chat.id_client = " + (SessionID.user == null ? "0" : SessionID.user.id.ToString()) + ") )"; // or my chat 

            // Combo filters apply only to grid runs. A badge run checks every visible offer of the
            // colour.
            if (dgw != null)
            {

                // Action index 1 keeps only offers marked my, index 2 only offers not marked my,
                // and any other index keeps both.
                if (comboAction.SelectedIndex == 1) where = where + " AND ( offerw.my = 1 ) ";
                if (comboAction.SelectedIndex == 2) where = where + " AND ( offerw.my = 0 ) ";

                // A SelectedValue of 0 or less means no origin filter. The cast assumes
                // SelectedValue holds an int.
                if ((int)cmbOrigin.SelectedValue > 0)
                {
                    // The origin named "EU" widens to a list: the selected id, then every origin
                    // whose eu flag is set. For example, selected 9 with EU origins 3 and 4 gives
                    // "offerw.id_origin IN (9 , 3 , 4)".
                    if ((objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out Origin origin) ? origin.name : "").Equals("EU"))
                    {
                        string _lEU = cmbOrigin.SelectedValue.ToString();

                        foreach (KeyValuePair<int, StructuriesObjects.Origin> kvp in objekty._ORIGIN)
                            if (kvp.Value.eu.Equals(true))
                            {
                                // _lEU starts with the selected id and so is never empty here,
                                // which puts " , " before each added id.
                                _lEU = _lEU + (_lEU.Equals("") ? "" : " , ") + kvp.Value.id.ToString();
                            }
                        where = where + and + " offerw.id_origin IN (" + _lEU + ") ";
                    }
                    else
                        where = where + and + "offerw.id_origin = " + cmbOrigin.SelectedValue.ToString();
                }
                // Category and variety each match a single id; a value of 0 or less skips the
                // filter.
                if ((int)cmbCategory.SelectedValue > 0)
                {
                    where = where + and + "offerw.id_category = " + cmbCategory.SelectedValue.ToString();
                }
                if ((int)cmbVariety.SelectedValue > 0)
                {
                    where = where + and + "offerw.id_variety = " + cmbVariety.SelectedValue.ToString();
                }              
                    string AlcoholC = "";
                if ((int)cmbAlcohoContent.SelectedValue > 0)
                {
                    // Builds a range label. min 11 and max 13 give "11-13". A min with no value
                    // gives "<13", because its ToString is empty. Only a min gives "11-".
                    AlcoholC = objekty._ALCOHOL_CONTENT.TryGetValue((int)cmbAlcohoContent.SelectedValue, out AlcoholContent _alcohol_content)
                        ? (string.IsNullOrEmpty(_alcohol_content.min.ToString()) ? "<" : _alcohol_content.min.ToString() + "-") + _alcohol_content.max.ToString() : "";
                    // With both bounds the range is inclusive. A missing min gives a strict "<
                    // max", otherwise a strict "> min". Bounds are written in the invariant
                    // culture as "00.00", so 9.5 becomes "09.50" and the SQL gets a decimal point
                    // whatever the user's culture.
                    if ((_alcohol_content.min.HasValue && _alcohol_content.max.HasValue)) where = where + and + "( offerw.alcohol_content >= " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.min) + " AND offerw.alcohol_content <= " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.max) + " )";
                    else if (!_alcohol_content.min.HasValue) where = where + and + "( offerw.alcohol_content < " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.max) + " )";
                    else where = where + and + "( offerw.alcohol_content > " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.min) + " )";
                }
            }

            try
            {
                // Db.ConC is the shared connection. The command is disposed by using, and the
                // reader is closed explicitly after the loop.
                using (SQLiteCommand cmd = Db.ConC.CreateCommand())
                {
                    string AlcoholC = "";
                    // DISTINCT folds the duplicates the outer joins create when one offer has
                    // several chat rows. The INNER JOIN on _VARIETY both applies the colour filter
                    // and drops offers whose variety has no row there. The chat and requestw joins
                    // supply the columns the visibility conditions in where test.
                    cmd.CommandText = "SELECT DISTINCT offerw.id,offerw.was_read, offerw.json FROM offerw LEFT OUTER join chat on chat.id_offer = offerw.id  AND chat.type = 1 " +
                         " LEFT OUTER join requestw on requestw.id = offerw.id_inquiry AND requestw.my = 1 AND requestw.active = 1  INNER JOIN _VARIETY on offerw.id_variety = _VARIETY.id where _VARIETY.white_red_rose = " + white_red_rose.ToString() + where + morder;

                    SQLiteDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {

                        // The json column holds the whole offer; only was_read is read separately
                        // from the row.
                        string json = (string)dr["json"];
                        OfferW obj = JsonConvert.DeserializeObject<OfferW>(json);

                        // A lookup falls back to an empty string when the id is missing from the
                        // predefined lists.
                        string variety = objekty._VARIETY.TryGetValue(obj.id_variety, out Variety value) ? value.name : "";
                        string parity = objekty._PARITY.TryGetValue(obj.id_parity, out Parity _parity) ? _parity.name : "";
                        string origin = objekty._ORIGIN.TryGetValue(obj.id_origin, out Origin _origin) ? _origin.name : "";
                        string currency = objekty._CURRENCY.TryGetValue(obj.id_currency, out Currency _currency) ? _currency.name : "";

                        if (AlcoholC.Length > 0)
                            if (AlcoholC.Substring(AlcoholC.Length - 1, 1).Equals("-"))
                                AlcoholC = ">" + AlcoholC.Replace("-", "");

                        // A zero quantity shows blank. Otherwise group separators follow the
                        // current culture, e.g. 12000 shows as "12,000" under an English culture.
                        string quantity = obj.quantity == 0 ? "" : string.Format("{0:0,0}", obj.quantity);
                        bool bblod = false;
                        bool expired = false;
                        bool? answer = false;
                        // Queries this user's offer chats (type 1) for the offer. The returned
                        // flag marks a bold chat, and answer and expired come back through ref.
                        // Without a session the client id -1 is used.
                        bblod = Util_Chats.GetChatBold_Expired((int)ChatType.OfferW, false, ref answer, ref expired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = " + obj.id.ToString() + " and id_client = " + (SessionID.user == null ? "-1" : SessionID.user.id.ToString()));
                        // Whole days left until valid_until, truncated toward zero: 2 days 20
                        // hours gives 2, and a time a few hours past today still gives 0.
                        int lV = (obj.valid_until).Subtract(DateTime.Now).Days;
                        // was_read is NULL for an unread offer and stays null here; the state
                        // helper receives it as is.
                        DateTime? was_read = (dr[1] != DBNull.Value) ? Convert.ToDateTime(dr["was_read"]) : (DateTime?)null;
                        string Fjmeno = "";
                        // State code for the row. "A" counts as an answer below, and the worker
                        // later turns the code into the status icon and tooltip.
                        string READ_STATE = new Util_State().GetOfferWState(was_read, obj);                       

                        // Badge run: the scan stops at the first row that decides the marker, so
                        // later rows are never checked. An "A" row sets "**". A bold chat sets "*"
                        // unless "**" is already there.
                        if (dgw == null)
                        {
                            if (READ_STATE == "A") // answer
                            {
                                Tag = "**";
                                break;
                            }
                            else
                            {
                                if (bblod == true)
                                    if (!Tag.Equals("**"))
                                    {
                                        Tag = "*";
                                        break;
                                    }
                            }
                        }

                        // Flags for Util.IsSetNotify: the first two are on, only the colour flag
                        // matching white_red_rose (1, 2 or 3) is on, and the mixed and all-colour
                        // flags are off.
                        bool NotifyAC = true;
                        bool NotifyS = true;

                        bool NotifyWhite = false;
                        bool NotifyRose = false;
                        bool NotifyRed = false;
                        bool NotifyRed_Rose = false;
                        bool NotifyWhite_Rose = false;
                        bool NotifyAll = false;

                        NotifyWhite = (white_red_rose == 1);
                        NotifyRose = (white_red_rose == 2);
                        NotifyRed = (white_red_rose == 3);

                        bool? MWSN = new bool?();
                        // The result stays nullable and is stored as MWNS, null included.
                        MWSN = Util.IsSetNotify(obj.id
                            , NotifyAC, NotifyS
                            , NotifyRed_Rose, NotifyWhite_Rose, NotifyAll
                            , NotifyWhite, NotifyRose, NotifyRed
                            , obj.id_origin, obj.id_variety, obj.basic_for_sparkling);
                        if (dgw != null)
                        {
                            // Offers with a bold chat or answer are inserted at index 0 and head
                            // the list, the last one read ending up first; the others keep query
                            // order. Price is rounded to two decimals and alcohol to one by
                            // formatting and reparsing in the current culture, e.g. 7.456 becomes
                            // 7.46. PUBLIC and SELECT are null for offers not marked my, which the
                            // worker shows as blank cells.
                            if (bblod || (answer == true))
                                xgoffers.Insert(0, new GOffers
                                {
                                    READ_STATE1 = READ_STATE ,
                                    MWNS = MWSN,
                                    ID = obj.id,
                                    V = lV,
                                    VARIETY = variety,
                                    QUANTITY = quantity,
                                    ORIGIN = origin,
                                    CURRENCY = currency,
                                    PRICE = decimal.Parse(obj.price.ToString("0.00")),
                                    PARITY = parity,
                                    PLACE = obj.place,
                                    ALCOHOL = decimal.Parse(obj.alcohol_content.ToString("0.0")),
                                    PUBLIC = obj.my ? obj.is_public : new bool?(),
                                    SELECT = obj.my ? false : new bool?()
                                });

                            else
                                xgoffers.Add(new GOffers
                                {
                                    READ_STATE1 = READ_STATE,
                                    MWNS = MWSN,
                                    ID = obj.id,
                                    V = lV,
                                    VARIETY = variety,
                                    QUANTITY = quantity,
                                    ORIGIN = origin,
                                    CURRENCY = currency,
                                    PRICE = decimal.Parse(obj.price.ToString("0.00")),
                                    PARITY = parity,
                                    PLACE = obj.place,
                                    ALCOHOL = decimal.Parse(obj.alcohol_content.ToString("0.0")),
                                    PUBLIC = obj.my ? obj.is_public : new bool?(),
                                    SELECT = obj.my ? false : new bool?()
                                });
                        }
                        fc++;
                    }
                    dr.Close();
                }
            }
            catch (SQLiteException ex)
            {
                // SQL errors are only written to the console. The grid or badge is still updated
                // with the rows read before the error.
                Console.WriteLine(ex.ToString());
            }
            if (dgw == null)
            {
                // Invoke runs the change on the thread that owns tabpage, so a badge run may come
                // from a background thread. Index 0 stands for "*", 1 for "**", and -1 (no image)
                // otherwise.
                tabpage.Invoke((Action)delegate
                {
                    tabpage.ImageIndex = Tag == "*" ? 0 : Tag == "**" ? 1 : -1;
                });
            }
            else
            {
                // The grid stays hidden until the worker's first batch or final add, so half-built
                // rows are never shown.
                dgw.Rows.Clear();
                dgw.Visible = false;

                MyId = "0";
                if (SessionID.user != null) MyId = SessionID.user.id.ToString();

                // Adds one text column per public GOffers property, named after it. The worker
                // fills cells from cell 1 onward in the same reflection order, so column positions
                // follow the property order.
                foreach (PropertyInfo prop in typeof(GOffers).GetProperties())
                {
                    dgw.Columns.Add(prop.Name, prop.Name);
                }
                // Hides the first property's column. The worker still reads that column to pick
                // the icon in column 0.
                dgw.Columns[1].Visible = false;
                // One width per column by index, image column first; each width is also the
                // column's minimum width. clen has 21 entries, so the grid can hold at most 21
                // columns.
                int[] clen = new int[21]     { 21, 120        , 60      ,  45,      70,   185      ,  100,      100,     80,       89,      55,     55,      76,      65,     60,        60,        1,  1,  1,  1,  1 };
                int i = 0;
                foreach (DataGridViewColumn col in dgw.Columns)
                {
                    col.HeaderCell.Style.Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold);
                    // Only the last column is left editable; every other column is read-only.
                    col.ReadOnly = dgw.ColumnCount == (i + 1) ? false : true;
                    col.MinimumWidth = clen[i];
                    col.Width = clen[i++];
                }
                dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
                dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
                dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_HL";
                dgw.Columns[1].Visible = false;

                dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";

                // Runs after all columns exist and carry their names, so a stored layout can apply
                // to them.
                Util_Tables.LoadLayoutDatagrid(dgw);

                // The worker reads this copy rather than the caller's list, which the next call
                // clears. The GOffers objects themselves are shared by both lists.
                lxgoffers = xgoffers.ToList();

                // A background thread does not keep the process alive. The grid goes in as the
                // thread argument, and ltread gives the caller the thread handle.
                ltread = new Thread(OffersWListA);
                ltread.Name = "myThread";
                ltread.IsBackground = true;
                ltread.Start(dgw);                
            }
        }

        /// <summary>
        /// Insert offer rows with detail columns and then also the chat button
        /// </summary>
        /// <param name="ldgw">ldgw</param>
        public static void OffersWListA(object ldgw)
        {
            // Finished rows collect here off the grid and reach it in at most two Invoke batches.
            var rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {               
                // foreach holds the list it started on, so a later call assigning a new lxgoffers
                // does not change this enumeration.
                foreach (GOffers WinRED in lxgoffers)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgw);

                    // Cell 0 is the status image. The GOffers property values fill cells 1 onward.
                    row.Cells[0].Value = null;

                    int ClID = 1;
                    foreach (PropertyInfo prop in WinRED.GetType().GetProperties())
                    {
                        row.Cells[ClID++].Value = prop.GetValue(WinRED, null);
                    }

                    try
                    {
                        // First batch: while the grid is hidden and empty, once more than
                        // max(currow, 25) rows are built, they are added and the grid is shown.
                        // The user then sees a screen of rows early, with the saved current row
                        // among them. With currow 0 the flush happens at 26 collected rows, with
                        // currow 40 at 41. After that RowCount is nonzero, so this block does not
                        // run again.
                        if (dgw.Visible == false)
                            if (rows.Count > (currow > 25 ? currow : 25) && dgw.RowCount == 0)
                            {
                                dgw.Invoke((Action)delegate { dgw.Rows.AddRange(rows.ToArray()); });
                                rows.Clear();

                                dgw.Invoke((Action)delegate { dgw.Visible = true; });

                                // Clamps currow to the last row before selecting it.
                                currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
                                if (dgw.CurrentRow != null) dgw.Invoke((Action)delegate { dgw.CurrentCell = dgw.Rows[currow].Cells[0]; });
                            }
                    }
                    catch (NullReferenceException)
                    {
                    }

                    // The state text in cell 1 picks the icon and tooltip for cell 0. Without it,
                    // cell 0 becomes an empty text cell in place of the image cell.
                    if (row.Cells[1].Value != "")
                    {
                        row.Cells[0].Value = new Util_State().GetPictureState(row.Cells[1].Value.ToString());
                        row.Cells[0].ToolTipText = new Util_State().GetTootipState(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                        textBoxCell0.Value = "";
                        GridCell.Set(row.Cells, 0, textBoxCell0);

                    }
                    // Cell 2 holds a nullable flag: null becomes a blank read-only text cell, and
                    // a value becomes a read-only centred checkbox showing it.
                    if (row.Cells[2].Value == null)
                    {
                        DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                        textBoxCell0.Value = "";
                        row.Cells[2].ReadOnly = true;
                        GridCell.Set(row.Cells, 2, textBoxCell0);
                    }
                    else
                    {
                        DataGridViewCheckBoxCell checkboxcell = new DataGridViewCheckBoxCell();
                        checkboxcell.Value = row.Cells[2].Value;
                        GridCell.Set(row.Cells, 2, checkboxcell);
                        row.Cells[2].ReadOnly = true;
                        row.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }

                    // The last column's value decides the row kind. Null gives a row Tag of "" and
                    // a blank read-only cell. A value tags the row "M" and makes the cell an
                    // editable checkbox that starts unchecked, the only editable cell in the row.
                    // The column three from the end then becomes a read-only checkbox showing its
                    // own value.
                    if (row.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        row.Tag = "";
                        row.Cells[dgw.ColumnCount - 1].Value = null;
                        DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                        textBoxCell0.Value = "";
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, textBoxCell0);
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = true;
                    }
                    else
                    {
                        row.Tag = "M";
                        DataGridViewCheckBoxCell checkboxcell = new DataGridViewCheckBoxCell();
                        GridCell.Set(row.Cells, dgw.ColumnCount - 1, checkboxcell);
                        row.Cells[dgw.ColumnCount - 1].Value = false;
                        row.Cells[dgw.ColumnCount - 1].ReadOnly = false;
                        row.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        checkboxcell = new DataGridViewCheckBoxCell();
                        checkboxcell.Value = row.Cells[dgw.ColumnCount - 3].Value;
                        GridCell.Set(row.Cells, dgw.ColumnCount - 3, checkboxcell);
                        row.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                        row.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    }
                    row.Cells[dgw.ColumnCount - 1].Style.ForeColor = row.Cells[dgw.ColumnCount - 1].Style.BackColor = System.Drawing.Color.White;

                    int c = 0;
                    // Counts this user's offer chats for the offer id in cell 3 (the third
                    // property). c stays 0, so only this count decides whether the row gets a chat
                    // button.
                    int l = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 1 and id_client = " + MyId + " and id_offer = " + row.Cells[3].Value?.ToString() + " ) ");

                    if((c+l)>0)
                    {
                        bool bblod = false;
                        bool expired = false;
                        bool? answer = false;

                        // Same bold and answer query as in the list pass, used here to style the
                        // button.
                        bblod = Util_Chats.GetChatBold_Expired((int)ChatType.OfferW,false, ref answer, ref expired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = " + row.Cells[3].Value?.ToString() + " and id_client = " + MyId);
                        DataGridViewButtonColumn btn = new DataGridViewButtonColumn();
                        btn.Name = "CHAT";
                        btn.Text = "CHAT";
                        btn.ToolTipText = "CHAT";
                        btn.Visible = true;
                        DataGridViewButtonCell button = new DataGridViewButtonCell();
                        button.Value = btn;
                        {
                            // The column two from the end turns into a "CHAT" button. A bold chat
                            // makes its font bold. An answer gives it a popup flat style and the
                            // expiration colour, kept when the row is selected.
                            GridCell.Set(row.Cells, dgw.ColumnCount - 2, button);
                            row.Cells[dgw.ColumnCount - 2].Value = "CHAT";
                            if (bblod || (answer == true))
                            {
                                DataGridViewCellStyle cellstyle = new DataGridViewCellStyle();
                                if (bblod) cellstyle.Font = new System.Drawing.Font(dgw.Font, System.Drawing.FontStyle.Bold);

                                if (answer == true)
                                {
                                    ((DataGridViewButtonCell)row.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;
                                    cellstyle.BackColor = QuameLin.ValidColor.expiration;
                                    cellstyle.SelectionForeColor = System.Drawing.Color.Black;
                                    cellstyle.SelectionBackColor = QuameLin.ValidColor.expiration;
                                }
                                row.Cells[dgw.ColumnCount - 2].Style = cellstyle;
                            }
                            row.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";
                        }
                    }
                    rows.Add(row);
                }
              
                // Adds every row the first batch did not take, or all rows when the list was too
                // short for a first batch.
                dgw.Invoke((Action)delegate { dgw.Rows.AddRange(rows.ToArray()); });
                dgw.Invoke((Action)delegate { dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable; });
                
                // With no rows, RowCount - 1 is -1, but CurrentRow is then null, so no cell is
                // selected.
                currow = (currow > dgw.RowCount - 1) ? dgw.RowCount - 1 : currow;
                if (dgw.CurrentRow != null) dgw.Invoke((Action)delegate { dgw.CurrentCell = dgw.Rows[currow].Cells[0]; });

                // Shows the grid here as well, for lists too short to trigger the first batch.
                dgw.Invoke((Action)delegate { dgw.Visible = true; });                

                dgw.Invoke((Action)delegate { dgw.ScrollBars = ScrollBars.Both; });               

                // Restores the saved scroll position, clamped to the last row: a saved 50 with 30
                // rows scrolls to 29.
                if (dgw.RowCount > 0)
                {
                    if (dgw.RowCount <= lFirstDisplayedScrollingRowIndex)
                        lFirstDisplayedScrollingRowIndex = dgw.RowCount - 1;

                    dgw.Invoke((Action)delegate { dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex; });
                }

            }
            catch (SQLiteException ex)
            {
                // Only logged; the method then still focuses the grid.
                Console.WriteLine(ex.ToString());
            }
            catch (ThreadInterruptedException)
            {
                // Sets the interrupt flag again so the interrupt is not lost, then returns without
                // focusing the grid.
                Thread.CurrentThread.Interrupt();
                return;
            }
            catch (ThreadAbortException)
            {
                // Ends the fill quietly. Rows from a first batch stay, and the grid is not
                // focused.
                return;
            }
            catch (ArgumentOutOfRangeException)
            {
                // Also ends without focusing; rows already added stay in the grid.
                return;
            }
            finally
            {

            }
            // Reached after a normal fill or a logged SQL error.
            dgw.Invoke((Action)delegate { dgw.Focus(); });
        }
        /// <summary>
        /// Delete passes both flags true, the same as create, and returns Sever's response
        /// directly.
        /// </summary>
        public OfferWDeleteResponse OffersDelete(OfferWDelete OD)
        {            
            return new Sever<OfferW, OfferWDeleteResponse>().run(OD, true, true);
        }
        public OfferWCreateResponse OfferWCreate(OfferWCreate O)
        {            
            return new Sever<OfferW, OfferWCreateResponse>().run(O, true, true);
        }
        /// <summary>
        /// The was-read request passes both flags false, unlike create and delete.
        /// </summary>
        public OfferWWasReadResponse OfferWWasRead(OfferWWasRead O)
        {            
            return new Sever<OfferW, OfferWWasReadResponse>().run(O, false, false);
        }

        /// <summary>
        /// Same flow as OffersWList, but filtered by the varieties checked in three lists and a
        /// sparkling-base box instead of colour, category and action combos. dgw must be given. A
        /// grid named "ldgw" runs as a badge: the marker goes into dgw.Tag and the method returns
        /// before building any columns or starting a thread.
        /// </summary>
        public void OffersWSearch(ref Thread ltread, PredefinedListResponse objekty, DataGridView dgw, List<GOffers> xgoffers, ComboBox cmbOrigin, ComboBox cmbAlcohoContent, int order, CheckedListBox checkedListBox04cVarietyW, CheckedListBox checkedListBox04cVarietyR, CheckedListBox checkedListBox04cVarietyO, CheckBox checkBasicForSparkling)
        {            
                // Read unconditionally, so dgw must not be null.
                if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1)) lFirstDisplayedScrollingRowIndex = 0;
                else lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;


                // Collects the keys of checked items from all three lists, each followed by a
                // comma, and closes the IN list with a 0. Checking 4 and 7 gives "IN (4,7,0)";
                // checking nothing adds no variety filter.
                string inV = "";
                foreach (Glist item in checkedListBox04cVarietyW.CheckedItems)
                    inV = inV + item.key.ToString() + ",";
                foreach (Glist item in checkedListBox04cVarietyR.CheckedItems)
                    inV = inV + item.key.ToString() + ",";
                foreach (Glist item in checkedListBox04cVarietyO.CheckedItems)
                    inV = inV + item.key.ToString() + ",";
                if (!string.IsNullOrEmpty(inV)) inV = " AND offerw.id_variety IN (" + inV + "0) ";
                // Appended to inV, so the condition reaches where even when no variety is checked,
                // since inV is then non-empty.
                if (checkBasicForSparkling.Checked)
                {
                    inV = inV + " AND basic_for_sparkling = 1 ";
                }


            currow = 0;
            try { int rowindex = dgw.CurrentRow.Index; currow = dgw.CurrentRow.Index; } catch (NullReferenceException) { }
                dgw.Tag = "";
                // Rebuilds column 0 as the status image column, as in OffersWList.
                dgw.Columns.Clear();
                if (dgw.ColumnCount == 0)
                {
                    DataGridViewImageColumn dc = null;
                    System.Drawing.Bitmap Logo = null;

                    dc = new DataGridViewImageColumn();
                    Logo = (System.Drawing.Bitmap)ProgramProp.RSM.GetObject("noread");
                    dc.DataPropertyName = "S";
                    dc.Name = "S";
                    dc.ToolTipText = "Status";
                    dc.Width = 30;
                    dgw.Columns.Add(dc);
                }
                string morder;
                if (order == 0) morder = " order by offerw.was_read asc";
                else morder = " order by offerw.id desc"; //order <= 2
                dgw.DataSource = null;
                xgoffers.Clear();

                // Here where starts its own WHERE, because this query has no colour condition. The
                // same visibility rules follow.
                string where = "", and = " AND ";                               

                where = " where " +
                "(offerw.is_hidden = 0) " + // is not hidden
                " AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' " + // only valid offers 
                " AND (( offerw.my = 1 ) " + // my
                " OR ( offerw.active = 1 AND offerw.id_inquiry = requestw.id ) " + // not my and my interest
                " OR ( offerw.active = 1 AND offerw.is_public = 1 ) " + // public
                " OR ( offerw.id = chat.id_offer AND chat.id_client = " + (SessionID.user == null ? "0" : SessionID.user.id.ToString()) + ") )"; // or my chat 

                // Same origin handling as OffersWList, including the "EU" widening.
                if ((int)cmbOrigin.SelectedValue > 0)
                {
                    if ((objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out Origin origin) ? origin.name : "").Equals("EU"))
                    {
                        string _lEU = cmbOrigin.SelectedValue.ToString();

                        foreach (KeyValuePair<int, StructuriesObjects.Origin> kvp in objekty._ORIGIN)
                            if (kvp.Value.eu.Equals(true))
                            {
                                _lEU = _lEU + (_lEU.Equals("") ? "" : " , ") + kvp.Value.id.ToString();
                            }
                        where = where + and + " offerw.id_origin IN (" + _lEU + ") ";
                    }
                    else
                        where = where + and + "offerw.id_origin = " + cmbOrigin.SelectedValue.ToString();
                }
               
                string AlcoholC = "";
                // Same alcohol ranges and invariant "00.00" bounds as OffersWList.
                if ((int)cmbAlcohoContent.SelectedValue > 0)
                {
                    AlcoholC = objekty._ALCOHOL_CONTENT.TryGetValue((int)cmbAlcohoContent.SelectedValue, out AlcoholContent _alcohol_content)
                        ? (string.IsNullOrEmpty(_alcohol_content.min.ToString()) ? "<" : _alcohol_content.min.ToString() + "-") + _alcohol_content.max.ToString() : "";
                    if ((_alcohol_content.min.HasValue && _alcohol_content.max.HasValue)) where = where + and + "( offerw.alcohol_content >= " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.min) + " AND offerw.alcohol_content <= " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.max) + " )";
                    else if (!_alcohol_content.min.HasValue) where = where + and + "( offerw.alcohol_content < " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.max) + " )";
                    else where = where + and + "( offerw.alcohol_content > " + string.Format(CultureInfo.InvariantCulture, "{0:00.00}", _alcohol_content.min) + " )";
                }
                // The variety and sparkling conditions come last.
                if (!string.IsNullOrEmpty(inV)) where = where + inV;

                int fc = -1;
            try
            {
                using (SQLiteCommand cmd = Db.ConC.CreateCommand())
                    {
                        string variety = "";
                        string parity = "";
                        string origin = "";
                        string currency = "";
                        // There is no join on _VARIETY, so offers of every colour are kept, and an
                        // offer whose variety is not in the list gets a blank VARIETY.
                        cmd.CommandText = "SELECT DISTINCT offerw.id,offerw.was_read, offerw.json FROM offerw LEFT OUTER join requestw on requestw.id = offerw.id_inquiry AND requestw.my = 1 AND requestw.active = 1 " +
                            " LEFT OUTER join chat on chat.id_offer = offerw.id  AND chat.type = 1 "+ where + morder;

                        SQLiteDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                        string json = (string)dr["json"];
                    
                    OfferW obj = JsonConvert.DeserializeObject<OfferW>(json);

                        variety = objekty._VARIETY.TryGetValue(obj.id_variety, out Variety value) ? value.name : "";
                        parity = objekty._PARITY.TryGetValue(obj.id_parity, out Parity _parity) ? _parity.name : "";
                        origin = objekty._ORIGIN.TryGetValue(obj.id_origin, out Origin _origin) ? _origin.name : "";
                        currency = objekty._CURRENCY.TryGetValue(obj.id_currency, out Currency _currency) ? _currency.name : "";

                        string quantity = obj.quantity == 0 ? "" : string.Format("{0:0,0}", obj.quantity);
                        bool bblod = false;
                        bool expired = false;
                        bool? answer = false;
                        bblod = Util_Chats.GetChatBold_Expired((int)ChatType.OfferW, false, ref answer, ref expired,
                            " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = "
                            + obj.id.ToString()
                            + " and id_client = " + (SessionID.user == null ? "-1" : SessionID.user.id.ToString()));

                        DateTime? was_read = (dr[1] != DBNull.Value) ? Convert.ToDateTime(dr["was_read"]) : (DateTime?)null;

                        string READ_STATE = new Util_State().GetOfferWState(was_read, obj);                       

                        int lV = (obj.valid_until).Subtract(DateTime.Now).Days;
                        // Badge mode is keyed on the grid's name. dgw.Tag was set to "" above and
                        // gets "**" or "*" from the first row that decides it, as in OffersWList.
                        if (dgw.Name == "ldgw")
                        {
                            if (READ_STATE == "A") // answer
                            {
                                dgw.Tag = "**";
                                break;
                            }
                            else
                            {
                                if (bblod == true)
                                    if (!dgw.Tag.Equals("**"))
                                    {
                                        dgw.Tag = "*";
                                        break;
                                    }
                            }

                        }

                        // The notification setting by the colour of the offer's variety, as in OffersWList.
                        int wrr = value == null ? 0 : value.white_red_rose;
                        // A variety missing from the list gives wrr 0, which turns off all three
                        // colour flags.
                        bool? MWSN = Util.IsSetNotify(obj.id, true, true, false, false, false, wrr == 1, wrr == 2, wrr == 3, obj.id_origin, obj.id_variety, obj.basic_for_sparkling);
                        // Same ordering as OffersWList: offers with a bold chat or answer go to
                        // the front.
                        if (bblod || (answer == true))
                                xgoffers.Insert(0, new GOffers
                                {
                                    READ_STATE1 = READ_STATE,
                                    MWNS = MWSN,
                                    ID = obj.id,
                                    V = lV,
                                    VARIETY = variety,
                                    QUANTITY = quantity,
                                    ORIGIN = origin,
                                    CURRENCY = currency,
                                    PRICE = decimal.Parse(obj.price.ToString("0.00")),
                                    PARITY = parity,
                                    PLACE = obj.place,
                                    ALCOHOL = decimal.Parse(obj.alcohol_content.ToString("0.0")),
                                    PUBLIC = obj.my ? obj.is_public : new bool?(),
                                    SELECT = obj.my ? false : new bool?()
                                });

                            else
                                xgoffers.Add(new GOffers
                                {
                                    READ_STATE1 = READ_STATE,
                                    MWNS = MWSN,
                                    ID = obj.id,
                                    V = lV,
                                    VARIETY = variety,
                                    QUANTITY = quantity,
                                    ORIGIN = origin,
                                    CURRENCY = currency,
                                    PRICE = decimal.Parse(obj.price.ToString("0.00")),
                                    PARITY = parity,
                                    PLACE = obj.place,
                                    ALCOHOL = decimal.Parse(obj.alcohol_content.ToString("0.0")),
                                    PUBLIC = obj.my ? obj.is_public : new bool?(),
                                    SELECT = obj.my ? false : new bool?()
                                });
                        fc++;
                    }
                    dr.Close();
                    }

            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
        
            // The badge run ends here. dgw.Tag holds the marker, and the grid keeps only the
            // status image column.
            if (dgw.Name == "ldgw")
            {
                return;
            }

                dgw.Rows.Clear();
                dgw.Visible = false;

                MyId = "0";
                if (SessionID.user != null) MyId = SessionID.user.id.ToString();

                foreach (PropertyInfo prop in typeof(GOffers).GetProperties())
                {
                    dgw.Columns.Add(prop.Name, prop.Name);
                }
                // Hides the first property's column, whose text the worker still reads for the
                // icon.
                dgw.Columns[1].Visible = false;               
                // Same widths as OffersWList; the grid again can hold at most 21 columns.
                int[] clen =    { 21, 120        , 60      ,  45,      70,   185      ,  100,      100,     80,       89,      55,     55,      76,      65,     60,        60,        1,  1,  1,  1,  1 };
                int i = 0;
                foreach (DataGridViewColumn col in dgw.Columns)
                {
                    col.HeaderCell.Style.Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold);
                    col.ReadOnly = dgw.ColumnCount == (i + 1) ? false : true;
                    col.MinimumWidth = clen[i];
                    col.Width = clen[i++];

                }

                dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
                dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
                dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_HL";
                dgw.Columns[1].Visible = false;

                dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";

                Util_Tables.LoadLayoutDatagrid(dgw);

                // OffersWListAS reads this copy, not the caller's list.
                lxgoffers = xgoffers.ToList();

                // Starts OffersWListAS on a background thread, returned to the caller through
                // ltread.
                ltread = new Thread(OffersWListAS);
                ltread.Name = "myThread";
                ltread.IsBackground = true;
                ltread.Start(dgw);
        }

        /// <summary>
        /// Worker for OffersWSearch. It builds rows like OffersWListA, but also locks cells 0 to 9
        /// and, on rows without a last-column value, the cell three from the end. Its chat button
        /// column object is named "ChatButton".
        /// </summary>
        public static void OffersWListAS(object ldgw)
        {
            var rows = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;

            try
            {
                foreach (GOffers WinRED in lxgoffers)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    row.CreateCells(dgw);
                    
                    row.Cells[0].Value = null;
                    int ClID = 1;
                    foreach (PropertyInfo prop in WinRED.GetType().GetProperties())
                    {                       
                        row.Cells[ClID++].Value = prop.GetValue(WinRED, null);
                    }
                    try
                    {
                        // Same first-batch rule as OffersWListA: rows are shown once more than
                        // max(currow, 25) are ready and the grid is still empty.
                        if (dgw.Visible == false)
                            if (rows.Count > (currow > 25 ? currow : 25) && dgw.RowCount == 0)
                            {
                                dgw.Invoke((Action)delegate { dgw.Rows.AddRange(rows.ToArray()); });
                                rows.Clear();

                                dgw.Invoke((Action)delegate { dgw.Visible = true; });

                                currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
                                if (dgw.CurrentRow != null) dgw.Invoke((Action)delegate { dgw.CurrentCell = dgw.Rows[currow].Cells[0]; });
                            }
                    }
                    catch (NullReferenceException) { }

                    // The state text in cell 1 chooses the status icon and tooltip.
                    if (row.Cells[1].Value != "")
                    {
                        row.Cells[0].Value = new Util_State().GetPictureState(row.Cells[1].Value.ToString());
                        row.Cells[0].ToolTipText = new Util_State().GetTootipState(row.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                        textBoxCell0.Value = "";
                        GridCell.Set(row.Cells, 0, textBoxCell0);

                    }
                // A null in cell 2 gives a blank read-only cell; a value gives a read-only centred
                // checkbox.
                if (row.Cells[2].Value == null)
                {
                    DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                    textBoxCell0.Value = "";
                    row.Cells[2].ReadOnly = true;
                    GridCell.Set(row.Cells, 2, textBoxCell0);
                }
                else
                {
                    DataGridViewCheckBoxCell checkboxcell = new DataGridViewCheckBoxCell();
                    checkboxcell.Value = row.Cells[2].Value;
                    GridCell.Set(row.Cells, 2, checkboxcell);
                    row.Cells[2].ReadOnly = true;
                    row.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }

                // A null last value gives a plain row and locks the cell three from the end as
                // well. A value tags the row "M" with an editable unchecked checkbox.
                if (row.Cells[dgw.ColumnCount - 1].Value == null)
                {
                    row.Tag = "";
                    row.Cells[dgw.ColumnCount - 1].Value = null;
                    DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
                    textBoxCell0.Value = "";
                    GridCell.Set(row.Cells, dgw.ColumnCount - 1, textBoxCell0);
                    row.Cells[dgw.ColumnCount - 1].ReadOnly = true;
                    row.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                }
                else
                {
                    row.Tag = "M";
                    DataGridViewCheckBoxCell checkboxcell = new DataGridViewCheckBoxCell();
                    checkboxcell.Value = false;
                    GridCell.Set(row.Cells, dgw.ColumnCount - 1, checkboxcell);
                    row.Cells[dgw.ColumnCount - 1].ReadOnly = false;
                    row.Cells[dgw.ColumnCount - 1].Value = false;
                    row.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    checkboxcell = new DataGridViewCheckBoxCell();
                    checkboxcell.Value = row.Cells[dgw.ColumnCount - 3].Value;
                    GridCell.Set(row.Cells, dgw.ColumnCount - 3, checkboxcell);
                    row.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                    row.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                row.Cells[dgw.ColumnCount - 1].Style.ForeColor = row.Cells[dgw.ColumnCount - 1].Style.BackColor = System.Drawing.Color.White;

                // Cells 0 to 9 are read-only whatever the column settings, so on "M" rows the last
                // column stays the one cell the user can change.
                row.Cells[0].ReadOnly = true;
                row.Cells[1].ReadOnly = true;
                row.Cells[2].ReadOnly = true;
                row.Cells[3].ReadOnly = true;
                row.Cells[4].ReadOnly = true;
                row.Cells[5].ReadOnly = true;
                row.Cells[6].ReadOnly = true;
                row.Cells[7].ReadOnly = true;
                row.Cells[8].ReadOnly = true;
                row.Cells[9].ReadOnly = true;
                    
                    int around = 0;
                    // around stays 0, so only the count of this user's chats on the offer decides
                    // the button.
                    int around1 = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 1 and id_client = " + MyId + " and id_offer = " + row.Cells[3].Value?.ToString() + " ) ");
                    if (around + around1 > 0)
                    {
                        bool bblod = false;
                        bool expired = false;
                        bool? answer = false;
                        bblod = Util_Chats.GetChatBold_Expired((int)ChatType.OfferW, false, ref answer, ref expired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_offer = " + row.Cells[3].Value?.ToString() + " and id_client = " + MyId);
                        DataGridViewButtonColumn btn = new DataGridViewButtonColumn();
                        btn.Name = "ChatButton";
                        btn.Text = "CHAT";
                        btn.ToolTipText = "CHAT";
                        btn.Visible = true;
                        DataGridViewButtonCell button = new DataGridViewButtonCell();
                        button.Value = btn;
                        {
                            // Puts a "CHAT" button two columns from the end, bold for a bold chat
                            // and in the expiration colour for an answer.
                            GridCell.Set(row.Cells, dgw.ColumnCount - 2, button);
                            row.Cells[dgw.ColumnCount - 2].Value = "CHAT";
                            if (bblod || (answer == true))
                            {
                                DataGridViewCellStyle cellstyle = new DataGridViewCellStyle();
                                if (bblod) cellstyle.Font = new System.Drawing.Font(dgw.Font, System.Drawing.FontStyle.Bold);

                                if (answer == true)
                                {
                                    ((DataGridViewButtonCell)row.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;
                                    cellstyle.BackColor = QuameLin.ValidColor.expiration;
                                    cellstyle.SelectionForeColor = System.Drawing.Color.Black;
                                    cellstyle.SelectionBackColor = QuameLin.ValidColor.expiration;
                                }
                                row.Cells[dgw.ColumnCount - 2].Style = cellstyle;
                            }
                            row.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";
                        }
                    }
                    rows.Add(row);

                }

                // Adds the rows the first batch did not take.
                dgw.Invoke((Action)delegate { dgw.Rows.AddRange(rows.ToArray()); });
                dgw.Invoke((Action)delegate { dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable; });

                // Clamps the saved row, e.g. to 9 when it was 15 and only 10 rows came back.
                currow = (currow > dgw.RowCount - 1) ? dgw.RowCount - 1 : currow;
                if (dgw.CurrentRow != null) dgw.Invoke((Action)delegate { dgw.CurrentCell = dgw.Rows[currow].Cells[0]; });

                dgw.Invoke((Action)delegate { dgw.Visible = true; });

                dgw.Invoke((Action)delegate { dgw.ScrollBars = ScrollBars.Both; });

                // Restores the first visible row, clamped to the last row.
                if (dgw.RowCount > 0)
                {
                    if (dgw.RowCount <= lFirstDisplayedScrollingRowIndex)
                        lFirstDisplayedScrollingRowIndex = dgw.RowCount - 1;

                    dgw.Invoke((Action)delegate { dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex; });
                }

            }
            catch (SQLiteException ex)
            {
                // Only logged; the grid is still focused afterwards.
                Console.WriteLine(ex.ToString());
            }
            catch (ThreadInterruptedException)
            {
                // Restores the interrupt flag and, like OffersWListA, skips the final focus call.
                Thread.CurrentThread.Interrupt();
                return;
            }
            catch (ThreadAbortException)
            {
                // Ends without focusing; rows already added stay.
                return;
            }
            catch (ArgumentOutOfRangeException)
            {
                // Ends without focusing; rows already added stay.
                return;
            }
            finally
            {

            }
            // Reached after a normal fill or a logged SQL error.
            dgw.Invoke((Action)delegate { dgw.Focus(); });
        }
    }
}
