using System;
using System.Drawing;
using System.Windows.Forms;
using QuameLin;
using StructuriesObjects;

namespace ClientIO
{
    partial class UserControlCockpit
    {
        private System.ComponentModel.IContainer components = null;

        public static System.Windows.Forms.Control theActiveControl;
        public static System.Windows.Forms.Control thePreviousControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.ComboBox combocurrency11;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox combo11to;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox combo11from;
        private System.Windows.Forms.ComboBox comboaverage11;
        private System.Windows.Forms.ComboBox wineconc11;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckedListBox checkedListBox11Variety;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckedListBox checkedListBox11Origin;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.PictureBox pictureBox2;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.combocurrency11 = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.combo11to = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.combo11from = new System.Windows.Forms.ComboBox();
            this.comboaverage11 = new System.Windows.Forms.ComboBox();
            this.wineconc11 = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.checkedListBox11Variety = new System.Windows.Forms.CheckedListBox();
            this.button4 = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.checkedListBox11Origin = new System.Windows.Forms.CheckedListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureLine = new System.Windows.Forms.PictureBox();
            this.panelLine = new System.Windows.Forms.Panel();
            this.textLine = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLine)).BeginInit();
            this.panelLine.SuspendLayout();
            this.SuspendLayout();
            // 
            // combocurrency11
            // 
            this.combocurrency11.FormattingEnabled = true;
            this.combocurrency11.Items.AddRange(new object[] {
            "EUR",
            "USD"});
            this.combocurrency11.Location = new System.Drawing.Point(735, 32);
            this.combocurrency11.Name = "combocurrency11";
            this.combocurrency11.Size = new System.Drawing.Size(49, 21);
            this.combocurrency11.TabIndex = 122;
            this.combocurrency11.Text = "EUR";
            this.combocurrency11.SelectedIndexChanged += new System.EventHandler(this.combocurrency11_SelectedIndexChanged);
            this.combocurrency11.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(617, 16);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(89, 13);
            this.label31.TabIndex = 121;
            this.label31.Text = "AVERAGE TYPE";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(20, 14);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(36, 13);
            this.label30.TabIndex = 120;
            this.label30.Text = "WINE";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(732, 16);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 13);
            this.label29.TabIndex = 119;
            this.label29.Text = "CURRENCY";
            // 
            // combo11to
            // 
            this.combo11to.FormattingEnabled = true;
            this.combo11to.Location = new System.Drawing.Point(522, 32);
            this.combo11to.Name = "combo11to";
            this.combo11to.Size = new System.Drawing.Size(81, 21);
            this.combo11to.TabIndex = 118;
            this.combo11to.Tag = "*";
            this.combo11to.SelectedIndexChanged += new System.EventHandler(this.combo11to_SelectedIndexChanged);
            this.combo11to.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.combofrom_to_Format);
            this.combo11to.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(519, 16);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(22, 13);
            this.label28.TabIndex = 117;
            this.label28.Text = "TO";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(427, 16);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 13);
            this.label27.TabIndex = 116;
            this.label27.Text = "FROM";
            // 
            // combo11from
            // 
            this.combo11from.FormattingEnabled = true;
            this.combo11from.Location = new System.Drawing.Point(430, 32);
            this.combo11from.Name = "combo11from";
            this.combo11from.Size = new System.Drawing.Size(86, 21);
            this.combo11from.TabIndex = 115;
            this.combo11from.Tag = "*";
            this.combo11from.SelectedIndexChanged += new System.EventHandler(this.combo11from_SelectedIndexChanged);
            this.combo11from.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.combofrom_to_Format);
            this.combo11from.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // comboaverage11
            // 
            this.comboaverage11.FormattingEnabled = true;
            this.comboaverage11.Items.AddRange(new object[] {
            "Arithmetic Average",
            "Median",
            "Weighted Average"});
            this.comboaverage11.Location = new System.Drawing.Point(618, 32);
            this.comboaverage11.Name = "comboaverage11";
            this.comboaverage11.Size = new System.Drawing.Size(111, 21);
            this.comboaverage11.TabIndex = 114;
            this.comboaverage11.Text = "Arithmetic Average";
            this.comboaverage11.SelectedIndexChanged += new System.EventHandler(this.comboaverage11_SelectedIndexChanged);
            this.comboaverage11.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // wineconc11
            // 
            this.wineconc11.FormattingEnabled = true;
            this.wineconc11.Items.AddRange(new object[] {
            "WHITE",
            "RED",
            "ROSE"});
            this.wineconc11.Location = new System.Drawing.Point(23, 33);
            this.wineconc11.Name = "wineconc11";
            this.wineconc11.Size = new System.Drawing.Size(63, 21);
            this.wineconc11.TabIndex = 113;
            this.wineconc11.Text = "WHITE";
            this.wineconc11.SelectedIndexChanged += new System.EventHandler(this.wineconc11_SelectedIndexChanged);
            this.wineconc11.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(310, 17);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 13);
            this.label26.TabIndex = 112;
            this.label26.Text = "VARIETY";
            // 
            // checkedListBox11Variety
            // 
            this.checkedListBox11Variety.CheckOnClick = true;
            this.checkedListBox11Variety.FormattingEnabled = true;
            this.checkedListBox11Variety.Location = new System.Drawing.Point(258, 55);
            this.checkedListBox11Variety.Name = "checkedListBox11Variety";
            this.checkedListBox11Variety.Size = new System.Drawing.Size(154, 109);
            this.checkedListBox11Variety.TabIndex = 111;
            this.checkedListBox11Variety.Visible = false;
            this.checkedListBox11Variety.Enter += new System.EventHandler(this.Enter_Enter);
            this.checkedListBox11Variety.Leave += new System.EventHandler(this.checkedListBox11Variety_Leave);
            this.checkedListBox11Variety.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBox11Variety_MouseUp);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(256, 33);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(158, 23);
            this.button4.TabIndex = 110;
            this.button4.Text = "v";
            this.button4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Enter += new System.EventHandler(this.Enter_Enter);
            this.button4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button4_MouseUp);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(148, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(45, 13);
            this.label25.TabIndex = 109;
            this.label25.Text = "ORIGIN";
            // 
            // checkedListBox11Origin
            // 
            this.checkedListBox11Origin.CheckOnClick = true;
            this.checkedListBox11Origin.FormattingEnabled = true;
            this.checkedListBox11Origin.Location = new System.Drawing.Point(96, 54);
            this.checkedListBox11Origin.Name = "checkedListBox11Origin";
            this.checkedListBox11Origin.Size = new System.Drawing.Size(154, 109);
            this.checkedListBox11Origin.TabIndex = 108;
            this.checkedListBox11Origin.Visible = false;
            this.checkedListBox11Origin.Enter += new System.EventHandler(this.Enter_Enter);
            this.checkedListBox11Origin.Leave += new System.EventHandler(this.checkedListBox11Origin_Leave);
            this.checkedListBox11Origin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBox11Origin_MouseUp);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(94, 32);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(158, 23);
            this.button3.TabIndex = 107;
            this.button3.Text = "v";
            this.button3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Enter += new System.EventHandler(this.Enter_Enter);
            this.button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button3_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(4, 70);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(886, 506);
            this.pictureBox2.TabIndex = 106;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseClick);
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
            this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
            // 
            // pictureLine
            // 
            this.pictureLine.BackColor = System.Drawing.Color.Transparent;
            this.pictureLine.Location = new System.Drawing.Point(913, 70);
            this.pictureLine.Margin = new System.Windows.Forms.Padding(0);
            this.pictureLine.Name = "pictureLine";
            this.pictureLine.Size = new System.Drawing.Size(1, 506);
            this.pictureLine.TabIndex = 123;
            this.pictureLine.TabStop = false;
            this.pictureLine.Click += new System.EventHandler(this.pictureLine_Click);
            this.pictureLine.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            // 
            // panelLine
            // 
            this.panelLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLine.Controls.Add(this.textLine);
            this.panelLine.Location = new System.Drawing.Point(842, 69);
            this.panelLine.Name = "panelLine";
            this.panelLine.Size = new System.Drawing.Size(114, 478);
            this.panelLine.TabIndex = 124;
            // 
            // textLine
            // 
            this.textLine.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textLine.Location = new System.Drawing.Point(0, 1);
            this.textLine.Name = "textLine";
            this.textLine.Size = new System.Drawing.Size(111, 473);
            this.textLine.TabIndex = 1;
            this.textLine.Text = "";
            // 
            // UserControlCockpit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkedListBox11Variety);
            this.Controls.Add(this.checkedListBox11Origin);
            this.Controls.Add(this.panelLine);
            this.Controls.Add(this.pictureLine);
            this.Controls.Add(this.combocurrency11);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.combo11to);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.combo11from);
            this.Controls.Add(this.comboaverage11);
            this.Controls.Add(this.wineconc11);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.pictureBox2);
            this.Name = "UserControlCockpit";
            this.Size = new System.Drawing.Size(960, 591);
            this.Load += new System.EventHandler(this.UserControlCockpit_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.UserControlCockpit_MouseClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControlCockpit_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLine)).EndInit();
            this.panelLine.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private PictureBox pictureLine;
        private Panel panelLine;
        private RichTextBox textLine;
    }
}
