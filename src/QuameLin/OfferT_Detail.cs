using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
    public partial class OfferT_Detail : Form
    {
        public Menu mnu;
        public int tab;
        public bool can_update;

        public void SetOfferT(OfferT offer)
        {
        }
    }
}
