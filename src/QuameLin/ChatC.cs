using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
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
    }
}
