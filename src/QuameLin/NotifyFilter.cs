/*
 * Drives a notification-settings dialog with a seller side and a buyer side, each offering wine
 * and concentrate filters plus a row of output channels. The caller sets Seller and Buyer and
 * fills _ORIGIN and _VARIETYW before showing the form, because the Shown handler reads the flags
 * to enable each side and binds four checked lists to those two shared lists. Checkbox handlers
 * enable the matching sub-panels, the arrow buttons open and close the checked lists like
 * drop-downs, and releasing the mouse over a list either refreshes its button with the checked
 * count or clears every check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace QuameLin
{
    public partial class NotifyFilter : Form
    {
        public int IdUser { get; set; }
        /// <summary>
        /// Read only in NotifyFilter_Shown, so it must be set before the form is shown; false
        /// leaves the whole seller panel disabled, and with it every nested panel, whatever its
        /// checkboxes say.
        /// </summary>
        public Boolean Seller { get; set; }
        public Boolean Buyer { get; set; }
        public NotifyFilter()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Shared by the seller and buyer origin lists; each item is read back as a Gcombo1 and
        /// matched by its key against the pre-check list in the Shown handler.
        /// </summary>
        public List<Gcombo1> _ORIGIN = new List<Gcombo1>();
        public List<Glist> _VARIETYW = new List<Glist>();
        private void NotifyFilter_Shown(object sender, EventArgs e)
        {
            panelNseller.Enabled = Seller;
            panelNbuyer.Enabled = Buyer;
            // The output channel row is usable whenever at least one side is.
            panelNmessages.Enabled = (Seller || Buyer);
            // set combobox for seller
            checkedListBoxNsellerwineOrigin.DataSource = new BindingSource(_ORIGIN, null);
            checkedListBoxNsellerwineOrigin.DisplayMember = "value";
            checkedListBoxNsellerwineOrigin.ValueMember = "key";
            // Clears the row highlight that binding puts on the first item; checks are separate
            // from selection and are not affected.
            checkedListBoxNsellerwineOrigin.SelectedIndex = -1;

            // A second BindingSource over the same list gives the buyer list its own current
            // position, so selecting in one list does not move the other.
            checkedListBoxNbuyerwineOrigin.DataSource = new BindingSource(_ORIGIN, null);
            checkedListBoxNbuyerwineOrigin.DisplayMember = "value";
            checkedListBoxNbuyerwineOrigin.ValueMember = "key";
            checkedListBoxNbuyerwineOrigin.SelectedIndex = -1;

            checkedListBoxNsellerwineVariety.DataSource = new BindingSource(_VARIETYW, null);
            checkedListBoxNsellerwineVariety.DisplayMember = "value";
            checkedListBoxNsellerwineVariety.ValueMember = "key";
            checkedListBoxNsellerwineVariety.SelectedIndex = -1;


            checkedListBoxNbuyerwineVariety.DataSource = new BindingSource(_VARIETYW, null);
            checkedListBoxNbuyerwineVariety.DisplayMember = "value";
            checkedListBoxNbuyerwineVariety.ValueMember = "key";
            checkedListBoxNbuyerwineVariety.SelectedIndex = -1;

            // Hard-coded JSON array of origin keys to pre-check in the seller list; keys with no
            // matching item in _ORIGIN are simply skipped.
            string j = @"[2,29]";

            List<int> _i = new List<int>();
            _i = JsonConvert.DeserializeObject<List<int>>(j);
            // Visits every bound item once; with an empty _ORIGIN the loop body never runs and
            // nothing is checked.
            for (int i = 0; i <= checkedListBoxNsellerwineOrigin.Items.Count - 1; i++)
            {
                if ( _i.Contains( (( Gcombo1) checkedListBoxNsellerwineOrigin.Items[i]).key  ) )
                        checkedListBoxNsellerwineOrigin.SetItemCheckState(i, CheckState.Checked);
            }

        }

        private void checkBoxNsellerwine_CheckedChanged(object sender, EventArgs e)
        {
            // This takes effect only while panelNseller is enabled, because a disabled parent
            // keeps its children disabled.
            panelNsellerwine.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxNbuyerwine_CheckedChanged(object sender, EventArgs e)
        {
            panelNbuyerwine.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxNsellerconcentrate_CheckedChanged(object sender, EventArgs e)
        {
            panelNsellerconcentrate.Enabled = ((CheckBox)sender).Checked;
        }

        private void checkBoxNbuyerconcentrate_CheckedChanged(object sender, EventArgs e)
        {
            panelNbuyerconcentrate.Enabled = ((CheckBox)sender).Checked;
        }

        private void buttonNsellerwineOrigin_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Each left release toggles visibility, and opening restores a 285-pixel
                    // height because the designer sizes the list only 4 pixels tall. Right-click
                    // is ignored.
                    checkedListBoxNsellerwineOrigin.Visible = !(checkedListBoxNsellerwineOrigin.Visible);
                    if (checkedListBoxNsellerwineOrigin.Visible)
                        checkedListBoxNsellerwineOrigin.Height = 285;
                    checkedListBoxNsellerwineOrigin.Focus();
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        private void buttonBoxNbuyerwineOrigin_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    checkedListBoxNbuyerwineOrigin.Visible = !(checkedListBoxNbuyerwineOrigin.Visible);
                    if (checkedListBoxNbuyerwineOrigin.Visible)
                        checkedListBoxNbuyerwineOrigin.Height = 285;
                    checkedListBoxNbuyerwineOrigin.Focus();
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        private void buttonNsellerwineVariety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Same toggle as the origin button, except that the variety list opens 230
                    // pixels tall.
                    checkedListBoxNsellerwineVariety.Visible = !(checkedListBoxNsellerwineVariety.Visible);
                    if (checkedListBoxNsellerwineVariety.Visible)
                        checkedListBoxNsellerwineVariety.Height = 230;
                    checkedListBoxNsellerwineVariety.Focus();
                    break;
                case MouseButtons.Right:
                    break;
            }
        }
        private void buttonBoxNbuyerwineVariety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    checkedListBoxNbuyerwineVariety.Visible = !(checkedListBoxNbuyerwineVariety.Visible);
                    if (checkedListBoxNbuyerwineVariety.Visible)
                        checkedListBoxNbuyerwineVariety.Height = 230;
                    checkedListBoxNbuyerwineVariety.Focus();
                    break;
                case MouseButtons.Right:
                    break;
            }
        }

        private void checkedListBoxNsellerwineOrigin_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // The caption is the checked count, then padding, then the arrow; with three
                    // origins checked it reads "3", spaces, "v", placed right by the button's
                    // TopRight alignment.
                    buttonNsellerwineOrigin.Text = (checkedListBoxNsellerwineOrigin.CheckedIndices.Count.ToString() + "                v");
                    break;
                case MouseButtons.Right:
                    // Unchecking changes CheckedIndices, so the loop always takes entry 0 until
                    // the collection is empty instead of walking it by position; the caption then
                    // shows 0.
                    while (checkedListBoxNsellerwineOrigin.CheckedIndices.Count > 0)
                        checkedListBoxNsellerwineOrigin.SetItemChecked(checkedListBoxNsellerwineOrigin.CheckedIndices[0], false);
                    buttonNsellerwineOrigin.Text = (checkedListBoxNsellerwineOrigin.CheckedIndices.Count.ToString() + "                v");
                    break;
            }
        }

        private void checkedListBoxNbuyerwineOrigin_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Same count caption as the seller origin handler, here for the buyer list and
                    // its button.
                    buttonBoxNbuyerwineOrigin.Text = (checkedListBoxNbuyerwineOrigin.CheckedIndices.Count.ToString() + "                v");
                    break;
                case MouseButtons.Right:
                    // Clears all buyer origin checks the same way, always unchecking the first
                    // remaining checked index.
                    while (checkedListBoxNbuyerwineOrigin.CheckedIndices.Count > 0)
                        checkedListBoxNbuyerwineOrigin.SetItemChecked(checkedListBoxNbuyerwineOrigin.CheckedIndices[0], false);
                    buttonBoxNbuyerwineOrigin.Text = (checkedListBoxNbuyerwineOrigin.CheckedIndices.Count.ToString() + "                v");
                    break;
            }
        }


        private void checkedListBoxNsellerwineVariety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Caption for the seller variety button, built from the number of checked
                    // varieties.
                    buttonNsellerwineVariety.Text = (checkedListBoxNsellerwineVariety.CheckedIndices.Count.ToString() + "                v");
                    break;
                case MouseButtons.Right:
                    // Right-click clears every seller variety check before the caption drops back
                    // to 0.
                    while (checkedListBoxNsellerwineVariety.CheckedIndices.Count > 0)
                        checkedListBoxNsellerwineVariety.SetItemChecked(checkedListBoxNsellerwineVariety.CheckedIndices[0], false);
                    buttonNsellerwineVariety.Text = (checkedListBoxNsellerwineVariety.CheckedIndices.Count.ToString() + "                v");
                    break;
            }
        }

        private void checkedListBoxNbuyerwineVariety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Caption for the buyer variety button, built from the number of checked
                    // varieties.
                    buttonBoxNbuyerwineVariety.Text = (checkedListBoxNbuyerwineVariety.CheckedIndices.Count.ToString() + "                v");
                    break;
                case MouseButtons.Right:
                    // Right-click clears every buyer variety check before the caption drops back
                    // to 0.
                    while (checkedListBoxNbuyerwineVariety.CheckedIndices.Count > 0)
                        checkedListBoxNbuyerwineVariety.SetItemChecked(checkedListBoxNbuyerwineVariety.CheckedIndices[0], false);
                    buttonBoxNbuyerwineVariety.Text = (checkedListBoxNbuyerwineVariety.CheckedIndices.Count.ToString() + "                v");
                    break;
            }
        }


        private void buttconfirm_Click(object sender, EventArgs e)
        {

        }
    }
}
