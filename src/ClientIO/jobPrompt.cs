/*
 * Shows a small confirmation dialog with a clickable link and uses it to record the user's
 * privacy-policy consent. ShowDialog reports the choice through rc, which the button click
 * handlers set. set_privacy_policy shows the dialog and, on OK, marks the session user as
 * consenting and sends the updated user to the server.
 */
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace ClientIO
{
    public class jobPrompt
    {
        public DialogResult rc { get; set; }
        public DialogResult ShowDialog(string text, string caption,string link)
        {
            Form prompt = new Form()
            {
                MaximizeBox = false,
                MinimizeBox = false,
                Width = 500,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen,
                Icon = Icon.FromHandle(QuameLin.ProgramProp.Icon.GetHicon())
            };

            // Closing the window from its title bar fires no click handler, so the result stays
            // Cancel.
            rc = DialogResult.Cancel;

            LinkLabel textLabel = new LinkLabel() { Left = 20, Top = 10, Text = text, Width= prompt.Width - 40, Height = 76, Font = new Font("Arial Narrow", 12) };
            // Only characters 15 to 29 of text act as the link, whatever the text is. A click
            // opens link with the shell's default handler.
            textLabel.LinkArea = new LinkArea() { Start = 15, Length = 15 };
            textLabel.LinkClicked += (sender, e) =>
            {
                System.Diagnostics.Process.Start(link);
            };


            Button confirmation = new Button() { Text = "Ok", Left = 245, Width = 100, Top = 70, DialogResult = DialogResult.OK };
            confirmation.Click += (sender, e) => {
                rc = DialogResult.OK;
                prompt.Close();
            };
            // Both buttons set DialogResult to OK, so the form's own result is ignored and rc
            // carries the real choice. Escape presses this button through CancelButton, which runs
            // its click handler.
            Button confirmationCancel = new Button() { Text = "Cancel", Left = 350, Width = 100, Top = 70, DialogResult = DialogResult.OK };
            confirmationCancel.Click += (sender, e) => {
                rc = DialogResult.Cancel;
                prompt.Close();
            };
           
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(confirmationCancel);
            prompt.CancelButton = confirmationCancel;
            prompt.Controls.Add(textLabel);
            prompt.AcceptButton = confirmation;

            prompt.ShowDialog();
            return rc;
        }

        public bool set_privacy_policy()
        {

            // Returns true as soon as the user accepts, whether or not the server update succeeds.
            // The password is cleared on the object being sent.
            if (DialogResult.OK == ShowDialog("I have seen the privacy policy and agree with the processing of our datas given to Northwind Cellars Ltd.by the registration process for the purposes of using of the Northwind Cellars App: ", "privacy policy", "http://www.northwind-cellars.example/privacy_policy/termsfeed-privacy-policy-html-english.html"))
            {
                ServerIO.SessionID.user.privacy_policy = true;
                QuameLin.ObjectUpdate user = new QuameLin.ObjectUpdate("User", (StructuriesObjects.User)ServerIO.SessionID.user);
                ((StructuriesObjects.User)user.objekt).password = "";
                QuameLin.ObjectResponse<StructuriesObjects.User> response = new ClientIO.C_ObjectUpdate<StructuriesObjects.User>().ObjectUpdate(user);

                if (response.result)
                {
                    ServerIO.SessionID.user.privacy_policy = true;
                }
                return true;

            }
            else return false;
        }

    }
}
