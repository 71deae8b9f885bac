/*
 * Sends chat attachment update and delete requests through the generic Sever wrapper and returns
 * its typed response.
 */
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System.Windows.Forms;

namespace ClientIO
{
    public class _ChatAttachments
    {
        public void ChatAttachmentList(ListView lvw, bool ProgramCONNECTED)
        {

        }

        /// <summary>
        /// Each call creates a new Sever typed on ChatAttachment and the expected response, and
        /// returns what run gives for the request with both flags true.
        /// </summary>
        public ChatAttachmentUpdateResponse ChatAttachmentUpdate(ChatAttachmentUpdate U)
        {
            Sever<ChatAttachment, ChatAttachmentUpdateResponse> server = new Sever<ChatAttachment, ChatAttachmentUpdateResponse>();
            return server.run(U, true, true);
        }

        public ChatAttachmentDeleteResponse ChatAttachmentDelete(ChatAttachmentDelete CD)
        {
            Sever<ChatAttachment, ChatAttachmentDeleteResponse> server = new Sever<ChatAttachment, ChatAttachmentDeleteResponse>();
            return server.run(CD, true, true);
        }
    }
}
