/*
 * Tests services outside the plain lists: printing the white-wine grid to a PDF, and an
 * administrator uploading a newsletter that a user lists and downloads. It also covers read marks
 * queued while offline and sent with the queue-run button, and the OPTIONS button that rebuilds
 * the local database and syncs again. Menu handlers are called through reflection, and
 * MessageBoxes answers the dialogs and message boxes they open. Results are checked in files under
 * the documents and home folders and in the local tables.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>List printing, newsletters, the offline queue and the OPTIONS database refresh.</summary>
    [Collection("exchange")]
    public class ServicesTests
    {
        private readonly Exchange ex;

        public ServicesTests(Exchange ex)
        {
            this.ex = ex;
        }

        [Fact]
        public void The_P_button_prints_the_white_wine_list_to_a_pdf_in_the_documents_folder()
        {
            ex.LogInAs("anna@example.com", "anna123");
            // The new offer is synced so the white-wine grid has a row to print.
            OfferListTests.CreateWine(1, true);
            new RunBager().run();
            Menu m = ex.Menu;
            OfferListTests.Show(m, 0, "dataGridView0");
            string pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "_0Offers_White_Wine.pdf");
            // The old file is deleted first, so its presence afterwards proves this call wrote it.
            File.Delete(pdf);

            // The print dialog is closed with its CANCEL button, yet the PDF is still expected to
            // exist.
            using (new MessageBoxes("PRINT PDF To", "CANCEL"))
                Call(m, "butt00P_MouseUp", m, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

            Assert.True(File.Exists(pdf));
            // A PDF file starts with the bytes %PDF.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(pdf), 0, 4));
            File.Delete(pdf);
        }

        [Fact]
        public void An_uploaded_newsletter_is_listed_on_NEWS_and_opening_it_downloads_it()
        {
            // A random suffix keeps the file name unique within the home folder that all tests
            // share.
            string file = Path.Combine(ex.Home, "news-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".pdf");
            File.WriteAllText(file, "%PDF-1.4 newsletter");
            ex.LogInAs("admin@example.com", "admin123");
            new _Newsletters().Add(file);

            ex.LogInAs("anna@example.com", "anna123");
            Menu m = ex.Menu;
            // Tab 9 holds the newsletter list; the file name is in the second column of each item.
            Field<TabControl>(m, "tabcontrol1").SelectedIndex = 9;
            ListView news = Field<ListView>(m, "listView8");
            ListViewItem item = null;
            foreach (ListViewItem i in news.Items) if (i.SubItems[1].Text == Path.GetFileName(file)) item = i;
            Assert.NotNull(item);

            // The selection is processed before the double-click handler reads it.
            item.Selected = true;
            Application.DoEvents();
            try
            {
                // Reflection wraps the handler's exceptions in TargetInvocationException.
                Call(m, "listView8_MouseDoubleClick", news, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException is Win32Exception)
            {
                // no PDF viewer on this machine: the file is downloaded all the same
            }
            // The downloaded copy under the home folder's Pdf directory must match the uploaded
            // text.
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(ex.Home, "Pdf", Path.GetFileName(file))));
        }

        [Fact]
        public void Offers_opened_offline_are_queued_and_the_read_marks_reach_the_server_with_RUN_STACK()
        {
            ex.LogInAs("ben@example.com", "ben123");
            int first = OfferListTests.CreateWine(1, true);
            int second = OfferListTests.CreateWine(1, true);
            ex.LogInAs("anna@example.com", "anna123");
            int anna = SessionID.user.id;
            Menu m = ex.Menu;
            DataGridView g = OfferListTests.Show(m, 0, "dataGridView0");

            // Offline, opening each offer queues its read mark instead of sending it. Each detail
            // window is closed through its CLOSE button, and the flag is restored in finally.
            Program.CONNECTED = false;
            try
            {
                foreach (int id in new[] { first, second })
                    using (new MessageBoxes("WHITE WINE OFFER", "CLOSE"))
                        m.OfferDetail(g, new DataGridViewCellEventArgs(2, OfferListTests.Row(g, id).Index), 0);
            }
            finally
            {
                Program.CONNECTED = true;
            }
            // The local _USTACK table holds one queued entry per opened offer.
            Assert.Equal(2, Util_Tables.GetCount("_USTACK", "_USTACK"));

            // Running the queue online sends both entries and empties it.
            using (new MessageBoxes())
                Call(m, "button1_Click", m, EventArgs.Empty);
            Assert.Equal(0, Util_Tables.GetCount("_USTACK", "_USTACK"));

            ex.LogInAs("admin@example.com", "admin123");
            new RunBager().runA();
            // Only the administrator's sync brings ReadState rows; each offer must have one row
            // with offer = 1 for the reading user.
            foreach (int id in new[] { first, second })
                Assert.Equal(1, Util_Tables.GetCount("ReadState", "ReadState WHERE offer = 1 AND id_objekt = " + id + " AND id_user = " + anna));
        }

        [Fact]
        public void The_OPTIONS_database_refresh_rebuilds_the_local_tables_and_syncs_again()
        {
            ex.LogInAs("anna@example.com", "anna123");
            int id = OfferListTests.CreateWine(1, true);
            Menu m = ex.Menu;
            // A stored parameter marks the old database; after the rebuild it reads empty.
            Util_Tables.SetParam("colwidth_test", "[1]");

            using (new MessageBoxes())
                Call(m, "buttonCreateAllBager_Click", m, EventArgs.Empty);

            Assert.Equal("", Util_Tables.GetParam("colwidth_test"));
            Assert.NotEmpty(Program.objekty._CURRENCY);
            // The code lists and the user's offer are back, which shows the refresh synced again.
            Assert.NotNull(JsonConvert.DeserializeObject<OfferW>(Util_Tables.GetJson("OfferW", id)));
        }
    }
}
