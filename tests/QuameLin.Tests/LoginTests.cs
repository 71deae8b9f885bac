/*
 * Tests logging in and out against the stub exchange, and restoring a saved session on start,
 * online and offline. Further cases are syncing another user's offer and logging in again when the
 * server rejects an expired session id. Login switches the local database from the base file to
 * one named after the user, and logout switches back. Two helpers, FirstKey and VarietyOf, pick
 * keys from the loaded code lists and are also used by the other test classes.
 */
using System;
using System.IO;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using Xunit;

namespace QuameLin.Tests
{
    /// <summary>Log in, log out, restore the session at start, sync, and the re-login on an expired session.</summary>
    [Collection("exchange")]
    public class LoginTests
    {
        private readonly Exchange ex;

        public LoginTests(Exchange ex)
        {
            this.ex = ex;
        }

        [Fact]
        public void Login_opens_the_users_own_database_with_the_code_lists()
        {
            // Logging in sets the session, opens a database file named after the e-mail in the
            // home folder, and loads the code lists.
            ex.LogInAs("anna@example.com", "anna123");

            Assert.False(string.IsNullOrEmpty(SessionID.session_id));
            Assert.Equal("anna@example.com", SessionID.user.email);
            Assert.Equal("anna@example.com.sqlite", DatabasePathName.CName);
            Assert.True(File.Exists(Path.Combine(ex.Home, "anna@example.com.sqlite")));
            Assert.NotEmpty(Program.objekty._CURRENCY);
            Assert.NotEmpty(Program.objekty._VARIETY);
        }

        [Fact]
        public void A_wrong_password_shows_the_servers_message_and_logs_nobody_in()
        {
            ex.LogOut();
            // A refused login returns the server's text, leaves no session and keeps the base
            // database open.
            string message = new Login().LogIn("anna@example.com", "wrong");

            Assert.False(string.IsNullOrEmpty(message));
            Assert.Null(SessionID.session_id);
            Assert.Equal(DatabasePathName.BName, DatabasePathName.CName);
        }

        [Fact]
        public void An_empty_password_is_refused_before_anything_is_sent()
        {
            ex.LogOut();
            // With the connection flag off, the empty password still gets the local message, which
            // shows the check runs before any request is sent. The flag is static and shared, so
            // finally puts it back.
            Program.CONNECTED = false;
            try
            {
                Assert.Equal("Fill in the e-mail and the password.", new Login().LogIn("anna@example.com", ""));
            }
            finally
            {
                Program.CONNECTED = true;
            }
        }

        [Fact]
        public void Logout_goes_back_to_the_base_database_and_the_next_start_is_logged_out()
        {
            ex.LogInAs("anna@example.com", "anna123");
            ex.LogOut();

            Assert.Equal(DatabasePathName.BName, DatabasePathName.CName);
            // LogOut cleared the auto-login, so the next start finds no session to restore.
            Program.RestoreSession();
            Assert.Null(SessionID.session_id);
        }

        [Fact]
        public void The_next_start_logs_in_again_with_the_saved_session_online_and_offline()
        {
            ex.LogInAs("ben@example.com", "ben123");
            string first = SessionID.session_id;

            // Only the in-memory session is cleared; the saved one lets RestoreSession log in
            // again, which gives a new session id while online.
            SessionID.session_id = SessionID.session_name = SessionID.session_password = null;
            Program.RestoreSession();
            Assert.Equal("ben@example.com", SessionID.session_name);
            Assert.False(string.IsNullOrEmpty(SessionID.session_id));
            Assert.NotEqual(first, SessionID.session_id);

            // Offline, RestoreSession reuses the saved session id without a new login and reopens
            // the user's own database.
            Program.CONNECTED = false;
            try
            {
                string online = SessionID.session_id;
                SessionID.session_id = SessionID.session_name = SessionID.session_password = null;
                Program.RestoreSession();
                Assert.Equal(online, SessionID.session_id);
                Assert.Equal("ben@example.com.sqlite", DatabasePathName.CName);
            }
            finally
            {
                Program.CONNECTED = true;
            }
        }

        [Fact]
        public void Sync_brings_another_users_new_offer_into_the_local_table()
        {
            ex.LogInAs("ben@example.com", "ben123");
            int variety = VarietyOf(1);
            // One user creates a public offer; after the other user's login and sync it must be in
            // that user's local table.
            var created = new C_OffersW().OfferWCreate(new OfferWCreate { offerw = new OfferW { id_variety = variety, id_origin = FirstKey(Program.objekty._ORIGIN), id_currency = FirstKey(Program.objekty._CURRENCY), id_parity = FirstKey(Program.objekty._PARITY), quantity = 500, price = 1.25f, place = "Wien", valid_until = DateTime.Today.AddDays(30), is_public = true, active = true } });
            Assert.True(created.result);

            ex.LogInAs("anna@example.com", "anna123");
            int id = 0;
            // The new offer's id is the last key of changed, with one entry here.
            foreach (var k in created.changed.Keys) id = k;
            OfferW local = JsonConvert.DeserializeObject<OfferW>(Util_Tables.GetJson("OfferW", id));
            Assert.NotNull(local);
            // my is false because the offer belongs to someone else.
            Assert.False(local.my);
            Assert.NotNull(DateTimeUtc.offerw);
        }

        [Fact]
        public void An_expired_session_logs_in_again()
        {
            ex.LogInAs("anna@example.com", "anna123");
            Assert.NotNull(ex.Menu);
            // The server refuses this invented session id, and the call must log in again and
            // store a fresh id. Any message box along the way is dismissed.
            SessionID.session_id = "expired";
            using (new MessageBoxes())
                new C_ObjectCanUpdate<OfferT>().ObjectCanUpdate(new ObjectCanUpdate { trieda = "OfferT", object_id = 1 });

            Assert.False(string.IsNullOrEmpty(SessionID.session_id));
            Assert.NotEqual("expired", SessionID.session_id);
        }

        internal static int FirstKey<T>(System.Collections.Generic.Dictionary<int, T> d)
        {
            // Key 100 is skipped; the first other key in the dictionary's order is returned, or 0
            // if there is none.
            foreach (var k in d.Keys) if (k != 100) return k;
            return 0;
        }

        internal static int VarietyOf(int white_red_rose)
        {
            // This returns the first variety whose white_red_rose matches, or 0 if none matches.
            foreach (var v in Program.objekty._VARIETY.Values) if (v.white_red_rose == white_red_rose) return v.id;
            return 0;
        }
    }
}
