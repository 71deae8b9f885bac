using System;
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

        private static ChatC AdminChat(Menu m, int client)
        {
            var chat = new ChatC { mnu = m, TType = 0, IdClient = client, Two_chat = false };
            chat.Show();
            return chat;
        }

        private static int Messages()
        {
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
            Button chatAdmin = Field<Button>(ex.Menu, "buttonChat");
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
        public void An_empty_message_is_not_sent()
        {
            ex.LogInAs("ben@example.com", "ben123");
            ChatC chat = AdminChat(ex.Menu, SessionID.user.id);
            int before = Messages();
            chat.textMessage.Text = "";
            using (new MessageBoxes())
                chat.SendMessage();
            Assert.Equal(before, Messages());
            chat.Close();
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
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            // What ChatAtt_Write does once the file is picked: the attachment record, then the upload.
            var created = new C_ObjectCreate<ChatAttachment>().ObjectCreate(new ObjectCreate { trieda = "ChatAttachment", objekt = new ChatAttachment { id_chat = head.id, to_admin = true, file_name = "offer.bin", file_size = 100 } });
            int id = 0;
            foreach (var k in created.changed.Keys) id = k;
            Assert.True(new ServerIO<SimpleResponse>().SendFile(file, new ChatAttachmentUpload(), "id", id.ToString(), "", "").result);

            // What ChatSaveAsAttachment does once the place is picked.
            string saved = Path.Combine(ex.Home, "saved.bin");
            new ChatAttachmentS().R(ex.Home, id.ToString(), saved);
            Assert.Equal(bytes, File.ReadAllBytes(saved));
        }
    }
}
