/*
 * Builds the inquiry list from the local SQLite store. RequestsCList and RequestsCListO each build
 * a WHERE clause from fixed visibility rules plus the filter combo boxes. They read the matching
 * requestc rows, deserialize each row's JSON into RequestC and turn it into a GRequestsC summary;
 * rows whose chat is flagged go to the front of the list. RequestsCList has two modes. With a
 * grid, it rebuilds the columns and passes the list to RequestsCListA on a background thread
 * through static fields. That thread builds the rows and adds them on the UI thread with Invoke.
 * With a null grid, it only picks a badge image for a tab page. RequestsCListO binds the list as
 * DataSource and then decorates the bound rows from a thread. The last three methods pass create,
 * delete and was-read messages to the server through ServerIO.Sever.
 */
using ChatIO;
using Newtonsoft.Json;
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ClientIO
{
    public class C_InquiryesC
    {
        /// <summary>
        /// Set only when RequestsCList runs without a grid: "**" when a row's state is "A", "*"
        /// when a row's chat is flagged. At the end, "*" selects tab image 0, "**" selects 1 and
        /// anything else selects -1.
        /// </summary>
        public string Tag = "";
        /// <summary>
        /// Scroll position saved before the grid is cleared. RequestsCListA restores it after the
        /// rows are added, capping it at the row count first.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex;
        /// <summary>
        /// The list RequestsCList hands to the worker thread. It is static because the thread entry
        /// point only receives the grid as its argument, so it must be assigned before the thread
        /// starts.
        /// </summary>
        public static List<GRequestsC> lxgrequestsc = null;
        /// <summary>
        /// Index of the selected row before the rebuild; 0 when there was none. After refilling, it
        /// is capped at RowCount - 1. It also sets when rows first appear: the grid is shown early
        /// once more than max(currow, 25) rows are buffered.
        /// </summary>
        public static int currow = 0;
        /// <summary>
        /// Current user id as text, or "-1" when there is no session user. RequestsCListA refreshes
        /// it for each row and puts it into the chat queries.
        /// </summary>
        public static string MyIdC = "0";

        /// <summary>
        /// Loads the visible, still-valid inquiries into xgrequestsc. With a grid, it also rebuilds
        /// the columns and starts RequestsCListA, returning that thread through ltread. With dgw
        /// null, no combo box is read and the method only sets the tab page's image index. The
        /// combo boxes' SelectedValue must be boxed ints, because they are cast directly.
        /// </summary>
        public void RequestsCList(
          ref Thread ltread,
          TabPage tabpage,
          PredefinedListResponse objekty,
          DataGridView dgw,
          List<GRequestsC> xgrequestsc,
          ComboBox comboAction,
          ComboBox cmbProductConcentrate,
          ComboBox cmbOrigin,
          ComboBox cmbPackaging,
          int order,
          int white_red_rose)
        {
            if (dgw != null)
            {
                // The grid reports -1 when no row is scrolled into view. In that case 0 is saved,
                // so the later restore always gets a usable index.
                if (dgw.FirstDisplayedScrollingRowIndex.Equals((int)-1))
                    lFirstDisplayedScrollingRowIndex = 0;
                else
                    lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;
                // Reset before reading, so a grid without a current row restores the selection to
                // row 0.
                currow = 0;
                try
                {
                    if (dgw.CurrentRow != null)
                    {
                        _ = dgw.CurrentRow.Index;
                        currow = dgw.CurrentRow.Index;
                    }
                }
                catch (NullReferenceException ex)
                {
                }
                // After Columns.Clear the column count is zero, so the status image column "S" is
                // always added back first and becomes column 0, ahead of the property columns
                // added later.
                dgw.Tag = "";
                dgw.Columns.Clear();
                if (dgw.ColumnCount == 0)
                {
                    DataGridViewImageColumn imageColumn;
                    imageColumn = new DataGridViewImageColumn();
                    imageColumn.DataPropertyName = "S";
                    imageColumn.Name = "S";
                    imageColumn.ToolTipText = "Status";
                    dgw.Columns.Add((DataGridViewColumn)imageColumn);
                }
                // The binding is dropped and the caller's list emptied so it is refilled from
                // scratch. This same list object is later published as lxgrequestsc.
                dgw.DataSource = null;
                xgrequestsc.Clear();
            }
            string str1;
            // Order 0 sorts by was_read ascending; any other value sorts by id, newest first.
            // Flagged rows are then inserted at index 0, which reverses their relative order.
            // Query order A, B, both flagged, ends up as B, A at the top.
            if (order == 0)
                str1 = " order by requestc.was_read asc";
            else
                str1 = " order by requestc.id desc ";
            // Every added filter joins with " AND "; the later reassignments keep the same text.
            string str3 = " AND ";
            // Base filter: the row is not hidden, and date(valid_until) falls today or later.
            // Today is written as yyyy-MM-dd so it compares as text with SQLite's date(). The row
            // must also match one of these: it is the user's own, it is active and public, it has
            // a chat of this user through the type-2 join, or the user has an offer on it. Without
            // a session user, the chat client id compared is 0.
            string str4 = " WHERE (requestc.is_hidden = 0)  AND " + " date(requestc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "'" + " AND (" + "( requestc.my = 1 ) " + " OR ( requestc.active = 1 AND requestc.is_public = 1 ) " + " OR ( requestc.id = chat.id_request AND chat.id_client = " + (ServerIO.SessionID.user == null ? "0" : ServerIO.SessionID.user.id.ToString()) + ")" + " OR ( offerc.id_inquiry = requestc.id and offerc.my = 1 )) ";
            if (dgw != null)
            {
                // Action index 1 keeps only the user's own inquiries and index 2 only other users'
                // inquiries. Any other index adds nothing.
                if (comboAction.SelectedIndex == 1)
                    str4 += " AND ( requestc.my = 1 ) ";
                if (comboAction.SelectedIndex == 2)
                    str4 += " AND ( requestc.my = 0 ) ";
                // The origin filter applies only to a positive selection other than 100, and has
                // three cases. The entry named "EU" expands to every eu origin. An eu member adds
                // the EU entry's key. Any other origin is matched together with 100. For example,
                // selecting member 7 when the EU item's key is 30 gives "requestc.id_origin IN
                // (7,30)".
                if ((int)cmbOrigin.SelectedValue > 0 && !cmbOrigin.SelectedValue.Equals(100))
                {
                    Origin origin1;
                    if ((objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out origin1) ? origin1.name : "").Equals("EU"))
                    {
                        // The list starts with the selected id, so each eu origin is appended
                        // after " , ". Selecting 30 with eu members 3 and 5 gives "30 , 3 , 5".
                        string str5 = cmbOrigin.SelectedValue.ToString();
                        foreach (KeyValuePair<int, Origin> keyValuePair in objekty._ORIGIN)
                        {
                            if (keyValuePair.Value.eu.Equals(true))
                            {
                                str5 += str5.Equals("") ? "" : " , ";
                                str5 += keyValuePair.Value.id.ToString();
                            }
                        }
                        str4 = str4 + str3 + " requestc.id_origin IN (" + str5 + ") ";
                        str3 = " AND ";
                    }
                    else
                    {
                        Origin origin2;
                        if (objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out origin2) ? origin2.eu : false)
                        {
                            // Finds the combo item whose text is exactly "EU" and reads its key;
                            // the combo items are Gcombo1 objects.
                            int key = ((Gcombo1)cmbOrigin.Items[cmbOrigin.FindStringExact("EU")]).key;
                            str4 = str4 + str3 + " requestc.id_origin IN (" + cmbOrigin.SelectedValue.ToString() + "," + key.ToString() + ") ";
                            str3 = " AND ";
                        }
                        else
                        {
                            // Non-EU origins always match 100 as well as the chosen id.
                            str4 = str4 + str3 + "requestc.id_origin IN ( 100," + cmbOrigin.SelectedValue.ToString() + ") ";
                            str3 = " AND ";
                        }
                    }
                }
                // A positive product-concentrate or packaging selection adds an equality test; 0
                // or less means no filter.
                if ((int)cmbProductConcentrate.SelectedValue > 0)
                {
                    str4 = str4 + str3 + "requestc.id_product_concentrate = " + cmbProductConcentrate.SelectedValue.ToString();
                    str3 = " AND ";
                }
                if ((int)cmbPackaging.SelectedValue > 0)
                    str4 = str4 + str3 + "requestc.id_packaging = " + cmbPackaging.SelectedValue.ToString();
            }
            try
            {
                using (SQLiteCommand sqLiteCommand = Db.ConC.CreateCommand())
                {
                    Origin origin = (Origin)null;
                    string str6 = "";
                    Currency currency = (Currency)null;
                    string str7 = "";
                    Concentrate concentrate = (Concentrate)null;
                    string str8 = "";
                    // DISTINCT is needed because the left joins to chat and offerc can repeat one
                    // request per matching chat or offer. Only id, was_read and json are selected,
                    // so those repeats collapse into one row.
                    string str9 = "SELECT DISTINCT requestc.id,requestc.was_read, requestc.json FROM requestc  LEFT OUTER join chat on chat.id_request = requestc.id AND chat.type = 2  LEFT OUTER join offerc on offerc.id_inquiry = requestc.id " + str4 + str1;
                    sqLiteCommand.CommandText = str9;
                    SQLiteDataReader reader = sqLiteCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        // The list is built from the JSON column, not from the table's other
                        // columns. Names for origin, currency and concentrate are looked up in
                        // objekty, and a missing key gives an empty string.
                        string str10 = (string)reader["json"];
                        RequestC requestC = JsonConvert.DeserializeObject<RequestC>(str10);
                        str6 = objekty._ORIGIN.TryGetValue(requestC.id_origin, out origin) ? origin.name : "";
                        str7 = objekty._CURRENCY.TryGetValue(requestC.id_currency, out currency) ? currency.name : "";
                        str8 = objekty._PRODUCT_CONCENTRATE.TryGetValue(requestC.id_product_concentrate, out concentrate) ? concentrate.name : "";
                        int num1 = 0;
                        DateTime? nullable3;
                        // A NULL was_read becomes a null DateTime?, which GetRequestCState
                        // receives as is.
                        if (reader[1] != DBNull.Value)
                            nullable3 = new DateTime?(Convert.ToDateTime(reader["was_read"]));
                        else
                            nullable3 = new DateTime?();
                        DateTime? nullable2 = nullable3;
                        // For the user's own inquiry, counts its active offers that are unread or
                        // were updated after they were read. An offer read at 10:00 and updated at
                        // 11:00 counts 1; one read at 12:00 counts 0.
                        if (requestC.my)
                        {
                            using (SQLiteCommand sqLiteCommand1 = Db.ConC.CreateCommand())
                            {
                                sqLiteCommand1.CommandText = "SELECT DISTINCT id,was_read, json FROM offerc where offerc.active = 1 and id_inquiry = " + requestC.id.ToString();
                                SQLiteDataReader sqLiteDataReader1 = sqLiteCommand1.ExecuteReader();
                                while (sqLiteDataReader1.Read())
                                {
                                    string str11 = (string)sqLiteDataReader1["json"];
                                    OfferC offerC = JsonConvert.DeserializeObject<OfferC>(str11);
                                    DateTime? nullable7;
                                    if (sqLiteDataReader1[1] != DBNull.Value)
                                        nullable7 = new DateTime?(Convert.ToDateTime(sqLiteDataReader1["was_read"]));
                                    else
                                        nullable7 = new DateTime?();
                                    DateTime? nullable6 = nullable7;
                                    int num3 = !(!nullable6.HasValue || !(nullable6.Value > offerC.updated)) ? 0 : 1;
                                    num1 += num3;
                                }
                            }
                        }
                        // Gets the row's state string. When it is empty, "*" replaces it if any
                        // offer was counted, so new offers still mark the row.
                        string str12 = new Util_State().GetRequestCState(nullable2, requestC);
                        if (str12.Equals(""))
                            str12 = num1 == 0 ? str12 : "*";
                        // A zero quantity shows as blank. Otherwise the "0,0" pattern adds group
                        // separators and forces at least two digits: 12500 gives "12,500" with a
                        // comma-grouping culture, and 5 gives "05".
                        string str13 = requestC.quantity == 0 ? "" : string.Format("{0:0,0}", requestC.quantity);
                        bool bChatOld = false;
                        bool bChatExpiration = false;
                        bool? sAction = new bool?(false);
                        // Looks up this user's type-2 chat for the request, using -1 when there is
                        // no user. The return value and sAction, filled by ref, decide whether the
                        // row is flagged.
                        bChatOld = Util_Chats.GetChatBold_Expired(1, false, ref sAction, ref bChatExpiration, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_request = " + requestC.id.ToString() + "  and id_client = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()));
                        // Whole days left until valid_until, truncated toward zero. 36 hours left
                        // gives 1, and 20 hours left gives 0.
                        int num2 = (int)requestC.valid_until.Subtract(DateTime.Now).TotalDays;
                        // In badge mode, the loop stops at the first row with state "A" (badge
                        // "**") or, failing that, at the first row with a flagged chat (badge
                        // "*"). That first hit decides the image.
                        if (dgw == null)
                        {
                            if (str12 == "A")
                            {
                                Tag = "**";
                                break;
                            }
                            if (bChatOld && !Tag.Equals("**"))
                            {
                                Tag = "*";
                                break;
                            }
                        }
                        // Only RSE, BLC and WTN vary, set by product concentrate id 1, 2 or 3. FLV
                        // is passed as true and the others as false. The result fills MWNS.
                        bool VTN = false;
                        bool ALC = false;
                        bool FLV = true;
                        bool PIL = false;
                        bool BLO = false;
                        bool BLC = false;
                        bool WTN = false;
                        bool RSE = false;
                        RSE = requestC.id_product_concentrate == 1;
                        BLC = requestC.id_product_concentrate == 2;
                        WTN = requestC.id_product_concentrate == 3;
                        bool? nullable9 = Util.IsSetNotify(requestC.id, VTN, ALC, BLC, WTN, RSE, FLV, PIL, BLO, 0, 0, false);
                        if (dgw != null)
                        {
                            bool? nullable10;
                            bool flag;
                            // A row is flagged when its chat is bold or sAction is true; a null
                            // sAction counts as false. Flagged rows go to the front, and others
                            // are appended in query order.
                            if (!bChatOld)
                            {
                                nullable10 = sAction;
                                bool? nullable5 = new bool?(true);
                                flag = nullable10.GetValueOrDefault() == nullable5.GetValueOrDefault() & nullable10.HasValue;
                            }
                            else
                                flag = true;
                            if (flag)
                                xgrequestsc.Insert(0, new GRequestsC()
                                {
                                    READ_STATE1 = str12,
                                    MWNS = nullable9,
                                    ID = requestC.id,
                                    V = num2,
                                    QUANTITY = str13,
                                    ORIGIN = str6,
                                    CURRENCY = str7,
                                    PRICE = decimal.Parse(requestC.price.ToString("0.00")),
                                    COLOR = str8,
                                    PUBLIC = !requestC.my ? new bool?() : new bool?(requestC.is_public),
                                    SELECT = !requestC.my ? new bool?() : new bool?(false)
                                });
                            else
                                xgrequestsc.Add(new GRequestsC()
                                {
                                    READ_STATE1 = str12,
                                    MWNS = nullable9,
                                    ID = requestC.id,
                                    V = num2,
                                    QUANTITY = str13,
                                    ORIGIN = str6,
                                    CURRENCY = str7,
                                    PRICE = decimal.Parse(requestC.price.ToString("0.00")),
                                    COLOR = str8,
                                    PUBLIC = !requestC.my ? new bool?() : new bool?(requestC.is_public),
                                    SELECT = !requestC.my ? new bool?() : new bool?(false)
                                });
                        }
                    }
                    // Also reached after a badge-mode break, so the reader is closed in either
                    // case.
                    reader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            if (dgw == null)
            {
                // Goes through Invoke so the image index is set on the thread that owns the tab
                // page.
                tabpage.Invoke((Action)(() => tabpage.ImageIndex = Tag == "*" ? 0 : (Tag == "**" ? 1 : -1)));
            }
            else
            {
                // The grid is cleared and hidden while it is rebuilt; RequestsCListA makes it
                // visible again.
                dgw.Rows.Clear();
                dgw.Visible = false;
                // Adds one text column per GRequestsC property after "S", so a cell's index is its
                // property's position plus one. RequestsCListA depends on this order. It reads
                // cell 1 as the state text, cell 2 as a nullable tick, cell 3 as the inquiry id,
                // and the last cells as the own-row checkboxes.
                foreach (PropertyInfo property in typeof(GRequestsC).GetProperties())
                    dgw.Columns.Add(property.Name, property.Name);
                dgw.Columns[1].Visible = false;
                // Default widths by column index, also used as minimum widths. The array must have
                // at least as many entries as the grid has columns.
                int[] numArray = new int[19]
                {
          (int) 21,
          (int) 120,
          (int) 60,
          (int) 45,
          (int) 70,
          (int) 100,
          (int) 76,
          (int) 100,
          (int) 69,
          (int) 74,
          (int) 74,
          (int) 76,
          (int) 65,
          (int) 60,
          1,
          1,
          1,
          1,
          1
                };
                int index = 0;
                foreach (DataGridViewColumn column in dgw.Columns)
                {
                    column.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                    // Only the last column stays editable; every other column is read-only.
                    column.ReadOnly = (dgw.ColumnCount == index + 1 ? 0 : 1) != 0;
                    column.MinimumWidth = numArray[index];
                    column.Width = numArray[index++];
                }
                dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
                dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
                dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_KG";
                dgw.Columns[1].Visible = false;
                dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";
                // Runs after the default widths and header texts are set.
                Util_Tables.LoadLayoutDatagrid(dgw);
                // The list must be published before the thread starts, because RequestsCListA
                // reads it from this static field. The thread is a background thread, so it does
                // not keep the process alive, and it is passed back through ltread.
                C_InquiryesC.lxgrequestsc = xgrequestsc;
                ltread = new Thread(new ParameterizedThreadStart(RequestsCListA));
                ltread.Name = "myThread";
                ltread.IsBackground = true;
                ltread.Start(dgw);
            }
        }

        /// <summary>
        /// Worker-thread body. For each summary it creates a row from the grid's column template
        /// and copies the properties into the cells by reflection. It then swaps in checkbox, text
        /// or button cells as needed and buffers the row. All UI changes go through Invoke. If the
        /// grid is still hidden and empty, a first batch is shown once the buffer passes
        /// max(currow, 25) rows. The rest is added in one AddRange at the end, followed by
        /// restoring the selection and scroll position.
        /// </summary>
        public static void RequestsCListA(object ldgw)
        {
            List<DataGridViewRow> dataGridViewRowList = new List<DataGridViewRow>();
            DataGridView dgw = (DataGridView)ldgw;
            try
            {
                foreach (GRequestsC xgrequestsC in C_InquiryesC.lxgrequestsc)
                {
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();
                    // The grid's columns, as set up by RequestsCList, serve as the template, so
                    // the cell count matches the column count.
                    dataGridViewRow.CreateCells((DataGridView)ldgw);
                    dataGridViewRow.Cells[0].Value = null;
                    int num = 1;
                    foreach (PropertyInfo property in xgrequestsC.GetType().GetProperties())
                        dataGridViewRow.Cells[num++].Value = property.GetValue(xgrequestsC, null);
                    try
                    {
                        // Early display: with currow 40, the first batch is added once 41 rows are
                        // buffered. With currow 3, the threshold is 25, so 26 rows are needed.
                        // Afterwards the grid is visible, so this branch never runs again.
                        bool flag = !dgw.Visible
                            && dataGridViewRowList.Count > (C_InquiryesC.currow > 25 ? C_InquiryesC.currow : 25)
                            && dgw.RowCount == 0;
                        if (flag)
                        {
                            dgw.Invoke((Action)(() => dgw.Rows.AddRange(dataGridViewRowList.ToArray())));
                            dataGridViewRowList.Clear();
                            dgw.Invoke((Action)(() => dgw.Visible = true));
                            // Keeps the restored selection inside the rows added so far.
                            C_InquiryesC.currow = C_InquiryesC.currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : C_InquiryesC.currow;
                            if (dgw.CurrentRow != null)
                                dgw.Invoke((Action)(() => dgw.CurrentCell = dgw.Rows[C_InquiryesC.currow].Cells[0]));
                        }
                    }
                    catch (NullReferenceException ex)
                    {
                    }
                    // A non-empty state string gives the row a status picture and tooltip. An
                    // empty one replaces cell 0 with an empty text cell, so no image is drawn.
                    if (dataGridViewRow.Cells[1].Value != "")
                    {
                        dataGridViewRow.Cells[0].Value = new Util_State().GetPictureState(dataGridViewRow.Cells[1].Value.ToString());
                        dataGridViewRow.Cells[0].ToolTipText = new Util_State().GetTootipState(dataGridViewRow.Cells[1].Value.ToString());
                    }
                    else
                    {
                        DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                        textBoxCell.Value = "";
                        GridCell.Set(dataGridViewRow.Cells, 0, (DataGridViewCell)textBoxCell);
                    }
                    // A null MWNS value shows as a blank read-only text cell; otherwise it becomes
                    // a centred, read-only checkbox.
                    if (dataGridViewRow.Cells[2].Value == null)
                    {
                        DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                        textBoxCell.Value = "";
                        dataGridViewRow.Cells[2].ReadOnly = true;
                        GridCell.Set(dataGridViewRow.Cells, 2, (DataGridViewCell)textBoxCell);
                    }
                    else
                    {
                        DataGridViewCheckBoxCell checkBoxCell = new DataGridViewCheckBoxCell();
                        checkBoxCell.Value = dataGridViewRow.Cells[2].Value;
                        GridCell.Set(dataGridViewRow.Cells, 2, (DataGridViewCell)checkBoxCell);
                        dataGridViewRow.Cells[2].ReadOnly = true;
                        dataGridViewRow.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    string str = "";
                    // A non-null last cell marks the user's own inquiry, since SELECT is null for
                    // other users' rows. For own rows, an active offer id is looked up using the
                    // inquiry id in cell 3.
                    if (dataGridViewRow.Cells[dgw.ColumnCount - 1].Value != null)
                        str = Util_Tables.GetField(" id FROM  offerc WHERE active = 1 and id_inquiry = " + dataGridViewRow.Cells[3].Value.ToString());
                    // Other users' rows get Tag "" with blank, read-only last and fourth-from-last
                    // cells. Own rows get Tag "M" and three checkboxes: an editable, unchecked
                    // SELECT; the third-from-last cell showing its own value; and the
                    // fourth-from-last cell ticked when an active offer exists.
                    if (dataGridViewRow.Cells[dgw.ColumnCount - 1].Value == null)
                    {
                        dataGridViewRow.Tag = "";
                        DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                        textBoxCell.Value = "";
                        GridCell.Set(dataGridViewRow.Cells, dgw.ColumnCount - 1, (DataGridViewCell)textBoxCell);
                        dataGridViewRow.Cells[dgw.ColumnCount - 1].ReadOnly = true;
                        dataGridViewRow.Cells[dgw.ColumnCount - 4].ReadOnly = true;
                    }
                    else
                    {
                        dataGridViewRow.Tag = "M";
                        DataGridViewCheckBoxCell checkBoxCell1 = new DataGridViewCheckBoxCell();
                        checkBoxCell1.Value = false;
                        GridCell.Set(dataGridViewRow.Cells, dgw.ColumnCount - 1, (DataGridViewCell)checkBoxCell1);
                        dataGridViewRow.Cells[dgw.ColumnCount - 1].ReadOnly = false;
                        dataGridViewRow.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        DataGridViewCheckBoxCell checkBoxCell2 = new DataGridViewCheckBoxCell();
                        checkBoxCell2.Value = dataGridViewRow.Cells[dgw.ColumnCount - 3].Value;
                        GridCell.Set(dataGridViewRow.Cells, dgw.ColumnCount - 3, (DataGridViewCell)checkBoxCell2);
                        dataGridViewRow.Cells[dgw.ColumnCount - 3].ReadOnly = true;
                        dataGridViewRow.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        DataGridViewCheckBoxCell checkBoxCell3 = new DataGridViewCheckBoxCell();
                        checkBoxCell3.Value = str != "";
                        GridCell.Set(dataGridViewRow.Cells, dgw.ColumnCount - 4, (DataGridViewCell)checkBoxCell3);
                        dataGridViewRow.Cells[dgw.ColumnCount - 4].ReadOnly = true;
                        dataGridViewRow.Cells[dgw.ColumnCount - 4].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    // The last column's text and background are both set to white.
                    dataGridViewRow.Cells[dgw.ColumnCount - 1].Style.ForeColor = dataGridViewRow.Cells[dgw.ColumnCount - 1].Style.BackColor = Color.White;
                    // The first ten cells are locked; within a row, only an own row's SELECT
                    // checkbox stays editable.
                    dataGridViewRow.Cells[0].ReadOnly = true;
                    dataGridViewRow.Cells[1].ReadOnly = true;
                    dataGridViewRow.Cells[2].ReadOnly = true;
                    dataGridViewRow.Cells[3].ReadOnly = true;
                    dataGridViewRow.Cells[4].ReadOnly = true;
                    dataGridViewRow.Cells[5].ReadOnly = true;
                    dataGridViewRow.Cells[6].ReadOnly = true;
                    dataGridViewRow.Cells[7].ReadOnly = true;
                    dataGridViewRow.Cells[8].ReadOnly = true;
                    dataGridViewRow.Cells[9].ReadOnly = true;
                    C_InquiryesC.MyIdC = ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString();
                    // Only rows with a chat for this user get a chat button, placed in the
                    // second-to-last cell. It is drawn bold when the chat is flagged as old, and
                    // in the expiration colours when sAction is true.
                    int count = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 2 and id_client = " + C_InquiryesC.MyIdC + " and id_request = " + dataGridViewRow.Cells[3].Value + " ) ");
                    if (count > 0)
                    {
                        bool bChatOld = false;
                        bool bChatExpiration = false;
                        bool? sAction = new bool?(false);
                        bChatOld = Util_Chats.GetChatBold_Expired(2, false, ref sAction, ref bChatExpiration, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_request = " + dataGridViewRow.Cells[3].Value + " and id_client = " + C_InquiryesC.MyIdC);
                        DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
                        buttonColumn.Name = "ChatButton";
                        buttonColumn.Text = "CHAT";
                        buttonColumn.ToolTipText = "CHAT";
                        buttonColumn.Visible = true;
                        DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();
                        buttonCell.Value = buttonColumn;
                        GridCell.Set(dataGridViewRow.Cells, dgw.ColumnCount - 2, (DataGridViewCell)buttonCell);
                        dataGridViewRow.Cells[dgw.ColumnCount - 2].Value = "CHAT";
                        bool? nullable;
                        bool flag;
                        if (!bChatOld)
                        {
                            nullable = sAction;
                            bool? nullable1 = new bool?(true);
                            flag = nullable.GetValueOrDefault() == nullable1.GetValueOrDefault() & nullable.HasValue;
                        }
                        else
                            flag = true;
                        // A custom style is applied only when at least one condition holds;
                        // otherwise the button keeps the default style.
                        if (flag)
                        {
                            DataGridViewCellStyle viewCellStyle = new DataGridViewCellStyle();
                            if (bChatOld)
                                viewCellStyle.Font = new Font(dgw.Font, FontStyle.Bold);
                            nullable = sAction;
                            bool? nullable2 = new bool?(true);
                            if (nullable.GetValueOrDefault() == nullable2.GetValueOrDefault() & nullable.HasValue)
                            {
                                ((DataGridViewButtonCell)dataGridViewRow.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;
                                viewCellStyle.BackColor = ValidColor.expiration;
                                viewCellStyle.SelectionForeColor = Color.Black;
                                viewCellStyle.SelectionBackColor = ValidColor.expiration;
                            }
                            dataGridViewRow.Cells[dgw.ColumnCount - 2].Style = viewCellStyle;
                        }
                        // Tags the cell as the chat button.
                        dataGridViewRow.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";
                    }
                    dataGridViewRowList.Add(dataGridViewRow);
                }
                // Adds the rows still buffered; if the early batch was already added, only the
                // remainder is added here.
                dgw.Invoke((Action)(() => dgw.Rows.AddRange(dataGridViewRowList.ToArray())));
                dgw.Invoke((Action)(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));
                // With no rows, the cap gives -1, but the selection is set only when the grid has
                // a current row.
                C_InquiryesC.currow = C_InquiryesC.currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : C_InquiryesC.currow;
                if (dgw.CurrentRow != null)
                    dgw.Invoke((Action)(() => dgw.CurrentCell = dgw.Rows[C_InquiryesC.currow].Cells[0]));
                dgw.Invoke((Action)(() => dgw.Visible = true));
                dgw.Invoke((Action)(() => dgw.ScrollBars = ScrollBars.Both));
                // A saved scroll index larger than the row count is lowered to RowCount before it
                // is applied.
                if (dgw.RowCount > 0)
                {
                    if (dgw.RowCount < C_InquiryesC.lFirstDisplayedScrollingRowIndex)
                        C_InquiryesC.lFirstDisplayedScrollingRowIndex = dgw.RowCount;
                    dgw.Invoke((Action)(() => dgw.FirstDisplayedScrollingRowIndex = C_InquiryesC.lFirstDisplayedScrollingRowIndex));
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            catch (ThreadInterruptedException ex)
            {
                Thread.CurrentThread.Interrupt();
                return;
            }
            catch (ThreadAbortException ex)
            {
                return;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                return;
            }
            // Focus is given on the UI thread only after a normal finish or a logged SQLite error.
            dgw.Invoke((Action)(() => dgw.Focus()));
        }

        /// <summary>
        /// Variant that binds xgrequests to the grid as a DataSource instead of building the rows
        /// itself. Unlike RequestsCList, it has no valid-until filter, no MWNS or quantity fields,
        /// and a simpler origin filter. For the user's own inquiries, its chat lookup also matches
        /// chats by id_client_question. The bound rows are then decorated from a separate thread,
        /// one Invoke per row.
        /// </summary>
        public void RequestsCListO(
          ref Thread ltread,
          PredefinedListResponse objekty,
          DataGridView dgw,
          List<GRequestsC> xgrequests,
          ComboBox comboAction,
          ComboBox cmbProductConcentrate,
          ComboBox cmbOrigin,
          ComboBox cmbPackaging,
          int order,
          int white_red_rose)
        {
            // Holds the selected row index, restored after the list is bound; it stays 0 when
            // there is no current row.
            int num1 = 0;
            try
            {
                if (dgw.CurrentRow != null)
                {
                    _ = dgw.CurrentRow.Index;
                    num1 = dgw.CurrentRow.Index;
                }
            }
            catch (NullReferenceException ex)
            {
            }
            // After the clear, an image column "S" is added, together with a placeholder row
            // holding the "noread" bitmap from the resources, and the column is set to 30 pixels
            // wide.
            dgw.Columns.Clear();
            if (dgw.ColumnCount == 0)
            {
                DataGridViewImageColumn imageColumn;
                Bitmap bitmap = (Bitmap)null;
                imageColumn = new DataGridViewImageColumn();
                bitmap = (Bitmap)ProgramProp.RSM.GetObject("noread");
                imageColumn.DataPropertyName = "S";
                imageColumn.Name = "S";
                imageColumn.ToolTipText = "Status";
                dgw.Columns.Add((DataGridViewColumn)imageColumn);
                dgw.Rows.Add();
                dgw.Rows[0].Cells[0].Value = bitmap;
                imageColumn.Width = 30;
            }
            string str1;
            if (order == 0)
                str1 = " order by requestc.was_read asc";
            else
                str1 = " order by requestc.id desc ";
            dgw.DataSource = null;
            xgrequests.Clear();
            string str3 = " AND ";
            // Counts rows read minus one, giving the last row index used to cap the restored
            // selection. It stays -1 when no row matches.
            int num2 = -1;
            string str4 = " WHERE (requestc.is_hidden = 0)  AND (" + "( requestc.my = 1 ) " + " OR ( requestc.active = 1 AND requestc.is_public = 1 ) " + " OR ( requestc.id = chat.id_request AND chat.id_client = " + (ServerIO.SessionID.user == null ? "0" : ServerIO.SessionID.user.id.ToString()) + ")" + " OR ( offerc.id_inquiry = requestc.id and offerc.my = 1 )) ";
            if (comboAction.SelectedIndex == 1)
                str4 += " AND ( requestc.my = 1 ) ";
            if (comboAction.SelectedIndex == 2)
                str4 += " AND ( requestc.my = 0 ) ";
            // Any positive origin filters: the entry named "EU" expands to itself plus every eu
            // origin, and any other value must match exactly.
            if ((int)cmbOrigin.SelectedValue > 0)
            {
                Origin origin;
                if ((objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out origin) ? origin.name : "").Equals("EU"))
                {
                    string str5 = cmbOrigin.SelectedValue.ToString();
                    foreach (KeyValuePair<int, Origin> keyValuePair in objekty._ORIGIN)
                    {
                        if (keyValuePair.Value.eu.Equals(true))
                        {
                            str5 += str5.Equals("") ? "" : " , ";
                            str5 += keyValuePair.Value.id.ToString();
                        }
                    }
                    str4 = str4 + str3 + " requestc.id_origin IN (" + str5 + ") ";
                    str3 = " AND ";
                }
                else
                {
                    str4 = str4 + str3 + "requestc.id_origin = " + cmbOrigin.SelectedValue.ToString();
                    str3 = " AND ";
                }
            }
            if ((int)cmbProductConcentrate.SelectedValue > 0)
            {
                str4 = str4 + str3 + "requestc.id_product_concentrate = " + cmbProductConcentrate.SelectedValue.ToString();
                str3 = " AND ";
            }
            if ((int)cmbPackaging.SelectedValue > 0)
                str4 = str4 + str3 + "requestc.id_packaging = " + cmbPackaging.SelectedValue.ToString();
            try
            {
                using (SQLiteCommand sqLiteCommand = Db.ConC.CreateCommand())
                {
                    Origin origin = (Origin)null;
                    string str6 = "";
                    Currency currency = (Currency)null;
                    string str7 = "";
                    Concentrate concentrate = (Concentrate)null;
                    string str8 = "";
                    string str9 = "SELECT DISTINCT requestc.id,requestc.was_read, requestc.json FROM requestc  LEFT OUTER join chat on chat.id_request = requestc.id AND chat.type = 2  LEFT OUTER join offerc on offerc.id_inquiry = requestc.id " + str4 + str1;
                    sqLiteCommand.CommandText = str9;
                    SQLiteDataReader reader = sqLiteCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        string str10 = (string)reader["json"];
                        RequestC requestC = JsonConvert.DeserializeObject<RequestC>(str10);
                        str6 = objekty._ORIGIN.TryGetValue(requestC.id_origin, out origin) ? origin.name : "";
                        str7 = objekty._CURRENCY.TryGetValue(requestC.id_currency, out currency) ? currency.name : "";
                        str8 = objekty._PRODUCT_CONCENTRATE.TryGetValue(requestC.id_product_concentrate, out concentrate) ? concentrate.name : "";
                        int num3 = 0;
                        DateTime? nullable2;
                        if (reader[1] != DBNull.Value)
                            nullable2 = new DateTime?(Convert.ToDateTime(reader["was_read"]));
                        else
                            nullable2 = new DateTime?();
                        DateTime? nullable3 = nullable2;
                        if (requestC.my)
                        {
                            using (SQLiteCommand sqLiteCommand1 = Db.ConC.CreateCommand())
                            {
                                // For each active offer, adds 1 when the inquiry itself is unread
                                // or was updated after it was read. The count is therefore either
                                // 0 or the number of active offers, and only zero versus nonzero
                                // matters for the state below.
                                sqLiteCommand1.CommandText = "SELECT DISTINCT id,was_read, json FROM offerc where offerc.active = 1 and id_inquiry = " + requestC.id.ToString();
                                SQLiteDataReader sqLiteDataReader1 = sqLiteCommand1.ExecuteReader();
                                while (sqLiteDataReader1.Read())
                                {
                                    int num6 = num3;
                                    int num7 = nullable3.HasValue && !(requestC.updated > nullable3.Value) ? 0 : 1;
                                    num3 = num6 + num7;
                                }
                            }
                        }
                        string str11 = new Util_State().GetRequestCState(nullable3, requestC);
                        if (str11.Equals(""))
                            str11 = num3 == 0 ? str11 : "*";
                        bool bChatOld = false;
                        bool bChatExpiration = false;
                        bool? sAction = new bool?(false);
                        // Finishes the chat filter and closes the parenthesis opened below. For
                        // the user's own inquiry, a chat matches on id_client or
                        // id_client_question. Otherwise it must match id_client and have no
                        // id_client_question.
                        string str12 = requestC.my ? " or id_client_question = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()) + ");" : " and id_client_question is null);";
                        bChatOld = Util_Chats.GetChatBold_Expired(1, false, ref sAction, ref bChatExpiration, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_request = " + requestC.id.ToString() + "  and ( id_client = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()) + str12);
                        int num4 = (int)requestC.valid_until.Subtract(DateTime.Now).TotalDays;
                        bool? nullable4;
                        bool flag;
                        if (!bChatOld)
                        {
                            nullable4 = sAction;
                            bool? nullable5 = new bool?(true);
                            flag = nullable4.GetValueOrDefault() == nullable5.GetValueOrDefault() & nullable4.HasValue;
                        }
                        else
                            flag = true;
                        // As in RequestsCList, a flagged chat moves the row to the front.
                        if (flag)
                            xgrequests.Insert(0, new GRequestsC()
                            {
                                READ_STATE1 = str11,
                                ID = requestC.id,
                                V = num4,
                                ORIGIN = str6,
                                CURRENCY = str7,
                                PRICE = decimal.Parse(requestC.price.ToString("0.00")),
                                COLOR = str8,
                                PUBLIC = !requestC.my ? new bool?() : new bool?(requestC.is_public),
                                SELECT = !requestC.my ? new bool?() : new bool?(false)
                            });
                        else
                            xgrequests.Add(new GRequestsC()
                            {
                                READ_STATE1 = str11,
                                ID = requestC.id,
                                V = num4,
                                ORIGIN = str6,
                                CURRENCY = str7,
                                PRICE = decimal.Parse(requestC.price.ToString("0.00")),
                                COLOR = str8,
                                PUBLIC = !requestC.my ? new bool?() : new bool?(requestC.is_public),
                                SELECT = !requestC.my ? new bool?() : new bool?(false)
                            });
                        // Runs once per row read, so after n rows num2 is n - 1.
                        ++num2;
                    }
                    reader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // Binding an empty list of GRequestsC lets the grid create its property columns, so
            // widths and headers can be set before the real list is bound on the thread.
            dgw.DataSource = new List<GRequestsC>();
            // Default widths by column index; there must be at least as many entries as columns.
            int[] numArray = new int[16]
            {
        (int) 21,
        (int) 120,
        (int) 45,
        (int) 70,
        (int) 76,
        (int) 100,
        (int) 69,
        (int) 74,
        (int) 76,
        (int) 65,
        (int) 60,
        1,
        1,
        1,
        1,
        1
            };
            int index = 0;
            foreach (DataGridViewColumn column in dgw.Columns)
            {
                column.HeaderCell.Style.Font = new Font(Control.DefaultFont, FontStyle.Bold);
                column.ReadOnly = (dgw.ColumnCount == index + 1 ? 0 : 1) != 0;
                column.Width = numArray[index++];
            }
            dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
            dgw.Columns[1].Visible = false;
            Util_Tables.LoadLayoutDatagrid(dgw);
            dgw.Visible = false;
            // This thread is not marked as background, unlike the one in RequestsCList. The
            // binding happens on the UI thread. The selection is capped at num2, and when there is
            // no current row, the NullReferenceException skips restoring it.
            ltread = new Thread((ThreadStart)(() =>
           {
               dgw.Invoke((Action)(() =>
              {
                  dgw.DataSource = xgrequests;
                  try
                  {
                      num1 = num1 > num2 ? num2 : num1;
                      int index1 = dgw.CurrentRow.Index;
                      dgw.CurrentCell = dgw.Rows[num1].Cells[0];
                  }
                  catch (NullReferenceException ex)
                  {
                  }
              }));
               // Rows are enumerated on this thread, but every change to a row is made inside
               // Invoke.
               foreach (DataGridViewRow row in dgw.Rows)
               {
                   DataGridViewRow lrow = row;
                   dgw.Invoke((Action)(() =>
                  {
                      // The grid becomes visible once a row index passes max(num1, 25). Later rows
                      // are still decorated while it is visible.
                      if (!dgw.Visible && lrow.Index > (num1 > 25 ? num1 : 25))
                          dgw.Visible = true;
                      if (lrow.Cells[1].Value != "")
                      {
                          lrow.Cells[0].Value = new Util_State().GetPictureState(lrow.Cells[1].Value.ToString());
                          lrow.Cells[0].ToolTipText = new Util_State().GetTootipState(lrow.Cells[1].Value.ToString());
                      }
                      else
                      {
                          DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                          textBoxCell.Value = "";
                          GridCell.Set(lrow.Cells, 0, (DataGridViewCell)textBoxCell);
                      }
                      // A null last cell marks another user's inquiry. Cells are addressed by the
                      // column names "SELECT", "PUBLIC" and "CHAT".
                      if (lrow.Cells[dgw.ColumnCount - 1].Value == null)
                      {
                          lrow.Tag = "";
                          DataGridViewTextBoxCell textBoxCell = new DataGridViewTextBoxCell();
                          textBoxCell.Value = "";
                          GridCell.Set(lrow.Cells, dgw.ColumnCount - 1, (DataGridViewCell)textBoxCell);
                          lrow.Cells[dgw.ColumnCount - 1].ReadOnly = true;
                          lrow.Cells["PUBLIC"].ReadOnly = true;
                      }
                      else
                      {
                          lrow.Tag = "M";
                          DataGridViewCheckBoxCell checkBoxCell1 = new DataGridViewCheckBoxCell();
                          GridCell.Set(lrow.Cells, "SELECT", (DataGridViewCell)checkBoxCell1);
                          lrow.Cells["SELECT"].ReadOnly = false;
                          lrow.Cells["SELECT"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                          DataGridViewCheckBoxCell checkBoxCell2 = new DataGridViewCheckBoxCell();
                          GridCell.Set(lrow.Cells, "PUBLIC", (DataGridViewCell)checkBoxCell2);
                          lrow.Cells["PUBLIC"].ReadOnly = true;
                          lrow.Cells["PUBLIC"].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                      }
                      lrow.Cells[dgw.ColumnCount - 1].Style.ForeColor = lrow.Cells[dgw.ColumnCount - 1].Style.BackColor = Color.White;
                      lrow.Cells[0].ReadOnly = true;
                      lrow.Cells[1].ReadOnly = true;
                      lrow.Cells[2].ReadOnly = true;
                      lrow.Cells[3].ReadOnly = true;
                      lrow.Cells[4].ReadOnly = true;
                      lrow.Cells[5].ReadOnly = true;
                      lrow.Cells[6].ReadOnly = true;
                      lrow.Cells[7].ReadOnly = true;
                      // Counts the user's own offers on this inquiry, whose id is in cell 2 in
                      // this layout.
                      int count = Util_Tables.GetCount("Offerc", "Offerc WHERE ( my = 1 and id_inquiry = " + lrow.Cells[2].Value + " ) ");
                      int chatId = 0;
                      int hasMessage = 0;
                      string id = "";
                      string sent = "";
                      bool flag1 = false;
                      bool flag2 = false;
                      DateTime? nullable1 = new DateTime?();
                      DateTime? nullable2;
                      // Scans this user's chats for the inquiry. chatId and client_was_read come
                      // from the last chat read. An expiration time in the past sets flag2. For
                      // each chat, the newest message sets flag1 when it is not to_admin and is
                      // newer than client_was_read; once flag1 is true, it stays true.
                      try
                      {
                          using (SQLiteCommand sqLiteCommand = Db.ConC.CreateCommand())
                          {
                              string questionFilter = lrow.Tag.Equals("M") ? " or id_client_question = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()) + ");" : " and id_client_question is null);";
                              sqLiteCommand.CommandText = "SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 2 and id_request = " + lrow.Cells[2].Value + "  and ( id_client = " + (ServerIO.SessionID.user == null ? "-1" : ServerIO.SessionID.user.id.ToString()) + questionFilter;
                              SQLiteDataReader sqLiteDataReader1 = sqLiteCommand.ExecuteReader();
                              while (sqLiteDataReader1.Read())
                              {
                                  id = sqLiteDataReader1["ID"].ToString();
                                  chatId = Convert.ToInt32(id);
                                  Chat chat = JsonConvert.DeserializeObject<Chat>(sqLiteDataReader1["json"].ToString());
                                  DateTime? nullable3;
                                  if (!string.IsNullOrEmpty(sqLiteDataReader1["json"].ToString()))
                                      nullable3 = chat.client_was_read;
                                  else
                                      nullable3 = new DateTime?();
                                  nullable1 = nullable3;
                                  DateTime? nullable4;
                                  if (sqLiteDataReader1["expiration"] != DBNull.Value)
                                      nullable4 = new DateTime?(Convert.ToDateTime(sqLiteDataReader1["expiration"]));
                                  else
                                      nullable4 = new DateTime?();
                                  DateTime? nullable5 = nullable4;
                                  bool flag3;
                                  if (nullable5.HasValue)
                                  {
                                      nullable2 = nullable5;
                                      DateTime now = DateTime.Now;
                                      flag3 = nullable2.HasValue && nullable2.GetValueOrDefault() < now;
                                  }
                                  else
                                      flag3 = false;
                                  if (flag3)
                                      flag2 = true;
                                  if (chatId > 0)
                                  {
                                      using (SQLiteCommand sqLiteCommand1 = Db.ConC.CreateCommand())
                                      {
                                          // An aggregate without GROUP BY returns exactly one row
                                          // even when the chat has no messages. So hasMessage
                                          // becomes 1 for any chat with a positive id, and sent is
                                          // then empty.
                                          sqLiteCommand1.CommandText = "SELECT max(ChatMessage.sent) as sent,to_admin FROM  ChatMessage  WHERE id_chat = " + id + ";";
                                          SQLiteDataReader sqLiteDataReader2 = sqLiteCommand1.ExecuteReader();
                                          while (sqLiteDataReader2.Read())
                                          {
                                              sent = sqLiteDataReader2["sent"].ToString();
                                              DateTime? nullable6;
                                              if (!string.IsNullOrEmpty(sent))
                                                  nullable6 = new DateTime?(DateTime.Parse(sent));
                                              else
                                                  nullable6 = new DateTime?();
                                              nullable2 = nullable6;
                                              hasMessage = 1;
                                              if (!string.IsNullOrEmpty(sent) && !flag1)
                                              {
                                                  bool flag4;
                                                  if (sqLiteDataReader2.GetBoolean(sqLiteDataReader2.GetOrdinal("to_admin")).Equals(false))
                                                  {
                                                      nullable5 = nullable2;
                                                      // A missing client_was_read is replaced by a fixed
                                                      // early date, so any message on an unread chat
                                                      // counts as newer.
                                                      DateTime? nullable7 = nullable1.Equals(null) ? new DateTime?(DateTime.Parse("2009-05-08")) : nullable1;
                                                      flag4 = nullable5.HasValue & nullable7.HasValue && nullable5.GetValueOrDefault() > nullable7.GetValueOrDefault();
                                                  }
                                                  else
                                                      flag4 = false;
                                                  flag1 = flag4;
                                              }
                                          }
                                          sqLiteDataReader2.Close();
                                      }
                                  }
                              }
                              sqLiteDataReader1.Close();
                          }
                      }
                      catch (SQLiteException ex)
                      {
                          Console.WriteLine(ex.ToString());
                      }
                      // The chat button appears when the user has offers on the inquiry, a chat or
                      // messages; the row's Tag "M" only affects which chats are found.
                      if (count > 0 || chatId > 0 || hasMessage > 0)
                      {
                          DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
                          buttonColumn.Name = "ChatButton";
                          buttonColumn.Text = "CHAT";
                          buttonColumn.ToolTipText = "CHAT";
                          buttonColumn.Visible = true;
                          DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();
                          buttonCell.Value = buttonColumn;
                          GridCell.Set(lrow.Cells, "CHAT", (DataGridViewCell)buttonCell);
                          lrow.Cells["CHAT"].Value = "CHAT";
                          if (flag1 || flag2)
                          {
                              DataGridViewCellStyle viewCellStyle = new DataGridViewCellStyle();
                              if (flag1)
                                  viewCellStyle.Font = new Font(dgw.Font, FontStyle.Bold);
                              if (flag2)
                              {
                                  ((DataGridViewButtonCell)lrow.Cells[10]).FlatStyle = FlatStyle.Popup;
                                  viewCellStyle.BackColor = ValidColor.expiration;
                                  viewCellStyle.SelectionForeColor = Color.Black;
                                  viewCellStyle.SelectionBackColor = ValidColor.expiration;
                              }
                              lrow.Cells["CHAT"].Style = viewCellStyle;
                          }
                          lrow.Cells["CHAT"].Tag = "BUTTON";
                      }
                  }));
               }
               // Runs after every row is decorated, so the grid is shown even with 25 rows or
               // fewer.
               dgw.Invoke((Action)(() => dgw.Visible = true));
           }));
            ltread.Name = "myThread";
            ltread.Start();
        }

        /// <summary>
        /// Passes the delete message to ServerIO.Sever.run with both flags true and returns its
        /// typed response.
        /// </summary>
        public RequestCDeleteResponse RequestsCDelete(RequestCDelete RD)
        {
            return new ServerIO.Sever<RequestC, RequestCDeleteResponse>().run(RD, true, true);
        }

        /// <summary>
        /// Passes the create message to ServerIO.Sever.run with both flags true and returns its
        /// typed response.
        /// </summary>
        public RequestCCreateResponse RequestCCreate(RequestCCreate R)
        {
            return new ServerIO.Sever<RequestC, RequestCCreateResponse>().run(R, true, true);
        }

        /// <summary>
        /// Passes the was-read message to ServerIO.Sever.run with the first flag false and the
        /// second true, unlike create and delete.
        /// </summary>
        public RequestCWasReadResponse RequestCWasRead(RequestCWasRead RWR)
        {
            return new ServerIO.Sever<RequestC, RequestCWasReadResponse>().run(RWR, false, true);
        }
    }
}
