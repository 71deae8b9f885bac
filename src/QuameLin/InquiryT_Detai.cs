using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
    public partial class InquiryT_Detai : Form
    {
        public Menu mnu;
        public int tab;
        public bool can_update;

        public void SetInquiryT(InquiryT inquiry)
        {
        }
    }
}
