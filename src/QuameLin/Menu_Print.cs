/*
 * Print handlers for each grid tab and for the user profile. Each opens a modal PdfPrint dialog,
 * passing the data source in Gobject and a numeric Type that selects the layout. It also sets a
 * RightClick flag from the mouse button and, for filtered tabs, a list of lines naming the active
 * filters. The dialog is disposed after it closes, and grid handlers return at once when their
 * grid has no rows.
 */
using ClientIO;
using ServerIO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static ClientIO.Util_Tables;

namespace QuameLin
{
    public partial class Menu : Form
    {
        private void butt00P_MouseUp(object sender, MouseEventArgs e)
        {
            if (dataGridView0.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            // Right and middle buttons both set RightClick, while the left button clears it. Every
            // handler here derives the flag the same way.
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;
            
            List<string> mfl = new List<string>();
            // A combo at index 0 adds nothing, so only a choice past the first entry is printed.
            // For example, a category picked at index 2 adds "FILTER Category " followed by that
            // combo's text.
            if (combo00Action.SelectedIndex > 0) mfl.Add("FILTER Offers " + combo00Action.Text);
            if (combo00Category.SelectedIndex > 0) mfl.Add("FILTER Category " + combo00Category.Text);
            if (combo00Variety.SelectedIndex > 0) mfl.Add("FILTER Variety " + combo00Variety.Text);
            if (combo00Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo00Origin.Text);
            if (combo00AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER AlcoholContent " + combo00AlcoholContent.Text);
            pdfPrint.FilterList = mfl;

            // Gobject receives the grid control itself rather than a list of its values.
            pdfPrint.Gobject = dataGridView0;
            pdfPrint.Type = 0;
            pdfPrint.ShowDialog();
            // ShowDialog does not dispose the form when it closes, so it is disposed explicitly
            // here.
            pdfPrint.Dispose();
        }

        private void butt01P_MouseUp(object sender, MouseEventArgs e)
        {
            if (dataGridView1.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;

            List<string> mfl = new List<string>();
            if (combo01Action.SelectedIndex > 0) mfl.Add("FILTER Offers " + combo01Action.Text);
            if (combo01Category.SelectedIndex > 0) mfl.Add("FILTER Category " + combo01Category.Text);
            if (combo01Variety.SelectedIndex > 0) mfl.Add("FILTER Variety " + combo01Variety.Text);
            if (combo01Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo01Origin.Text);
            if (combo01AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER AlcoholContent " + combo01AlcoholContent.Text);
            pdfPrint.FilterList = mfl;

            pdfPrint.Gobject = dataGridView1;
            // Type 1 matches this second grid; each tab handler passes its own number.
            pdfPrint.Type = 1;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }

        private void butt02P_MouseUp(object sender, MouseEventArgs e)
        {
            if (dataGridView2.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;

            List<string> mfl = new List<string>();
            if (combo02Action.SelectedIndex > 0) mfl.Add("FILTER Offers " + combo02Action.Text);
            if (combo02Category.SelectedIndex > 0) mfl.Add("FILTER Category " + combo02Category.Text);
            if (combo02Variety.SelectedIndex > 0) mfl.Add("FILTER Variety " + combo02Variety.Text);
            if (combo02Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo02Origin.Text);
            if (combo02AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER AlcoholContent " + combo02AlcoholContent.Text);
            pdfPrint.FilterList = mfl;

            pdfPrint.Gobject = dataGridView2;
            pdfPrint.Type = 2;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }

        private void butt03P_MouseUp(object sender, MouseEventArgs e)
        {
            if (dataGridView3.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;

            List<string> mfl = new List<string>();
            if (combo03Action.SelectedIndex > 0) mfl.Add("FILTER Offers " + combo03Action.Text);
            // This tab filters by concentrate, packaging and origin, and has no category, variety
            // or alcohol combos.
            if (combo03Product_Concentrate.SelectedIndex > 0) mfl.Add("FILTER Concentrate " + combo03Product_Concentrate.Text);
            if (combo03Packaging.SelectedIndex > 0) mfl.Add("FILTER Packaging " + combo03Packaging.Text);
            if (combo03Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo03Origin.Text);
            pdfPrint.FilterList = mfl;

            pdfPrint.Gobject = dataGridView3;
            pdfPrint.Type = 3;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }
        //04
        private void butt04P_MouseUp(object sender, MouseEventArgs e)
        {
            // This handler builds its filters before setting RightClick. The order does not change
            // the result, because nothing is read until ShowDialog.
            if (dataGridView4.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();

            List<string> mfl = new List<string>();
            if (combo04Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo04Origin.Text);
            if (combo04AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER AlcoholContent " + combo04AlcoholContent.Text);
            // Each checked entry in the three variety lists adds its own line using its Glist
            // value, so three checked white varieties give three "FILTER Variety_White" lines. The
            // cast requires every checked item to be a Glist.
            foreach (var item in checkedListBox04cVarietyW.CheckedItems)
                mfl.Add("FILTER Variety_White " + ((Glist)item).value.ToString());
            foreach (var item in checkedListBox04cVarietyR.CheckedItems)
                mfl.Add("FILTER Variety_Read " + ((Glist)item).value.ToString());
            foreach (var item in checkedListBox04cVarietyO.CheckedItems)
                mfl.Add("FILTER Variety_Rose " + ((Glist)item).value.ToString());

            pdfPrint.FilterList = mfl;
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;
            pdfPrint.Gobject = dataGridView4;
            pdfPrint.Type = 4;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }
        //05
        private void butt05P_MouseUp(object sender, MouseEventArgs e)
        {
            // This tab has no filter combos read here, so only the grid, the type and the click
            // flag are passed.
            if (dataGridView5.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;
            pdfPrint.Gobject = dataGridView5;
            pdfPrint.Type = 5;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }


        private void butt06P_MouseUp(object sender, MouseEventArgs e)
        {
            if (dataGridView6.RowCount < 1) return;

            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;
            pdfPrint.Gobject = dataGridView6;

            // The layout number follows the wine/concentrate selector: index 0 gives 6 and index 3
            // gives 9.
            pdfPrint.Type = 6 + wineconc06.SelectedIndex;

            List<string> mfl = new List<string>();
            // Indexes below 3 are read as wine filters. From 3 on, the same combos are relabelled
            // for concentrates: combo06Category prints as Concentrate, combo06Origin as Packaging
            // and combo06AlcoholContent as Origin, and combo06Variety is not read.
            if (wineconc06.SelectedIndex < 3)
            {
                if (combo06Action.SelectedIndex > 0) mfl.Add("FILTER Inguiries " + combo06Action.Text);
                if (combo06Category.SelectedIndex > 0) mfl.Add("FILTER Category " + combo06Category.Text);
                if (combo06Variety.SelectedIndex > 0) mfl.Add("FILTER Variety " + combo06Variety.Text);
                if (combo06Origin.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo06Origin.Text);
                if (combo06AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER AlcoholContent " + combo06AlcoholContent.Text);
            }
            else
            {
                if (combo06Action.SelectedIndex > 0) mfl.Add("FILTER Inguiries " + combo06Action.Text);
                if (combo06Category.SelectedIndex > 0) mfl.Add("FILTER Concentrate " + combo06Category.Text);
                if (combo06Origin.SelectedIndex > 0) mfl.Add("FILTER Packaging " + combo06Origin.Text);
                if (combo06AlcoholContent.SelectedIndex > 0) mfl.Add("FILTER Origin " + combo06AlcoholContent.Text);
            }
            pdfPrint.FilterList = mfl;

            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }



        private void button6print_MouseUp(object sender, MouseEventArgs e)
        {
            // Prints the profile fields rather than a grid: Gobject gets a list of label/value
            // pairs, and Type is 140.
            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;

            pdfPrint.Type = 140;
            // Each entry is a two-element array holding a caption and either the current text or
            // YES/NO from a check box.
            List<string[]> ml = new List<string[]>();
            ml.Add(new string[] { "Company NAME:", textCompanyname.Text });
            ml.Add(new string[] { "Company WEB:", textweb.Text.ToString() });
            ml.Add(new string[] { "Country:", combo09Contry.Text.ToString() });
            ml.Add(new string[] { "ADDRESS:", textaddress.Text });
            ml.Add(new string[] { "CONTACT PERSON:", textname.Text });
            ml.Add(new string[] { "E-MAIL:", textemail.Text });
            ml.Add(new string[] { "PHONE:", textphone.Text });
            ml.Add(new string[] { "VAT:", textvat.Text });
            ml.Add(new string[] { "ACCISE NUMBER:", textaccisenumber.Text });
            ml.Add(new string[] { "EXECUTIVE DIRECTOR:", textstatutar.Text });
            ml.Add(new string[] { "tax warehouse reg. no:", texttw_reg_no.Text.ToString() });
            ml.Add(new string[] { "authorised_consignee_no:", textac_no.Text.ToString() });
            ml.Add(new string[] { "SELLER:", checksupplier.Checked ? "YES" : "NO" });
            ml.Add(new string[] { "BUIER:", checkcustomer.Checked ? "YES" : "NO" });
            ml.Add(new string[] { "FORWARDER:", checkforwarder.Checked ? "YES" : "NO" });
            ml.Add(new string[] { "NOTIFICATIONS:", checkautomaticnewofferrequestnotification.Checked ? "YES" : "NO" });
            // Timestamps are added only when a user object is loaded, so without one the list ends
            // at NOTIFICATIONS. Both use the day.month.year-hour.minute.second pattern.
            if (SessionID.user != null)
            {
                ml.Add(new string[] { "Created:", SessionID.user.created.ToString("dd.MM.yyyy-HH.mm.ss") });
                ml.Add(new string[] { "Updated:", SessionID.user.updated.ToString("dd.MM.yyyy-HH.mm.ss") });
            }
            pdfPrint.Gobject = ml;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }

        private void button5print_MouseUp(object sender, MouseEventArgs e)
        {
            PdfPrint pdfPrint = new PdfPrint();
            pdfPrint.RightClick = e.Button == MouseButtons.Right || e.Button == MouseButtons.Middle;
            // Type 150 is requested with no data object at all.
            pdfPrint.Gobject = null;
            pdfPrint.Type = 150;
            pdfPrint.ShowDialog();
            pdfPrint.Dispose();
        }
    }
}
