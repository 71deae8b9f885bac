/*
 * ChatDelete sends a chat delete request through Sever with both flags true and returns the
 * server's typed response.
 */
using ServerIO;
using QuameLin;
using StructuriesObjects;
namespace ClientIO
{
    public class _Chat
    {
        public void ChatList(System.Windows.Forms.ListView lvw, bool ProgramCONNECTED)
        {
        }

        public ChatDeleteResponse ChatDelete(ChatDelete CD)
        {
                ChatDeleteResponse r = new Sever<Chat, ChatDeleteResponse>().run(CD, true,true);
                return r;

        }

    }
}
