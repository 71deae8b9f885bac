/*
 * Loads the wine requests visible to the current user from the local SQLite cache, filtered by the
 * form's combo boxes, and either feeds a grid or only sets a tab icon. RequestsWList runs the
 * query, decodes each row's JSON, and works out the read state, remaining days, chat flags and
 * notify flag into GRequests items. Without a grid it stops at the first notable row and sets the
 * tab image. With a grid it rebuilds the columns, then starts RequestsWListA on a background
 * thread, handing over the list, the selected row and the scroll position through static fields.
 * The last four methods send create, delete and was-read requests through ServerIO.Sever.
 */
using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ClientIO
{
  /// <summary>
  /// Класс для заявок
  /// </summary>
  public class C_InquiryesW
  {
    /// <summary>
    /// List handed from RequestsWList to the background worker; it is assigned just before the
    /// thread starts, so the worker reads whatever the most recent call stored.
    /// </summary>
    public static List<GRequests> lxgrequests = null;
    /// <summary>
    /// Index of the row that was selected before the grid was rebuilt. The worker clamps it to the
    /// new row count to restore the selection, and uses it as the early-display threshold.
    /// </summary>
    public static int currow = 0;

    /// <summary>
    /// Marker filled only when no grid is given: "**" when a request has state "A", "*" when a chat
    /// exists; it selects tab image 1 or 0.
    /// </summary>
    public string Tag = "";
    /// <summary>
    /// Current user id as text, or "-1" without a session user; the worker refreshes it for every
    /// row before building its chat queries.
    /// </summary>
    public static string MyId = "0";
    /// <summary>
    /// First visible row, saved before the rebuild and restored after the worker adds the rows; -1
    /// from the grid is stored as 0.
    /// </summary>
    public static int  lFirstDisplayedScrollingRowIndex;



    public C_InquiryesW()
    {
    }
    /// <summary>
    /// Список заявок M
    /// </summary>
    /// <param name="tabpage"></param>
    /// <param name="objekty"></param>
    /// <param name="dgw"></param>
    /// <param name="xgrequests"></param>
    /// <param name="comboAction"></param>
    /// <param name="cmbCategory"></param>
    /// <param name="cmbVariety"></param>
    /// <param name="cmbOrigin"></param>
    /// <param name="cmbAlcohoContent"></param>
    /// <param name="order">0 - по состоянию, 1 - по номеру для грида</param>
    /// <param name="all_white_red_rose">0 - все, 1 - белое,  2 - красное, 3 - розовое</param>
    /// <returns></returns>
    public void RequestsWList(ref System.Threading.Thread ltread, TabPage tabpage, PredefinedListResponse objekty, DataGridView dgw, List<GRequests> xgrequests, ComboBox comboAction, ComboBox cmbCategory, ComboBox cmbVariety, ComboBox cmbOrigin, ComboBox cmbAlcohoContent, int order, int all_white_red_rose)
    {
      //лист заявок
      string _query = "";
      // Joiner placed before each optional filter; it stays " AND ", so every selected filter
      // narrows the result further.
      string _query2 = "";
      string _order;
      int x;
      string sread_state;
      string _quantity;
      string _drqw;
      int kk;
      string _variety;
      string _origin;
      string _alcohol_content;
      string _currency;

      DateTime? was_read;
      bool existchat = false;
      bool? expiration = false;
      bool bexpired = false;
      int dayvalid;



      // With order 0, sorting ascending on was_read puts rows with a NULL was_read first, because
      // SQLite sorts NULLs first; any other value sorts by newest id.
      _order = " order by requestw.was_read asc";
      if (order != 0) _order = " order by requestw.id desc ";



      // A null grid means a background check that only updates the tab icon; every grid and combo
      // step is skipped.
      if (dgw != null)
      {
        if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1))
          lFirstDisplayedScrollingRowIndex = 0;
        else
          lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex; 


        // If there is no current row the index stays 0; a NullReferenceException here is ignored
        // and leaves 0 as well.
        currow = 0;
        try
        {
          if (dgw.CurrentRow != null)
          {
            int colIndex = dgw.CurrentRow.Index;
            currow = dgw.CurrentRow.Index;
          }
        }
        catch (NullReferenceException)
        {
        }


        // After Clear the grid has no columns, so the image column S becomes column 0, ahead of
        // the per-property columns added later; the worker depends on that offset of one.
        dgw.Tag = "";
        dgw.Columns.Clear();

        if (dgw.ColumnCount == 0)
        {
          DataGridViewImageColumn col1 = null;
          Bitmap myBirdsEye1 = null;
          {
            col1 = new DataGridViewImageColumn();
            myBirdsEye1 = (Bitmap)ProgramProp.RSM.GetObject("noread");
            col1.DataPropertyName = "S";
            col1.Name = "S";
            col1.ToolTipText = "Status";
            dgw.Columns.Add(col1);
          }
        }
        // Rows are added by hand later, so any previous binding is dropped first.
        dgw.DataSource = null;

        // The caller's list is filled in place and later shared with the worker through
        // lxgrequests.
        xgrequests.Clear();
      }



      _query = "";
      _query2 = " AND ";

      x = -1;


      // Expired requests are excluded by date only; the text is formatted as yyyy-MM-dd to match
      // what SQLite date() returns, so a request valid until earlier today is still listed.
      _query = " AND  date(requestw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";


        // Visible requests are not hidden and are either own, active and public, in a chat with
        // this user (id 0 without a session), or targeted by one of the user's own offers. The
        // last two terms test the LEFT OUTER joins, which can repeat a request, hence DISTINCT.
        _query += " AND (requestw.is_hidden = 0) "+
           " AND (( requestw.my = 1 ) "+

           " OR ( requestw.active = 1 AND requestw.is_public = 1 ) "+
           " OR ( requestw.id = chat.id_request AND chat.id_client = " + (SessionID.user == null ? "0" : SessionID.user.id.ToString()) + ")" +
           "  OR ( offerw.id_inquiry = requestw.id and offerw.my = 1 )) ";


      if (dgw != null)
      {
        // Action index 1 keeps own requests and 2 keeps others'; any other index keeps both.
        if (comboAction.SelectedIndex == 1) _query += " AND ( requestw.my = 1 ) ";
        if (comboAction.SelectedIndex == 2) _query += " AND ( requestw.my = 0 ) ";


        // The origin filter applies only to a positive selection other than 100.
        if ((int)cmbOrigin.SelectedValue > 0 && !cmbOrigin.SelectedValue.Equals(100))
        {
          Origin _origino = objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out _origino) ? _origino : null;
          // For the "EU" entry itself, the list holds its own id followed by every origin flagged
          // eu; for example EU id 50 with eu origins 3 and 7 gives "50 , 3 , 7".
          if ((_origino != null ? _origino.name : "").Equals("EU"))
          {
            string _query3 = cmbOrigin.SelectedValue.ToString();
            foreach (var keyvalue in objekty._ORIGIN)
              if (keyvalue.Value.eu.Equals(true))
              {
                _query3 += _query3.Equals("") ? "" : " , ";
                _query3 += keyvalue.Value.id;
              }


            _query += _query2 + " requestw.id_origin IN (" + _query3 + ") ";
            _query2 = " AND ";
          }
          else
          {
            // A single EU country also matches requests filed under the EU entry, whose key comes
            // from the combo item with the exact text "EU"; country 7 with EU key 50 gives IN
            // (7,50).
            if (objekty._ORIGIN.TryGetValue((int)cmbOrigin.SelectedValue, out _origino) ? _origino.eu : false)
            {
              //Страна принадлежит зоне ЕС
              int eupos;
              eupos = ((Gcombo1)cmbOrigin.Items[cmbOrigin.FindStringExact("EU")]).key;
              _query += _query2 + " requestw.id_origin IN (" + cmbOrigin.SelectedValue.ToString() + "," + eupos + ") ";
              _query2 = " AND ";
            }
            else
            {
              // A non-EU country matches itself or origin 100.
              _query += _query2 + "requestw.id_origin IN ( 100," + cmbOrigin.SelectedValue.ToString() + ") ";
              _query2 = " AND ";
            }
          }
        }

        // Category, variety and alcohol filters each compare the exact id, and only when the
        // selection is positive.
        if ((int)cmbCategory.SelectedValue > 0)
        {
          _query += _query2 + "requestw.id_category = " + cmbCategory.SelectedValue.ToString();
          _query2 = " AND ";
        }

        if ((int)cmbVariety.SelectedValue > 0)
        {
          _query += _query2 + "requestw.id_variety = " + cmbVariety.SelectedValue.ToString();
          _query2 = " AND ";
        }

        if ((int)cmbAlcohoContent.SelectedValue > 0)
        {
          _query += _query2 + "requestw.id_alcohol_content = " + cmbAlcohoContent.SelectedValue.ToString();
          _query2 = " AND ";
        }

      }

      try
      {
        using (SQLiteCommand mycommand = Db.ConC.CreateCommand())
        {
          Variety _varietyo;
          _variety = "";
          Origin _origino;
          _origin = "";
          Currency _currencyo;
          _currency = "";
          AlcoholContent _alcohoco;
          _alcohol_content = "";
          // all_white_red_rose 0 yields "where 1", meaning no colour filter; otherwise only that
          // _VARIETY colour code passes. The INNER join drops requests whose variety has no row in
          // _VARIETY.
          mycommand.CommandText = "SELECT DISTINCT requestw.id,requestw.was_read, _VARIETY.white_red_rose as vrr, requestw.json FROM Requestw LEFT OUTER join chat on chat.id_request = requestw.id AND chat.type = 1  LEFT OUTER join offerw on offerw.id_inquiry = requestw.id  INNER join _VARIETY on requestw.id_variety = _VARIETY.id where " + (all_white_red_rose == 0 ? "1" : "_VARIETY.white_red_rose = " + all_white_red_rose.ToString()) + _query + _order;
          using (SQLiteDataReader mrd = mycommand.ExecuteReader())
          {
            while (mrd.Read())
            {
              // The display fields come from the stored JSON, not from table columns; only
              // was_read and the variety colour are read directly.
              string jsonRequest = (string)mrd["json"];
              RequestW postw = JsonConvert.DeserializeObject<RequestW>(jsonRequest);

              string siswhite = mrd["VRR"].ToString();
              // Each lookup yields an empty string when the id is unknown.
              _variety = objekty._VARIETY.TryGetValue(postw.id_variety, out _varietyo) ? _varietyo.name : "";
              _origin = objekty._ORIGIN.TryGetValue(postw.id_origin, out _origino) ? _origino.name : "";
              _currency = objekty._CURRENCY.TryGetValue(postw.id_currency, out _currencyo) ? _currencyo.name : "";
              // The alcohol range is rendered as "min-max", or "<max" when min prints empty; a
              // trailing dash (empty max) turns into ">min". For example min 12 and max 13 give
              // "12-13", and min 14 with no max gives ">14".
              _alcohol_content = objekty._ALCOHOL_CONTENT.TryGetValue(postw.id_alcohol_content, out _alcohoco) ? (string.IsNullOrEmpty(_alcohoco.min.ToString()) ? "<" : _alcohoco.min.ToString() + "-") + _alcohoco.max.ToString() : "";
              if (_alcohol_content.Length > 0)
                if (_alcohol_content.Substring(_alcohol_content.Length - 1, 1).Equals("-"))
                  _alcohol_content = ">" + _alcohol_content.Replace("-", "");
              // Counts the unread offers on an own request; any count above zero marks the row "*"
              // below.
              kk = 0;
              was_read = mrd["was_read"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(mrd["was_read"]);

              // An active offer counts as unread when its was_read is NULL or not later than its
              // updated time; read at 10:00 and updated at 11:00 counts 1.
              if (postw.my) //Для исходящих сложнее, достаточно чтобы был не просмотренный, так как НЕ  "*"
              {
                using (SQLiteCommand mycommand1 = Db.ConC.CreateCommand())
                {
                  mycommand1.CommandText = "SELECT DISTINCT id,was_read, json FROM offerw where offerw.active = 1 and id_inquiry = " + postw.id;
                  using (SQLiteDataReader mrd1 = mycommand1.ExecuteReader())
                  {
                    while (mrd1.Read())
                    {
                      string jsonOffer = (string)mrd1["json"];
                      OfferW offw = JsonConvert.DeserializeObject<OfferW>(jsonOffer);
                      DateTime? ang;
                      ang = mrd1[1] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(mrd1["was_read"]);
                      DateTime? verh = (DateTime?)ang;
                      kk += ((verh.HasValue && (verh.Value > offw.updated))) ? 0 : 1;
                    }
                  }
                }
              }

              // Util_State decides the state; only an empty result is replaced by "*" when unread
              // offers exist.
              sread_state = new Util_State().GetRequestWState(was_read, postw);
              if (sread_state == "") sread_state = kk == 0 ? sread_state : "*";

              // Zero is shown blank; the format "0,0" groups thousands and keeps two digits, so
              // 12500 becomes "12,500" and 5 becomes "05".
              _quantity = postw.quantity == 0 ? "" : String.Format("{0:0,0}", postw.quantity);

              existchat = false;
              bexpired = false;
              expiration = false;
              _drqw = (postw.my ? " or id_client_question = " + (SessionID.user == null ? "-1" : SessionID.user.id.ToString()) + ");" : " and id_client_question is null);");
              // Returns whether the user's request chat counts as bold, and fills expiration and
              // bexpired by ref.
              existchat = ChatIO.Util_Chats.GetChatBold_Expired(1, false, ref expiration, ref bexpired, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_request = " + postw.id + "  and id_client = " + (SessionID.user == null ? "-1" : SessionID.user.id.ToString()));
              // Whole days left, truncated toward zero; 18 hours remaining gives 0.75 and so 0.
              dayvalid = (int)postw.valid_until.Subtract(DateTime.Now).TotalDays;



              // In icon mode the first row with state "A" or with a chat ends the scan, so later
              // rows cannot change Tag.
              if (dgw == null)
              {
                if (sread_state == "A") { Tag = "**"; break; }

                if (existchat && !Tag.Equals("**")) { Tag = "*"; break; }
              }

               // The notify lookup is made with the seller role fixed; the colour flags map
               // variety codes 1, 2 and 3 to white, red and rose, the same codes as
               // all_white_red_rose.
               bool lbuyer = false;
               bool lseller = true;
               bool wantwhite = false;
               bool wantrose = false;
               bool wantred = false;
               bool lcro = false;
               bool bthis_offer = false;
               bool blocal_providers = false;
               wantwhite = siswhite == "1";
               wantred = siswhite == "2";
               wantrose = siswhite == "3";

               bool? lastnotify = Util.IsSetNotify(postw.id, lbuyer, lseller, lcro, bthis_offer, blocal_providers, wantwhite, wantred, wantrose, postw.id_origin, postw.id_variety, postw.basic_for_sparkling);

              // Rows with a chat or an expired chat are inserted at the top, ahead of the SQL
              // order; PUBLIC and SELECT are null for others' requests, which the worker turns
              // into blank text cells.
              if (dgw != null)
                if (existchat || expiration == true)
                {
                  xgrequests.Insert(0, new GRequests { READ_STATE1 = sread_state, MWNS = lastnotify, ID = postw.id, V = dayvalid, VARIETY = _variety, QUANTITY = _quantity, ORIGIN = _origin, CURRENCY = _currency, PRICE = decimal.Parse(postw.price.ToString("0.00")), ALCOHOL = _alcohol_content, PUBLIC = postw.my ? postw.is_public : (bool?)null, SELECT = postw.my ? false : (bool?)null });
                }
                else
                  xgrequests.Add(new GRequests { READ_STATE1 = sread_state, MWNS = lastnotify, ID = postw.id, V = dayvalid, VARIETY = _variety, QUANTITY = _quantity, ORIGIN = _origin, CURRENCY = _currency, PRICE = decimal.Parse(postw.price.ToString()), ALCOHOL = _alcohol_content, PUBLIC = postw.my ? postw.is_public : (bool?)null, SELECT = postw.my ? false : (bool?)null });

              x++;

            }//while(mrd.read)
            mrd.Close();

          }//using reader
        }//using command
      }
      catch (SQLiteException ex)
      {
        // A SQLite error is only logged; the rows read so far are kept and the grid is still
        // built.
        Console.WriteLine(ex.ToString());
      }



      if (dgw == null)
      {
        // Invoke runs the change on the tab page's thread: image 0 for "*", 1 for "**", and -1 for
        // none.
        tabpage.Invoke((Action)(() => tabpage.ImageIndex = Tag == "*" ? 0 : Tag == "**" ? 1 : -1));
      }
      else
      {

        // The grid stays hidden while it is rebuilt; the worker makes it visible again.
        dgw.Rows.Clear();
        dgw.Visible = false;

        string myid = "0";
        if (SessionID.user != null) myid = SessionID.user.id.ToString();

        // One text column per GRequests property follows column S, in the same order the worker
        // later uses to fill the cells.
        foreach (PropertyInfo propertia in typeof(GRequests).GetProperties())
        {
          dgw.Columns.Add(propertia.Name, propertia.Name);
        }

        // Column 1 holds the state text, which the worker turns into the image in column 0.
        dgw.Columns[1].Visible = false;
        // Widths are taken one per column in order, so the array must have at least as many
        // entries as there are columns, or the indexing throws.
        int[] mas = new int[] { 21, 120, 60, 45, 70, 85, 100, 76, 80, 69, 68, 70, 60, 56, 65, 60, 1, 1, 1 ,1 , 1 };
        int qkey = 0;
        foreach (DataGridViewColumn colds in dgw.Columns)
        {
          colds.HeaderCell.Style.Font = new System.Drawing.Font(Control.DefaultFont, FontStyle.Bold);
          // Only the last column stays editable.
          colds.ReadOnly = dgw.ColumnCount == qkey + 1 ? false : true;
          colds.MinimumWidth = mas[qkey];
          colds.Width = mas[qkey++];

        }
        dgw.Columns["SELECT"].SortMode = DataGridViewColumnSortMode.NotSortable;
        dgw.Columns["MWNS"].HeaderCell.Value = "*MWNS";
        dgw.Columns["V"].HeaderCell.Value = "VALIDITY";
        dgw.Columns["QUANTITY"].HeaderCell.Value = "QUANTITY_HL";
        dgw.Columns["PRICE"].DefaultCellStyle.Format = "N2";
        dgw.Columns[1].Visible = false;


        // The saved layout is applied after the defaults, so it can override them.
        Util_Tables.LoadLayoutDatagrid(dgw);

        // The thread is returned to the caller through ref; as a background thread it does not
        // keep the process alive, and it receives the grid as its argument.
        lxgrequests = xgrequests;
        ltread = new System.Threading.Thread(RequestsWListA);
        ltread.Name = "myThread";
        ltread.IsBackground = true;

        ltread.Start(dgw);

 
      }
    }

    //Вынесли дабы не задерживало показ остального грида
    public static void RequestsWListA(object ldgw)
    {
      DataGridView dgw = (DataGridView)ldgw;
      // Buffer of finished rows, pushed to the grid with AddRange through Invoke.
      List<DataGridViewRow> rows = new List<DataGridViewRow>();

      try
      {
        foreach (GRequests requestItem in lxgrequests)
        {
          DataGridViewRow _obj = new DataGridViewRow();
          // CreateCells gives the row one cell per existing grid column, of that column's type.
          _obj.CreateCells(dgw);


          _obj.Cells[0].Value = null;

          // Starts at 1 because cell 0 is the status image.
          int k = 1;
          foreach (PropertyInfo propertiaD in requestItem.GetType().GetProperties())
          {
            _obj.Cells[k++].Value = propertiaD.GetValue(requestItem, null);
          }

          try
          {
            // While the grid is hidden and still empty, the first batch is shown once the buffer
            // exceeds the larger of currow and 25. With currow 40, that happens at 41 buffered
            // rows, so the selected row is visible early.
            if (!dgw.Visible) if (rows.Count > (currow > 25 ? currow : 25) && dgw.RowCount == 0)
              {
                dgw.Invoke((Action)(() => dgw.Rows.AddRange(rows.ToArray())));
                rows.Clear();
                dgw.Invoke((Action)(() => dgw.Visible = true));
                currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
                if (dgw.CurrentRow != null)
                  dgw.Invoke((Action)(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));
              }
          }
          catch (NullReferenceException) { }//если пользователь переключился на другую страницу, пока шла загрузка - dgw исчезет через чур быстро

          // A non-empty state gets its picture and tooltip; otherwise the image cell is replaced
          // by a blank text cell.
          if (_obj.Cells[1].Value != "")
          {
            _obj.Cells[0].Value = new Util_State().GetPictureState(_obj.Cells[1].Value.ToString());
            _obj.Cells[0].ToolTipText = new Util_State().GetTootipState(_obj.Cells[1].Value.ToString());
          }
          else
          {
            DataGridViewTextBoxCell cellOperStar = new DataGridViewTextBoxCell();
            cellOperStar.Value = "";
            GridCell.Set(_obj.Cells, 0, cellOperStar);
          }

          DataGridViewTextBoxCell cellpublic = null;
          cellpublic = new DataGridViewTextBoxCell();
          cellpublic.Value = "";

          // A null in cell 2 becomes read-only blank text; any value becomes a centred read-only
          // check box.
          if (_obj.Cells[2].Value == null)
          {
            DataGridViewTextBoxCell cellOperStar2 = new DataGridViewTextBoxCell();
            cellOperStar2.Value = cellpublic.Value;
            _obj.Cells[2].ReadOnly = true;
            GridCell.Set(_obj.Cells, 2, cellOperStar2);
          }
          else
          {
              DataGridViewCheckBoxCell myBirdsEye10 = new DataGridViewCheckBoxCell();
              myBirdsEye10.Value = _obj.Cells[2].Value;
              GridCell.Set(_obj.Cells, 2, myBirdsEye10);
              _obj.Cells[2].ReadOnly = true;
              _obj.Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
           }

 
          // Cell 3 is treated as the request id; the offer lookup runs only for rows that have a
          // value in the last column.
          string qp = "";
          if (_obj.Cells[dgw.ColumnCount - 1].Value != null)
            qp = Util_Tables.GetField(" id FROM  offerw WHERE active = 1 and id_inquiry = " + _obj.Cells[3].Value.ToString());

          // Rows without that value get Tag "" and read-only text. The others get Tag "M", an
          // unchecked editable box in the last column, a box third from the end copied from its
          // value, and a box fourth from the end ticked when an active offer exists.
          if (_obj.Cells[dgw.ColumnCount - 1].Value == null)
          {
            _obj.Tag = "";
            DataGridViewTextBoxCell cellst111 = new DataGridViewTextBoxCell();
            cellst111.Value = "";
            GridCell.Set(_obj.Cells, dgw.ColumnCount - 1, cellst111);
            _obj.Cells[dgw.ColumnCount - 1].ReadOnly = true;
            _obj.Cells[dgw.ColumnCount - 3].ReadOnly = true;
          }
          else
          {
            _obj.Tag = "M";
            DataGridViewCheckBoxCell chbox = new DataGridViewCheckBoxCell();
            chbox.Value = false;
            GridCell.Set(_obj.Cells, dgw.ColumnCount - 1, chbox);
            _obj.Cells[dgw.ColumnCount - 1].ReadOnly = false;
            _obj.Cells[dgw.ColumnCount - 1].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewCheckBoxCell chbox1 = new DataGridViewCheckBoxCell();
            chbox1.Value = _obj.Cells[dgw.ColumnCount - 3].Value;
            GridCell.Set(_obj.Cells, dgw.ColumnCount - 3, chbox1);
            _obj.Cells[dgw.ColumnCount - 3].ReadOnly = true;
            _obj.Cells[dgw.ColumnCount - 3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewCheckBoxCell chbox2 = new DataGridViewCheckBoxCell();
            chbox2.Value = qp != "";
            GridCell.Set(_obj.Cells, dgw.ColumnCount - 4, chbox2);
            _obj.Cells[dgw.ColumnCount - 4].ReadOnly = true;
            _obj.Cells[dgw.ColumnCount - 4].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
          }
          _obj.Cells[dgw.ColumnCount - 1].Style.ForeColor = _obj.Cells[dgw.ColumnCount - 1].Style.BackColor = Color.White;
          _obj.Cells[0].ReadOnly = true;
          _obj.Cells[1].ReadOnly = true;
          _obj.Cells[2].ReadOnly = true;
          _obj.Cells[3].ReadOnly = true;
          _obj.Cells[4].ReadOnly = true;
          _obj.Cells[5].ReadOnly = true;
          _obj.Cells[6].ReadOnly = true;
          _obj.Cells[7].ReadOnly = true;
          _obj.Cells[8].ReadOnly = true;
          _obj.Cells[9].ReadOnly = true;
          _obj.Cells[10].ReadOnly = true;


          C_InquiryesW.MyId = SessionID.user == null ? "-1" : SessionID.user.id.ToString();
          // The chat button is added only when the user has at least one type-1 chat on this
          // request.
          int kuk = Util_Tables.GetCount("Chat", "Chat WHERE ( type = 1 and id_client = " + MyId + " and id_request = " + _obj.Cells[3].Value?.ToString() + " ) ");

          if (kuk > 0)
          {
            bool existchat = false;
            bool blink = false;
            bool? wasreadexpiration = false;
            existchat = ChatIO.Util_Chats.GetChatBold_Expired(2, false, ref wasreadexpiration, ref blink, " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat  WHERE type = 1 and id_request = " + _obj.Cells[3].Value?.ToString() + " and id_client = " + MyId);

            DataGridViewButtonColumn buttonCell = new DataGridViewButtonColumn();
            buttonCell.Name = "ChatButton";
            buttonCell.Text = "CHAT";
            buttonCell.ToolTipText = "CHAT";
            buttonCell.Visible = true;
            DataGridViewButtonCell buttonCell1 = new DataGridViewButtonCell();
            buttonCell1.Value = buttonCell;
            // The second-to-last cell becomes a button cell whose shown value is the text "CHAT"
            // set next.
            GridCell.Set(_obj.Cells, dgw.ColumnCount - 2, buttonCell1);
            _obj.Cells[dgw.ColumnCount - 2].Value = "CHAT";
            // Bold marks an unread chat; an expired chat gets the expiration colour, also when the
            // row is selected, and a popup flat style.
            if ((existchat == true || wasreadexpiration == true))
            {
              DataGridViewCellStyle style = new DataGridViewCellStyle();
              if (existchat)
                style.Font = new System.Drawing.Font(dgw.Font, FontStyle.Bold);
              if (wasreadexpiration == true)
              {
                ((DataGridViewButtonCell)_obj.Cells[dgw.ColumnCount - 2]).FlatStyle = FlatStyle.Popup;
                style.BackColor = ValidColor.expiration;
                style.SelectionForeColor = Color.Black;
                style.SelectionBackColor = ValidColor.expiration;
              }

              _obj.Cells[dgw.ColumnCount - 2].Style = style;
            }

            // Tag "BUTTON" marks the cell as the chat button.
            _obj.Cells[dgw.ColumnCount - 2].Tag = "BUTTON";
          }//del chat



          rows.Add(_obj);



        }//foreach xgrequests

        // Any rows left after the early batch are added in a single call.
        dgw.Invoke((Action)(() => dgw.Rows.AddRange(rows.ToArray())));
        dgw.Invoke((Action)(() => dgw.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable));

        


        // Clamps the saved row; 30 rows with currow 45 gives 29. With no rows it gives -1, but
        // then CurrentRow is null and no cell is selected.
        currow = currow > dgw.RowCount - 1 ? dgw.RowCount - 1 : currow;
        if (dgw.CurrentRow != null)
          dgw.Invoke((Action)(() => dgw.CurrentCell = dgw.Rows[currow].Cells[0]));


        dgw.Invoke((Action)(() => dgw.Visible = true));
        dgw.Invoke((Action)(() => dgw.ScrollBars = ScrollBars.Both));

        if (dgw.RowCount > 0)
        {
          // The saved scroll position is capped at the row count and applied only when the grid
          // has rows.
          if (dgw.RowCount < lFirstDisplayedScrollingRowIndex)
            lFirstDisplayedScrollingRowIndex = dgw.RowCount;
          dgw.Invoke((Action)(() => dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex));
        }


      }//sql
      catch (SQLiteException ex)
      {
        Console.WriteLine(ex.ToString());
      }
      catch (System.Threading.ThreadInterruptedException)
      {
        // The interrupt flag is not set again, since the Invoke in finally would throw on it.
        return;
      }
      catch (System.Threading.ThreadAbortException)
      {
        // Returning still runs finally, so the grid is shown again.
        return;
      }
      catch (System.ArgumentOutOfRangeException)
      {
        // An out-of-range index ends loading quietly; the rows added so far stay.
        return;
      }
      finally
      {
        // Runs on every exit, including errors, so the grid never stays hidden.
        dgw.Invoke((Action)(() => dgw.Visible = true));
      }

      // Focus is given only after a normal finish; the early returns skip it.
      dgw.Invoke((Action)(() => dgw.Focus()));
    }


    /// <summary>
    /// Удаление старой заявки
    /// </summary>
    /// <returns></returns>
    public RequestWDeleteResponse RequestsWDelete(RequestWDelete RD)
    {
        // Delete and create both call run with true, true; the two was-read calls pass false as
        // the first flag.
        ServerIO.Sever<RequestW, RequestWDeleteResponse> server = new ServerIO.Sever<RequestW, RequestWDeleteResponse>();
        return server.run(RD, true, true);
    }

    /// <summary>
    /// Создаем заявку
    /// </summary>
    /// <returns></returns>
    public RequestWCreateResponse RequestWCreate(RequestWCreate R)
    {

        // Sends the create request and returns the server's create response.
        ServerIO.Sever<RequestW, RequestWCreateResponse> server = new ServerIO.Sever<RequestW, RequestWCreateResponse>();
        return server.run(R, true, true);
  
    }
    /// <summary>
    /// Отмечаем заявку как прочитанную M
    /// </summary>
    /// <returns></returns>
    public RequestWWasReadResponse RequestWWasRead(RequestWWasRead RWR)
    {

        // Sends the mark-as-read request for a RequestW and returns its response.
        ServerIO.Sever<RequestW, RequestWWasReadResponse> server = new ServerIO.Sever<RequestW, RequestWWasReadResponse>();
        return server.run(RWR, false, true);
      
    }
    /// <summary>
    /// Отмечаем заявку как прочитанную
    /// </summary>
    /// <returns></returns>
    public RequestCWasReadResponse RequestCWasRead(RequestCWasRead RWR)
    {

        // Same as above, but for a RequestC.
        ServerIO.Sever<RequestC, RequestCWasReadResponse> server = new ServerIO.Sever<RequestC, RequestCWasReadResponse>();
        return server.run(RWR, false, true);
       
    }


  }//class



}
