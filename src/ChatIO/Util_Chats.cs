/*
 * Looks up, shows and updates chat conversations between a client and the admin side. A chat head
 * (Chat) is found in the local SQLite tables at Db.ConC by type, client and optional offer,
 * request and question keys. Nothing here writes those tables: new heads, read stamps,
 * expirations, closing, messages and attachments go to the server through the ClientIO request
 * classes, and only when the caller's connected flag is true. The readers fill a RichTextBox,
 * DataGridView or ComboBox from cached ChatMessage and ChatAttachment rows. The writers first look
 * up the head, create it when missing and reopen it when closed, and only then post. The static
 * checks compare read times against last-send times in the cached JSON to decide whether a chat
 * shows as unread, gray or expired.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using QuameLin;
using StructuriesObjects;

namespace ChatIO
{
    /// <summary>
    /// The class has no fields, so methods that create a fresh Util_Chats for a lookup get the same
    /// result as calling through this.
    /// </summary>
    public class Util_Chats
    {
        /// <summary>
        /// Finds the head that matches type, client and the three optional keys, with two_chat as
        /// an optional extra filter. Each key becomes its own SQL fragment: null matches only NULL,
        /// a negative value matches any non-NULL value, and zero or more matches that exact number.
        /// Every matching row is deserialized and the last one read wins; null comes back when
        /// nothing matches. The writers, readers and ClearChatBold all call this first, so its
        /// matching rules decide which chat they touch.
        /// </summary>
        public Chat Get_Chat_Head(
  int ltype,
  string lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool? two_chat)
        {
            Chat chat = null;
            // Starts as an IS NULL test, so a null lid_offer restricts the head to chats with no
            // offer.
            string str1 = " is null ";
            int? nullable1;
            int? nullable2;
            if (lid_offer.HasValue)
            {
                nullable1 = lid_offer;
                nullable2 = 0;
                // Inside this block HasValue is true, so the expression reduces to value < 0. An
                // lid_offer of -1 gives "id_offer is not null " (any offer), 0 gives "id_offer  =
                // 0" and 7 gives "id_offer  = 7". The request and question keys below use the same
                // test.
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str1 = "is not null ";
                else
                    str1 = " = " + lid_offer.Value.ToString();
            }
            string str2 = " is null ";
            if (lid_request.HasValue)
            {
                nullable1 = lid_request;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str2 = "is not null ";
                else
                    str2 = " = " + lid_request.Value.ToString();
            }
            string str3 = " is null ";
            if (id_client_question.HasValue)
            {
                nullable1 = id_client_question;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str3 = "is not null ";
                else
                    str3 = " = " + id_client_question.Value.ToString();
            }
            // A null two_chat adds nothing, so both kinds match; true adds " and two_chat = 1" and
            // false adds " and two_chat = 0". The instance callers always pass a value, so they
            // always filter.
            string str4 = two_chat.HasValue ? " and two_chat = " + (two_chat.GetValueOrDefault() == true & two_chat.HasValue ? "1" : "0") : "";
            try
            {
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    // Only the client id goes in as a parameter; type and the three fragments are
                    // spliced in as text, holding only integer digits and fixed SQL words.
                    // Example: type 2, offer 7, request null, question -1 and two_chat false give
                    // "... and type = 2 and  id_offer  = 7 and id_request  is null  and
                    // id_client_question is not null  and two_chat = 0;".
                    command.CommandText = "SELECT DISTINCT id,id_client,json FROM Chat  where  id_client = @id_client and type = " + ltype.ToString() + " and  id_offer " + str1 + " and id_request " + str2 + " and id_client_question " + str3 + str4 + ";";
                    command.Parameters.AddWithValue("@id_client", lid_client);
                    SQLiteDataReader result = command.ExecuteReader();
                    // There is no ORDER BY, so several matching rows come back in the database's
                    // own order and only the last one deserialized is kept.
                    while (result.Read())
                    {
                        string json = result["json"].ToString();
                        chat = JsonConvert.DeserializeObject<Chat>(json);
                    }
                    result.Close();
                }
            }
            catch (SQLiteException s)
            {
                // Only SQLite errors are caught; a JSON error from the deserialize call leaves the
                // method. After a SQLite error the head read so far, or null, is returned.
                Console.WriteLine(s.ToString());
                return chat;
            }
            return chat;
        }

        /// <summary>
        /// Same flow as Set_Chat_Head, but it also stores id_chat_question on the head. A null
        /// lchat means a new head is built and, when connected, created on the server, and the new
        /// key comes back as a string. A non-null lchat is changed in place and only a was-read
        /// request for its id is sent. Chat_WriteChq is its caller here, always with a null lchat.
        /// </summary>
        public string Set_Chat_HeadChq(
  int ltype,
  bool to_admin,
  Chat lchat,
  bool lCONNECTED,
  string lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat,
  int? id_chat_question)
        {
            Chat lnew_chat = new Chat();
            // A passed head is not copied: every assignment below changes the caller's object too.
            if (lchat != null)
                lnew_chat = lchat;
            lnew_chat.id = lchat == null ? lnew_chat.id : Convert.ToInt32(lchat.id.ToString());
            lnew_chat.type = ltype;
            // lid_client must be numeric text; Convert.ToInt32 throws FormatException on anything
            // else.
            lnew_chat.id_client = Convert.ToInt32(lid_client);
            lnew_chat.id_offer = lid_offer;
            lnew_chat.id_request = lid_request;
            lnew_chat.id_client_question = id_client_question;
            lnew_chat.two_chat = two_chat;
            lnew_chat.id_chat_question = id_chat_question;
            lnew_chat.expiration = lchat == null ? new DateTime?() : lchat.expiration;
            // to_admin true stamps client_was_read and false stamps admin_was_read with the local
            // time. The unread checks further down compare these stamps with the last-send times.
            if (to_admin)
                lnew_chat.client_was_read = DateTime.Now;
            else
                lnew_chat.admin_was_read = DateTime.Now;
            if (lchat == null)
            {
                ObjectCreate ObjectCreate = new ObjectCreate();
                ObjectCreate.trieda = "Chat";
                ObjectCreate.objekt = lnew_chat;
                if (lCONNECTED)
                {
                    C_ObjectCreate<Chat> cObjectCreate = new C_ObjectCreate<Chat>();
                    ObjectResponse<Chat> objectResponse = cObjectCreate.ObjectCreate(ObjectCreate);
                    if (objectResponse.result)
                    {
                        int key = 0;
                        // The key of the last entry in changed is taken as the new head id. If the
                        // server reports success with an empty changed map, "0" is returned and
                        // the caller attaches its message to chat 0.
                        foreach (KeyValuePair<int, Chat> keyValuePair in objectResponse.changed)
                            key = keyValuePair.Key;
                        return key.ToString();
                    }
                }
            }
            else
            {
                ChatWasRead ChatWasRead = new ChatWasRead();
                ChatWasRead.trieda = "Chat";
                // The request is built from the class name and the head id alone, with the id
                // turned into text and back to an int. The server's reply is not acted on, so this
                // path always ends in "".
                int num = Convert.ToInt32(lchat.id.ToString());
                ChatWasRead.objekt.Add(num);
                if (lCONNECTED)
                {
                    C_ChatWasRead<Chat> cChatWasRead = new C_ChatWasRead<Chat>();
                    ObjectResponse<Chat> objectResponse = cChatWasRead.ChatWasRead(ChatWasRead);
                    if (objectResponse.result)
                    {
                    }
                }
            }
            // Returns "" when offline or when the server refuses; the writers then send nothing.
            return "";
        }

        /// <summary>
        /// Sets up a head the same way as Set_Chat_HeadChq, without id_chat_question. Chat_Write
        /// and ChatAtt_Write call it with a null head to create one and use the returned key as the
        /// chat id. ClearChatBold and the SetChatExpiration overload call it with an existing head,
        /// which only sends the was-read request.
        /// </summary>
        public string Set_Chat_Head(
          int ltype,
          bool to_admin,
          Chat lchat,
          bool lCONNECTED,
          string lid_client,
          int? lid_offer,
          int? lid_request,
          int? id_client_question,
          bool two_chat)
        {
            Chat lnew_chat = new Chat();
            if (lchat != null)
                lnew_chat = lchat;
            // An existing head keeps its id; a new head keeps the id its constructor set.
            lnew_chat.id = lchat == null ? lnew_chat.id : Convert.ToInt32(lchat.id.ToString());
            lnew_chat.type = ltype;
            lnew_chat.id_client = Convert.ToInt32(lid_client);
            lnew_chat.id_offer = lid_offer;
            lnew_chat.id_request = lid_request;
            lnew_chat.id_client_question = id_client_question;
            lnew_chat.two_chat = two_chat;
            // For an existing head this writes the object's own expiration back, so a value set on
            // it just before, as the SetChatExpiration overload does, survives. A new head starts
            // without one.
            lnew_chat.expiration = lchat == null ? new DateTime?() : lchat.expiration;
            if (to_admin)
                lnew_chat.client_was_read = DateTime.Now;
            else
                lnew_chat.admin_was_read = DateTime.Now;
            if (lchat == null)
            {
                ObjectCreate ObjectCreate = new ObjectCreate();
                ObjectCreate.trieda = "Chat";
                ObjectCreate.objekt = lnew_chat;
                if (lCONNECTED)
                {
                    C_ObjectCreate<Chat> cObjectCreate = new C_ObjectCreate<Chat>();
                    ObjectResponse<Chat> objectResponse = cObjectCreate.ObjectCreate(ObjectCreate);
                    // Same result handling as in Set_Chat_HeadChq: the last key in changed becomes
                    // the returned id, or "0" if the map is empty.
                    if (objectResponse.result)
                    {
                        int key = 0;
                        foreach (KeyValuePair<int, Chat> keyValuePair in objectResponse.changed)
                            key = keyValuePair.Key;
                        return key.ToString();
                    }
                }
            }
            else
            {
                ChatWasRead ChatWasRead = new ChatWasRead();
                ChatWasRead.trieda = "Chat";
                // Existing head: the request is built from its id alone and the reply is ignored.
                int num = Convert.ToInt32(lchat.id.ToString());
                ChatWasRead.objekt.Add(num);
                if (lCONNECTED)
                {
                    C_ChatWasRead<Chat> cChatWasRead = new C_ChatWasRead<Chat>();
                    ObjectResponse<Chat> objectResponse = cChatWasRead.ChatWasRead(ChatWasRead);
                    if (objectResponse.result)
                    {
                    }
                }
            }
            // Reached when offline, when creation is refused and on every existing-head call, so
            // "" does not by itself mean failure here.
            return "";
        }

        /// <summary>
        /// Sets the expiration on the passed head and sends the whole head as an update. The object
        /// is changed first, so it holds the new date even when offline or refused. True comes back
        /// only when connected and the server reports success.
        /// </summary>
        public bool SetChatExpiration(int ltype, DateTime? lsetdate, bool to_admin, Chat lchat, bool lCONNECTED)
        {
            lchat.expiration = lsetdate;
            // The head is handed to ObjectUpdate as an ObjId under the class name "Chat".
            ObjectUpdate objectUpdate = new ObjectUpdate("Chat", (ObjId)lchat);
            if (lCONNECTED)
            {
                ClientIO.C_ObjectUpdate<Chat> objectUpdate1 = new ClientIO.C_ObjectUpdate<Chat>();
                ObjectResponse<Chat> objectResponse = objectUpdate1.ObjectUpdate(objectUpdate);
                if (objectResponse.result)
                {
                    return objectResponse.result;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets chat_closed on the passed head and sends it as an update, with the same rules as
        /// SetChatExpiration: the object changes first, and true means connected and accepted. The
        /// writers call it with false to reopen a closed chat before posting.
        /// </summary>
        public bool SetChat_ChatCloed(int ltype, bool lclose, bool to_admin, Chat lchat, bool lCONNECTED)
        {
            lchat.chat_closed = lclose;
            ObjectUpdate objectUpdate = new ObjectUpdate("Chat", (ObjId)lchat);
            if (lCONNECTED)
            {
                ClientIO.C_ObjectUpdate<Chat> objectUpdate1 = new ClientIO.C_ObjectUpdate<Chat>();
                ObjectResponse<Chat> objectResponse = objectUpdate1.ObjectUpdate(objectUpdate);
                if (objectResponse.result)
                {
                    return objectResponse.result;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows a chat's messages as plain text lines and reports the direction of the last one.
        /// The box is cleared first, so a missing head leaves it empty and returns false.
        /// </summary>
        public bool Chat_Read(
  int ltype,
  string lid_client,
  RichTextBox lrichTextBox,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            lrichTextBox.Clear();
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            if (chat == null)
                return false;
            bool flag = false;
            try
            {
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    // The head id is spliced in as a number. Rows come oldest first by sent, so
                    // the text grows top-down in time order.
                    command.CommandText = "SELECT DISTINCT id, json FROM ChatMessage  where id_chat = " + chat.id.ToString() + " order by sent ";
                    SQLiteDataReader result = command.ExecuteReader();
                    Dictionary<int, int> dictionary = new Dictionary<int, int>();
                    while (result.Read())
                    {
                        string json = (string)result["json"];
                        ChatMessage chatMessage = JsonConvert.DeserializeObject<ChatMessage>(json);
                        // The admin view indents messages with to_admin true by eleven spaces and
                        // the client view indents the others, so in both views the other side's
                        // lines are pushed right. Each line reads "id sent text", for example "42
                        // <sent> Hello", followed by a newline.
                        if (ServerIO.SessionID.user.admin)
                        {
                            string str = (chatMessage.to_admin ? "           " : "") + chatMessage.id.ToString() + " " + chatMessage.sent.ToString() + " " + chatMessage.text + Environment.NewLine;
                            lrichTextBox.AppendText(str);
                            // Overwritten on every row, so the result follows the last message
                            // only. Messages with to_admin true, false, true give false, and a
                            // chat with no messages gives false.
                            flag = !chatMessage.to_admin;
                        }
                        else
                        {
                            string str = (chatMessage.to_admin ? "" : "           ") + chatMessage.id.ToString() + " " + chatMessage.sent.ToString() + " " + chatMessage.text + Environment.NewLine;
                            lrichTextBox.AppendText(str);
                            flag = !chatMessage.to_admin;
                            dictionary.Add(lrichTextBox.Lines.Count<string>() - 1, chatMessage.id);
                        }
                    }
                    result.Close();
                }
            }
            catch (SQLiteException s)
            {
                // On a SQLite error the lines appended so far stay in the box and the flag so far
                // is returned.
                Console.WriteLine(s.ToString());
            }
            lrichTextBox.ScrollToCaret();
            return flag;
        }

        /// <summary>
        /// Shows the same data as Chat_Read as one grid row per message, with the message id in the
        /// text cell's Tag instead of in the text. Returns true when the last message has to_admin
        /// false, and false for a missing head or no messages.
        /// </summary>
        public bool Chat_ReadG(
  int ltype,
  string lid_client,
  DataGridView dataGridView1,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            // For an admin the first column is hidden; it stays visible for a client, and its
            // cells are set below in both cases.
            if (ServerIO.SessionID.user.admin)
                dataGridView1.Columns[0].Visible = false;
            dataGridView1.Rows.Clear();
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            if (chat == null)
                return false;
            bool flag = false;
            try
            {
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = "SELECT DISTINCT id, json FROM ChatMessage  where id_chat = " + chat.id.ToString() + " order by sent ";
                    SQLiteDataReader result = command.ExecuteReader();
                    while (result.Read())
                    {
                        string json = (string)result["json"];
                        ChatMessage chatMessage = JsonConvert.DeserializeObject<ChatMessage>(json);
                        DataGridViewRow dataGridViewRow = new DataGridViewRow();
                        dataGridViewRow.CreateCells(dataGridView1);
                        // Every row's first cell starts false.
                        dataGridViewRow.Cells[0].Value = false;
                        if (ServerIO.SessionID.user.admin)
                        {
                            // The Tag keeps the message id, so code reading a row does not need to
                            // parse it out of the text. The text is "sent text", indented by
                            // eleven spaces when to_admin is true in this admin branch.
                            dataGridViewRow.Cells[1].Value = (chatMessage.to_admin ? "           " : "") + chatMessage.sent.ToString() + " " + chatMessage.text;
                            flag = !chatMessage.to_admin;
                            dataGridViewRow.Cells[1].Tag = chatMessage.id;
                            dataGridView1.Rows.Add(dataGridViewRow);
                            // The colour depends only on the message direction: Control for
                            // to_admin true and Info otherwise, in both branches. The indentation,
                            // by contrast, flips with the viewer.
                            if (chatMessage.to_admin)
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.BackColor = SystemColors.Control;
                            else
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.BackColor = SystemColors.Info;
                            // chat_closed belongs to the head, so when it is set every row of the
                            // chat turns italic.
                            if (chat.chat_closed)
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Italic);
                        }
                        else
                        {
                            dataGridViewRow.Cells[1].Value = (chatMessage.to_admin ? "" : "           ") + chatMessage.sent.ToString() + " " + chatMessage.text;
                            flag = !chatMessage.to_admin;
                            dataGridViewRow.Cells[1].Tag = chatMessage.id;
                            dataGridView1.Rows.Add(dataGridViewRow);
                            if (chatMessage.to_admin)
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.BackColor = SystemColors.Control;
                            else
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.BackColor = SystemColors.Info;
                            if (chat.chat_closed)
                                dataGridView1.Rows[dataGridView1.RowCount - 1].DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Italic);
                        }
                        // The grid is scrolled after each added row, so once the loop ends the
                        // newest message is in view.
                        dataGridView1.AutoResizeRow(0, DataGridViewAutoSizeRowMode.AllCells);
                        if (dataGridView1.RowCount > 0)
                            dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.RowCount - 1;
                    }
                    result.Close();
                }
            }
            catch (SQLiteException s)
            {
                Console.WriteLine(s.ToString());
            }
            // Same last-message rule as Chat_Read. A SQLite error returns the value so far, with
            // the rows added so far left in the grid.
            return flag;
        }

        /// <summary>
        /// Fills the caller's dictionary with the head's attachments in one direction and binds the
        /// combo box to it. The dictionary is cleared and the combo unbound first, so a missing
        /// head leaves both empty.
        /// </summary>
        public void ChatAtt_Read(
  int ltype,
  bool to_admin,
  string lid_client,
  Dictionary<int, string> iAtt,
  ComboBox lcombobox,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            iAtt.Clear();
            lcombobox.DataSource = null;
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            if (chat == null)
                return;
            try
            {
                // Key 0 with an empty name is the first entry, which ChatSaveAsAttachment treats
                // as no choice. Dictionary.Add throws ArgumentException on a repeated key, so an
                // attachment id of 0 or a repeated id ends the method with an exception that is
                // not caught here.
                iAtt.Add(0, "");
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    // to_admin picks which direction is listed: true lists rows stored with
                    // to_admin 1, false those with 0.
                    command.CommandText = "SELECT DISTINCT id, json FROM ChatAttachment  where id_chat = " + chat.id.ToString() + " and to_admin = " + (to_admin ? "1" : "0") + " order by sent ";
                    SQLiteDataReader result = command.ExecuteReader();
                    while (result.Read())
                    {
                        string json = (string)result["json"];
                        ChatAttachment chatAttachment = JsonConvert.DeserializeObject<ChatAttachment>(json);
                        iAtt.Add(chatAttachment.id, chatAttachment.file_name);
                    }
                    result.Close();
                    // The blank entry makes the count at least one, so the combo is bound whenever
                    // a head was found. Over a dictionary the items are key/value pairs: the file
                    // name is shown and SelectedValue gives the attachment id.
                    if (iAtt.Count > 0)
                    {
                        lcombobox.DisplayMember = "Value";
                        lcombobox.ValueMember = "Key";
                        lcombobox.DataSource = new BindingSource(iAtt, null);
                        // Starts on the blank entry.
                        lcombobox.SelectedIndex = 0;
                    }
                }
            }
            catch (SQLiteException s)
            {
                Console.WriteLine(s.ToString());
            }
        }

        /// <summary>
        /// Sends the box text as a message on the matching head, creating the head first when
        /// missing and reopening it when closed. It matches Chat_Write except that a new head also
        /// gets id_chat_question; the lookup itself does not filter on it.
        /// </summary>
        public void Chat_WriteChq(
  int ltype,
  bool to_admin,
  bool lCONNECTED,
  string lid_client,
  TextBox lrichTextBox,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat,
  int? id_chat_question)
        {
            // Empty or null text sends nothing and creates no head.
            if (string.IsNullOrEmpty(lrichTextBox.Text))
                return;
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            string lid_chat = "";
            if (chat == null)
            {
                // Creating a head needs the server. Offline, or when the server refuses, lid_chat
                // is "" and the message stays in the box unsent.
                lid_chat = chatIoUtilChats.Set_Chat_HeadChq(ltype, to_admin, chat, lCONNECTED, lid_client, lid_offer, lid_request, id_client_question, two_chat, id_chat_question);
                if (lid_chat == "")
                    return;
            }
            else
            {
                // Passes !true, that is false, to reopen the chat. The local head changes at once,
                // and the message is sent whether or not the reopen request succeeds.
                if (chat.chat_closed)
                    new ChatIO.Util_Chats().SetChat_ChatCloed(ltype, !chat.chat_closed, false, chat, lCONNECTED);
                lid_chat = chat.id.ToString();
            }
            ChatMessage chatMessage = new ChatMessage();
            chatMessage.id_chat = Convert.ToInt32(lid_chat);
            chatMessage.to_admin = to_admin;
            chatMessage.text = lrichTextBox.Text;
            // The box is cleared before the connection check, so with an existing head and no
            // connection the text leaves the box and nothing is sent.
            lrichTextBox.Clear();
            ObjectCreate ObjectCreate = new ObjectCreate();
            ObjectCreate.trieda = "ChatMessage";
            ObjectCreate.objekt = chatMessage;
            // A refused message is not reported; the method returns the same way in both cases.
            if (!lCONNECTED)
                return;
            C_ObjectCreate<ChatMessage> cObjectCreate = new C_ObjectCreate<ChatMessage>();
            ObjectResponse<ChatMessage> objectResponse = cObjectCreate.ObjectCreate(ObjectCreate);
            if (!objectResponse.result)
                return;
        }

        /// <summary>
        /// Sends the box text as a message. It looks up the head, creates it through Set_Chat_Head
        /// when missing, reopens it when closed, then posts a ChatMessage when connected.
        /// </summary>
        public void Chat_Write(
  int ltype,
  bool to_admin,
  bool lCONNECTED,
  string lid_client,
  TextBox lrichTextBox,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            if (string.IsNullOrEmpty(lrichTextBox.Text))
                return;
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            string lid_chat = "";
            if (chat == null)
            {
                // "" from Set_Chat_Head means offline or refused; the text then stays in the box.
                lid_chat = chatIoUtilChats.Set_Chat_Head(ltype, to_admin, chat, lCONNECTED, lid_client, lid_offer, lid_request, id_client_question, two_chat);
                if (lid_chat == "")
                    return;
            }
            else
            {
                // Reopens a closed chat before posting; the local head changes even if the server
                // refuses.
                if (chat.chat_closed)
                    new ChatIO.Util_Chats().SetChat_ChatCloed(ltype, !chat.chat_closed, false, chat, lCONNECTED);
                lid_chat = chat.id.ToString();
            }
            ChatMessage chatMessage = new ChatMessage();
            chatMessage.id_chat = Convert.ToInt32(lid_chat);
            chatMessage.to_admin = to_admin;
            chatMessage.text = lrichTextBox.Text;
            // As in Chat_WriteChq, the text is gone from the box before the connection check.
            lrichTextBox.Clear();
            ObjectCreate ObjectCreate = new ObjectCreate();
            ObjectCreate.trieda = "ChatMessage";
            ObjectCreate.objekt = chatMessage;
            if (!lCONNECTED)
                return;
            C_ObjectCreate<ChatMessage> cObjectCreate = new C_ObjectCreate<ChatMessage>();
            ObjectResponse<ChatMessage> objectResponse = cObjectCreate.ObjectCreate(ObjectCreate);
            if (!objectResponse.result)
                return;
        }

        /// <summary>
        /// Lets the user pick a file, records it as an attachment on the matching head and uploads
        /// it. The head is found or created as in Chat_Write, but a closed head is not reopened. On
        /// a successful upload a notice goes into ltextbox and lbutton is clicked.
        /// </summary>
        public void ChatAtt_Write(
  int ltype,
  TextBox ltextbox,
  Button lbutton,
  bool to_admin,
  bool lCONNECTED,
  string lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            int num = 0;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Chat Attachment";
            openFileDialog.Filter = "ANY files|*.*";
            // Plain concatenation: the folder is right only if ProgramPathName.Path ends with a
            // separator.
            openFileDialog.InitialDirectory = ProgramPathName.Path + "PdfZdroj";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            ChatIO.Util_Chats chatIoUtilChats = new ChatIO.Util_Chats();
            Chat chat = chatIoUtilChats.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            string lid_chat = "";
            // A missing head is created with the same question key it was looked up with.
            if (chat == null)
                lid_chat = chatIoUtilChats.Set_Chat_Head(ltype, to_admin, chat, lCONNECTED, lid_client, lid_offer, lid_request, id_client_question, two_chat);
            else
                lid_chat = chat.id.ToString();
            // Covers a head that could not be created; nothing is recorded or uploaded.
            if (lid_chat == "")
                return;
            ChatAttachment chatAttachment = new ChatAttachment();
            chatAttachment.id_chat = Convert.ToInt32(lid_chat);
            chatAttachment.to_admin = to_admin;
            // Only the file name is stored; the full path stays in the dialog for the upload.
            chatAttachment.file_name = Path.GetFileName(openFileDialog.FileName);
            chatAttachment.file_size = 100;
            ObjectCreate ObjectCreate = new ObjectCreate();
            ObjectCreate.trieda = "ChatAttachment";
            ObjectCreate.objekt = chatAttachment;
            // Offline, nothing is recorded or uploaded after the head step.
            if (lCONNECTED)
            {
                C_ObjectCreate<ChatAttachment> cObjectCreate = new C_ObjectCreate<ChatAttachment>();
                ObjectResponse<ChatAttachment> objectResponse = cObjectCreate.ObjectCreate(ObjectCreate);
                if (objectResponse.result)
                {
                    // num becomes the last key returned for the new attachment. If the create is
                    // refused it stays 0, and the upload below still runs with id "0".
                    foreach (KeyValuePair<int, ChatAttachment> keyValuePair in objectResponse.changed)
                        num = keyValuePair.Key;
                }
                try
                {
                    ChatAttachmentUpload chatAttachmentUpload = new ChatAttachmentUpload();
                    ServerIO.ServerIO<SimpleResponse> serverIo = new ServerIO.ServerIO<SimpleResponse>();
                    // Sends the file at the full path with the form field "id" set to the new
                    // attachment id; the two trailing arguments are empty strings.
                    SimpleResponse simpleResponse = serverIo.SendFile(openFileDialog.FileName.ToString(), chatAttachmentUpload, "id", num.ToString(), "", "");
                    // On success the notice "== FILE WAS SENT == name" is put in ltextbox and the
                    // button's Click is raised, so whatever handler it has runs with that text in
                    // the box. On failure the message box shows the error fields of the create
                    // response, not of the upload.
                    if (simpleResponse.result)
                    {
                        ltextbox.Text = "== FILE WAS SENT == " + chatAttachment.file_name;
                        lbutton.PerformClick();
                    }
                    else
                        MessageBox.Show(objectResponse.error_code.ToString() + " " + objectResponse.error_message);
                }
                catch (WebException ex)
                {
                    // Network errors from the upload go to Exeptions.Msg; other exceptions leave
                    // the method.
                    Exeptions.Msg("Error ServerIO   ", ex);
                }
            }
        }

        /// <summary>
        /// Runs the caller's query, which must return ID, json and expiration columns, and folds
        /// its rows into one result: true when any row with a positive ID is unread for the side
        /// named by to_admin. The ref flags are only ever set to true, so the caller must
        /// initialize them. ischat turns true as soon as one row is read.
        /// </summary>
        public static bool GetChatBold_Expired(
  int ltype,
  bool to_admin,
  ref bool? isexpired,
  ref bool isgray,
  ref bool ischat,
  string lselect)
        {
            bool flag = false;
            int num1 = 0;
            string s1 = "";
            DateTime? nullable1 = new DateTime?();
            DateTime? nullable2 = new DateTime?();
            DateTime? nullable5 = new DateTime?();
            DateTime? nullable6 = new DateTime?();
            try
            {
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = lselect;
                    SQLiteDataReader result = command.ExecuteReader();
                    while (result.Read())
                    {
                        ischat = true;
                        s1 = result["ID"].ToString();
                        // ID must be numeric; Convert.ToInt32 throws FormatException otherwise,
                        // and that is not caught here.
                        num1 = Convert.ToInt32(s1);
                        Chat chat = JsonConvert.DeserializeObject<Chat>(result["json"].ToString());
                        if (to_admin)
                        {
                            nullable1 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        }
                        else
                        {
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        }
                        // The expiration column is checked only when the caller passes a non-null
                        // isexpired, such as false. A past expiration on any row then sets it to
                        // true, and a null column is skipped. Passing null skips the check.
                        if (isexpired.HasValue)
                        {
                            DateTime? dateTime = result["expiration"] != DBNull.Value ? new DateTime?(Convert.ToDateTime(result["expiration"])) : new DateTime?();
                            if (dateTime.HasValue && dateTime.GetValueOrDefault() < DateTime.Now)
                                isexpired = new bool?(true);
                        }
                        // These four lines set the values used below for each row. The empty-json
                        // test runs first, so chat is not used for that row. A missing time
                        // becomes the fixed fallback date, so both sides of each comparison have a
                        // value.
                        nullable1 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                        nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        nullable5 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_sent_last_message);
                        nullable6 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_sent_last_message);
                        // Rows with an ID of zero or less still set ischat and isexpired, but
                        // never the unread or gray flags.
                        if (num1 > 0)
                        {
                            if (to_admin)
                            {
                                // Admin side: bold when admin_was_read is before
                                // client_sent_last_message. A read at 10:00 with the client's send
                                // at 10:05 gives true; a read at 10:10 gives false. With both
                                // times missing, both take the fallback date, are equal and give
                                // false.
                                if (!flag)
                                {
                                    DateTime? nullable7 = nullable1;
                                    DateTime? nullable8 = nullable6;
                                    if (nullable7.HasValue && nullable8.HasValue && nullable7.GetValueOrDefault() < nullable8.GetValueOrDefault())
                                        flag = true;
                                }
                                // Gray when client_was_read is before admin_sent_last_message, the
                                // same comparison seen from the client.
                                if (!isgray)
                                {
                                    DateTime? nullable7 = nullable2;
                                    DateTime? nullable8 = nullable5;
                                    if (nullable7.HasValue && nullable8.HasValue && nullable7.GetValueOrDefault() < nullable8.GetValueOrDefault())
                                        isgray = true;
                                }
                            }
                            else
                            {
                                // Client side: bold when client_was_read is before
                                // admin_sent_last_message; isgray is left as it was.
                                if (!flag)
                                {
                                    DateTime? nullable8 = nullable2;
                                    DateTime? nullable9 = nullable5;
                                    if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                                        flag = true;
                                }
                            }
                        }
                    }
                    result.Close();
                }
                // A SQLite error returns false, though ischat, isexpired and isgray may already
                // have been set by earlier rows.
                return flag;
            }
            catch (SQLiteException s)
            {
                Console.WriteLine(s.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same row folding as the overload above but without the ischat output. The caller's query
        /// must return ID, json and expiration, and the result is true when any positive-ID row is
        /// unread for the to_admin side. isexpired and isgray are only ever set to true.
        /// </summary>
        public static bool GetChatBold_Expired(
  int ltype,
  bool to_admin,
  ref bool? isexpired,
  ref bool isgray,
  string lselect)
        {
            bool flag = false;
            int num1 = 0;
            string s1 = "";
            DateTime? nullable1 = new DateTime?();
            DateTime? nullable2 = new DateTime?();
            DateTime? nullable5 = new DateTime?();
            DateTime? nullable6 = new DateTime?();
            try
            {
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = lselect;
                    SQLiteDataReader result = command.ExecuteReader();
                    while (result.Read())
                    {
                        s1 = result["ID"].ToString();
                        num1 = Convert.ToInt32(s1);
                        Chat chat = JsonConvert.DeserializeObject<Chat>(result["json"].ToString());
                        if (to_admin)
                        {
                            nullable1 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        }
                        else
                        {
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        }
                        if (isexpired.HasValue)
                        {
                            // As above, a null expiration column leaves isexpired as it was.
                            DateTime? dateTime = result["expiration"] != DBNull.Value ? new DateTime?(Convert.ToDateTime(result["expiration"])) : new DateTime?();
                            if (dateTime.HasValue && dateTime.GetValueOrDefault() < DateTime.Now)
                                isexpired = new bool?(true);
                        }
                        // Same fallback rule as in the overload above: an empty json or a missing
                        // time gives the fixed date.
                        nullable1 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                        nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                        nullable5 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_sent_last_message);
                        nullable6 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_sent_last_message);
                        // Same tests as above: admin bold on admin_was_read before
                        // client_sent_last_message, gray on client_was_read before
                        // admin_sent_last_message, and client bold on client_was_read before
                        // admin_sent_last_message.
                        if (num1 > 0)
                        {
                            if (to_admin)
                            {
                                if (!flag)
                                {
                                    DateTime? nullable7 = nullable1;
                                    DateTime? nullable8 = nullable6;
                                    if (nullable7.HasValue && nullable8.HasValue && nullable7.GetValueOrDefault() < nullable8.GetValueOrDefault())
                                        flag = true;
                                }
                                if (!isgray)
                                {
                                    DateTime? nullable7 = nullable2;
                                    DateTime? nullable8 = nullable5;
                                    if (nullable7.HasValue && nullable8.HasValue && nullable7.GetValueOrDefault() < nullable8.GetValueOrDefault())
                                        isgray = true;
                                }
                            }
                            else
                            {
                                if (!flag)
                                {
                                    DateTime? nullable8 = nullable2;
                                    DateTime? nullable9 = nullable5;
                                    if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                                        flag = true;
                                }
                            }
                        }
                    }
                    result.Close();
                }
                return flag;
            }
            catch (SQLiteException s)
            {
                Console.WriteLine(s.ToString());
                // A SQLite error returns false; isexpired and isgray keep what earlier rows set.
                return false;
            }
        }

        /// <summary>
        /// Like GetChatBold_Expired, but it reads the last message from ChatMessage instead of the
        /// head's last-send fields. A row counts as unread when its newest message was sent toward
        /// the to_admin side after that side's read time. Only isexpired is returned by reference,
        /// and it is only ever set to true.
        /// </summary>
        public static bool XGetChatBold_Expired(
  int ltype,
  bool to_admin,
  ref bool? isexpired,
  string lselect)
        {
            bool flag = false;
            int num1 = 0;
            string s1 = "";
            string s2 = "";
            DateTime? nullable1 = new DateTime?();
            DateTime? nullable2 = new DateTime?();
            DateTime? nullable3 = new DateTime?();
            DateTime? nullable4 = new DateTime?();
            try
            {
                // Open the DB
                using (var command = Db.ConC.CreateCommand())
                {
                    command.CommandText = lselect;
                    SQLiteDataReader result = command.ExecuteReader();
                    while (result.Read())
                    {
                        s1 = result["ID"].ToString();
                        num1 = Convert.ToInt32(s1);
                        Chat chat = JsonConvert.DeserializeObject<Chat>(result["json"].ToString());
                        if (to_admin)
                        {
                            nullable1 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                            // The reader's own read time: admin_was_read for the admin side,
                            // client_was_read for the client side. A missing one takes the
                            // fallback date.
                            nullable3 = nullable1;
                        }
                        else
                        {
                            nullable2 = string.IsNullOrEmpty(result["json"].ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                            nullable3 = nullable2;
                        }
                        if (isexpired.HasValue)
                        {
                            DateTime? dateTime = result["expiration"] != DBNull.Value ? new DateTime?(Convert.ToDateTime(result["expiration"])) : new DateTime?();
                            if (dateTime.HasValue && dateTime.GetValueOrDefault() < DateTime.Now)
                                isexpired = new bool?(true);
                        }
                        if (num1 > 0)
                        {

                            // Open the DB
                            using (var command1 = Db.ConC.CreateCommand())
                            {
                                // SQLite returns one row for this aggregate, and with max() the
                                // bare to_admin column comes from the row holding the newest sent.
                                // A chat without messages yields a NULL sent, read as "" below,
                                // and is skipped.
                                command1.CommandText = "SELECT max(ChatMessage.sent) as sent,to_admin FROM  ChatMessage  WHERE id_chat = " + s1;
                                SQLiteDataReader result1 = command1.ExecuteReader();
                                while (result1.Read())
                                {
                                    s2 = result1["sent"].ToString();
                                    // The sent text is parsed with DateTime.Parse under the
                                    // current culture.
                                    nullable4 = !string.IsNullOrEmpty(s2) ? new DateTime?(DateTime.Parse(s2)) : new DateTime?();

                                    if (!string.IsNullOrEmpty(s2))
                                    {
                                        // Counts only when the newest message's to_admin equals
                                        // the caller's side and was sent after the read time. With
                                        // to_admin true, a newest message with to_admin 1 at 10:05
                                        // and admin_was_read at 10:00 give true. A newest message
                                        // with to_admin 0 gives false whatever the times.
                                        if (!flag && result1.GetBoolean(result1.GetOrdinal("to_admin")).Equals(to_admin))
                                        {
                                            DateTime? nullable5 = nullable3;
                                            DateTime? nullable6 = nullable4;
                                            if (nullable5.HasValue && nullable6.HasValue && nullable5.GetValueOrDefault() < nullable6.GetValueOrDefault())
                                                flag = true;
                                        }
                                    }
                                }
                                result1.Close();
                            }
                        }
                    }
                    result.Close();
                }
                return flag;
            }
            catch (SQLiteException s)
            {
                Console.WriteLine(s.ToString());
                return false;
            }
        }

        /// <summary>
        /// Looks up the head and, if found, sends it back through Set_Chat_Head, which stamps a
        /// read time on it and sends the was-read request. from_admin goes into to_admin there:
        /// true stamps client_was_read, false stamps admin_was_read. Returns false only when no
        /// head matches; otherwise it returns true, connected or not and whatever the server
        /// replies.
        /// </summary>
        public bool ClearChatBold(
  int ltype,
  bool lCONNECTED,
  bool from_admin,
  string lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool two_chat)
        {
            bool flag = false;
            Chat chat2 = this.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            if (chat2 == null)
                return false;
            flag = true;
            // The head's own id_client_question is passed on rather than the lookup key. On this
            // existing-head path Set_Chat_Head writes it back onto the same object.
            string str = this.Set_Chat_Head(ltype, from_admin, chat2, lCONNECTED, lid_client, lid_offer, lid_request, chat2.id_client_question, two_chat);
            return flag;
        }

        /// <summary>
        /// Looks up the head, sets its expiration through the overload above, then re-sends it
        /// through Set_Chat_Head, which stamps the read time. A missing chat does nothing.
        /// </summary>
        public void SetChatExpiration(
          int ltype,
          bool lCONNECTED,
          DateTime? Expiration,
          bool from_admin,
          string lid_client,
          int? lid_offer,
          int? lid_request,
          int? id_client_question,
          bool two_chat)
        {
            Chat chat = this.Get_Chat_Head(ltype, lid_client, lid_offer, lid_request, id_client_question, new bool?(two_chat));
            if (chat == null)
                return;
            // The update's result is not checked; from here on the head carries the new date even
            // when offline or refused.
            this.SetChatExpiration(ltype, Expiration, from_admin, chat, lCONNECTED);
            string str = this.Set_Chat_Head(ltype, from_admin, chat, lCONNECTED, lid_client, lid_offer, lid_request, chat.id_client_question, two_chat);
        }

        /// <summary>
        /// Saves the attachment picked in a combo box bound by ChatAtt_Read. The sender must be
        /// that ComboBox, or the cast throws.
        /// </summary>
        public void ChatSaveAsAttachment(object sender)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Index 0 is the blank entry added by ChatAtt_Read and -1 means nothing is selected;
            // both do nothing. If this method handles the selection change, the reset to 0 at the
            // end lands here again and returns at once.
            if (comboBox.SelectedIndex <= 0)
                return;
            string path1 = "";
            // SelectedValue is the dictionary key, that is the attachment id, as text.
            string str1 = comboBox.SelectedValue.ToString();
            string str2 = comboBox.GetItemText(comboBox.SelectedItem).ToString();
            // Directory.CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(ProgramPathName.Path + "CHATATTACH");
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex counts from 1, so 2 preselects "All files"; the suggested name is the
            // attachment's file name.
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = comboBox.GetItemText(comboBox.SelectedItem).ToString();
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                path1 = Path.GetDirectoryName(saveFileDialog.FileName);
                string path3 = saveFileDialog.FileName;
                // Passes the chosen folder, the attachment id and the full chosen path to
                // ChatAttachmentS.R.
                string str3 = new ChatAttachmentS().R(path1, str1, path3);
            }
            // Runs after both save and cancel, putting the combo back on the blank entry.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Answers whether the chat matching the keys is unread for one side, reading the head
        /// through Util_Tables.GetJson instead of a reader. Keys match as in Get_Chat_Head: null is
        /// IS NULL, negative is any non-NULL value, and anything else must be equal. A null
        /// two_chat adds no filter.
        /// </summary>
        public static bool GetChatWasRead(
  int ltype,
  bool lto_admin,
  int? lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool? two_chat)
        {
            string str1 = " is null ";
            int? nullable1;
            int? nullable2;
            if (lid_offer.HasValue)
            {
                nullable1 = lid_offer;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str1 = "is not null ";
                else
                    str1 = " = " + lid_offer.Value.ToString();
            }
            string str2 = " is null ";
            if (lid_request.HasValue)
            {
                nullable1 = lid_request;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str2 = "is not null ";
                else
                    str2 = " = " + lid_request.Value.ToString();
            }
            string str3 = " is null ";
            if (id_client_question.HasValue)
            {
                nullable1 = id_client_question;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str3 = "is not null ";
                else
                    str3 = " = " + id_client_question.Value.ToString();
            }
            string str4 = two_chat.HasValue ? " and two_chat = " + (two_chat.GetValueOrDefault() == true & two_chat.HasValue ? "1" : "0") : "";
            // Unlike Get_Chat_Head, the client id is spliced in as text; the other fragments are
            // the same.
            string Json = ClientIO.Util_Tables.GetJson("json", "Chat", " where type = " + ltype.ToString() + " and id_client = " + lid_client.ToString() + " and id_offer " + str1 + " and id_request " + str2 + " and id_client_question " + str3 + str4 + ";");
            bool flag = false;
            DateTime? nullable3 = new DateTime?();
            DateTime? nullable4 = new DateTime?();
            DateTime? nullable6 = new DateTime?();
            DateTime? nullable7 = new DateTime?();
            // No JSON for the head means no chat, which counts as read and returns false.
            if (!string.IsNullOrEmpty(Json))
            {
                Chat chat = JsonConvert.DeserializeObject<Chat>(Json);
                nullable3 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                nullable4 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                nullable6 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_sent_last_message);
                nullable7 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_sent_last_message);
                // lto_admin true: unread when admin_was_read is before client_sent_last_message.
                // False: unread when client_was_read is before admin_sent_last_message. Missing
                // times take the fallback date, so two missing times are equal and give false.
                if (lto_admin)
                {
                    DateTime? nullable8;
                    if (!flag)
                    {
                        nullable8 = nullable3;
                        DateTime? nullable9 = nullable7;
                        if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                            flag = true;
                    }
                }
                else
                {
                    DateTime? nullable8;
                    if (!flag)
                    {
                        nullable8 = nullable4;
                        DateTime? nullable9 = nullable6;
                        if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                            flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Same unread test as GetChatWasRead for an int client id; it also returns the head's
        /// expiration through the ref parameter.
        /// </summary>
        public static bool GetChatWasRead1(
  int ltype,
  bool lto_admin,
  ref DateTime? expiration,
  int lid_client,
  int? lid_offer,
  int? lid_request,
  int? id_client_question,
  bool? two_chat)
        {
            string str1 = " is null ";
            int? nullable1;
            int? nullable2;
            if (lid_offer.HasValue)
            {
                nullable1 = lid_offer;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str1 = "is not null ";
                else
                    str1 = " = " + lid_offer.Value.ToString();
            }
            string str2 = " is null ";
            if (lid_request.HasValue)
            {
                nullable1 = lid_request;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str2 = "is not null ";
                else
                    str2 = " = " + lid_request.Value.ToString();
            }
            string str3 = " is null ";
            if (id_client_question.HasValue)
            {
                nullable1 = id_client_question;
                nullable2 = 0;
                if ((nullable1.GetValueOrDefault() < nullable2.GetValueOrDefault() ? 1 : (!nullable1.HasValue ? 1 : 0)) != 0)
                    str3 = "is not null ";
                else
                    str3 = " = " + id_client_question.Value.ToString();
            }
            string str4 = two_chat.HasValue ? " and two_chat = " + (two_chat.GetValueOrDefault() == true & two_chat.HasValue ? "1" : "0") : "";
            string Json = ClientIO.Util_Tables.GetJson("json", "Chat", " where type = " + ltype.ToString() + " and id_client = " + lid_client.ToString() + " and id_offer " + str1 + " and id_request " + str2 + " and id_client_question " + str3 + str4 + ";");
            // The expiration is written only when a head is found, and it may be null. With no
            // head the caller's value is left as it was.
            if (!string.IsNullOrEmpty(Json))
            {
                Chat chat = JsonConvert.DeserializeObject<Chat>(Json);
                expiration = chat.expiration;
            }
            bool flag = false;
            DateTime? nullable3 = new DateTime?();
            DateTime? nullable4 = new DateTime?();
            DateTime? nullable6 = new DateTime?();
            DateTime? nullable7 = new DateTime?();
            // Same comparison as GetChatWasRead: lto_admin true tests admin_was_read against
            // client_sent_last_message, and false tests client_was_read against
            // admin_sent_last_message.
            if (!string.IsNullOrEmpty(Json))
            {
                Chat chat = JsonConvert.DeserializeObject<Chat>(Json);
                nullable3 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_was_read);
                nullable4 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_was_read.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_was_read);
                nullable6 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.admin_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.admin_sent_last_message);
                nullable7 = string.IsNullOrEmpty(Json.ToString()) ? new DateTime?(DateTime.Parse("2009-05-08")) : (!chat.client_sent_last_message.HasValue ? new DateTime?(DateTime.Parse("2009-05-08")) : chat.client_sent_last_message);
                if (lto_admin)
                {
                    DateTime? nullable8;
                    if (!flag)
                    {
                        nullable8 = nullable3;
                        DateTime? nullable9 = nullable7;
                        if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                            flag = true;
                    }
                }
                else
                {
                    DateTime? nullable8;
                    if (!flag)
                    {
                        nullable8 = nullable4;
                        DateTime? nullable9 = nullable6;
                        if (nullable8.HasValue && nullable9.HasValue && nullable8.GetValueOrDefault() < nullable9.GetValueOrDefault())
                            flag = true;
                    }
                }
            }
            return flag;
        }
    }
}
