using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ChatIO;
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;

namespace QuameLin
{
    /// <summary>
    /// The chat window: with the administrator (TType 0) or about an offer or inquiry of wine (1),
    /// concentrate (2) or transport (3). The work is done by ChatIO.Util_Chats; this form only
    /// decides the chat's keys and which side the user writes on, and syncs the chat tables before
    /// and after each action so the other side's messages show.
    /// </summary>
    public partial class ChatC : Form
    {
        public Menu mnu;
        public int tab;
        public int TType;
        public int IdClient;
        public int? IdOffer;
        public int? IdRequest;
        public int? id_client_question;
        public bool My_Offer;
        public bool My_Request;
        public bool Offer_IsRequest;
        public bool Two_chat;
        public bool fresh_menu;

        /// <summary>Whom or what the chat is about, e.g. "Wine offer 12"; the window title and the print title.</summary>
        public string ChatName = "";

        public RichTextBox richTextChat;
        public TextBox textMessage;
        public Button buttonSend;
        public Button buttonRefresh;
        public Button buttonCloseChat;
        public DateTimePicker dateExpiration;
        public Button buttonExpiration;
        public Button buttonAttach;
        public ComboBox comboAttachment;
        public Button buttonSaveAttachment;
        public Button buttonPrint;
        public Label labelState;

        /// <summary>The other side's attachments (key 0 = nothing selected), bound to comboAttachment.</summary>
        public Dictionary<int, string> iAtt = new Dictionary<int, string>();
        public Util_Chats util = new Util_Chats();

        public ChatC()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.richTextChat = new RichTextBox();
            this.textMessage = new TextBox();
            this.buttonSend = new Button();
            this.buttonRefresh = new Button();
            this.buttonCloseChat = new Button();
            this.dateExpiration = new DateTimePicker();
            this.buttonExpiration = new Button();
            this.buttonAttach = new Button();
            this.comboAttachment = new ComboBox();
            this.buttonSaveAttachment = new Button();
            this.buttonPrint = new Button();
            this.labelState = new Label();
            this.SuspendLayout();
            // 
            // richTextChat
            // 
            this.richTextChat.Location = new Point(12, 12);
            this.richTextChat.Name = "richTextChat";
            this.richTextChat.ReadOnly = true;
            this.richTextChat.BackColor = SystemColors.Window;
            this.richTextChat.Size = new Size(660, 300);
            this.richTextChat.TabIndex = 0;
            this.richTextChat.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // textMessage
            // 
            this.textMessage.Location = new Point(12, 320);
            this.textMessage.Multiline = true;
            this.textMessage.Name = "textMessage";
            this.textMessage.ScrollBars = ScrollBars.Vertical;
            this.textMessage.Size = new Size(570, 60);
            this.textMessage.TabIndex = 1;
            this.textMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new Point(592, 320);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new Size(80, 60);
            this.buttonSend.TabIndex = 2;
            this.buttonSend.Text = "SEND";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new Point(12, 390);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new Size(90, 26);
            this.buttonRefresh.TabIndex = 3;
            this.buttonRefresh.Text = "REFRESH";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            // 
            // buttonCloseChat
            // 
            this.buttonCloseChat.Location = new Point(108, 390);
            this.buttonCloseChat.Name = "buttonCloseChat";
            this.buttonCloseChat.Size = new Size(110, 26);
            this.buttonCloseChat.TabIndex = 4;
            this.buttonCloseChat.Text = "CLOSE CHAT";
            this.buttonCloseChat.UseVisualStyleBackColor = true;
            this.buttonCloseChat.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCloseChat.Click += new EventHandler(this.buttonCloseChat_Click);
            // 
            // dateExpiration
            // 
            this.dateExpiration.Location = new Point(232, 392);
            this.dateExpiration.Name = "dateExpiration";
            this.dateExpiration.Format = DateTimePickerFormat.Short;
            this.dateExpiration.ShowCheckBox = true;
            this.dateExpiration.Checked = false;
            this.dateExpiration.Size = new Size(130, 22);
            this.dateExpiration.TabIndex = 5;
            this.dateExpiration.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // buttonExpiration
            // 
            this.buttonExpiration.Location = new Point(368, 390);
            this.buttonExpiration.Name = "buttonExpiration";
            this.buttonExpiration.Size = new Size(100, 26);
            this.buttonExpiration.TabIndex = 6;
            this.buttonExpiration.Text = "EXPIRATION";
            this.buttonExpiration.UseVisualStyleBackColor = true;
            this.buttonExpiration.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonExpiration.Click += new EventHandler(this.buttonExpiration_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new Point(592, 390);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new Size(80, 26);
            this.buttonPrint.TabIndex = 7;
            this.buttonPrint.Text = "PRINT";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonPrint.Click += new EventHandler(this.buttonPrint_Click);
            // 
            // buttonAttach
            // 
            this.buttonAttach.Location = new Point(12, 424);
            this.buttonAttach.Name = "buttonAttach";
            this.buttonAttach.Size = new Size(110, 26);
            this.buttonAttach.TabIndex = 8;
            this.buttonAttach.Text = "ATTACH FILE";
            this.buttonAttach.UseVisualStyleBackColor = true;
            this.buttonAttach.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonAttach.Click += new EventHandler(this.buttonAttach_Click);
            // 
            // comboAttachment
            // 
            this.comboAttachment.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboAttachment.Location = new Point(132, 426);
            this.comboAttachment.Name = "comboAttachment";
            this.comboAttachment.Size = new Size(230, 22);
            this.comboAttachment.TabIndex = 9;
            this.comboAttachment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // buttonSaveAttachment
            // 
            this.buttonSaveAttachment.Location = new Point(368, 424);
            this.buttonSaveAttachment.Name = "buttonSaveAttachment";
            this.buttonSaveAttachment.Size = new Size(140, 26);
            this.buttonSaveAttachment.TabIndex = 10;
            this.buttonSaveAttachment.Text = "SAVE ATTACHMENT";
            this.buttonSaveAttachment.UseVisualStyleBackColor = true;
            this.buttonSaveAttachment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonSaveAttachment.Click += new EventHandler(this.buttonSaveAttachment_Click);
            // 
            // labelState
            // 
            this.labelState.Location = new Point(12, 458);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(660, 20);
            this.labelState.TabIndex = 11;
            this.labelState.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // ChatC
            // 
            this.ClientSize = new Size(684, 486);
            this.MinimumSize = new Size(700, 400);
            this.Controls.Add(this.richTextChat);
            this.Controls.Add(this.textMessage);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonCloseChat);
            this.Controls.Add(this.dateExpiration);
            this.Controls.Add(this.buttonExpiration);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonAttach);
            this.Controls.Add(this.comboAttachment);
            this.Controls.Add(this.buttonSaveAttachment);
            this.Controls.Add(this.labelState);
            this.Name = "ChatC";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CHAT";
            this.Load += new EventHandler(this.ChatC_Load);
            this.FormClosed += new FormClosedEventHandler(this.ChatC_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The side the user writes on. The administrator writes to the client (false). In a
        /// client↔client chat (Two_chat) the id_client_question party plays the administrator's
        /// side; everyone else writes to the administrator (true).
        /// </summary>
        public bool ToAdmin()
        {
            if (SessionID.user != null && SessionID.user.admin) return false;
            if (Two_chat && id_client_question.HasValue && SessionID.user != null && id_client_question.Value == SessionID.user.id) return false;
            return true;
        }

        /// <summary>
        /// The chat head's id_client: the client who asks. Callers pass the user's own id; when the
        /// user is the asked party of a Two_chat chat (the owner of the inquiry), the asking client
        /// is the owner of the offer answering it (IdOffer).
        /// </summary>
        public string ChatClient()
        {
            // Only the asked party of a Two_chat chat takes the client from the offer. The offer
            // table follows TType: 2 OfferC, 3 OfferT, any other OfferW.
            if (Two_chat && !ToAdmin() && !(SessionID.user != null && SessionID.user.admin) && IdOffer.HasValue)
            {
                string json = Util_Tables.GetJson(TType == 2 ? "OfferC" : TType == 3 ? "OfferT" : "OfferW", IdOffer.Value);
                // When the offer is not in the local tables, this falls back to IdClient.
                if (!string.IsNullOrEmpty(json))
                    return JsonConvert.DeserializeAnonymousType(json, new { id_user = 0 }).id_user.ToString();
            }
            return IdClient.ToString();
        }

        /// <summary>The chat head from the local tables, null when the chat has no message yet.</summary>
        public Chat GetHead()
        {
            return util.Get_Chat_Head(TType, ChatClient(), IdOffer, IdRequest, id_client_question, Two_chat);
        }

        /// <summary>Brings the chat tables up to date from the server (the Chat part of RunBager).</summary>
        public void SyncChat()
        {
            // Offline or without a session nothing is synced, and the window shows only what the
            // local tables already hold.
            if (!Program.CONNECTED || SessionID.session_id == null) return;
            // StartBager is held off while the three chat tables run and restored in finally, so
            // an exception in one run cannot leave it switched off.
            bool startBager = Program.StartBager;
            Program.StartBager = false;
            try
            {
                new BagerAll<Chat, ObjectList, ObjectResponse<Chat>>().run();
                new BagerAll<ChatMessage, ObjectList, ObjectResponse<ChatMessage>>().run();
                new BagerAll<ChatAttachment, ObjectList, ObjectResponse<ChatAttachment>>().run();
            }
            finally
            {
                Program.StartBager = startBager;
            }
        }

        /// <summary>Shows the messages, the other side's attachments and the chat's state.</summary>
        public void ReadChat()
        {
            string lid_client = ChatClient();
            util.Chat_Read(TType, lid_client, richTextChat, IdOffer, IdRequest, id_client_question, Two_chat);
            // !ToAdmin() picks the other side, so the list holds only attachments this user
            // received.
            util.ChatAtt_Read(TType, !ToAdmin(), lid_client, iAtt, comboAttachment, IdOffer, IdRequest, id_client_question, Two_chat);
            Chat head = GetHead();
            // Closing and expiration need a chat head, and a chat with no message yet has none.
            buttonCloseChat.Enabled = buttonExpiration.Enabled = head != null;
            // Key 0 of iAtt is the "nothing selected" entry, so at least two entries are needed
            // before there is a file to save.
            buttonSaveAttachment.Enabled = iAtt.Count > 1;
            buttonCloseChat.Text = head != null && head.chat_closed ? "REOPEN CHAT" : "CLOSE CHAT";
            string state = head == null ? "New chat" : head.chat_closed ? "Chat closed" : "Chat open";
            // Reset on every read, so a cleared or later expiration does not keep the expired
            // colour.
            labelState.BackColor = SystemColors.Control;
            if (head != null && head.expiration.HasValue)
            {
                state += ", expiration " + head.expiration.Value.ToShortDateString();
                // Without an expiration the picker keeps its previous value and tick.
                dateExpiration.Value = head.expiration.Value;
                dateExpiration.Checked = true;
                // The stored date is compared with the current time of day. An expiration on the
                // 10th (00:00) is already coloured at 09:00 on the 10th.
                if (head.expiration.Value < DateTime.Now) labelState.BackColor = ValidColor.expiration;
            }
            labelState.Text = state;
        }

        /// <summary>Stamps this side's read time on the chat (ChatWasRead), which clears the bold.</summary>
        public void MarkRead()
        {
            util.ClearChatBold(TType, Program.CONNECTED, ToAdmin(), ChatClient(), IdOffer, IdRequest, id_client_question, Two_chat);
        }

        /// <summary>REFRESH: sync, show, mark read.</summary>
        public void RefreshChat()
        {
            SyncChat();
            ReadChat();
            MarkRead();
        }

        /// <summary>Sends textMessage (nothing when it is empty) and shows the chat again.</summary>
        public void SendMessage()
        {
            SyncChat();
            util.Chat_Write(TType, ToAdmin(), Program.CONNECTED, ChatClient(), textMessage, IdOffer, IdRequest, id_client_question, Two_chat);
            // The sync after the write brings back what Chat_Write sent online, so ReadChat shows
            // it together with anything new from the other side.
            SyncChat();
            ReadChat();
        }

        /// <summary>Closes an open chat or reopens a closed one.</summary>
        public void CloseReopenChat()
        {
            SyncChat();
            // The head is read after the sync, so the toggle flips the latest closed state.
            // Without a head nothing is changed.
            Chat head = GetHead();
            if (head != null)
                util.SetChat_ChatCloed(TType, !head.chat_closed, ToAdmin(), head, Program.CONNECTED);
            SyncChat();
            ReadChat();
        }

        /// <summary>Sets the chat's expiration; null clears it.</summary>
        public void SetExpiration(DateTime? expiration)
        {
            SyncChat();
            Chat head = GetHead();
            if (head != null)
                util.SetChatExpiration(TType, expiration, ToAdmin(), head, Program.CONNECTED);
            SyncChat();
            ReadChat();
        }

        /// <summary>The chat as printed: the lines shown in the window.</summary>
        public List<string> PrintLines()
        {
            // Empty lines of the window are left out of the print.
            return richTextChat.Lines.Where(l => l.Length > 0).ToList();
        }

        /// <summary>The PRINT dialog: Chat_Admin for a client, Admin_Chat for the administrator.</summary>
        public PdfPrint ChatPrint()
        {
            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.Type = SessionID.user != null && SessionID.user.admin ? (int)FormTypes.Admin_Chat : (int)FormTypes.Chat_Admin;
            pdfPrint.FilterList = PrintLines();
            pdfPrint.Fname = "";
            pdfPrint.CHnameTo = " " + ChatName;
            pdfPrint.CHTType = TType;
            return pdfPrint;
        }

        private void ChatC_Load(object sender, EventArgs e)
        {
            // Any TType other than 0, 1 or 2 is named Transport.
            ChatName = TType == 0 ? "Administrator" : TType == 1 ? "Wine" : TType == 2 ? "Concentrate" : "Transport";
            // Both ids can be appended, e.g. IdOffer 12 with IdRequest 5 gives "Wine offer 12
            // inquiry 5".
            if (IdOffer.HasValue) ChatName += " offer " + IdOffer.Value.ToString();
            if (IdRequest.HasValue) ChatName += " inquiry " + IdRequest.Value.ToString();
            Text = "CHAT - " + ChatName;
            // RefreshChat also marks the chat read on opening.
            RefreshChat();
            textMessage.Select();
        }

        private void ChatC_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The caller's grid is reloaded only when the chat was opened with fresh_menu from a
            // Menu.
            if (fresh_menu && mnu != null)
            {
                GridCell.Leave(Owner);
                mnu.Rerfresh_dataGridView(tab);
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshChat();
        }

        private void buttonCloseChat_Click(object sender, EventArgs e)
        {
            CloseReopenChat();
        }

        private void buttonExpiration_Click(object sender, EventArgs e)
        {
            // An unticked picker clears the expiration. .Date drops the time of day.
            SetExpiration(dateExpiration.Checked ? dateExpiration.Value.Date : (DateTime?)null);
        }

        private void buttonAttach_Click(object sender, EventArgs e)
        {
            SyncChat();
            // After the upload Util_Chats puts "== FILE WAS SENT ==" into textMessage and clicks
            // SEND, which syncs and shows the chat.
            util.ChatAtt_Write(TType, textMessage, buttonSend, ToAdmin(), Program.CONNECTED, ChatClient(), IdOffer, IdRequest, id_client_question, Two_chat);
        }

        private void buttonSaveAttachment_Click(object sender, EventArgs e)
        {
            util.ChatSaveAsAttachment(comboAttachment);
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            PdfPrint pdfPrint = ChatPrint();
            pdfPrint.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes.
            pdfPrint.Dispose();
        }
    }
}
