/*
 * Tests for the Menu form's profile page. They fill its private controls and call its click
 * handlers by name through Field and Call, and MessageBoxes collects the texts of the message
 * boxes shown meanwhile. Each test first sets the login state with LogOut or LogInAs on the
 * Exchange fixture. The fixture and its Menu are shared by the "exchange" collection, whose tests
 * xUnit runs one after another, so state left by an earlier test carries over. Outcomes are
 * checked through the client's own calls: Login.LogIn gives null when it succeeds and a non-null
 * value when it is refused.
 */
using System;
using System.Windows.Forms;
using ClientIO;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>The PROFILE page: register, the required-field checks, edit the profile and password, the privacy consent.</summary>
    [Collection("exchange")]
    public class AccountTests
    {
        private readonly Exchange ex;

        public AccountTests(Exchange ex)
        {
            this.ex = ex;
        }

        /// <summary>
        /// Fills the registration form with fixed data and leaves only the email and both passwords
        /// to the caller. The button text is set to REGISTER because for a logged-in user the same
        /// button reads CONFIRM CHANGES.
        /// </summary>
        private void FillRegistration(Menu m, string email, string password, string confirm)
        {
            Field<Button>(m, "buttregister").Text = "REGISTER";
            Field<TextBox>(m, "textCompanyname").Text = "Vinarstvo Test s.r.o.";
            Field<TextBox>(m, "textweb").Text = "www.vinarstvo.example";
            Field<ComboBox>(m, "combo09Contry").SelectedIndex = 1;
            Field<TextBox>(m, "textaddress").Text = "Hlavna 1, Modra";
            Field<TextBox>(m, "textname").Text = "Jana Test";
            Field<TextBox>(m, "textemail").Text = email;
            Field<TextBox>(m, "textphone").Text = "+421 900 000 000";
            Field<TextBox>(m, "textpassword").Text = password;
            Field<TextBox>(m, "textpasswordconfirm").Text = confirm;
            Field<CheckBox>(m, "checksupplier").Checked = true;
            Field<CheckBox>(m, "checkPolicy").Checked = true;
        }

        [Fact]
        public void Register_sends_the_company_and_the_account_waits_for_approval()
        {
            ex.LogOut();
            Menu m = ex.Menu;
            FillRegistration(m, "jana@example.com", "jana123", "jana123");
            using (var boxes = new MessageBoxes())
            {
                // The handler is called directly rather than through a click on the button, and
                // the boxes it shows are read from boxes.Texts.
                Call(m, "buttregister_Click", m, EventArgs.Empty);
                Assert.Contains(boxes.Texts, t => t.Contains("approved by the administrator"));
            }

            // A new account has to wait for approval, so the login is refused and no session id is
            // kept.
            string refused = new Login().LogIn("jana@example.com", "jana123");
            Assert.NotNull(refused);
            Assert.Null(SessionID.session_id);
        }

        [Fact]
        public void Register_saves_the_country_that_the_combo_shows()
        {
            ex.LogOut();
            Menu m = ex.Menu;
            // Logged out, the Menu's country list has a blank entry in front.
            Call(m, "buttlogout_Click", m, EventArgs.Empty);
            FillRegistration(m, "eva@example.com", "eva123", "eva123");
            ComboBox country = Field<ComboBox>(m, "combo09Contry");
            // The entry is found by its text, not by a fixed index, because the blank entry at the
            // front shifts every index by one.
            country.SelectedIndex = country.FindStringExact("AT - Austria");
            using (new MessageBoxes())
                Call(m, "buttregister_Click", m, EventArgs.Empty);

            // The admin session and RunBager.runA come before the read of the new user from the
            // client's local User table. The stored id_country must map back, through _COUNTRY, to
            // the entry picked by its text.
            ex.LogInAs("admin@example.com", "admin123");
            new RunBager().runA();
            User eva = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(Util_Tables.GetJson("User", " WHERE email = 'eva@example.com'"));
            Assert.Equal("AT", Program.objekty._COUNTRY[eva.id_country].country_code);
        }

        [Fact]
        public void Registration_marks_empty_fields_and_refuses_differing_passwords()
        {
            ex.LogOut();
            Menu m = ex.Menu;
            FillRegistration(m, "", "x1", "x1");
            using (var boxes = new MessageBoxes())
                Call(m, "buttregister_Click", m, EventArgs.Empty);
            // An empty email is marked with ValidColor.error on its box.
            Assert.Equal(ValidColor.error, Field<TextBox>(m, "textemail").BackColor);

            FillRegistration(m, "karl@example.com", "x1", "x2");
            Field<CheckBox>(m, "checkPolicy").Checked = false;
            using (var boxes = new MessageBoxes())
                Call(m, "buttregister_Click", m, EventArgs.Empty);
            // On this second click the unticked consent box is flagged, and the email box is back
            // to normal, so the colours are set again on every click.
            Assert.Equal(ValidColor.error, Field<CheckBox>(m, "checkPolicy").BackColor);
            Assert.Equal(ValidColor.normal, Field<TextBox>(m, "textemail").BackColor);

            Field<CheckBox>(m, "checkPolicy").Checked = true;
            using (var boxes = new MessageBoxes())
            {
                Call(m, "buttregister_Click", m, EventArgs.Empty);
                // With consent given, differing passwords are refused with a message that contains
                // "differ".
                Assert.Contains(boxes.Texts, t => t.Contains("differ"));
            }
            // No account was created, so a login with the first password is still refused.
            Assert.NotNull(new Login().LogIn("karl@example.com", "x1"));
        }

        [Fact]
        public void The_profile_edit_changes_the_phone_and_the_password_only_with_the_old_one()
        {
            ex.LogInAs("anna@example.com", "anna123");
            Menu m = ex.Menu;
            // ShowLogin fills the form from the logged-in user, which the two asserts below check.
            m.ShowLogin();
            Assert.Equal("CONFIRM CHANGES", Field<Button>(m, "buttregister").Text);
            Assert.Equal("anna@example.com", Field<TextBox>(m, "textemail").Text);

            Field<TextBox>(m, "textphone").Text = "+43 1 234";
            Field<TextBox>(m, "textpassword").Text = "anna456";
            Field<TextBox>(m, "textpasswordconfirm").Text = "anna456";
            Field<TextBox>(m, "textoldpassword").Text = "not-the-old-one";
            using (new MessageBoxes())
                Call(m, "buttregister_Click", m, EventArgs.Empty);
            // A wrong old password blocks the change, so a login with the new password is refused.
            Assert.NotNull(new Login().LogIn("anna@example.com", "anna456"));

            ex.LogInAs("anna@example.com", "anna123");
            m.ShowLogin();
            Field<TextBox>(m, "textphone").Text = "+43 1 234";
            Field<TextBox>(m, "textpassword").Text = "anna456";
            Field<TextBox>(m, "textpasswordconfirm").Text = "anna456";
            Field<TextBox>(m, "textoldpassword").Text = "anna123";
            using (new MessageBoxes())
                Call(m, "buttregister_Click", m, EventArgs.Empty);

            // This login with the new password succeeds only if the password was saved, and the
            // phone read back shows that the phone was saved too.
            ex.LogInAs("anna@example.com", "anna456");
            Assert.Equal("+43 1 234", SessionID.user.phone);

            // The old password is restored so that later tests in the shared collection can still
            // log in with it. The final LogInAs checks that the restore worked.
            using (new MessageBoxes())
            {
                Field<TextBox>(m, "textpassword").Text = "anna123";
                Field<TextBox>(m, "textpasswordconfirm").Text = "anna123";
                Field<TextBox>(m, "textoldpassword").Text = "anna456";
                Call(m, "buttregister_Click", m, EventArgs.Empty);
            }
            ex.LogInAs("anna@example.com", "anna123");
        }

        [Fact]
        public void A_user_without_consent_is_asked_after_login_and_the_consent_is_saved()
        {
            ex.LogOut();
            Menu m = ex.Menu;
            // This account logs in, but it has not yet given privacy consent.
            Assert.Null(new Login().LogIn("ben@example.com", "ben123"));
            // AfterLogin asks for the consent in a message box, and this MessageBoxes is built
            // with "privacy policy" and "Ok" for that prompt.
            using (new MessageBoxes("privacy policy", "Ok"))
                m.AfterLogin();
            Assert.True(SessionID.user.privacy_policy);

            // A fresh login reloads the user, which shows that the consent was saved on the server
            // and not only set on the local user object.
            ex.LogInAs("ben@example.com", "ben123");
            Assert.True(SessionID.user.privacy_policy);
        }
    }
}
