/*
 * Chat heads, messages and attachments are held as plain ObjId data. Chat's int? and DateTime?
 * fields can be null, which its plain int fields cannot. The three transport classes at the end
 * declare nothing beyond ObjId's id and por.
 */
using QuameLin;
using System;

namespace StructuriesObjects
{
    /// <summary>Chat head: type 0 administrator, 1 wine, 2 concentrate, 3 transport.</summary>
    public class Chat : ObjId
    {
        [zaindexuj] public int type;
        [zaindexuj] public int id_client;
        [zaindexuj] public int? id_client_question;
        [zaindexuj] public int? id_offer;
        [zaindexuj] public int? id_request;
        public int? id_chat_question;
        [zaindexuj] public bool two_chat;
        [zaindexuj] public bool chat_closed;
        [zaindexuj] public DateTime? expiration;
        public DateTime? client_was_read;
        public DateTime? admin_was_read;
        public DateTime? client_sent_last_message;
        public DateTime? admin_sent_last_message;
    }

    public class ChatMessage : ObjId
    {
        [zaindexuj] public int id_chat;
        [zaindexuj] public bool to_admin;
        [zaindexuj] public DateTime sent;
        public string text;
    }

    /// <summary>
    /// An attachment has the same id_chat, to_admin and sent fields as a ChatMessage, with
    /// file_name and file_size where the message has text.
    /// </summary>
    public class ChatAttachment : ObjId
    {
        [zaindexuj] public int id_chat;
        [zaindexuj] public bool to_admin;
        [zaindexuj] public DateTime sent;
        public string file_name;
        public int file_size;
    }

    public class ChatTransport : ObjId
    {
    }

    public class ChatMessageTransport : ObjId
    {
    }

    public class ChatAttachmentTransport : ObjId
    {
    }
}
