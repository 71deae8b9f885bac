/*
 * Event handlers for the main Menu form. Most of them turn a filter, check box or combo change
 * into a call to Rerfresh_dataGridView with a fixed number or with tabcontrol1.SelectedIndex. The
 * variety check lists R and O work as drop-downs: button11 and button12 open them, they hide on
 * Leave, and the buttons show how many items are checked. The refresh button starts a background
 * thread that runs ServerIO.RunBager and goes back to the UI thread through Invoke; the button's
 * own text tells whether a run is in progress. Grid clicks toggle every row checkbox from the
 * header, open ChatC for offer or request rows, and use the row Tag "M" to decide whether the
 * hide, public and validity controls are enabled. Tab 6 inquiry actions split on wineconc06:
 * selections below 4 use the wine request types and selection 4 the concentrate ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using System.Security.Cryptography;
using System.Net.Sockets;

using ServerIO;
using Newtonsoft.Json;
using StructuriesObjects;



namespace QuameLin
{
    public partial class Menu : Form
    {
        private void checkedListBox04cVariety_LostFocus(object sender, EventArgs e)
        {
            // Losing focus on this list triggers a grid update with the same number 4 that the
            // other W search filters below pass.
            Rerfresh_dataGridView(4);
        }

        //------------------------------------------------------------------------------------------------- W
        private void checkedListBox04cVariety_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void checkedListBox04cVariety_Enter(object sender, EventArgs e)
        {
            // Keeps a two-step focus history: the old active control becomes thePreviousControl
            // and the sender becomes theActiveControl. button11_MouseUp and button12_MouseUp
            // compare against that history.
            thePreviousControl = theActiveControl;
            theActiveControl = sender as Control;
        }

        private void checkedListBox04cVariety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The button label is the checked count, padding spaces and a trailing "v".
                    // For example, three checked items give "3" followed by the spaces and "v".
                    button10.Text = checkedListBox04cVarietyW.CheckedIndices.Count.ToString() + "                v";
                    break;
                case MouseButtons.Right:
                    // Unchecking always takes CheckedIndices[0] and reads Count again on each
                    // pass, because the collection shrinks as items are unchecked. Stepping
                    // through fixed positions, or a foreach over the live collection, would not
                    // work while it changes.
                    while (checkedListBox04cVarietyW.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyW.SetItemChecked(checkedListBox04cVarietyW.CheckedIndices[0], false);
                    button10.Text = checkedListBox04cVarietyW.CheckedIndices.Count.ToString() + "                v";
                    break;
            }
        }

        private void button11_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The visibility toggle is skipped when thePreviousControl is the R list
                    // itself. In either case thePreviousControl is then set to theActiveControl,
                    // so the next click is judged against fresh focus history.
                    if (thePreviousControl != checkedListBox04cVarietyR)
                    {
                        checkedListBox04cVarietyR.Visible = !checkedListBox04cVarietyR.Visible;
                        // Height is reset to 400 on every opening, whatever it was set to while
                        // hidden.
                        if (checkedListBox04cVarietyR.Visible) checkedListBox04cVarietyR.Height = 400;
                        // Giving the list focus means checkedListBox04cVarietyR_Leave hides it
                        // again as soon as focus moves elsewhere.
                        checkedListBox04cVarietyR.Focus();
                    }
                    thePreviousControl = theActiveControl;
                    break;
                case MouseButtons.Right:
                    // A right click on the button clears every check, resets the label to "0" plus
                    // padding and "v", and closes the list. It then passes 4 to
                    // Rerfresh_dataGridView, so the grid follows the cleared filter at once.
                    while (checkedListBox04cVarietyR.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyR.SetItemChecked(checkedListBox04cVarietyR.CheckedIndices[0], false);
                    button11.Text = checkedListBox04cVarietyR.CheckedIndices.Count.ToString() + "                v";
                    checkedListBox04cVarietyR.Visible = false;
                    thePreviousControl = theActiveControl;
                    Rerfresh_dataGridView(4);

                    break;
            }
        }

        private void button12_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Same drop-down behaviour as button11_MouseUp, applied to the O list and
                    // button12.
                    if (thePreviousControl != checkedListBox04cVarietyO)
                    {
                        checkedListBox04cVarietyO.Visible = !checkedListBox04cVarietyO.Visible;
                        if (checkedListBox04cVarietyO.Visible) checkedListBox04cVarietyO.Height = 400;
                        checkedListBox04cVarietyO.Focus();
                    }
                    thePreviousControl = theActiveControl;
                    break;
                case MouseButtons.Right:
                    while (checkedListBox04cVarietyO.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyO.SetItemChecked(checkedListBox04cVarietyO.CheckedIndices[0], false);
                    button12.Text = checkedListBox04cVarietyO.CheckedIndices.Count.ToString() + "                v";
                    checkedListBox04cVarietyO.Visible = false;
                    thePreviousControl = theActiveControl;
                    Rerfresh_dataGridView(4);

                    break;
            }
        }

        private void checkedListBox04cVarietyR_Leave(object sender, EventArgs e)
        {
            // Hiding on Leave makes the R list close like a drop-down whenever focus goes to
            // another control.
            checkedListBox04cVarietyR.Visible = false;
        }

        private void checkedListBox04cVarietyO_Leave(object sender, EventArgs e)
        {
            checkedListBox04cVarietyO.Visible = false;
        }

        private void checkedListBox04cVarietyR_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // A left click inside the list only updates the count on button11. Unlike the
                    // right-click path of button11_MouseUp, no grid update is started and the list
                    // stays open.
                    button11.Text = checkedListBox04cVarietyR.CheckedIndices.Count.ToString() + "                v";
                    break;
                case MouseButtons.Right:
                    // A right click inside the list clears all checks in place, using the same
                    // index-0 loop, and leaves the list visible.
                    while (checkedListBox04cVarietyR.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyR.SetItemChecked(checkedListBox04cVarietyR.CheckedIndices[0], false);
                    button11.Text = checkedListBox04cVarietyR.CheckedIndices.Count.ToString() + "                v";
                    break;
            }
        }

        private void checkedListBox04cVarietyO_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Mirror of the R list handler for the O list, with button12 showing the
                    // count.
                    button12.Text = checkedListBox04cVarietyO.CheckedIndices.Count.ToString() + "                v";
                    break;
                case MouseButtons.Right:
                    while (checkedListBox04cVarietyO.CheckedIndices.Count > 0)
                        checkedListBox04cVarietyO.SetItemChecked(checkedListBox04cVarietyO.CheckedIndices[0], false);
                    button12.Text = checkedListBox04cVarietyO.CheckedIndices.Count.ToString() + "                v";
                    break;
            }
        }

// 0---------------------------------------------------------------------------------------------
        private void checkOMO00_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox or combo handler below passes its own fixed number to
            // Rerfresh_dataGridView. Elsewhere in this file the same method also receives
            // tabcontrol1.SelectedIndex.
            Rerfresh_dataGridView(0);
        }
        // 1---------------------------------------------------------------------------------------------
        private void checkOMO01_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(1);
        }
        // 2---------------------------------------------------------------------------------------------
        private void checkOMO02_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(2);
        }

        // 6---------------------------------------------------------------------------------------------
        private void checkOMO60_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(60);
        }

        //------------------------------------------------------------------------------------------------- C
        private void checkOMO61_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(61);
        }
        private void checkOMO62_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(62);
        }
        private void combo03_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo and checkOMO03 both pass 3, so either control leads to the same call.
            Rerfresh_dataGridView(3);
        }

        private void checkOMO03_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(3);
        }

        private void checkOMO63_CheckedChanged(object sender, EventArgs e)
        {
            // checkOMO63 and combo63Product_Concentrate both pass 63.
            Rerfresh_dataGridView(63);
        }

        private void combo63Product_Concentrate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(63);
        }

        //------------------------------------------------------------------------------------------------- General

        private void combo00Category_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabPage5_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on the bare tab page moves focus to dataGridView4, which fires Leave on
            // whichever control held focus before.
            dataGridView4.Focus();
        }

        private void dataGridView4_CellDoubleClick_1(object sender, DataGridViewCellEventArgs e)
        {
            // The current tab index, not a fixed number, tells OfferDetail which tab the
            // double-click came from.
            OfferDetail(sender, e, tabcontrol1.SelectedIndex);
        }

        private void buttexit_Click(object sender, EventArgs e)
        {
            Close();
        }

 
        #region dataGridView about
        public string buttrefresh_gettext()
        {
            // Public accessors, so the label can be read and changed from outside this form.
            return buttrefresh.Text;
        }
        public void buttrefresh_settext(string Txt)
        {
            buttrefresh.Text = Txt;
            // Only the exact text "REFRESH" also calls Rerfresh_iconlist and Rerfresh_chat. Any
            // other text, such as "REFRESHING", changes just the label.
            if (Txt == "REFRESH")
            {
                Rerfresh_iconlist();
                Rerfresh_chat();
            }
        }
        private void buttrefresh_Click(object sender, EventArgs e)
        {
            // The label length tells whether a run is in progress. "REFRESH" has 7 characters and
            // "REFRESHING" has 10. During a run a click only sets Program.Rerfresh_dataGridView to
            // true; when idle, a new worker thread starts.
            if (((System.Windows.Forms.Button)(sender)).Text.Length > 7)
                Program.Rerfresh_dataGridView = true;
            else
            {
                // Each idle click creates a new thread. IsBackground lets the process end without
                // waiting for it.
                treadRerfreshRunBager = new Thread(RerfreshRunBager);
                treadRerfreshRunBager.Name = "myThread";
                treadRerfreshRunBager.IsBackground = true;
                treadRerfreshRunBager.Start();
            }
        }
        public void RerfreshRunBager()
        {
            // Runs on the worker thread. Program.StartBager stays false while bager.run executes
            // and is set back to true afterwards. Each UI access goes through this.Invoke, which
            // blocks until the UI thread has run the delegate.
            Program.StartBager = false;
            this.Invoke((MethodInvoker)(() => buttrefresh_settext("REFRESHING")));

            ServerIO.RunBager bager = new ServerIO.RunBager();
            // bager.run is called synchronously on this worker thread, so the UI updates below
            // happen only after it returns.
            bager.run();

            // Setting "REFRESH" also runs Rerfresh_iconlist and Rerfresh_chat on the UI thread,
            // through buttrefresh_settext. It also makes the next button click start a new run
            // again.
            this.Invoke((MethodInvoker)(() => buttrefresh_settext("REFRESH")));
            // The four DateTimeUtc values are read inside the delegates, on the UI thread, after
            // run has finished.
            this.Invoke((MethodInvoker)(() => textUTCoffer.Text = DateTimeUtc.offerw.ToString()));
            this.Invoke((MethodInvoker)(() => textUTCofferC.Text = DateTimeUtc.offerc.ToString()));
            this.Invoke((MethodInvoker)(() => textUTCrequest.Text = DateTimeUtc.requestw.ToString()));
            this.Invoke((MethodInvoker)(() => textUTCrequestC.Text = DateTimeUtc.requestc.ToString()));

            Program.StartBager = true;

            GRerfresh_iconlist = false;
            // tabcontrol1.SelectedIndex is read on the UI thread when the delegate runs, so the
            // grid updated is the one on the tab selected at that moment.
            this.Invoke((MethodInvoker)(() => Rerfresh_dataGridView(tabcontrol1.SelectedIndex)));
        }

        private void buttonCreateAllBager_Click(object sender, EventArgs e)
        {
            // The five option handlers are called directly in this order with the same sender and
            // e. Each finishes before the next starts, and InitializeMenu runs last.
            buttOptionszrus_Click(sender, e);
            buttbuttOptionsvytvor_Click(sender, e);
            buttOptionsnahraj_Click(sender, e);
            buttOptionsnatianhi_Click(sender, e);
            buttOptionsbager_Click(sender, e);

            InitializeMenu();

        }
        #endregion dataGridView about

        #region Search W
        private void combo04Origin_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The W search combos and the sparkling checkbox all pass 4, the same number as the
            // variety lists above.
            Rerfresh_dataGridView(4);
        }

        private void combo04AlcoholContent_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(4);
        }

        private void checkBasicForSparkling_CheckedChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(4);
        }
        #endregion Search W

        #region Inquiry W_Set
        private void wineconc06_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Passes 6 without changing any combo contents. The _1 handler below also sets up the
            // combos before passing 6.
            Rerfresh_dataGridView(6);
        }

        private void wineconc06_SelectionChangeCommitted_1(object sender, EventArgs e)
        {
            // Selections 0 to 3 (all, white, red, rosé) are the wine kinds and use the wine categories,
            // origins, alcohol contents and the matching variety list. CONCENTRATE switches to concentrate,
            // where the same three combos are reused for product, packaging and origin, the
            // variety combo is hidden and the category combo is widened to take its space.
            if (wineconc06.SelectedIndex < 4)
            {
                // In wine mode the category combo goes back to width 158, next to the visible
                // variety combo.
                combo06Category.Width = 158;
                SetCombo(combo06Category, _CATEGORY);
                SetCombo(combo06Origin, _ORIGINI);
                SetCombo(combo06AlcoholContent, _ALCOHOL_CONTENT);
                combo06Variety.Visible = true;
                // Selections 0 and 1 both load the white variety list, so "all" shows the same
                // varieties as white.
                if (wineconc06.SelectedIndex <= 1)
                    SetCombo(combo06Variety, _VARIETYW);
                if (wineconc06.SelectedIndex == 2)
                    SetCombo(combo06Variety, _VARIETYR);
                if (wineconc06.SelectedIndex == 3)
                    SetCombo(combo06Variety, _VARIETYO);
            }
            else
            {
                combo06Variety.Visible = false;
                // For concentrate the category combo is widened to 311 and _ORIGINI moves from the
                // origin combo to the alcohol content combo.
                combo06Category.Width = 311;
                SetCombo(combo06Category, _PRODUCT_CONCENTRATE);
                SetCombo(combo06Origin, _PACKAGING);
                SetCombo(combo06AlcoholContent, _ORIGINI);
            }
            Rerfresh_dataGridView(6);
        }

        public void Inquiry_Set_Wine_Run(int li)
        {
            // Reruns the wineconc06 setup from other code, with null sender and e; the handler
            // never reads them. The argument li is not read.
            wineconc06_SelectionChangeCommitted_1(null, null);
        }

        private void butt06ADD_Click(object sender, EventArgs e)
        {
            // Without a session id only the login message is shown. Otherwise Inquiry_Set_Wine
            // opens modally with this form and wineconc06 passed in.
            if (string.IsNullOrEmpty(SessionID.session_id))
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            else
            {
                Inquiry_Set_Wine Inq = new Inquiry_Set_Wine();
                Inq.Menu = this;
                Inq.wineconc06 = wineconc06;
                Inq.ShowDialog(this);
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after the dialog returns.
                Inq.Dispose();
            }
        }

        public void butt06ADDRow()
        {
            // Selections 1 to 3 open the wine inquiry form and 4 the concentrate one. Selection 0
            // matches no case and opens nothing.
            int valRequerst = wineconc06.SelectedIndex;
            switch (valRequerst)
            {
                case 1:
                case 2:
                case 3:
                    InquiryW_Detail frm60 = new InquiryW_Detail();
                    frm60.mnu = this;
                    frm60.tab = 6;
                    RequestW reqW = new RequestW();
                    // The new RequestW gets the id of the first variety, in _VARIETY enumeration
                    // order, whose white_red_rose equals the selected index. With selection 2, the
                    // first variety having white_red_rose 2 is used. If none matches, id_variety
                    // keeps its default.
                    foreach (KeyValuePair<int, Variety> Variety in Program.objekty._VARIETY)
                    {
                        if (Variety.Value.white_red_rose == wineconc06.SelectedIndex)
                        {
                            reqW.id_variety = Variety.Value.id;
                            break;
                        }
                    }
                    frm60.SetRequestW(reqW);
                    frm60.ShowDialog(this);
                    frm60.Dispose();
                    break;
                case 4:
                    InquiryC_Detail frm61 = new InquiryC_Detail();
                    frm61.mnu = this;
                    frm61.tab = 6;
                    RequestC reqC = new RequestC();
                    // A concentrate inquiry starts from a blank RequestC, with no preset fields.
                    frm61.SetRequestC(reqC);
                    frm61.ShowDialog(this);
                    frm61.Dispose();
                    break;
            }
        }

        private void butt06DEL_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                // PrepToCenterMessageBoxOnForm is called right before MessageBox.Show, so it
                // applies to this message.
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            }

            else
                if (wineconc06.SelectedIndex < 4)
                    RequestsHidden(dataGridView6, 6);
                else
                    RequestsCHidden(dataGridView6, 6);
        }

        private void dataGridView6_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click detail uses the same wine versus concentrate split, at index 4.
            if (wineconc06.SelectedIndex < 4)
                RequestDetail(sender, e, 6);
            else
                RequestCDetail(sender, e, 6);
        }
        #endregion Inquiry W_Set

        #region STACK 
        private void button1_Click(object sender, EventArgs e)
        {
            // In offline mode the stack utility is not started; a message is shown and the handler
            // returns.
            if (!Program.CONNECTED)
            {
               MessageBox.Show("In offline mode is not supported");
               return;
            }
     
            ClientIO.Util_Stack stack = new ClientIO.Util_Stack();
            stack.Stack_Run();
        }
        #endregion STACK

        private void button3_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void label22_Click(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void button4_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void pictureBox2_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void pictureBox2_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void tabPage10_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void combocurrency11_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The currency combo passes 11.
            Rerfresh_dataGridView(11);
        }

        private void dataGridView01234_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGrid = (DataGridView)sender;
            // Row index -1 is a column header click. Only the SELECT and S headers are handled;
            // any other header does nothing, because the data-row branch below needs a row index
            // of 0 or more.
            if (e.RowIndex.Equals(-1))
            {
                if (dataGrid.Columns[e.ColumnIndex].Name == "SELECT")
                {
                    Boolean IsSelect = true;
                    // Moves the current cell to the first column of the current row before the
                    // checkbox cells are rewritten.
                    if (dataGrid.CurrentRow != null)
                        dataGrid.CurrentCell = dataGrid.Rows[dataGrid.CurrentRow.Index].Cells[0];
                    foreach (DataGridViewRow row in dataGrid.Rows)
                    {
                        // The checkbox is always taken to be the last column. The first row
                        // holding a DataGridViewCheckBoxCell there sets IsSelect. If no row has
                        // one, IsSelect stays true and the loop below changes nothing.
                        if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            IsSelect = (bool)row.Cells[dataGrid.ColumnCount - 1].Value;
                            break;
                        }
                    }

                    // Every checkbox gets the inverse of the first one. If the first is checked,
                    // all become unchecked; if it is unchecked, all become checked.
                    foreach (DataGridViewRow row in dataGrid.Rows)
                    {
                        if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            ((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).Value = !IsSelect;
                        }
                    }

                }
                if (dataGrid.Columns[e.ColumnIndex].Name == "S")
                {
                    return;
                }
            }
            if (!(e.RowIndex < 0))
            {
                // The ID cell is read for every data-row click, before the column is checked, so
                // each row needs a non-null ID value.
                string wines_ID = dataGrid.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                string ss = dataGrid.Columns[e.ColumnIndex].Name;
                // A chat dialog opens only for a CHAT cell whose Tag reads "BUTTON". Other cells
                // and CHAT cells without that Tag are ignored.
                if (ss == "CHAT")
                    if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Tag != null)
                        if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Tag.ToString() == "BUTTON")
                        {
                            ChatC a2 = new ChatC();
                            a2.mnu = this;
                            a2.tab = tabcontrol1.SelectedIndex;
                            // Tab 3 holds concentrate offers, loaded as OfferC with TType 2. Every
                            // other tab loads OfferW with TType 1.
                            if (tabcontrol1.SelectedIndex.Equals(3))//C
                            {
                                string original_json_resp60 = ClientIO.Util_Tables.GetJson("OfferC", Convert.ToInt32(wines_ID));
                                OfferC OfferC_ = JsonConvert.DeserializeObject<OfferC>(original_json_resp60);
                                a2.My_Offer = OfferC_.my;
                                a2.TType = 2;
                                a2.Offer_IsRequest = OfferC_.id_inquiry.HasValue;
                                string my_inquiry = "";
                                if (OfferC_.id_inquiry.HasValue)
                                    my_inquiry = ClientIO.Util_Tables.GetField(" my FROM requestc WHERE id = " + OfferC_.id_inquiry.ToString());
                                // IdRequest is set only when the offer is the user's own or the
                                // linked inquiry is. A foreign offer answering a foreign inquiry
                                // leaves IdRequest unset.
                                if (OfferC_.my || my_inquiry == "1") a2.IdRequest = OfferC_.id_inquiry;
                                a2.Two_chat = !OfferC_.my;
                                // For someone else's offer the chat is two-sided and addressed to
                                // the offer's id_user. For the user's own offer id_client_question
                                // is null.
                                a2.id_client_question = !OfferC_.my ? OfferC_.id_user : (int?)null;
                            }
                            else//W
                            {
                                string original_json_resp60 = ClientIO.Util_Tables.GetJson("OfferW", Convert.ToInt32(wines_ID));
                                OfferW RequestW_ = JsonConvert.DeserializeObject<OfferW>(original_json_resp60);
                                a2.My_Offer = RequestW_.my;
                                a2.Offer_IsRequest = RequestW_.id_inquiry.HasValue;
                                a2.TType = 1;
                                string my_inquiry = "";
                                if (RequestW_.id_inquiry.HasValue)
                                    my_inquiry = ClientIO.Util_Tables.GetField(" my FROM requestw WHERE id = " + RequestW_.id_inquiry.ToString());
                                if (RequestW_.my || my_inquiry == "1") a2.IdRequest = RequestW_.id_inquiry;
                                a2.Two_chat = !RequestW_.my;
                                a2.id_client_question = !RequestW_.my ? RequestW_.id_user : (int?)null;
                            }
                            a2.IdOffer = Int32.Parse(wines_ID);
                            a2.IdClient = SessionID.user.id;
                            // A bold font in the CHAT cell is passed on as fresh_menu. If the cell
                            // has no font of its own, fresh_menu is not set here.
                            if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Style.Font != null)
                                a2.fresh_menu = dataGrid.Rows[e.RowIndex].Cells["CHAT"].Style.Font.Bold;
                            a2.ShowDialog(this);
                            a2.Dispose();
                        }
            }
        }

        private void dataGridView6_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGrid = (DataGridView)sender;
            // Header clicks on SELECT toggle all checkboxes the same way as
            // dataGridView01234_CellClick.
            if (e.RowIndex.Equals(-1))
            {
                if (dataGrid.Columns[e.ColumnIndex].Name == "SELECT")
                {
                    Boolean IsSelect = true;
                    if (dataGrid.CurrentRow != null)
                        dataGrid.CurrentCell = dataGrid.Rows[dataGrid.CurrentRow.Index].Cells[0];
                    foreach (DataGridViewRow row in dataGrid.Rows)
                    {
                        if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                        {
                            IsSelect = (bool)row.Cells[dataGrid.ColumnCount - 1].Value;
                            break;
                        }
                    }

                    foreach (DataGridViewRow row in dataGrid.Rows)
                        if (row.Cells[dataGrid.ColumnCount - 1].GetType() == typeof(DataGridViewCheckBoxCell))
                            ((DataGridViewCheckBoxCell)row.Cells[dataGrid.ColumnCount - 1]).Value = !IsSelect;
                }
            }
            else
            {
                // button06Hide is enabled only for rows tagged "M". The cast-free Equals call
                // needs the row Tag to be non-null.
                button06Hide.Enabled = dataGrid.Rows[e.RowIndex].Tag.Equals("M");
                if (!(e.RowIndex < 0))
                {

                    string wines_ID = dataGrid.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                    string ss = dataGrid.Columns[e.ColumnIndex].Name;
                    if (ss == "CHAT")
                        if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Tag != null)
                            if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Tag.ToString() == "BUTTON")
                            {
                                ChatC a2 = new ChatC();
                                a2.mnu = this;
                                a2.tab = tabcontrol1.SelectedIndex;
                                // Selection 4 is concentrate, so RequestC and OfferC with TType 2.
                                // Other selections use RequestW and OfferW with TType 1.
                                if (wineconc06.SelectedIndex.Equals(4))//C
                                {
                                    string original_json_resp61 = ClientIO.Util_Tables.GetJson("RequestC", Convert.ToInt32(wines_ID));
                                    RequestC RequestC_ = JsonConvert.DeserializeObject<RequestC>(original_json_resp61);
                                    original_json_resp61 = ClientIO.Util_Tables.GetJson("OfferC",
                                        " where id_inquiry = " + Convert.ToInt32(wines_ID).ToString() + (RequestC_.my ? "" : " and my = 1 "));
                                    OfferC OfferC_ = JsonConvert.DeserializeObject<OfferC>(original_json_resp61);
                                    a2.id_client_question = RequestC_.id_user;
                                    a2.My_Request = RequestC_.my;
                                    a2.TType = 2;
                                    // IdOffer is set only when GetJson returned non-empty text;
                                    // otherwise it is null. Two_chat is always true for request
                                    // chats.
                                    a2.IdOffer = !String.IsNullOrEmpty(original_json_resp61) ? OfferC_.id : (int?)null;
                                    a2.Two_chat = true;
                                }
                                else//W
                                {
                                    string original_json = ClientIO.Util_Tables.GetJson("RequestW", Convert.ToInt32(wines_ID));
                                    RequestW RequestW_ = JsonConvert.DeserializeObject<RequestW>(original_json);
                                    original_json = ClientIO.Util_Tables.GetJson("OfferW",
                                        " where id_inquiry = " + Convert.ToInt32(wines_ID).ToString() + (RequestW_.my ? "" : " and my = 1 "));
                                    OfferW OfferW_ = JsonConvert.DeserializeObject<OfferW>(original_json);
                                    a2.id_client_question = RequestW_.id_user;
                                    a2.My_Request = RequestW_.my;
                                    a2.TType = 1;
                                    // Same rule as the concentrate branch: no offer JSON means
                                    // IdOffer is null.
                                    a2.IdOffer = !String.IsNullOrEmpty(original_json) ? OfferW_.id : (int?)null;
                                    a2.Two_chat = true;
                                }
                                a2.IdClient = SessionID.user.id;
                                // Unlike the offer chat, the clicked row's ID becomes IdRequest
                                // here, not IdOffer.
                                a2.IdRequest = Int32.Parse(wines_ID);
                                if (dataGrid.Rows[e.RowIndex].Cells["CHAT"].Style.Font != null)
                                    a2.fresh_menu = dataGrid.Rows[e.RowIndex].Cells["CHAT"].Style.Font.Bold;
                                a2.ShowDialog(this);
                                a2.Dispose();
                            }
                }
            }
        }

        private void Menu_Shown(object sender, EventArgs e)
        {
        }

        private void combo09Contry_MouseClick(object sender, MouseEventArgs e)
        {
            // Without a session id, a click rewraps the combo's current DataSource in a new
            // BindingSource.
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                ((ComboBox)sender).DataSource = new BindingSource(((ComboBox)sender).DataSource, null);
            }
        }

        private void combo09Contry_DropDown(object sender, EventArgs e)
        {
          ((ComboBox)sender).BackColor = ValidColor.normal;
          ((ComboBox)sender).FlatStyle = FlatStyle.Standard;
        }

        private void EmptyFieldC_KeyUp(object sender, KeyEventArgs e)
        {
            // Keyup on these fields hands the sender to EmptyField with the group letter "C".
            EmptyField(sender, "C");
        }

        private void buttonChat_Click(object sender, EventArgs e)
        {
            // The button text picks the action. "Chat Admin" opens a one-sided ChatC with TType 0
            // and no offer or request; any other text switches to the tab named tabPageA.
            if (buttonChat.Text == "Chat Admin")
            {
                ChatC a2 = new ChatC();
                a2.mnu = this;
                a2.tab = tabcontrol1.SelectedIndex;
                a2.TType = 0;
                a2.IdClient = SessionID.user.id;
                a2.IdOffer = null;
                a2.IdRequest = null;
                a2.Two_chat = false;
                // A bold button font is passed on as fresh_menu, as the grid CHAT cells do.
                a2.fresh_menu = buttonChat.Font.Bold;
                a2.ShowDialog(this);
                a2.Dispose();
            }
            else
            {
                tabcontrol1.SelectedIndex = tabcontrol1.TabPages.IndexOf(tabcontrol1.TabPages["tabPageA"]);
            }
        }

        private void dataGridView012346_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dataGrid = (DataGridView)sender;
            if (dataGrid != null)
            {
                // Only the first selected row with a non-null Tag drives the button states. Rows
                // without a Tag leave them as they were.
                if (dataGrid.SelectedRows.Count > 0)
                {
                    DataGridViewRow row = dataGrid.SelectedRows[0];
                    if (row != null && row.Tag != null)
                    {
                        // Only controls placed directly on the current tab page are scanned;
                        // controls nested inside containers are not reached.
                        foreach (Control cntrl in tabcontrol1.TabPages[tabcontrol1.SelectedIndex].Controls)
                        {
                            if (cntrl is System.Windows.Forms.Button)
                                if (cntrl.Text.Equals("HIDE") || cntrl.Text.Equals("PUBLIC"))
                                {
                                    // For the user's own rows ("M") the label names the next
                                    // action: HIDE when the PUBLIC cell is true, PUBLIC when it is
                                    // false. Other rows keep the old label but the control is
                                    // disabled.
                                    if (row.Tag.Equals("M"))
                                        cntrl.Text = (bool)row.Cells["PUBLIC"].Value ? "HIDE" : "PUBLIC";
                                    cntrl.Enabled = row.Tag.Equals("M");
                                }
                            // Any control reading VALIDITY, not only buttons, is enabled just for
                            // rows tagged "M".
                            if (cntrl.Text.Equals("VALIDITY"))
                            {
                                cntrl.Enabled = row.Tag.Equals("M");
                            }

                        }
                    }
                }
            }


        }

        private void button01236Hide_Click(object sender, EventArgs e)
        { 
            // First guard: on tabs 0 to 3 and 6, an empty grid or a selected row not tagged "M"
            // disables the button and ends the handler. Other tab indexes pass this guard
            // unchanged.
            switch (tabcontrol1.SelectedIndex)
            {
                case 0:
                    if (dataGridView0.RowCount == 0 || !dataGridView0.SelectedRows[0].Tag.Equals("M"))
                    {
                        ((Button)sender).Enabled = false;
                        return;
                    }
                    break;
                case 1:
                    if (dataGridView1.RowCount == 0 || !dataGridView1.SelectedRows[0].Tag.Equals("M"))
                    {
                        ((Button)sender).Enabled = false;
                        return;
                    }
                    break;
                case 2:
                    if (dataGridView2.RowCount == 0 || !dataGridView2.SelectedRows[0].Tag.Equals("M"))
                    {
                        ((Button)sender).Enabled = false;
                        return;
                    }
                    break;
                case 3:
                    if (dataGridView3.RowCount == 0 || !dataGridView3.SelectedRows[0].Tag.Equals("M"))
                    {
                        ((Button)sender).Enabled = false;
                        return;
                    }
                    break;
                case 6:
                    if (dataGridView6.RowCount == 0 || !dataGridView6.SelectedRows[0].Tag.Equals("M"))
                    {
                        ((Button)sender).Enabled = false;
                        return;
                    }
                    break;
            }
            // Second guard: a session id is needed before any record is changed.
            if (string.IsNullOrEmpty(SessionID.session_id))
            {
                MessageBox.Show(Msgs.AvailableLoginText, Msgs.AvailableLoginTitle);
            }
            else
            {
                DataGridViewRow row = null;
                switch (tabcontrol1.SelectedIndex)
                {
                    case 0:
                        // Each tab passes its grid, the button, the row ID and the current PUBLIC
                        // value. Tab 3 uses the concentrate offer method; tabs 0 to 2 use the wine
                        // one.
                        row = dataGridView0.SelectedRows[0];
                        if (row != null && row.Tag != null)
                            OfferWHidePublic(dataGridView0, sender, (int)row.Cells["ID"].Value,
                                (bool)row.Cells["PUBLIC"].Value);
                        break;
                    case 1:
                        row = dataGridView1.SelectedRows[0];
                        if (row != null && row.Tag != null)
                            OfferWHidePublic(dataGridView1, sender, (int)row.Cells["ID"].Value,
                                (bool)row.Cells["PUBLIC"].Value);
                        break;
                    case 2:
                        row = dataGridView2.SelectedRows[0];
                        if (row != null && row.Tag != null)
                            OfferWHidePublic(dataGridView2, sender, (int)row.Cells["ID"].Value,
                                (bool)row.Cells["PUBLIC"].Value);
                        break;
                    case 3:
                        row = dataGridView3.SelectedRows[0];
                        if (row != null && row.Tag != null)
                            OfferCHidePublic(dataGridView3, sender, (int)row.Cells["ID"].Value,
                                (bool)row.Cells["PUBLIC"].Value);
                        break;
                    case 6:
                        // Selections 0 to 3 are wine inquiries and CONCENTRATE the concentrate
                        // inquiries, the same split as in butt06DEL_Click.
                        if (wineconc06.SelectedIndex < 4)
                        {
                            row = dataGridView6.SelectedRows[0];
                            if (row != null && row.Tag != null)
                                RequestWHidePublic(dataGridView6, sender, (int)row.Cells["ID"].Value,
                                    (bool)row.Cells["PUBLIC"].Value);
                        }
                        else
                        {
                            row = dataGridView6.SelectedRows[0];
                            if (row != null && row.Tag != null)
                                RequestCHidePublic(dataGridView6, sender, (int)row.Cells["ID"].Value,
                                    (bool)row.Cells["PUBLIC"].Value);
                        }
                        break;
                }
                // The current tab's grid is passed to Rerfresh_dataGridView after the switch,
                // whether or not the user confirmed the change.
                Rerfresh_dataGridView(tabcontrol1.SelectedIndex);
            }
        }

        public void OfferWHidePublic(DataGridView dataGrid, object sender, int id, bool is_public)
        {
            // The record is loaded fresh and is_public is flipped before asking. The flipped
            // object is sent only when connected and confirmed. The dataGrid parameter is not
            // read.
            string original_json_resp00 = ClientIO.Util_Tables.GetJson("OfferW", id);
            OfferW OfferW_ = JsonConvert.DeserializeObject<OfferW>(original_json_resp00);
            OfferW_.is_public = !is_public;
            if (Program.CONNECTED)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                // The prompt names the action matching the current state. A public record
                // (is_public true) asks "Hide record?".
                DialogResult dialogResult = MessageBox.Show((is_public ? "Hide" : "Public") +
                " record?", "", MessageBoxButtons.OKCancel);
                if (dialogResult == DialogResult.OK)
                {
                    ObjectUpdate objectUpdate = new ObjectUpdate("OfferW", OfferW_);
                    ObjectResponse<OfferW> response_ = new ClientIO.C_ObjectUpdate<OfferW>().ObjectUpdate(objectUpdate);
                    // On success the button shows the opposite action. After hiding a public
                    // record the text becomes "PUBLIC". On failure or Cancel the label stays as it
                    // was.
                    if (response_.result)
                    {
                        ((Button)sender).Text = is_public ? "PUBLIC" : "HIDE";
                    }
                }
            }
            else
            {
                // In offline mode no update is sent and only a message is shown.
                MessageBox.Show("In offline mode is not supported update");
            }
        }

        public void OfferCHidePublic(DataGridView dataGrid, object sender, int id, bool is_public)
        {
            // Same flow as OfferWHidePublic, for concentrate offers sent as "OfferC".
            string original_json_resp00 = ClientIO.Util_Tables.GetJson("OfferC", id);
            OfferC OfferC_ = JsonConvert.DeserializeObject<OfferC>(original_json_resp00);
            OfferC_.is_public = !is_public;
            if (Program.CONNECTED)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                DialogResult dialogResult = MessageBox.Show((is_public ? "Hide" : "Public") +
                " record?", "", MessageBoxButtons.OKCancel);
                if (dialogResult == DialogResult.OK)
                {
                    ObjectUpdate objectUpdate = new ObjectUpdate("OfferC", OfferC_);
                    ObjectResponse<OfferC> response_ = new ClientIO.C_ObjectUpdate<OfferC>().ObjectUpdate(objectUpdate);
                    if (response_.result)
                    {
                        ((Button)sender).Text = is_public ? "PUBLIC" : "HIDE";
                    }
                }
            }
            else
            {
                MessageBox.Show("In offline mode is not supported update");
            }

        }
    }//Form
}
