using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
    public partial class OfferW_Detail : Form
    {
        public Menu mnu;
        public int tab;
        public bool can_update;
        public bool IsChat;
        public int wrr;

        public void SetOfferW(OfferW offer, int favorite_state)
        {
        }
    }
}
