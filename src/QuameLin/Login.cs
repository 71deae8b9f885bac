using System;
using System.Drawing;
using System.Windows.Forms;
using ClientIO;
using ServerIO;

namespace QuameLin
{
    /// <summary>
    /// The log-in dialog: e-mail and password (pre-filled from the saved session). Online it logs
    /// in at the server and saves the session; offline it opens the saved session of these
    /// credentials. Then the menu is set up for the user.
    /// </summary>
    public partial class Login : Form
    {
        public Menu menu;
        public string name;
        public string password;

        private TextBox textemail = new TextBox();
        private TextBox textpassword = new TextBox();
        private Button buttOK = new Button();
        private Button buttCancel = new Button();

        public Login()
        {
            Text = "LOGIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 130);
            Controls.Add(new Label { Text = "E-MAIL", Location = new Point(12, 18), AutoSize = true });
            Controls.Add(new Label { Text = "PASSWORD", Location = new Point(12, 52), AutoSize = true });
            textemail.SetBounds(100, 15, 205, 20);
            textpassword.SetBounds(100, 49, 205, 20);
            textpassword.PasswordChar = '*';
            buttOK.Text = "OK";
            buttOK.SetBounds(140, 88, 80, 28);
            buttCancel.Text = "CANCEL";
            buttCancel.SetBounds(225, 88, 80, 28);
            buttCancel.DialogResult = DialogResult.Cancel;
            buttOK.Click += buttOK_Click;
            Controls.AddRange(new Control[] { textemail, textpassword, buttOK, buttCancel });
            AcceptButton = buttOK;
            CancelButton = buttCancel;
            Shown += (s, e) => { textemail.Text = name; textpassword.Text = password; };
        }

        private void buttOK_Click(object sender, EventArgs e)
        {
            string error = LogIn(textemail.Text.Trim(), textpassword.Text);
            if (error != null)
            {
                MessageBox.Show(error, "LOGIN");
                return;
            }
            if (menu != null) menu.AfterLogin();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Logs in with these credentials: at the server when connected (then the session is saved
        /// by SetAutoLogin), else from the saved sessions (OfflineLogin). Returns null when logged
        /// in, else the message to show; an empty field is refused before anything is sent.
        /// </summary>
        public string LogIn(string email, string pwd)
        {
            textemail.BackColor = email.Length == 0 ? ValidColor.error : ValidColor.normal;
            textpassword.BackColor = pwd.Length == 0 ? ValidColor.error : ValidColor.normal;
            if (email.Length == 0 || pwd.Length == 0) return "Fill in the e-mail and the password.";

            Util_Tables util = new Util_Tables();
            _Login login = new _Login();
            if (Program.CONNECTED && login.AuthLogin(new AuthLogin { email = email, password = pwd, id_installation = Program.id_installation }))
            {
                if (SessionID.session_id == null) return login.error_message;
                util.SetAutoLogin();
                return null;
            }
            util.OfflineLogin(email, pwd);
            return SessionID.session_id == null ? "Offline: no saved login for this e-mail and password." : null;
        }
    }
}
