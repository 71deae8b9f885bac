using System.Windows.Forms;
using StructuriesObjects;

namespace QuameLin
{
    public partial class Login : Form
    {
        public Menu menu;
        public string name;
        public string password;
    }
}
