namespace QuameLin
{
    partial class NotifyFilter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelNbuyer = new System.Windows.Forms.Panel();
            this.checkBoxNbuyerconcentrate = new System.Windows.Forms.CheckBox();
            this.panelNbuyerconcentrate = new System.Windows.Forms.Panel();
            this.checkBoxNbuyerconcentrateRed = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerconcentrateWhite = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerconcentrateRecitified = new System.Windows.Forms.CheckBox();
            this.panelNbuyerwine = new System.Windows.Forms.Panel();
            this.checkedListBoxNbuyerwineVariety = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxNbuyerwineOrigin = new System.Windows.Forms.CheckedListBox();
            this.checkBoxNbuyerWhite = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerRed = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerRose = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerBasic_for_sparkling = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerGeneric = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerWine_without_pgipdo = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerPgi = new System.Windows.Forms.CheckBox();
            this.checkBoxNbuyerPdo = new System.Windows.Forms.CheckBox();
            this.buttonBoxNbuyerwineOrigin = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonBoxNbuyerwineVariety = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.checkBoxNbuyerwine = new System.Windows.Forms.CheckBox();
            this.panelNmessages = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.checkBox29 = new System.Windows.Forms.CheckBox();
            this.checkBox28 = new System.Windows.Forms.CheckBox();
            this.checkBox27 = new System.Windows.Forms.CheckBox();
            this.panelNseller = new System.Windows.Forms.Panel();
            this.checkBoxNsellerconcentrate = new System.Windows.Forms.CheckBox();
            this.panelNsellerconcentrate = new System.Windows.Forms.Panel();
            this.checkBoxNsellerconcentrateRed = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerconcentrateWhite = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerconcentrateRecitified = new System.Windows.Forms.CheckBox();
            this.panelNsellerwine = new System.Windows.Forms.Panel();
            this.checkedListBoxNsellerwineVariety = new System.Windows.Forms.CheckedListBox();
            this.checkedListBoxNsellerwineOrigin = new System.Windows.Forms.CheckedListBox();
            this.checkBoxNsellerWhite = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerRed = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerRose = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerBasic_for_sparkling = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerGeneric = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerWine_without_pgipdo = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerPgi = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerPdo = new System.Windows.Forms.CheckBox();
            this.buttonNsellerwineOrigin = new System.Windows.Forms.Button();
            this.label34 = new System.Windows.Forms.Label();
            this.buttonNsellerwineVariety = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.checkBoxNsellerwine = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.buttconfirm = new System.Windows.Forms.Button();
            this.panelNbuyer.SuspendLayout();
            this.panelNbuyerconcentrate.SuspendLayout();
            this.panelNbuyerwine.SuspendLayout();
            this.panelNmessages.SuspendLayout();
            this.panelNseller.SuspendLayout();
            this.panelNsellerconcentrate.SuspendLayout();
            this.panelNsellerwine.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelNbuyer
            // 
            this.panelNbuyer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelNbuyer.Controls.Add(this.checkBoxNbuyerconcentrate);
            this.panelNbuyer.Controls.Add(this.panelNbuyerconcentrate);
            this.panelNbuyer.Controls.Add(this.panelNbuyerwine);
            this.panelNbuyer.Controls.Add(this.checkBoxNbuyerwine);
            this.panelNbuyer.Location = new System.Drawing.Point(327, 13);
            this.panelNbuyer.Name = "panelNbuyer";
            this.panelNbuyer.Size = new System.Drawing.Size(307, 429);
            this.panelNbuyer.TabIndex = 108;
            // 
            // checkBoxNbuyerconcentrate
            // 
            this.checkBoxNbuyerconcentrate.Location = new System.Drawing.Point(178, 4);
            this.checkBoxNbuyerconcentrate.Name = "checkBoxNbuyerconcentrate";
            this.checkBoxNbuyerconcentrate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerconcentrate.Size = new System.Drawing.Size(112, 16);
            this.checkBoxNbuyerconcentrate.TabIndex = 99;
            this.checkBoxNbuyerconcentrate.Text = "CONCENTRATE";
            this.checkBoxNbuyerconcentrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerconcentrate.UseVisualStyleBackColor = true;
            this.checkBoxNbuyerconcentrate.CheckedChanged += new System.EventHandler(this.checkBoxNbuyerconcentrate_CheckedChanged);
            // 
            // panelNbuyerconcentrate
            // 
            this.panelNbuyerconcentrate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNbuyerconcentrate.Controls.Add(this.checkBoxNbuyerconcentrateRed);
            this.panelNbuyerconcentrate.Controls.Add(this.checkBoxNbuyerconcentrateWhite);
            this.panelNbuyerconcentrate.Controls.Add(this.checkBoxNbuyerconcentrateRecitified);
            this.panelNbuyerconcentrate.Enabled = false;
            this.panelNbuyerconcentrate.Location = new System.Drawing.Point(176, 21);
            this.panelNbuyerconcentrate.Name = "panelNbuyerconcentrate";
            this.panelNbuyerconcentrate.Size = new System.Drawing.Size(122, 56);
            this.panelNbuyerconcentrate.TabIndex = 98;
            // 
            // checkBoxNbuyerconcentrateRed
            // 
            this.checkBoxNbuyerconcentrateRed.Location = new System.Drawing.Point(19, 32);
            this.checkBoxNbuyerconcentrateRed.Name = "checkBoxNbuyerconcentrateRed";
            this.checkBoxNbuyerconcentrateRed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerconcentrateRed.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerconcentrateRed.TabIndex = 99;
            this.checkBoxNbuyerconcentrateRed.Text = "RED";
            this.checkBoxNbuyerconcentrateRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerconcentrateRed.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerconcentrateWhite
            // 
            this.checkBoxNbuyerconcentrateWhite.Location = new System.Drawing.Point(19, 17);
            this.checkBoxNbuyerconcentrateWhite.Name = "checkBoxNbuyerconcentrateWhite";
            this.checkBoxNbuyerconcentrateWhite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerconcentrateWhite.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerconcentrateWhite.TabIndex = 98;
            this.checkBoxNbuyerconcentrateWhite.Text = "WHITE";
            this.checkBoxNbuyerconcentrateWhite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerconcentrateWhite.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerconcentrateRecitified
            // 
            this.checkBoxNbuyerconcentrateRecitified.Location = new System.Drawing.Point(19, 2);
            this.checkBoxNbuyerconcentrateRecitified.Name = "checkBoxNbuyerconcentrateRecitified";
            this.checkBoxNbuyerconcentrateRecitified.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerconcentrateRecitified.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerconcentrateRecitified.TabIndex = 97;
            this.checkBoxNbuyerconcentrateRecitified.Text = "RECITIFIED";
            this.checkBoxNbuyerconcentrateRecitified.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerconcentrateRecitified.UseVisualStyleBackColor = true;
            // 
            // panelNbuyerwine
            // 
            this.panelNbuyerwine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNbuyerwine.Controls.Add(this.checkedListBoxNbuyerwineVariety);
            this.panelNbuyerwine.Controls.Add(this.checkedListBoxNbuyerwineOrigin);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerWhite);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerRed);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerRose);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerBasic_for_sparkling);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerGeneric);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerWine_without_pgipdo);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerPgi);
            this.panelNbuyerwine.Controls.Add(this.checkBoxNbuyerPdo);
            this.panelNbuyerwine.Controls.Add(this.buttonBoxNbuyerwineOrigin);
            this.panelNbuyerwine.Controls.Add(this.label4);
            this.panelNbuyerwine.Controls.Add(this.buttonBoxNbuyerwineVariety);
            this.panelNbuyerwine.Controls.Add(this.label27);
            this.panelNbuyerwine.Enabled = false;
            this.panelNbuyerwine.Location = new System.Drawing.Point(4, 22);
            this.panelNbuyerwine.Name = "panelNbuyerwine";
            this.panelNbuyerwine.Size = new System.Drawing.Size(167, 399);
            this.panelNbuyerwine.TabIndex = 97;
            // 
            // checkedListBoxNbuyerwineVariety
            // 
            this.checkedListBoxNbuyerwineVariety.CheckOnClick = true;
            this.checkedListBoxNbuyerwineVariety.FormattingEnabled = true;
            this.checkedListBoxNbuyerwineVariety.Location = new System.Drawing.Point(5, 79);
            this.checkedListBoxNbuyerwineVariety.Name = "checkedListBoxNbuyerwineVariety";
            this.checkedListBoxNbuyerwineVariety.Size = new System.Drawing.Size(154, 4);
            this.checkedListBoxNbuyerwineVariety.TabIndex = 105;
            this.checkedListBoxNbuyerwineVariety.Visible = false;
            this.checkedListBoxNbuyerwineVariety.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxNbuyerwineVariety_MouseUp);
            // 
            // checkedListBoxNbuyerwineOrigin
            // 
            this.checkedListBoxNbuyerwineOrigin.CheckOnClick = true;
            this.checkedListBoxNbuyerwineOrigin.FormattingEnabled = true;
            this.checkedListBoxNbuyerwineOrigin.Location = new System.Drawing.Point(5, 37);
            this.checkedListBoxNbuyerwineOrigin.Name = "checkedListBoxNbuyerwineOrigin";
            this.checkedListBoxNbuyerwineOrigin.Size = new System.Drawing.Size(154, 4);
            this.checkedListBoxNbuyerwineOrigin.TabIndex = 102;
            this.checkedListBoxNbuyerwineOrigin.Visible = false;
            this.checkedListBoxNbuyerwineOrigin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxNbuyerwineOrigin_MouseUp);
            // 
            // checkBoxNbuyerWhite
            // 
            this.checkBoxNbuyerWhite.Location = new System.Drawing.Point(65, 101);
            this.checkBoxNbuyerWhite.Name = "checkBoxNbuyerWhite";
            this.checkBoxNbuyerWhite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerWhite.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerWhite.TabIndex = 107;
            this.checkBoxNbuyerWhite.Text = "WHITE";
            this.checkBoxNbuyerWhite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerWhite.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerRed
            // 
            this.checkBoxNbuyerRed.Location = new System.Drawing.Point(65, 116);
            this.checkBoxNbuyerRed.Name = "checkBoxNbuyerRed";
            this.checkBoxNbuyerRed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerRed.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerRed.TabIndex = 108;
            this.checkBoxNbuyerRed.Text = "RED";
            this.checkBoxNbuyerRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerRed.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerRose
            // 
            this.checkBoxNbuyerRose.Location = new System.Drawing.Point(65, 132);
            this.checkBoxNbuyerRose.Name = "checkBoxNbuyerRose";
            this.checkBoxNbuyerRose.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerRose.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerRose.TabIndex = 109;
            this.checkBoxNbuyerRose.Text = "ROSE";
            this.checkBoxNbuyerRose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerRose.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerBasic_for_sparkling
            // 
            this.checkBoxNbuyerBasic_for_sparkling.Location = new System.Drawing.Point(-1, 161);
            this.checkBoxNbuyerBasic_for_sparkling.Name = "checkBoxNbuyerBasic_for_sparkling";
            this.checkBoxNbuyerBasic_for_sparkling.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerBasic_for_sparkling.Size = new System.Drawing.Size(160, 15);
            this.checkBoxNbuyerBasic_for_sparkling.TabIndex = 110;
            this.checkBoxNbuyerBasic_for_sparkling.Text = "BASIC FOR SPARKLING";
            this.checkBoxNbuyerBasic_for_sparkling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerBasic_for_sparkling.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerGeneric
            // 
            this.checkBoxNbuyerGeneric.Location = new System.Drawing.Point(65, 195);
            this.checkBoxNbuyerGeneric.Name = "checkBoxNbuyerGeneric";
            this.checkBoxNbuyerGeneric.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerGeneric.Size = new System.Drawing.Size(94, 15);
            this.checkBoxNbuyerGeneric.TabIndex = 111;
            this.checkBoxNbuyerGeneric.Text = "GENERIC";
            this.checkBoxNbuyerGeneric.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerGeneric.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerWine_without_pgipdo
            // 
            this.checkBoxNbuyerWine_without_pgipdo.Location = new System.Drawing.Point(-1, 210);
            this.checkBoxNbuyerWine_without_pgipdo.Name = "checkBoxNbuyerWine_without_pgipdo";
            this.checkBoxNbuyerWine_without_pgipdo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerWine_without_pgipdo.Size = new System.Drawing.Size(160, 15);
            this.checkBoxNbuyerWine_without_pgipdo.TabIndex = 112;
            this.checkBoxNbuyerWine_without_pgipdo.Text = "WINE WITHOUT PGI/PDO";
            this.checkBoxNbuyerWine_without_pgipdo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerWine_without_pgipdo.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerPgi
            // 
            this.checkBoxNbuyerPgi.Location = new System.Drawing.Point(65, 225);
            this.checkBoxNbuyerPgi.Name = "checkBoxNbuyerPgi";
            this.checkBoxNbuyerPgi.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerPgi.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerPgi.TabIndex = 113;
            this.checkBoxNbuyerPgi.Text = "PGI";
            this.checkBoxNbuyerPgi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerPgi.UseVisualStyleBackColor = true;
            // 
            // checkBoxNbuyerPdo
            // 
            this.checkBoxNbuyerPdo.Location = new System.Drawing.Point(65, 240);
            this.checkBoxNbuyerPdo.Name = "checkBoxNbuyerPdo";
            this.checkBoxNbuyerPdo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerPdo.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerPdo.TabIndex = 114;
            this.checkBoxNbuyerPdo.Text = "PDO";
            this.checkBoxNbuyerPdo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerPdo.UseVisualStyleBackColor = true;
            // 
            // buttonBoxNbuyerwineOrigin
            // 
            this.buttonBoxNbuyerwineOrigin.Location = new System.Drawing.Point(3, 15);
            this.buttonBoxNbuyerwineOrigin.Name = "buttonBoxNbuyerwineOrigin";
            this.buttonBoxNbuyerwineOrigin.Size = new System.Drawing.Size(158, 23);
            this.buttonBoxNbuyerwineOrigin.TabIndex = 101;
            this.buttonBoxNbuyerwineOrigin.Text = "v";
            this.buttonBoxNbuyerwineOrigin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonBoxNbuyerwineOrigin.UseVisualStyleBackColor = true;
            this.buttonBoxNbuyerwineOrigin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonBoxNbuyerwineOrigin_MouseUp);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 106;
            this.label4.Text = "VARIETY";
            // 
            // buttonBoxNbuyerwineVariety
            // 
            this.buttonBoxNbuyerwineVariety.Location = new System.Drawing.Point(3, 57);
            this.buttonBoxNbuyerwineVariety.Name = "buttonBoxNbuyerwineVariety";
            this.buttonBoxNbuyerwineVariety.Size = new System.Drawing.Size(158, 23);
            this.buttonBoxNbuyerwineVariety.TabIndex = 104;
            this.buttonBoxNbuyerwineVariety.Text = "v";
            this.buttonBoxNbuyerwineVariety.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonBoxNbuyerwineVariety.UseVisualStyleBackColor = true;
            this.buttonBoxNbuyerwineVariety.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonBoxNbuyerwineVariety_MouseUp);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(4, 2);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(45, 13);
            this.label27.TabIndex = 103;
            this.label27.Text = "ORIGIN";
            // 
            // checkBoxNbuyerwine
            // 
            this.checkBoxNbuyerwine.Location = new System.Drawing.Point(66, 5);
            this.checkBoxNbuyerwine.Name = "checkBoxNbuyerwine";
            this.checkBoxNbuyerwine.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNbuyerwine.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNbuyerwine.TabIndex = 31;
            this.checkBoxNbuyerwine.Text = "WINE";
            this.checkBoxNbuyerwine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNbuyerwine.UseVisualStyleBackColor = true;
            this.checkBoxNbuyerwine.CheckedChanged += new System.EventHandler(this.checkBoxNbuyerwine_CheckedChanged);
            // 
            // panelNmessages
            // 
            this.panelNmessages.Controls.Add(this.label33);
            this.panelNmessages.Controls.Add(this.checkBox29);
            this.panelNmessages.Controls.Add(this.checkBox28);
            this.panelNmessages.Controls.Add(this.checkBox27);
            this.panelNmessages.Location = new System.Drawing.Point(9, 451);
            this.panelNmessages.Name = "panelNmessages";
            this.panelNmessages.Size = new System.Drawing.Size(361, 28);
            this.panelNmessages.TabIndex = 107;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(7, 5);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(52, 13);
            this.label33.TabIndex = 106;
            this.label33.Text = "OUTPUT";
            // 
            // checkBox29
            // 
            this.checkBox29.Location = new System.Drawing.Point(242, 1);
            this.checkBox29.Name = "checkBox29";
            this.checkBox29.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox29.Size = new System.Drawing.Size(104, 23);
            this.checkBox29.TabIndex = 105;
            this.checkBox29.Text = "MOBIL NOTIFY";
            this.checkBox29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox29.UseVisualStyleBackColor = true;
            // 
            // checkBox28
            // 
            this.checkBox28.Location = new System.Drawing.Point(170, 1);
            this.checkBox28.Name = "checkBox28";
            this.checkBox28.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox28.Size = new System.Drawing.Size(64, 23);
            this.checkBox28.TabIndex = 104;
            this.checkBox28.Text = "EMAIL";
            this.checkBox28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox28.UseVisualStyleBackColor = true;
            // 
            // checkBox27
            // 
            this.checkBox27.Location = new System.Drawing.Point(97, 1);
            this.checkBox27.Name = "checkBox27";
            this.checkBox27.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBox27.Size = new System.Drawing.Size(64, 23);
            this.checkBox27.TabIndex = 103;
            this.checkBox27.Text = "CHAT";
            this.checkBox27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox27.UseVisualStyleBackColor = true;
            // 
            // panelNseller
            // 
            this.panelNseller.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelNseller.Controls.Add(this.checkBoxNsellerconcentrate);
            this.panelNseller.Controls.Add(this.panelNsellerconcentrate);
            this.panelNseller.Controls.Add(this.panelNsellerwine);
            this.panelNseller.Controls.Add(this.checkBoxNsellerwine);
            this.panelNseller.Location = new System.Drawing.Point(9, 13);
            this.panelNseller.Name = "panelNseller";
            this.panelNseller.Size = new System.Drawing.Size(311, 429);
            this.panelNseller.TabIndex = 105;
            // 
            // checkBoxNsellerconcentrate
            // 
            this.checkBoxNsellerconcentrate.Location = new System.Drawing.Point(183, 6);
            this.checkBoxNsellerconcentrate.Name = "checkBoxNsellerconcentrate";
            this.checkBoxNsellerconcentrate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrate.Size = new System.Drawing.Size(112, 16);
            this.checkBoxNsellerconcentrate.TabIndex = 99;
            this.checkBoxNsellerconcentrate.Text = "CONCENTRATE";
            this.checkBoxNsellerconcentrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrate.UseVisualStyleBackColor = true;
            this.checkBoxNsellerconcentrate.CheckedChanged += new System.EventHandler(this.checkBoxNsellerconcentrate_CheckedChanged);
            // 
            // panelNsellerconcentrate
            // 
            this.panelNsellerconcentrate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNsellerconcentrate.Controls.Add(this.checkBoxNsellerconcentrateRed);
            this.panelNsellerconcentrate.Controls.Add(this.checkBoxNsellerconcentrateWhite);
            this.panelNsellerconcentrate.Controls.Add(this.checkBoxNsellerconcentrateRecitified);
            this.panelNsellerconcentrate.Enabled = false;
            this.panelNsellerconcentrate.Location = new System.Drawing.Point(182, 23);
            this.panelNsellerconcentrate.Name = "panelNsellerconcentrate";
            this.panelNsellerconcentrate.Size = new System.Drawing.Size(120, 56);
            this.panelNsellerconcentrate.TabIndex = 98;
            // 
            // checkBoxNsellerconcentrateRed
            // 
            this.checkBoxNsellerconcentrateRed.Location = new System.Drawing.Point(18, 32);
            this.checkBoxNsellerconcentrateRed.Name = "checkBoxNsellerconcentrateRed";
            this.checkBoxNsellerconcentrateRed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateRed.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateRed.TabIndex = 99;
            this.checkBoxNsellerconcentrateRed.Text = "RED";
            this.checkBoxNsellerconcentrateRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateRed.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerconcentrateWhite
            // 
            this.checkBoxNsellerconcentrateWhite.Location = new System.Drawing.Point(18, 17);
            this.checkBoxNsellerconcentrateWhite.Name = "checkBoxNsellerconcentrateWhite";
            this.checkBoxNsellerconcentrateWhite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateWhite.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateWhite.TabIndex = 98;
            this.checkBoxNsellerconcentrateWhite.Text = "WHITE";
            this.checkBoxNsellerconcentrateWhite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateWhite.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerconcentrateRecitified
            // 
            this.checkBoxNsellerconcentrateRecitified.Location = new System.Drawing.Point(18, 2);
            this.checkBoxNsellerconcentrateRecitified.Name = "checkBoxNsellerconcentrateRecitified";
            this.checkBoxNsellerconcentrateRecitified.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateRecitified.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateRecitified.TabIndex = 97;
            this.checkBoxNsellerconcentrateRecitified.Text = "RECITIFIED";
            this.checkBoxNsellerconcentrateRecitified.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateRecitified.UseVisualStyleBackColor = true;
            // 
            // panelNsellerwine
            // 
            this.panelNsellerwine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelNsellerwine.Controls.Add(this.checkedListBoxNsellerwineVariety);
            this.panelNsellerwine.Controls.Add(this.checkedListBoxNsellerwineOrigin);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerWhite);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerRed);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerRose);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerBasic_for_sparkling);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerGeneric);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerWine_without_pgipdo);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerPgi);
            this.panelNsellerwine.Controls.Add(this.checkBoxNsellerPdo);
            this.panelNsellerwine.Controls.Add(this.buttonNsellerwineOrigin);
            this.panelNsellerwine.Controls.Add(this.label34);
            this.panelNsellerwine.Controls.Add(this.buttonNsellerwineVariety);
            this.panelNsellerwine.Controls.Add(this.label35);
            this.panelNsellerwine.Enabled = false;
            this.panelNsellerwine.Location = new System.Drawing.Point(4, 22);
            this.panelNsellerwine.Name = "panelNsellerwine";
            this.panelNsellerwine.Size = new System.Drawing.Size(172, 399);
            this.panelNsellerwine.TabIndex = 97;
            // 
            // checkedListBoxNsellerwineVariety
            // 
            this.checkedListBoxNsellerwineVariety.CheckOnClick = true;
            this.checkedListBoxNsellerwineVariety.FormattingEnabled = true;
            this.checkedListBoxNsellerwineVariety.Location = new System.Drawing.Point(7, 78);
            this.checkedListBoxNsellerwineVariety.Name = "checkedListBoxNsellerwineVariety";
            this.checkedListBoxNsellerwineVariety.Size = new System.Drawing.Size(154, 4);
            this.checkedListBoxNsellerwineVariety.TabIndex = 105;
            this.checkedListBoxNsellerwineVariety.Visible = false;
            this.checkedListBoxNsellerwineVariety.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxNsellerwineVariety_MouseUp);
            // 
            // checkedListBoxNsellerwineOrigin
            // 
            this.checkedListBoxNsellerwineOrigin.CheckOnClick = true;
            this.checkedListBoxNsellerwineOrigin.FormattingEnabled = true;
            this.checkedListBoxNsellerwineOrigin.Location = new System.Drawing.Point(5, 37);
            this.checkedListBoxNsellerwineOrigin.Name = "checkedListBoxNsellerwineOrigin";
            this.checkedListBoxNsellerwineOrigin.Size = new System.Drawing.Size(154, 4);
            this.checkedListBoxNsellerwineOrigin.TabIndex = 102;
            this.checkedListBoxNsellerwineOrigin.Visible = false;
            this.checkedListBoxNsellerwineOrigin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBoxNsellerwineOrigin_MouseUp);
            // 
            // checkBoxNsellerWhite
            // 
            this.checkBoxNsellerWhite.Location = new System.Drawing.Point(68, 101);
            this.checkBoxNsellerWhite.Name = "checkBoxNsellerWhite";
            this.checkBoxNsellerWhite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerWhite.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerWhite.TabIndex = 107;
            this.checkBoxNsellerWhite.Text = "WHITE";
            this.checkBoxNsellerWhite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerWhite.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerRed
            // 
            this.checkBoxNsellerRed.Location = new System.Drawing.Point(68, 116);
            this.checkBoxNsellerRed.Name = "checkBoxNsellerRed";
            this.checkBoxNsellerRed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerRed.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerRed.TabIndex = 108;
            this.checkBoxNsellerRed.Text = "RED";
            this.checkBoxNsellerRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerRed.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerRose
            // 
            this.checkBoxNsellerRose.Location = new System.Drawing.Point(68, 132);
            this.checkBoxNsellerRose.Name = "checkBoxNsellerRose";
            this.checkBoxNsellerRose.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerRose.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerRose.TabIndex = 109;
            this.checkBoxNsellerRose.Text = "ROSE";
            this.checkBoxNsellerRose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerRose.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerBasic_for_sparkling
            // 
            this.checkBoxNsellerBasic_for_sparkling.Location = new System.Drawing.Point(2, 161);
            this.checkBoxNsellerBasic_for_sparkling.Name = "checkBoxNsellerBasic_for_sparkling";
            this.checkBoxNsellerBasic_for_sparkling.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerBasic_for_sparkling.Size = new System.Drawing.Size(160, 15);
            this.checkBoxNsellerBasic_for_sparkling.TabIndex = 110;
            this.checkBoxNsellerBasic_for_sparkling.Text = "BASIC FOR SPARKLING";
            this.checkBoxNsellerBasic_for_sparkling.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerBasic_for_sparkling.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerGeneric
            // 
            this.checkBoxNsellerGeneric.Location = new System.Drawing.Point(68, 195);
            this.checkBoxNsellerGeneric.Name = "checkBoxNsellerGeneric";
            this.checkBoxNsellerGeneric.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerGeneric.Size = new System.Drawing.Size(94, 15);
            this.checkBoxNsellerGeneric.TabIndex = 111;
            this.checkBoxNsellerGeneric.Text = "GENERIC";
            this.checkBoxNsellerGeneric.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerGeneric.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerWine_without_pgipdo
            // 
            this.checkBoxNsellerWine_without_pgipdo.Location = new System.Drawing.Point(2, 210);
            this.checkBoxNsellerWine_without_pgipdo.Name = "checkBoxNsellerWine_without_pgipdo";
            this.checkBoxNsellerWine_without_pgipdo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerWine_without_pgipdo.Size = new System.Drawing.Size(160, 15);
            this.checkBoxNsellerWine_without_pgipdo.TabIndex = 112;
            this.checkBoxNsellerWine_without_pgipdo.Text = "WINE WITHOUT PGI/PDO";
            this.checkBoxNsellerWine_without_pgipdo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerWine_without_pgipdo.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerPgi
            // 
            this.checkBoxNsellerPgi.Location = new System.Drawing.Point(68, 225);
            this.checkBoxNsellerPgi.Name = "checkBoxNsellerPgi";
            this.checkBoxNsellerPgi.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerPgi.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerPgi.TabIndex = 113;
            this.checkBoxNsellerPgi.Text = "PGI";
            this.checkBoxNsellerPgi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerPgi.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerPdo
            // 
            this.checkBoxNsellerPdo.Location = new System.Drawing.Point(68, 240);
            this.checkBoxNsellerPdo.Name = "checkBoxNsellerPdo";
            this.checkBoxNsellerPdo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerPdo.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerPdo.TabIndex = 114;
            this.checkBoxNsellerPdo.Text = "PDO";
            this.checkBoxNsellerPdo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerPdo.UseVisualStyleBackColor = true;
            // 
            // buttonNsellerwineOrigin
            // 
            this.buttonNsellerwineOrigin.Location = new System.Drawing.Point(3, 15);
            this.buttonNsellerwineOrigin.Name = "buttonNsellerwineOrigin";
            this.buttonNsellerwineOrigin.Size = new System.Drawing.Size(158, 23);
            this.buttonNsellerwineOrigin.TabIndex = 101;
            this.buttonNsellerwineOrigin.Text = "v";
            this.buttonNsellerwineOrigin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonNsellerwineOrigin.UseVisualStyleBackColor = true;
            this.buttonNsellerwineOrigin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonNsellerwineOrigin_MouseUp);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(6, 43);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(53, 13);
            this.label34.TabIndex = 106;
            this.label34.Text = "VARIETY";
            // 
            // buttonNsellerwineVariety
            // 
            this.buttonNsellerwineVariety.Location = new System.Drawing.Point(5, 56);
            this.buttonNsellerwineVariety.Name = "buttonNsellerwineVariety";
            this.buttonNsellerwineVariety.Size = new System.Drawing.Size(158, 23);
            this.buttonNsellerwineVariety.TabIndex = 104;
            this.buttonNsellerwineVariety.Text = "v";
            this.buttonNsellerwineVariety.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.buttonNsellerwineVariety.UseVisualStyleBackColor = true;
            this.buttonNsellerwineVariety.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonNsellerwineVariety_MouseUp);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(6, 2);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(45, 13);
            this.label35.TabIndex = 103;
            this.label35.Text = "ORIGIN";
            // 
            // checkBoxNsellerwine
            // 
            this.checkBoxNsellerwine.Location = new System.Drawing.Point(71, 5);
            this.checkBoxNsellerwine.Name = "checkBoxNsellerwine";
            this.checkBoxNsellerwine.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerwine.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerwine.TabIndex = 31;
            this.checkBoxNsellerwine.Text = "WINE";
            this.checkBoxNsellerwine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerwine.UseVisualStyleBackColor = true;
            this.checkBoxNsellerwine.CheckedChanged += new System.EventHandler(this.checkBoxNsellerwine_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(21, 5);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(48, 13);
            this.label28.TabIndex = 109;
            this.label28.Text = "SELLER";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(344, 5);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(44, 13);
            this.label30.TabIndex = 110;
            this.label30.Text = "BUYER";
            // 
            // buttconfirm
            // 
            this.buttconfirm.Location = new System.Drawing.Point(559, 448);
            this.buttconfirm.Name = "buttconfirm";
            this.buttconfirm.Size = new System.Drawing.Size(75, 34);
            this.buttconfirm.TabIndex = 111;
            this.buttconfirm.Text = "SUBMIT";
            this.buttconfirm.UseVisualStyleBackColor = true;
            this.buttconfirm.Click += new System.EventHandler(this.buttconfirm_Click);
            // 
            // NotifyFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 483);
            this.Controls.Add(this.buttconfirm);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.panelNbuyer);
            this.Controls.Add(this.panelNmessages);
            this.Controls.Add(this.panelNseller);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NotifyFilter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Notifikation settings";
            this.Shown += new System.EventHandler(this.NotifyFilter_Shown);
            this.panelNbuyer.ResumeLayout(false);
            this.panelNbuyerconcentrate.ResumeLayout(false);
            this.panelNbuyerwine.ResumeLayout(false);
            this.panelNbuyerwine.PerformLayout();
            this.panelNmessages.ResumeLayout(false);
            this.panelNmessages.PerformLayout();
            this.panelNseller.ResumeLayout(false);
            this.panelNsellerconcentrate.ResumeLayout(false);
            this.panelNsellerwine.ResumeLayout(false);
            this.panelNsellerwine.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panelNbuyer;
        private System.Windows.Forms.CheckBox checkBoxNbuyerconcentrate;
        private System.Windows.Forms.Panel panelNbuyerconcentrate;
        private System.Windows.Forms.CheckBox checkBoxNbuyerconcentrateRed;
        private System.Windows.Forms.CheckBox checkBoxNbuyerconcentrateWhite;
        private System.Windows.Forms.CheckBox checkBoxNbuyerconcentrateRecitified;
        private System.Windows.Forms.Panel panelNbuyerwine;
        private System.Windows.Forms.CheckedListBox checkedListBoxNbuyerwineVariety;
        private System.Windows.Forms.CheckedListBox checkedListBoxNbuyerwineOrigin;
        private System.Windows.Forms.CheckBox checkBoxNbuyerWhite;
        private System.Windows.Forms.CheckBox checkBoxNbuyerRed;
        private System.Windows.Forms.CheckBox checkBoxNbuyerRose;
        private System.Windows.Forms.CheckBox checkBoxNbuyerBasic_for_sparkling;
        private System.Windows.Forms.CheckBox checkBoxNbuyerGeneric;
        private System.Windows.Forms.CheckBox checkBoxNbuyerWine_without_pgipdo;
        private System.Windows.Forms.CheckBox checkBoxNbuyerPgi;
        private System.Windows.Forms.CheckBox checkBoxNbuyerPdo;
        private System.Windows.Forms.Button buttonBoxNbuyerwineOrigin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonBoxNbuyerwineVariety;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.CheckBox checkBoxNbuyerwine;
        private System.Windows.Forms.Panel panelNmessages;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox checkBox29;
        private System.Windows.Forms.CheckBox checkBox28;
        private System.Windows.Forms.CheckBox checkBox27;
        private System.Windows.Forms.Panel panelNseller;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrate;
        private System.Windows.Forms.Panel panelNsellerconcentrate;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateRed;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateWhite;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateRecitified;
        private System.Windows.Forms.Panel panelNsellerwine;
        private System.Windows.Forms.CheckedListBox checkedListBoxNsellerwineVariety;
        private System.Windows.Forms.CheckedListBox checkedListBoxNsellerwineOrigin;
        private System.Windows.Forms.CheckBox checkBoxNsellerWhite;
        private System.Windows.Forms.CheckBox checkBoxNsellerRed;
        private System.Windows.Forms.CheckBox checkBoxNsellerRose;
        private System.Windows.Forms.CheckBox checkBoxNsellerBasic_for_sparkling;
        private System.Windows.Forms.CheckBox checkBoxNsellerGeneric;
        private System.Windows.Forms.CheckBox checkBoxNsellerWine_without_pgipdo;
        private System.Windows.Forms.CheckBox checkBoxNsellerPgi;
        private System.Windows.Forms.CheckBox checkBoxNsellerPdo;
        private System.Windows.Forms.Button buttonNsellerwineOrigin;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button buttonNsellerwineVariety;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.CheckBox checkBoxNsellerwine;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button buttconfirm;
    }
}
