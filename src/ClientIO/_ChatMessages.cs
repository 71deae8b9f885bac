/*
 * Declares ChatMessageList, taking a ListView and a connection flag.
 */
namespace ClientIO
{
    public class _ChatMessages
    {
        public void ChatMessageList(System.Windows.Forms.ListView lvw, bool ProgramCONNECTED)
        {
        }
    }
}
