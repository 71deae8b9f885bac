/*
 * Provides static helpers for the forms: a check whether the signed-in user has a notification
 * setting matching an item, a modal text-entry dialog, and a change tracker for a panel's input
 * controls. The notification check reads the local SQLite settings tables through the shared
 * connection and depends on the current session. The dialog and the tracker touch only the
 * controls given to them.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ClientIO
{
    public class Util
    {
        /// <summary>
        /// Returns null when there is no session, false when the user has notifications switched
        /// off, true when at least one stored setting row matches the item, and false when no row
        /// matches or the query fails.
        /// </summary>
        public static bool? IsSetNotify(int id, bool buyer, bool wine, bool c_white, bool c_red, bool c_rectified, bool white, bool red, bool rose, int id_origin, int id_variety, bool basic_for_sparkling)
        {
          
            if (ServerIO.SessionID.session_id == null)
            {
                bool? bRC;
                bRC = null;
                return bRC;
                
            }
          
            else if (ServerIO.SessionID.user.notifications_enabled == false) return false;
            else
            {
                try
                {
                      using (SQLiteCommand Com = QuameLin.Db.ConC.CreateCommand())
                    {
                        // Rows must match the buyer flag and then either be a plain-wine row
                        // (concentrate = 0) with the same wine and colour flags, or a concentrate
                        // row with any requested concentrate kind. Rows with id_origin 100 match
                        // any origin, rows with id_variety 0 match any variety, and rows with
                        // basic_for_sparkling = 1 match only when the argument is true. An
                        // unrequested concentrate kind becomes the literal 0, so c_white alone
                        // gives ( concentrate_white = 1 or 0 or 0 ).
                        Com.CommandText = "SELECT * FROM UserNotificationSettings UNS "
                            + " LEFT JOIN UserNotificationSettingsOV UNS_OV ON UNS.id = UNS_OV.id_user_notification_settings "
                           + " WHERE buyer = " + (buyer ? "1" : "0") + " AND "
                           +
                           " ( "
                           +
                                "(wine = " + (wine ? "1" : "0") + " and concentrate = 0 and white = " + (white ? "1" : "0") + " and  red = " + (red ? "1" : "0") + " and  rose = " + (rose ? "1" : "0") + " AND "
                                +
                                   " (id_origin = 100 OR id_origin = " + id_origin.ToString() + ") AND"
                                    +
                                   "(id_variety = 0 OR id_variety =" + id_variety.ToString() + ") "
                                   +
                                   " AND "
                                +
                                   "((basic_for_sparkling = 1 AND basic_for_sparkling = " + (basic_for_sparkling ? "1" : "0") + " ) OR (basic_for_sparkling = 0)) "
                                 +
                           ") "
                           + " OR "
                           + "(wine = " + (wine ? "1" : "0") + " and concentrate = 1 and ( " + (c_white ? " concentrate_white = 1 " : " 0 ") + " or " + (c_red ? "concentrate_red = 1 " : " 0 ") + " or " + (c_rectified ? " concentrate_rectified = 1 " : " 0 ") + ") )"
                           +
                           ") ";

                        SQLiteDataReader DBRead = Com.ExecuteReader();
                        while (DBRead.Read())
                        {

                            // The reader is closed before returning from inside the loop; an open
                            // reader keeps DropTables from dropping the tables.
                            DBRead.Close(); return true;
                        }
                        DBRead.Close();
                    }
                }
                catch (SQLiteException eEr)
                {
                    // A database error is written to the console and counts as no match.
                    Console.WriteLine(eEr.ToString());


                    return false;
                }
                return false;
            }






        }

        /// <summary>
        /// Shows a modal OK/Cancel prompt. value supplies the starting text and receives the edited
        /// text afterwards on Cancel as well as OK, so callers must check the returned DialogResult
        /// before using it.
        /// </summary>
        public static DialogResult InputBox(string title, string promptText,  ref string value)
        {
            Form form = new Form();
            Label label = new Label();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 20, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor = textBox.Anchor | AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The label auto-sizes, so the width follows the prompt: a label ending at x = 350
            // gives 360, while a short one keeps the minimum of 300.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            return dialogResult;
        }
        /// <summary>
        /// Call with init true to store each TextBox, ComboBox and CheckBox value in its Tag, then
        /// with init false to learn whether any has changed since. Only direct children of the
        /// panel are checked. The second call casts the stored Tags back, so it needs the first
        /// call on the same panel.
        /// </summary>
        public static bool IsCHangePanel(Panel detail, bool init)
        {
            if (init)
            {
                foreach (Control x in detail.Controls)
                {
                    if (x is TextBox) x.Tag = x.Text.ToString();
                    if (x is ComboBox)
                    {
                        ComboBox kBox = (ComboBox)x;
                        x.Tag  = kBox.SelectedValue;
                    }
                    if (x is CheckBox)
                    {
                        CheckBox chBox = (CheckBox)x;
                        x.Tag = chBox.Checked;
                    }

                }

                return true;
            }
            else
            {
                foreach (Control x in detail.Controls)
                {
                    if (x is TextBox)
                        if ((string)x.Tag != x.Text.ToString()) return true;
                    if (x is ComboBox)
                    {
                        ComboBox kBox = (ComboBox)x;
                        // Both values go through Convert.ToInt16, so selected values must be small
                        // integers, and a null value counts as 0.
                        if (!(Convert.ToInt16(x.Tag) == Convert.ToInt16(kBox.SelectedValue)))
                            return true;
                    }
                    if (x is CheckBox)
                    {
                        CheckBox chBox = (CheckBox)x;
                        if (!((bool)x.Tag == chBox.Checked)) return true;
                    }
                }
                return false;
            }

        }



                
    }
}
