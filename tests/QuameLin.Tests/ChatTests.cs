/*
 * Drives the chat window ChatC and Util_Chats against the stub server through the shared Exchange
 * fixture. All tests in the "exchange" collection share that fixture, so each one begins with
 * LogInAs to put the session and local database in a known state. A send is judged by the server's
 * ChatMessage row count rising or staying put. Dialogs opened by the code under test are answered
 * by WinForms timers (FileDialog here, MessageBoxes in Exchange.cs) that tick inside the modal
 * loop, and private fields and handlers are reached by reflection through Field and Call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClientIO;
using ServerIO;
using StructuriesObjects;
using Xunit;
using static QuameLin.Tests.MessageBoxes;

namespace QuameLin.Tests
{
    /// <summary>The chat window (ChatC on Util_Chats): with the administrator, the Chat Admin indicator, attachments.</summary>
    [Collection("exchange")]
    public class ChatTests
    {
        private readonly Exchange ex;

        public ChatTests(Exchange ex)
        {
            this.ex = ex;
        }

        /// <summary>
        /// TType 0 with Two_chat false is the administrator chat of the given client; Show runs the
        /// form's load before the tests type text into it.
        /// </summary>
        private static ChatC AdminChat(Menu m, int client)
        {
            var chat = new ChatC { mnu = m, TType = 0, IdClient = client, Two_chat = false };
            chat.Show();
            return chat;
        }

        /// <summary>Answers the next file dialog with this title: the file name typed in, then the button.</summary>
        private static Timer FileDialog(string title, string file, string button)
        {
            // The 50 ms timer ticks inside the dialog's modal loop, so the blocking call that
            // opened the dialog can still be answered; the caller must dispose the returned timer.
            var dialog = new Timer { Interval = 50 };
            dialog.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Text == title)
                    {
                        // Stopping first keeps a later tick from typing into or clicking the same
                        // dialog again.
                        dialog.Stop();
                        // Only an exact ComboBox in DropDown style takes the typed file name.
                        foreach (Control c in f.Controls) if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = file;
                        foreach (Control c in f.Controls) if (c is Button && c.Text == button) ((Button)c).PerformClick();
                        return;
                    }
            };
            dialog.Start();
            return dialog;
        }

        private static int Messages()
        {
            // Counts ChatMessage rows on the server, so a send that failed or was refused leaves
            // the number unchanged.
            return Util_Tables.GetCount("ChatMessage", "ChatMessage");
        }

        [Fact]
        public void A_user_writes_to_the_administrator_and_the_answer_makes_Chat_Admin_bold_until_read()
        {
            ex.LogInAs("anna@example.com", "anna123");
            int anna = SessionID.user.id;
            ChatC chat = AdminChat(ex.Menu, anna);
            int before = Messages();
            chat.textMessage.Text = "Hello administrator";
            chat.SendMessage();
            Assert.Equal(before + 1, Messages());
            chat.Close();

            System.Threading.Thread.Sleep(1100); // the server keeps times to the second
            ex.LogInAs("admin@example.com", "admin123");
            new RunBager().runA();
            chat = AdminChat(ex.Menu, anna);
            Assert.Contains("Hello administrator", chat.richTextChat.Text);
            chat.textMessage.Text = "Hello Anna";
            chat.SendMessage();
            chat.Close();

            ex.LogInAs("anna@example.com", "anna123");
            // The button is a private field, so it is read by reflection.
            Button chatAdmin = Field<Button>(ex.Menu, "buttonChat");
            // Rerfresh_chat recomputes the bold state: Anna's unread answer makes it bold, and
            // after she opens the chat and run syncs, it is plain again.
            ex.Menu.Rerfresh_chat();
            Assert.True(chatAdmin.Font.Bold);

            chat = AdminChat(ex.Menu, anna);
            Assert.Contains("Hello Anna", chat.richTextChat.Text);
            chat.Close();
            new RunBager().run();
            ex.Menu.Rerfresh_chat();
            Assert.False(chatAdmin.Font.Bold);
        }

        [Fact]
        public void Closing_a_chat_opened_from_a_bold_CHAT_cell_reloads_the_list_and_keeps_the_program()
        {
            ex.LogInAs("anna@example.com", "anna123");
            int anna = SessionID.user.id;
            int offer = OfferListTests.CreateWine(1, true);
            ex.LogInAs("admin@example.com", "admin123");
            // As administrator, a type 1 chat is made for Anna's offer with one message from the
            // administrator, which makes her CHAT cell bold.
            var chat = new C_ObjectCreate<Chat>().ObjectCreate(new ObjectCreate { trieda = "Chat", objekt = new Chat { type = 1, id_client = anna, id_offer = offer } });
            int id = 0;
            // Only one object is created, so the last key of changed is its new id.
            foreach (var k in chat.changed.Keys) id = k;
            Assert.True(new C_ObjectCreate<ChatMessage>().ObjectCreate(new ObjectCreate { trieda = "ChatMessage", objekt = new ChatMessage { id_chat = id, to_admin = false, text = "About your offer" } }).result);

            ex.LogInAs("anna@example.com", "anna123");
            Menu m = ex.Menu;
            Field<TabControl>(m, "tabcontrol1").SelectedIndex = 0;
            DataGridView g = OfferListTests.Show(m, 0, "dataGridView0");
            DataGridViewCell cell = OfferListTests.Row(g, offer).Cells["CHAT"];
            Assert.True(cell.Style.Font.Bold);
            // A click as Mono makes it: CellClick is raised inside the grid's mouse down, and the
            // chat window's close rebuilds the list before the grid has finished that click.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f is ChatC) { timer.Stop(); f.Close(); return; } };
            timer.Start();
            g.Focus();
            Rectangle r = g.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            // OnMouseDown is called directly so CellClick fires inside it, while the 300 ms timer
            // closes the chat window before that call returns.
            Call(g, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0));
            // The timer is disposed once the click returns so it cannot close a later chat window.
            timer.Dispose();
            OfferListTests.Pump(m);
            g.Refresh();

            cell = OfferListTests.Row(g, offer).Cells["CHAT"];
            // After the reload the cell style may have no font, which also counts as not bold.
            Assert.False(cell.Style.Font != null && cell.Style.Font.Bold);
        }

        [Fact]
        public void An_empty_message_is_not_sent_nor_one_offline_into_a_chat_not_yet_made()
        {
            ex.LogInAs("ben@example.com", "ben123");
            ChatC chat = AdminChat(ex.Menu, SessionID.user.id);
            int before = Messages();
            chat.textMessage.Text = "";
            // An empty text may raise a message box; the MessageBoxes timer answers it so
            // SendMessage returns.
            using (new MessageBoxes())
                chat.SendMessage();
            Assert.Equal(before, Messages());
            chat.Close();

            // Offline, with a chat the server has never made, the send must not go out.
            Program.CONNECTED = false;
            chat = new ChatC { mnu = ex.Menu, TType = 1, IdClient = SessionID.user.id, IdOffer = 987654 };
            chat.Show();
            try
            {
                chat.textMessage.Text = "Is it still available?";
                chat.SendMessage();
                // The unsent text stays in the box for the user.
                Assert.Equal("Is it still available?", chat.textMessage.Text);
                // The test's own assembly file answers the attachment dialog; the step passes as
                // long as the handler returns without throwing.
                using (FileDialog("Chat Attachment", typeof(ChatTests).Assembly.Location, "Open"))
                    Call(chat, "buttonAttach_Click", chat, EventArgs.Empty);
            }
            finally
            {
                chat.Close();
                // Restored in finally because later tests share the same online program state.
                Program.CONNECTED = true;
            }
        }

        [Fact]
        public void An_attachment_comes_back_with_the_same_bytes()
        {
            ex.LogInAs("ben@example.com", "ben123");
            ChatC chat = AdminChat(ex.Menu, SessionID.user.id);
            chat.textMessage.Text = "a file follows";
            chat.SendMessage();
            Chat head = chat.GetHead();
            chat.Close();

            string file = Path.Combine(ex.Home, "offer.bin");
            byte[] bytes = new byte[50000];
            // The fixed seed 7 gives the same 50000 bytes on every run.
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            // What ChatAtt_Write does once the file is picked: the attachment record, then the upload.
            var created = new C_ObjectCreate<ChatAttachment>().ObjectCreate(new ObjectCreate { trieda = "ChatAttachment", objekt = new ChatAttachment { id_chat = head.id, to_admin = true, file_name = "offer.bin", file_size = 100 } });
            int id = 0;
            foreach (var k in created.changed.Keys) id = k;
            // The upload is keyed by the new attachment id under the form field "id".
            Assert.True(new ServerIO<SimpleResponse>().SendFile(file, new ChatAttachmentUpload(), "id", id.ToString(), "", "").result);

            // What ChatSaveAsAttachment does once the place is picked.
            string saved = Path.Combine(ex.Home, "saved.bin");
            // Downloads attachment id into saved, and the bytes must match exactly.
            new ChatAttachmentS().R(ex.Home, id.ToString(), saved);
            Assert.Equal(bytes, File.ReadAllBytes(saved));

            // SAVE ATTACHMENT on a long attachment name, given a short one in the dialog.
            string renamed = Path.Combine(Path.GetTempPath(), "c" + id + ".bin");
            // A combo box outside a form needs its own BindingContext before DataSource can bind.
            var combo = new ComboBox { BindingContext = new BindingContext(), DisplayMember = "Value", ValueMember = "Key" };
            // Entry 0 is the empty choice; index 1 selects the attachment by id with its long
            // name.
            combo.DataSource = new BindingSource(new System.Collections.Generic.Dictionary<int, string> { { 0, "" }, { id, "Certificate of analysis of the white wine offer.bin" } }, null);
            combo.SelectedIndex = 1;
            Timer dialog = FileDialog("Save As", renamed, "Save");
            try
            {
                new ChatIO.Util_Chats().ChatSaveAsAttachment(combo);
                Assert.Equal(bytes, File.ReadAllBytes(renamed));
            }
            finally
            {
                // Disposed in finally so the timer stops even when the save or the assertion
                // throws.
                dialog.Dispose();
                File.Delete(renamed);
            }
        }
    }
}
