/*
 * Toggles whether a single RequestW or RequestC record is public. Each method loads the record's
 * JSON with GetJson, deserializes it and inverts is_public. It then asks the user to confirm and
 * sends the changed object as an ObjectUpdate. The clicked button is relabelled only after the
 * server accepts the update, and offline only a message is shown.
 */
using ClientIO;
using Newtonsoft.Json;
using ServerIO;
using StructuriesObjects;
using System.Windows.Forms;
using static ClientIO.Util_Tables;

namespace QuameLin
{
    public partial class Menu : Form
    {
        public void RequestWHidePublic(DataGridView dataGrid, object sender, int id, bool is_public)
        {
            string rezultjson = GetJson("RequestW", id);
            RequestW requestW = JsonConvert.DeserializeObject<RequestW>(rezultjson);
            // is_public is the record's current state, so the stored value becomes its opposite.
            // For example, true gives a "Hide record?" prompt and stores false; once the server
            // accepts, the button reads "PUBLIC" to offer the reverse action.
            requestW.is_public = !is_public;
            if (Program.CONNECTED)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                var dr = MessageBox.Show((is_public ? "Hide" : "Public") + " record?", "", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    ObjectUpdate objectUpdate = new ObjectUpdate("RequestW", requestW);
                    var response = new C_ObjectUpdate<RequestW>().ObjectUpdate(objectUpdate);
                    // The label changes only when the server reports success, so a failed or
                    // cancelled update leaves the old label in place.
                    if (response.result)
                    {
                        ((Button)sender).Text = is_public ? "PUBLIC" : "HIDE";
                    }
                }
            }
            else
            {
                MessageBox.Show("In offline mode is not supported update");
            }
        }
        public void RequestCHidePublic(DataGridView dataGrid, object sender, int id, bool is_public)
        {
            string rezultjson = GetJson("RequestC", id);
            RequestC requestC = JsonConvert.DeserializeObject<RequestC>(rezultjson);
            // Same toggle as for RequestW, applied to a RequestC record under the "RequestC" type
            // name.
            requestC.is_public = !is_public;
            if (Program.CONNECTED)
            {
                MessageBoxHelper.PrepToCenterMessageBoxOnForm(this);
                var dr = MessageBox.Show((is_public ? "Hide" : "Public") + " record?", "", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    ObjectUpdate objectUpdate = new ObjectUpdate("RequestC", requestC);
                    var response = new C_ObjectUpdate<RequestC>().ObjectUpdate(objectUpdate);
                    if (response.result)
                    {
                        ((Button)sender).Text = is_public ? "PUBLIC" : "HIDE";
                    }
                }
            }
            else
            {
                MessageBox.Show("In offline mode is not supported update");
            }
        }
    }
}
