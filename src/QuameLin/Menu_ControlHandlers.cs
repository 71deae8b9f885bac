/*
 * Partial Menu form handlers. One test handler loads every offer, search, favourite and request
 * tab through the ClientIO loaders and marks each tab with an icon. Other handlers react to label
 * double-clicks and to help, policy and password input, refresh a grid when a tab is clicked, and
 * release the form's components on dispose. The test handler shares one thread variable and one
 * hidden grid across all loaders, and reads the grid's Tag after each call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using System;
using System.Diagnostics;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;

namespace QuameLin
{
    public partial class Menu : System.Windows.Forms.Form
    {
        #region componentschanges    
        /// <summary>
        /// Runs the loaders in tab order. Each loader gets the same thread reference and the
        /// throwaway grid ldgw. After each call, the grid's Tag decides that tab's icon, so each
        /// icon must be set before the next call overwrites the Tag.
        /// </summary>
        private void Test_Click(object sender, EventArgs e)//TestT()
        {
            Thread thr = null;
            DataGridView ldgw = new DataGridView { Name = "ldgw" };

            // One C_OffersW instance serves the first three offer tabs. The last integer argument
            // (1, 2, 3) separates them.
            ClientIO.C_OffersW cow0 = new ClientIO.C_OffersW();
            cow0.OffersWList(ref thr, tabPage01, Program.objekty, ldgw, loffers0,
                combo00Action, combo00Category, combo00Variety, combo00Origin, combo00AlcoholContent, 1, 1);
            // Tag is compared to the "*" literal as an object reference. A match gives image 0,
            // anything else gives no image (-1).
            tabPage01.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            cow0.OffersWList(ref thr, tabPage2, Program.objekty, ldgw, loffers1,
                combo01Action, combo01Category, combo01Variety, combo01Origin, combo01AlcoholContent, 1, 2);
            tabPage2.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            cow0.OffersWList(ref thr, tabPage3, Program.objekty, ldgw, loffers2,
                combo02Action, combo02Category, combo02Variety, combo02Origin, combo02AlcoholContent, 1, 3);
            tabPage3.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            ClientIO.C_OffersC oc3 = new ClientIO.C_OffersC();
            // The tab page argument is null here, unlike the calls above, but the next line still
            // sets tabPage4's icon from the Tag.
            oc3.C_OffersCList(ref thr, null, Program.objekty, ldgw, loffersc3,
                combo03Action, combo03Product_Concentrate, combo03Origin, combo03Packaging, 1, 4);
            tabPage4.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            ClientIO.C_OffersW cow4 = new ClientIO.C_OffersW();
            cow4.OffersWSearch(ref thr, Program.objekty, ldgw, loffers4,
                combo04Origin, combo04AlcoholContent, 1, checkedListBox04cVarietyW, checkedListBox04cVarietyR, checkedListBox04cVarietyO, checkBasicForSparkling);
            tabPage5.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            ClientIO.C_Favorites cpre5 = new ClientIO.C_Favorites();
            cpre5.FavoritesList(ref thr, Program.objekty, ldgw, lfavorites5);
            tabPage6.ImageIndex = ldgw.Tag == (object)"*" ? 0 : -1;
            ClientIO.C_InquiryesW ri0 = new ClientIO.C_InquiryesW();
            ri0.RequestsWList(ref thr, tabPage7, Program.objekty, ldgw, lrequests6,
                combo06Action, combo06Category, combo06Variety, combo06Origin, combo06AlcoholContent, 1, 0);
            // Saves the Tag from the wine request list before the concentrate request list reuses
            // the same grid. Both lists then decide the single tabPage7 icon.
            string tagix = ldgw.Tag.ToString();
            ClientIO.C_InquiryesC ri3 = new ClientIO.C_InquiryesC();
            ri3.RequestsCList(ref thr, null, Program.objekty, ldgw, lrequestsC63,
                combo06Action, combo06Category, combo06AlcoholContent, combo06Origin, 1, 4);
            // Image 0 if either request list left "*", otherwise -1.
            tabPage7.ImageIndex = ldgw.Tag == (object)"*" ? 0 : tagix == "*" ? 0 : -1;
        }

        #endregion componentschanges    

        #region dynamics  
        /// <summary>
        /// Sekcia obsahuje udalosti tykajuce sa udalosti v inych formach
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void wineconc06_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void labelname_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left-button double click counts. Single clicks and other buttons are ignored.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
            {
                // Switches to the tab named "tabPageA" first, then simulates a logout button
                // click. Swapping the order would run logout while another tab is still shown.
                tabcontrol1.SelectedIndex = tabcontrol1.TabPages.IndexOf(tabcontrol1.TabPages["tabPageA"]);
                buttlogout.PerformClick();
            }
        }

        //Button
        private void buttonUG_Click(object sender, EventArgs e)
        {
            // Shared handler for several buttons, chosen by the button's Name. Each name opens its
            // own link. A name not listed does nothing.
            switch (((Button)sender).Name)
            {
                case "buttonUG_EN": Process.Start(@"https://youtu.be/CLyNSiW5cq0"); break;
                case "buttonUG_DE": Process.Start(@"https://youtu.be/uqNLiaLHkFA"); break;
                case "buttonUG_ES": Process.Start(@"https://youtu.be/V_MKclLwQio"); break;
                case "buttonUG_FR": Process.Start(@"https://youtu.be/qKWBJe1K9sw"); break;
                case "buttonUG_IT": Process.Start(@"https://youtu.be/qBuQWVgR-vs"); break;
                case "buttonUG_RU": Process.Start(@"https://youtu.be/Dpk7HX2lPTE"); break;
                case "buttonUG_CN": Process.Start(@"https://youtu.be/mG2UDiTPZps"); break;
            }
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the privacy policy page with the system's default handler for the address.
            Process.Start("http://www.wineshop.example/privacy_policy/termsfeed-privacy-policy-html-english.html");
        }

        private void checkPolicy_KeyUp(object sender, KeyEventArgs e)
        {
            // All checking is left to EmptyCheckBox, called with the checkbox as sender.
            EmptyCheckBox(sender);
        }
        /// <summary>
        /// Pri vyplnani hesla a zaroven je skupina GroupBox04User aktivna, tak vyfiltruje 'N', lebo inak inak pri exekuovani udalosti pomoou EmptyFieldC_KeyUp() pri ENTER by uzivatelske udaje ukazal.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textpassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Forwards the key only while the register button's caption is exactly "REGISTER".
            // With any other caption the password box skips the empty-field check.
            if (buttregister.Text == "REGISTER")
                EmptyFieldC_KeyUp(sender, e);
        }
        //Click
        private void tabcontrol1_Click(object sender, EventArgs e)
        {
            //Jedine co prvykrat v 00 aj tak chyba.
            if (supressclick ?? false)
                supressclick = false;
            //1. zadnej inicializaciouEvent a 2.uplnePrazdna ListView zabezpeci opakuvanie if (dgw.Name == "ldgwP")
            else Rerfresh_dataGridView(tabcontrol1.SelectedIndex);
        }
        #endregion dynamics

        /// <summary>
        /// Releases the designer components only on an explicit Dispose (disposing true) and only
        /// if they were created. The base form is disposed in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
