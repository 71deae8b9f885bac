/*
 * Loads users from the local SQLite User table into a grid, filtered by hidden state, new state,
 * country and verification code. Each row gets a state icon, a Send button and a CHAT button whose
 * look depends on that user's type 0 chat records. Users with a matching chat or a pending request
 * are placed above the rest. The first visible row is kept in a static field across reloads. The
 * remaining methods forward update, delete, register and notification-settings requests to the
 * server through ServerIO helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Data.SQLite;
using Newtonsoft.Json;

using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    public class A_Users
    {
        /// <summary>
        /// Shared by all instances; holds the first visible row from the previous call so UsersList
        /// can scroll back to it after rebuilding.
        /// </summary>
        public static int lFirstDisplayedScrollingRowIndex = 0;

        /// <summary>
        /// Rebuilds the grid and clears xgrequests on each call. Rows come from User in descending
        /// id order, and the named columns used below (HIDE, S, ID, Send, CHAT and others) must
        /// already exist on the grid.
        /// </summary>
        public void UsersList(DataGridView dgw, CheckBox checkON, CheckBox checkR, CheckBox WithHiden, ComboBox cmbCountry, List<GUsers> xgrequests)
        {

            if (dgw.FirstDisplayedScrollingRowIndex.Equals(-1))
                lFirstDisplayedScrollingRowIndex = 0;
            else
                lFirstDisplayedScrollingRowIndex = dgw.FirstDisplayedScrollingRowIndex;

            string sQ = "";
            string sAND = "";

            // Each filter builds sQ and sets sAND, so that the next condition is joined with AND.
            if (!WithHiden.Checked)
            {
                sQ = " not is_hidden ";
                sAND = " AND ";
            }

            if (checkON.Checked)
            {
                // This assignment replaces the hidden-user condition rather than appending to it,
                // so with checkON checked the query no longer excludes hidden users.
                sQ = "new_state != 0 ";
                sAND = " AND ";
            }

            // Example: with hidden users excluded, checkON off and country 3, the clause becomes
            // WHERE not is_hidden AND id_country = @id_country with 3 bound. A value of 0 or below
            // adds no country condition.
            if ((int)(cmbCountry.SelectedValue) > 0)
            {
                sQ = sQ + sAND + "id_country = @id_country";
                sAND = " AND ";
            }

            dgw.DataSource = null;
            dgw.Rows.Clear();
            xgrequests.Clear();

            if (dgw.ColumnCount == 0)
            {  /// pokud jsou vytvoňzeny přetvářeny nemůže se nastavit Index pro umožnění editace 
                // On an empty grid only the NEW image column is created, and a blank row carrying
                // the not-read bitmap is inserted at index 0.
                Bitmap Notread = null;
                DataGridViewImageColumn imageCellS = new DataGridViewImageColumn();
                Notread = (Bitmap)ProgramProp.RSM.GetObject("noread");
                imageCellS.DataPropertyName = "NEW";
                imageCellS.Name = "NEW";
                dgw.Columns.Add(imageCellS);

                dgw.Rows.Insert(0, new object[] { });
                dgw.Rows[0].Cells[0].Value = Notread;

            }


            // Users with a matching chat or a pending request collect in row_expired and are later
            // inserted at the top. The rest are appended after them, and each group keeps
            // descending id order.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            List<DataGridViewRow> row_expired = new List<DataGridViewRow>();

            if (sQ != "") sQ = " WHERE " + sQ;

            try
            {
                string Tech_table = "User";

                using (SQLiteCommand Command = Db.ConC.CreateCommand())
                {
                    Command.CommandText = "SELECT DISTINCT id, new_state, json FROM " + Tech_table + sQ + " order by id desc ";
                    if ((int)(cmbCountry.SelectedValue) > 0)
                        Command.Parameters.AddWithValue("@id_country", (int)cmbCountry.SelectedValue);
                    var SelectResults = Command.ExecuteReader();

                    while (SelectResults.Read())
                    {
                        DataGridViewRow Riadok = new DataGridViewRow();
                        Riadok.CreateCells(dgw);

                        string json = (string)SelectResults["json"];
                        StructuriesObjects.User objekty = JsonConvert.DeserializeObject<StructuriesObjects.User>(json);

                        // The state string, derived from new_state and the user object, is stored
                        // in the first cell's Tag and turned into an icon in the second loop.
                        string co_je_state = new Util_State().GetUserState(SelectResults.GetInt16(1), objekty);

                        bool found = false;
                        bool expired = false;
                        bool enabled = false;
                        bool? have_request = false;

                        // Looks up type 0 chats for this client; found and have_request decide
                        // which list the row joins.
                        found = ChatIO.Util_Chats.GetChatBold_Expired(0, true, ref have_request, ref enabled, ref expired,
                                                                " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat" +
                                                                " WHERE type = 0 and id_client = " + objekty.id.ToString());


                        // The values are positional, so their order must match the grid's columns,
                        // starting with an empty state cell.
                        Riadok.SetValues(
                        null,
                        objekty.id,                                                           // Id User
                        objekty.supplier,
                        objekty.customer,
                        objekty.email.ToString(),
                        objekty.contact_name.ToString(),                                       // Meno
                        objekty.phone.ToString(),
                        objekty.company_name.ToString(),
                        objekty.active,
                        objekty.is_hidden,
                        false);

                        Riadok.Cells[0].Tag = co_je_state;

                        // With checkR checked, only users whose verification_code is null or empty
                        // are kept.
                        if (!checkR.Checked || String.IsNullOrEmpty(objekty.verification_code))
                        {
                            if (found || have_request == true)
                                row_expired.Add(Riadok);
                            else
                                rows.Add(Riadok);
                        }
                    }

                    SelectResults.Close();
                }
            }
            catch (SQLiteException ez)
            {
                Console.WriteLine(ez);
            }

            // Inserting at index 0 puts the flagged rows ahead of any row already in the grid,
            // including the blank row added when the columns were first created.
            dgw.Rows.InsertRange(0, row_expired.ToArray());
            dgw.Rows.AddRange(rows.ToArray());

            // HIDE stays in the grid because its value feeds the H tag below, but it is not shown.
            dgw.Columns["HIDE"].Visible = false;
            dgw.Columns["S"].ReadOnly = true;
            dgw.Columns["ID"].ReadOnly = true;
            dgw.Columns["SELLER"].ReadOnly = true;
            dgw.Columns["BUYER"].ReadOnly = true;
            dgw.Columns["E_MAIL"].ReadOnly = true;
            dgw.Columns["NAME"].ReadOnly = true;
            dgw.Columns["PHONE"].ReadOnly = true;
            dgw.Columns["Company_NAME"].ReadOnly = true;
            dgw.Columns["ACTIVEuser"].ReadOnly = true;

            dgw.Columns["Send"].HeaderText = "Email";

            // doplněme obrázky state nové nescrollovou verzí protože jsou prepsání
            foreach (DataGridViewRow Riadok in dgw.Rows)
            {
                // A non-empty state tag becomes an icon and a tooltip. Otherwise the image cell is
                // swapped for an empty text cell, so that the cell shows no image.
                if ((string)(Riadok.Cells[0].Tag) != "")
                {
                    Riadok.Cells[0].Value = new Util_State().GetPictureState((string)Riadok.Cells[0].Tag);
                    Riadok.Cells[0].ToolTipText = new Util_State().GetTootipState((string)Riadok.Cells[0].Tag);
                }
                else
                {
                    DataGridViewTextBoxCell Bunka_textu = new DataGridViewTextBoxCell();
                    Bunka_textu.Value = "";
                    GridCell.Set(Riadok.Cells, 0, Bunka_textu);

                }
                // Once the icon is set, the Tag is reused to mark hidden users with H.
                Riadok.Cells[0].Tag = ((bool)Riadok.Cells["HIDE"].Value ? "H" : "");
 
                var buttonCol = new DataGridViewButtonColumn();
                buttonCol.Name = "SendButton";
                buttonCol.Text = "Send";
                buttonCol.ToolTipText = "Send";
                buttonCol.Visible = true;
                var buttonCell = new DataGridViewButtonCell();
                buttonCell.Value = buttonCol;
                // The Send cell is replaced by a button cell, and its value ends up as the text
                // Send.
                GridCell.Set(Riadok.Cells, "Send", buttonCell);
                Riadok.Cells["Send"].Value = "Send";


                bool found = false;
                bool enabled = false;
                bool expirat = false;
                bool? have_request = false;

                // The chat lookup is repeated for each displayed row, here to get the expiration
                // flag that drives the CHAT button.
                found = ChatIO.Util_Chats.GetChatBold_Expired(0, true, ref have_request, ref enabled, ref expirat,
                                                     " SELECT Chat.ID,Chat.expiration,Chat.json FROM  Chat" +
                                                     " WHERE type = 0 and id_client = " + Riadok.Cells["ID"].Value.ToString()); 

                var buttonCol2 = new DataGridViewButtonColumn();
                buttonCol2.Name = "CHAT";
                buttonCol2.Text = expirat ? "CHAT": "";
                buttonCol2.ToolTipText = "CHAT";
                buttonCol2.Visible = true;
                var buttonCell2 = new DataGridViewButtonCell();
                buttonCell2.Value = buttonCol2;
                GridCell.Set(Riadok.Cells, "CHAT", buttonCell2);
                // CHAT shows its caption and carries Tag H only when the lookup reports
                // expiration; otherwise the button is blank.
                Riadok.Cells["CHAT"].Value = expirat ? "CHAT" : ""; 
                Riadok.Cells["CHAT"].Tag = expirat ? "H":""; 

                // A found chat makes the CHAT cell bold. A pending request gives it the popup flat
                // style and the expiration colour, and that colour is kept while the row is
                // selected.
                if (found || have_request ==true)
                {
                    DataGridViewCellStyle strike = new DataGridViewCellStyle();
                    if (found) strike.Font = new Font(dgw.Font, FontStyle.Bold);
                    if (have_request == true)
                    {
                        ((DataGridViewButtonCell)Riadok.Cells["CHAT"]).FlatStyle = FlatStyle.Popup;
                        strike.BackColor = ValidColor.expiration;
                        strike.SelectionForeColor = Color.Black;
                        strike.SelectionBackColor = ValidColor.expiration;
                    }
                    Riadok.Cells["CHAT"].Style = strike;
                }
            }
            dgw.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            if (dgw.RowCount > 0)
            {
                // Clamp the saved position to the last row, so a saved index past the new row
                // count lands on the final row.
                if (dgw.RowCount <= lFirstDisplayedScrollingRowIndex)
                    lFirstDisplayedScrollingRowIndex = dgw.RowCount - 1;
                dgw.FirstDisplayedScrollingRowIndex = lFirstDisplayedScrollingRowIndex;
            }
        }

        #region Users

        #region write


        /// <summary>
        /// Update, delete and register all return the response of ServerIO.Sever typed on User.
        /// UserRegister is the only one that passes false as the first flag.
        /// </summary>
        public UserUpdateResponse UserUpdate(UserUpdate UU)
        {
            return new ServerIO.Sever<StructuriesObjects.User, UserUpdateResponse>().run(UU, true, true);
        }
        #endregion


        #region delete

        public UserDeleteResponse UsersDelete(UserDelete UD)
        {
            return new ServerIO.Sever<StructuriesObjects.User, UserDeleteResponse>().run(UD, true, true);
        }

        #endregion

        #region register

        public UserRegisterResponse UserRegister(UserRegister UR)
        {
                   return new ServerIO.Sever<StructuriesObjects.User, UserRegisterResponse>().run(UR, false, true);
        }


        #endregion

        #region Settinnng


        /// <summary>
        /// Returns 0 on success, the server error code on failure, and 1 when the request throws a
        /// WebException. lkey changes only on success, and only when changed has entries.
        /// </summary>
        public int UserNotificationSettingsWrite(UserNotificationSettingsWrite UU, ref int lkey)
        {
            try
            {

                ServerIO.ServerIO<UserNotificationSettingsWriteResponse> oipO = new ServerIO.ServerIO<UserNotificationSettingsWriteResponse>();
                UserNotificationSettingsWriteResponse NWresult = oipO.sendRequest(UU);

                if (NWresult.result == true)
                {

                    // Assigning inside the loop leaves lkey holding the key of the last pair
                    // enumerated; for example, keys 4 then 7 give 7.
                    foreach (KeyValuePair<int, UserNotificationSettings> Polozka in NWresult.changed) lkey = Polozka.Key;

                    if (lkey == 0)
                    {
                        foreach (KeyValuePair<int, UserNotificationSettings> Polozka in NWresult.changed) lkey = Polozka.Key;
                    }

                    // The whole successful response is handed to ServerBager typed on
                    // UserNotificationSettings.
                    var Bokeh = new ServerIO.ServerBager<UserNotificationSettings>();
                    Bokeh.run(NWresult);

                    return 0;
                }
                else
                {
                                          
                        // Error code 9 is returned without a message box; any other code is shown
                        // together with its message first.
                        if (NWresult.error_code != 9) MessageBox.Show(NWresult.error_code.ToString() + " " + NWresult.error_message);
                     return  NWresult.error_code;     
                }
            }
            catch (System.Net.WebException Ex)
            {      
                // Network failures are reported through Exeptions.Msg and mapped to the return
                // value 1.
                Exeptions.Msg("Error ServerIO   ", Ex);
                  return 1;
            }
        }


        #endregion


        #region SettinnngOV


        /// <summary>
        /// Notification OV write and delete both go through ServerIO.Sever typed on
        /// UserNotificationSettingsOV, with both flags true.
        /// </summary>
        public UserNotificationSettingsOVWriteResponse UserNotificationSettingsOVWrite(UserNotificationSettingsOVWrite UU)
        {
             return new ServerIO.Sever<StructuriesObjects.UserNotificationSettingsOV, UserNotificationSettingsOVWriteResponse>().run(UU, true, true);
        }

        public UserNotificationSettingsOVDeleteResponse UserNotificationSettingsOVDelete(UserNotificationSettingsOVDelete DD)
        {
            return new ServerIO.Sever<StructuriesObjects.UserNotificationSettingsOV, UserNotificationSettingsOVDeleteResponse>().run(DD, true, true);
        }

        #endregion

        #endregion

    }
}
