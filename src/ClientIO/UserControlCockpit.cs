/*
 * Lets the user pick wine colour, origins, varieties, a month range, an average type and a
 * currency, then sends that choice through ServerIO as a chart-data request and shows the image
 * rendered from a matching image request in pictureBox2. Load fills the selectors from objekty.
 * The selection handlers all end in Rerfresh_dataGridView, which stores every returned point in
 * _CockpitPoint and one record per origin/variety series in _COV. pictureBox2_MouseMove reads
 * those two lists to move a vertical cursor line and write a coloured per-series readout into
 * textLine. The static theActiveControl/thePreviousControl pair, which is shared by every
 * instance, records focus changes so the drop-down buttons can tell a closing click from an
 * opening one.
 */
using System;
using System.Linq;
using QuameLin;
using StructuriesObjects;
using System.Globalization;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Compression;
using ServerIO;

namespace ClientIO
{
    public partial class UserControlCockpit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Source of the _ORIGIN, _VARIETY and _CATEGORY dictionaries used by Load, the refresh and
        /// the readout; it must be assigned before Load runs, because Load enumerates it straight
        /// away.
        /// </summary>
        public PredefinedListResponse objekty { get; set; }
        /// <summary>
        /// While false, Rerfresh_dataGridView returns at its first line, so selection changes send
        /// no request.
        /// </summary>
        public bool ProgramCONNECTED { get; set; }

        /// <summary>
        /// Date separator used to show months as MM, separator, yyyy; the constructor replaces this
        /// initial value.
        /// </summary>
        public string gs = CultureInfo.CurrentUICulture.DateTimeFormat.DateSeparator.Trim();
        /// <summary>
        /// Every point of every series from the last response, kept sorted by x so the mouse-move
        /// lookup can search left and right neighbours.
        /// </summary>
        List<CockpitPoint> _CockpitPoint = new List<CockpitPoint>();
        /// <summary>
        /// One record per origin/variety pair; each mouse move overwrites its fields with that
        /// series' values under the cursor.
        /// </summary>
        List<CockpitPoint> _COV = new List<CockpitPoint>();

        List<Gcombo1> _ORIGINCOC = new List<Gcombo1>();
        List<Gcombo> _CATEGORY = new List<Gcombo>();

        /// <summary>
        /// Varieties split by white_red_rose 1, 2 and 3, matching wineconc11 indexes 0, 1 and 2
        /// (WHITE, RED, ROSE).
        /// </summary>
        List<Glist> _VARIETYW = new List<Glist>();
        List<Glist> _VARIETYR = new List<Glist>();
        List<Glist> _VARIETYO = new List<Glist>();

        public UserControlCockpit()
        {
            InitializeComponent();

            // The short date string of today is used only to find the separator the current
            // culture prints.
            var ss = DateTime.Now.ToString("d");
            // Pick the date separator from the short date string: it is the first character that
            // is not a digit ("2024-05-06" gives "-", "06.05.2024" gives ".", "5/6/2024" gives
            // "/"). This replaces the field initializer's value.
            gs = ss.First(c => !char.IsDigit(c)).ToString(); 
        }

        /// <summary>
        /// Runs once when the control loads: it fixes the combo styles, builds the month lists and
        /// binds the origin and white-variety lists; the month selections it makes do not trigger a
        /// server request.
        /// </summary>
        private void UserControlCockpit_Load(object sender, EventArgs e)
        {
            wineconc11.DropDownStyle = ComboBoxStyle.DropDownList;
            comboaverage11.DropDownStyle = ComboBoxStyle.DropDownList;

            int actualmonth = System.DateTime.Now.Month;
            int actualyear = System.DateTime.Now.Year;

            combo11from.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 2016; i <= actualyear; i++)
            {
                for (int j = 1; j <= 12; j++)
                {
                    // Zero-pads the month before parsing, e.g. j=3, i=2016 gives "032016"; the
                    // items stay in MMyyyy form because the refresh parses them back with the same
                    // pattern.
                    var datetest = System.DateTime.ParseExact((j.ToString().Length.Equals(1) ? "0" : "") + j.ToString() + i.ToString(), "MMyyyy", null);

                    combo11from.Items.Add(datetest.ToString("MMyyyy"));
                    combo11to.Items.Add(datetest.ToString("MMyyyy"));

                    // The list ends at the current month, so in May 2024 it holds 8×12 + 5 = 101
                    // entries from January 2016.
                    if (i == actualyear && j == actualmonth) break;
                }
            }

            // Both assignments fire SelectedIndexChanged, which is swallowed once per combo
            // because the designer set their Tag to "*".
            combo11from.SelectedIndex = 0;
            combo11to.SelectedIndex = combo11to.Items.Count - 1;

            combo11to.DropDownStyle = ComboBoxStyle.DropDownList;
            comboaverage11.DropDownStyle = ComboBoxStyle.DropDownList;
            combocurrency11.DropDownStyle = ComboBoxStyle.DropDownList;

            _ORIGINCOC.Clear();
            foreach (var row in objekty._ORIGIN)
            {
                // The origin whose id is 100 is left out of the selectable list.
                if (row.Value.id == 100) continue;

                _ORIGINCOC.Add(new Gcombo1
                {
                    value = row.Value.name.ToString(),
                    key = row.Value.id,
                    por = row.Value.por
                });
            }
            // Ordering comes from the element type's own comparison.
            _ORIGINCOC.Sort();

            // The bound items are the Gcombo1 objects themselves, which is why the refresh can
            // cast CheckedItems back to Gcombo1 to read key.
            checkedListBox11Origin.DataSource = new BindingSource(_ORIGINCOC, null);
            checkedListBox11Origin.DisplayMember = "value";
            checkedListBox11Origin.ValueMember = "key";
            

            _VARIETYW.Clear(); _VARIETYR.Clear(); _VARIETYO.Clear();
            foreach (var row in objekty._VARIETY)
            {
                // A variety whose white_red_rose is not 1, 2 or 3 goes into no list and can never
                // be selected.
                if (row.Value.white_red_rose == 1)
                    _VARIETYW.Add(new Glist
                    {
                        value = row.Value.name.ToString(),
                        key = row.Value.id,
                        por = row.Value.por,
                        wrr = row.Value.white_red_rose
                    });
                if (row.Value.white_red_rose == 2)
                    _VARIETYR.Add(new Glist
                    {
                        value = row.Value.name.ToString(),
                        key = row.Value.id,
                        por = row.Value.por,
                        wrr = row.Value.white_red_rose
                    });
                if (row.Value.white_red_rose == 3)
                    _VARIETYO.Add(new Glist
                    {
                        value = row.Value.name.ToString(),
                        key = row.Value.id,
                        por = row.Value.por,
                        wrr = row.Value.white_red_rose
                    });
            }

            _VARIETYW.Sort();
            // The variety list starts with white, matching the "WHITE" default of wineconc11.
            checkedListBox11Variety.DataSource = new BindingSource(_VARIETYW, null);
            checkedListBox11Variety.DisplayMember = "value";
            checkedListBox11Variety.ValueMember = "key";
        }
        /// <summary>
        /// Builds a CockpitData request from the current selection, then asks for an image only
        /// when the reply has more than one point to draw, and finally rebuilds the point lists
        /// from the reply whether or not an image was shown.
        /// </summary>
        private void Rerfresh_dataGridView(int page)
        {
            if (!ProgramCONNECTED) return; //nie je pripojeny na server

            pictureBox2.Tag = "";

            foreach (var row in this.objekty._CATEGORY)
            {
                _CATEGORY.Add(new Gcombo
                {
                    value = row.Value.name.ToString(),
                    key = row.Value.id,
                    por = row.Value.por
                });
            }

            CockpitData CD = new CockpitData();
            CockpitImage CDimage = new CockpitImage();

            foreach (var item in checkedListBox11Origin.CheckedItems)
            {
                CD.origins.Add(((Gcombo1)item).key);
                CDimage.origins.Add(((Gcombo1)item).key);
            }

            foreach (var item in checkedListBox11Variety.CheckedItems)
            {
                CD.varieties.Add(((Glist)item).key);
                CDimage.varieties.Add(((Glist)item).key);
            }

            // Index 0 is "EUR", so euro is true only while EUR is selected.
            CD.euro = combocurrency11.SelectedIndex == 0;
            CD.from = DateTime.ParseExact(combo11from.SelectedItem.ToString(), "MMyyyy", null);
            if (combo11to.SelectedItem != null)CD.to = DateTime.ParseExact(combo11to.SelectedItem.ToString(), "MMyyyy", null);
            // Moves the end one month on so the last chosen month is fully included, e.g. "052024"
            // gives 1 May 2024 and then 1 June 2024.
            CD.to = CD.to.AddMonths(1);
            // Shifts the zero-based index to 1 Arithmetic Average, 2 Median, 3 Weighted Average.
            CD.type_average = comboaverage11.SelectedIndex + 1;
            // The picture size is sent along with the request; the x values of the returned points
            // are compared directly with mouse X over pictureBox2.
            CD.x = pictureBox2.Width;
            CD.y = pictureBox2.Height;

            ServerIO<CockpitDataResponse> cockpit = new ServerIO<CockpitDataResponse>();
            CockpitDataResponse d = cockpit.sendRequest(CD, null, null);
            // Pumps pending window messages after the blocking request returns.
            Application.DoEvents();

            // Two or more series, or a single series with at least two prices, gets an image; a
            // single one-price series, or an empty or failed reply, clears the picture.
            if (d.result && (d.rows.Count > 1 || (d.rows.Count == 1 && d.rows.Values.First().prices.Count > 1)))
            {
                CDimage.euro = CD.euro;
                CDimage.from = CD.from;
                CDimage.to = CD.to;
                CDimage.type_average = CD.type_average;
                CDimage.x = CD.x;
                CDimage.y = CD.y;

                ServerIO<CockpitImageResponse> cpimage = new ServerIO<CockpitImageResponse>();
                CockpitImageResponse ci = cpimage.sendRequest(CDimage, null, null);
                Application.DoEvents();

                // When the image request fails, the previous image stays in place.
                if (ci.result)
                {
                    pictureBox2.Image = Image.FromStream(new MemoryStream(ci.binary_data));
                }
            }
            else pictureBox2.Image = null;

            _CockpitPoint.Clear();
            _COV.Clear();
            foreach (var outt in d.rows)
            {
                string sssa = outt.Key;
                CockpitRow j1 = outt.Value;

                foreach (var item in j1.prices)
                {
                    DateTime x = item.Key;
                    CockpitPoint v = item.Value;

                    _CockpitPoint.Add(new CockpitPoint
                    {
                        x = v.x,
                        y = v.y,
                        price = v.price,
                        euro = CD.euro,
                        id_origin = j1.id_origin,
                        id_variety = j1.id_variety,
                        date = item.Key,
                        red = j1.color.red,
                        green = j1.color.green,
                        blue = j1.color.blue,
                        alpha = j1.color.alpha

                    });

                    // Linear search; the first price of each new origin/variety pair adds its
                    // readout record, and later prices of the same pair find it.
                    CockpitPoint n = _COV.Find(i => i.id_origin == j1.id_origin && i.id_variety == j1.id_variety);
                    if (n == null)
                        _COV.Add(new CockpitPoint
                        {
                            id_origin = j1.id_origin,
                            id_variety = j1.id_variety
                        });
                }
            }

            // Points of all series are interleaved here, but the readout filters by series, so the
            // x order within each series is what matters.
            _CockpitPoint.Sort(delegate (CockpitPoint x, CockpitPoint y) { return x.x.CompareTo(y.x); });
        }
        private void button3_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case (System.Windows.Forms.MouseButtons.Left):
                    // When the list was the last focused control, the click on this button has
                    // already hidden it through its Leave handler, so skipping the toggle keeps
                    // that click a close rather than an immediate reopen.
                    if (thePreviousControl != checkedListBox11Origin)
                    {
                        checkedListBox11Origin.Visible = !checkedListBox11Origin.Visible;
                        // An opened list is stretched to 400 pixels, taller than its designer
                        // height of 109.
                        if (checkedListBox11Origin.Visible) checkedListBox11Origin.Height = 400;
                        checkedListBox11Origin.Focus();
                    }
                    thePreviousControl = theActiveControl;
                    break;

                case (MouseButtons.Right):
                    while (checkedListBox11Origin.CheckedIndices.Count > 0) checkedListBox11Origin.SetItemChecked(checkedListBox11Origin.CheckedIndices[0], false);
                    // The caption is the checked count padded with spaces before the arrow, here
                    // always "0                v".
                    button3.Text = checkedListBox11Origin.CheckedIndices.Count.ToString() + "                v";
                    checkedListBox11Origin.Visible = false;
                    thePreviousControl = theActiveControl;
                    Rerfresh_dataGridView(10);
                    break;
            }
        }
        /// <summary>
        /// Shared Enter handler for the input controls; it shifts the current control into the
        /// previous slot before recording the new one.
        /// </summary>
        private void Enter_Enter(object sender, EventArgs e)
        {
            thePreviousControl = theActiveControl;
            theActiveControl = sender as Control;
        }
        private void button4_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case (MouseButtons.Left):
                    // Same close-or-open test as button3, applied to the variety list.
                    if (thePreviousControl != checkedListBox11Variety)
                    {
                        checkedListBox11Variety.Visible = !checkedListBox11Variety.Visible;
                        if (checkedListBox11Variety.Visible) checkedListBox11Variety.Height = 400;
                        checkedListBox11Variety.Focus();
                    }
                    thePreviousControl = theActiveControl;
                    break;

                case (MouseButtons.Right):
                    while (checkedListBox11Variety.CheckedIndices.Count > 0) checkedListBox11Variety.SetItemChecked(checkedListBox11Variety.CheckedIndices[0], false);
                    button4.Text = checkedListBox11Variety.CheckedIndices.Count.ToString() + "                v";
                    checkedListBox11Variety.Visible = false;
                    thePreviousControl = theActiveControl;
                    Rerfresh_dataGridView(10);
                    break;
            }
        }
        /// <summary>
        /// A colour change rebinds the variety list to that colour's varieties, clears every origin
        /// and variety check, hides both lists, resets both captions to 0 and refreshes once.
        /// </summary>
        private void wineconc11_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).SelectedIndex == 0)
            {
                checkedListBox11Variety.DataSource = new BindingSource(_VARIETYW, null);
                checkedListBox11Variety.DisplayMember = "value";
                checkedListBox11Variety.ValueMember = "key";
                // Clears the highlighted row, which the new binding would otherwise leave on the
                // first item.
                checkedListBox11Variety.SelectedIndex = -1;

            }
            else
            if (((ComboBox)sender).SelectedIndex == 1)
            {
                checkedListBox11Variety.DataSource = new BindingSource(_VARIETYR, null);
                checkedListBox11Variety.DisplayMember = "value";
                checkedListBox11Variety.ValueMember = "key";
                checkedListBox11Variety.SelectedIndex = -1;
            }
            else
            {
                checkedListBox11Variety.DataSource = new BindingSource(_VARIETYO, null);
                checkedListBox11Variety.DisplayMember = "value";
                checkedListBox11Variety.ValueMember = "key";
                checkedListBox11Variety.SelectedIndex = -1;
            }

            while (checkedListBox11Origin.CheckedIndices.Count > 0) checkedListBox11Origin.SetItemChecked(checkedListBox11Origin.CheckedIndices[0], false);
            button3.Text = checkedListBox11Origin.CheckedIndices.Count.ToString() + "                v";
            checkedListBox11Origin.Visible = false;
            thePreviousControl = theActiveControl;

            while (checkedListBox11Variety.CheckedIndices.Count > 0) checkedListBox11Variety.SetItemChecked(checkedListBox11Variety.CheckedIndices[0], false);
            button4.Text = checkedListBox11Variety.CheckedIndices.Count.ToString() + "                v";
            checkedListBox11Variety.Visible = false;
            thePreviousControl = theActiveControl;

            Rerfresh_dataGridView(10);
        }
        private void checkedListBox11Origin_Leave(object sender, EventArgs e)
        {
            checkedListBox11Origin.Visible = false;
        }
        private void checkedListBox11Variety_Leave(object sender, EventArgs e)
        {
            checkedListBox11Variety.Visible = false;
        }
        /// <summary>
        /// CheckOnClick has already toggled the item by the time MouseUp runs, so the caption shows
        /// the new count; a right click clears all checks instead. Every click here sends a new
        /// request.
        /// </summary>
        private void checkedListBox11Origin_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case (MouseButtons.Left):
                    button3.Text = checkedListBox11Origin.CheckedIndices.Count.ToString() + "                v";
                    break;

                case (MouseButtons.Right):
                    while (checkedListBox11Origin.CheckedIndices.Count > 0) checkedListBox11Origin.SetItemChecked(checkedListBox11Origin.CheckedIndices[0], false);
                    button3.Text = checkedListBox11Origin.CheckedIndices.Count.ToString() + "                v";
                    break;
            }
            Rerfresh_dataGridView(10);
        }
        private void checkedListBox11Variety_MouseUp(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case (MouseButtons.Left):
                    button4.Text = checkedListBox11Variety.CheckedIndices.Count.ToString() + "                v";
                    break;

                case (MouseButtons.Right):
                    while (checkedListBox11Variety.CheckedIndices.Count > 0) checkedListBox11Variety.SetItemChecked(checkedListBox11Variety.CheckedIndices[0], false);
                    button4.Text = checkedListBox11Variety.CheckedIndices.Count.ToString() + "                v";
                    break;
            }
            Rerfresh_dataGridView(10);
        }

        /// <summary>
        /// Moving focus to combo11from makes any open checked list lose focus and hide through its
        /// Leave handler.
        /// </summary>
        private void UserControlCockpit_MouseClick(object sender, MouseEventArgs e)
        {
            combo11from.Focus();
        }
        private void combo11from_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer sets Tag to "*", so only the first change, the one Load makes, is
            // ignored; every later change refreshes.
            if(((ComboBox)sender).Tag == "*")
            {
                ((ComboBox)sender).Tag = "";
                return;
            }
            Rerfresh_dataGridView(10);
        }

        private void combo11to_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).Tag == "*")
            {
                ((ComboBox)sender).Tag = "";
                return;
            }
            Rerfresh_dataGridView(10);
        }
        private void comboaverage11_SelectedIndexChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(10);
        }
        private void combocurrency11_SelectedIndexChanged(object sender, EventArgs e)
        {
            Rerfresh_dataGridView(10);
        }
        private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
        {
            combo11from.Focus();
        }
        /// <summary>
        /// Shows the cursor line at the mouse X and lists, for each series, the nearest point's
        /// price, names and month, with y interpolated between the neighbouring points.
        /// </summary>
        private void pictureBox2_MouseMove(object sender, MouseEventArgs e)
        {
            combo11from.Focus();
            panelLine.Visible = true;
            pictureLine.Visible = true;

            // The mouse X is relative to pictureBox2, so the picture's Left is added to place the
            // line in this control's coordinates.
            pictureLine.Left = e.X + pictureBox2.Left;
            pictureLine.Top = pictureBox2.Top;
            int X = e.X;
            int Y = e.Y;
            // A 5-pixel slack lets a cursor up to 5 pixels beyond a series' first or last point
            // still match it.
            int tol = 5;

            textLine.Clear();
            foreach (var item in _COV)
            {
                // A y of 0 marks a series with no match for this position; the listing loop skips
                // such records.
                item.y = 0;
            }

            foreach (var item in _COV)
            {
                // Because the list is sorted by x, FindLast gives the series' last point at or
                // before X+5 and Find its first point at or after X-5.
                CockpitPoint left = _CockpitPoint.FindLast(i => i.id_origin == item.id_origin && i.id_variety == item.id_variety && i.x <= X + tol);
                CockpitPoint right = _CockpitPoint.Find(i => i.id_origin == item.id_origin && i.id_variety == item.id_variety && i.x >= X - tol);

                if (left != null && right != null)
                {
                    CockpitPoint go = null;
                    int pol = (right.x - left.x) / 2;
                    int carledg = left.x + pol;
                    // Picks the nearer point by the midpoint, e.g. left.x 100, right.x 140: pol
                    // 20, carledg 120, so X 115 takes left and X 125 takes right.
                    if (X < carledg) go = left; else go = right;


                    item.price = go.price;
                    item.euro = go.euro;
                    item.id_variety = go.id_variety;
                    item.id_origin = go.id_origin;
                    item.date = go.date;
                    item.red = go.red;
                    item.green = go.green;
                    item.blue = go.blue;
                    item.x = go.x;

                    int yy = 0;
                    // Integer linear interpolation, e.g. left (100, 200), right (140, 160), X 115:
                    // -40×15/40 + 200 = 185; equal x values take left.y directly.
                    if ((right.x - left.x) != 0) yy = (((right.y - left.y) * (X - left.x)) / (right.x - left.x)) + left.y; else yy = left.y;

                    item.y = yy;
                }
            }

            // The readout is listed in ascending y order.
            _COV.Sort(delegate(CockpitPoint x, CockpitPoint y) { return x.y.CompareTo(y.y); });
            foreach (var item in _COV)
            {
                if (item.y == 0) continue;

                string s = "";
                s += item.price.ToString("0.00");
                s += (item.euro ? " € " : " $ ") + "\r\n";

                // A name that is not found in the dictionary is written as an empty line.
                Variety v1; s += (objekty._VARIETY.TryGetValue(item.id_variety, out v1) ? v1.name : "") + "\r\n";
                Origin v; s += (objekty._ORIGIN.TryGetValue(item.id_origin, out v) ? v.name : "") + "\r\n";
                s += item.date.ToString("MM" + gs + "yyyy");

                int startaaa = textLine.TextLength;
                textLine.AppendText(s + "\r\n \r\n");
                // The selection starts at the entry's first character, so the colour is applied to
                // this entry's text only; alpha is not used.
                textLine.Select(startaaa, s.Length - 2);
                textLine.SelectionColor = Color.FromArgb(item.red, item.green, item.blue);
            }
        }

        /// <summary>
        /// pictureBox2 has no Enter handler, so its MouseUp shifts the active and previous pair
        /// itself.
        /// </summary>
        private void pictureBox2_MouseUp(object sender, MouseEventArgs e)
        {
            thePreviousControl = theActiveControl;
            theActiveControl = sender as Control;
        }

        private void UserControlCockpit_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Handles pictureLine's Paint: it draws a 2-pixel black vertical line at x equal to the
        /// 1-pixel width, 30 pixels in from top and bottom, e.g. y 30 to 476 for the height of 506.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(Color.Black, 2), new Point(pictureLine.Size.Width, 30), new Point(pictureLine.Size.Width, pictureLine.Size.Height - 30));
        }

        private void UserControlCockpit_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void pictureLine_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only the displayed text changes, e.g. "052024" shows as "05/2024" when gs is "/"; the
        /// item keeps its MMyyyy value for parsing.
        /// </summary>
        private void combofrom_to_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = e.Value.ToString().Substring(0, 2) + gs + e.Value.ToString().Substring(2, 4);
        }
    }
}
