using QuameLin.Properties;
namespace QuameLin
{
    public partial class Menu
    {
        private void InitializeComponent()
        {
            this.labelname = new System.Windows.Forms.Label();
            this.vyvojtest = new System.Windows.Forms.Label();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.labelProtocol = new System.Windows.Forms.Label();
            this.textDatabase = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboCDatabase = new System.Windows.Forms.ComboBox();
            this.checkautobager_onoff = new System.Windows.Forms.CheckBox();
            this.checkcheckAutoRefreshWindow = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.textDir = new System.Windows.Forms.TextBox();
            this.groupBoxOptionDetail = new System.Windows.Forms.GroupBox();
            this.buttOptionszrus = new System.Windows.Forms.Button();
            this.buttOptionsvytvor = new System.Windows.Forms.Button();
            this.buttOptionsnahraj = new System.Windows.Forms.Button();
            this.buttOptionsnatianhi = new System.Windows.Forms.Button();
            this.buttOptionsbager = new System.Windows.Forms.Button();
            this.buttonCreateAllBager = new System.Windows.Forms.Button();
            this.textUTCrequestC = new System.Windows.Forms.TextBox();
            this.textUTCoffer = new System.Windows.Forms.TextBox();
            this.textUTCrequest = new System.Windows.Forms.TextBox();
            this.textUTCofferC = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.button5print = new System.Windows.Forms.Button();
            this.tabPageA = new System.Windows.Forms.TabPage();
            this.button6print = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkforwarder = new System.Windows.Forms.CheckBox();
            this.button6nofifilter = new System.Windows.Forms.Button();
            this.checkcustomer = new System.Windows.Forms.CheckBox();
            this.checksupplier = new System.Windows.Forms.CheckBox();
            this.checkautomaticnewofferrequestnotification = new System.Windows.Forms.CheckBox();
            this.buttregister = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkPolicy = new System.Windows.Forms.CheckBox();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.combo09Contry = new System.Windows.Forms.ComboBox();
            this.labeloldpassword = new System.Windows.Forms.Label();
            this.textoldpassword = new System.Windows.Forms.TextBox();
            this.textac_no = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.texttw_reg_no = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textstatutar = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textaccisenumber = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textvat = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textphone = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textpasswordconfirm = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textpassword = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textemail = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textname = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textaddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textweb = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textCompanyname = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttlogout = new System.Windows.Forms.Button();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.listView8 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.butt06reset = new System.Windows.Forms.Button();
            this.butt06P = new System.Windows.Forms.Button();
            this.combo06Action = new System.Windows.Forms.ComboBox();
            this.combo06Variety = new System.Windows.Forms.ComboBox();
            this.button06Hide = new System.Windows.Forms.Button();
            this.wineconc06 = new System.Windows.Forms.ComboBox();
            this.dataGridView6 = new System.Windows.Forms.DataGridView();
            this.butt06ADD = new System.Windows.Forms.Button();
            this.combo06AlcoholContent = new System.Windows.Forms.ComboBox();
            this.combo06Origin = new System.Windows.Forms.ComboBox();
            this.combo06Category = new System.Windows.Forms.ComboBox();
            this.butt06DEL = new System.Windows.Forms.Button();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.butt05reset = new System.Windows.Forms.Button();
            this.butt05P = new System.Windows.Forms.Button();
            this.butt05DEL = new System.Windows.Forms.Button();
            this.dataGridView5 = new System.Windows.Forms.DataGridView();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.butt04reset = new System.Windows.Forms.Button();
            this.butt04P = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.checkedListBox04cVarietyO = new System.Windows.Forms.CheckedListBox();
            this.button12 = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.checkedListBox04cVarietyR = new System.Windows.Forms.CheckedListBox();
            this.button11 = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.checkedListBox04cVarietyW = new System.Windows.Forms.CheckedListBox();
            this.button10 = new System.Windows.Forms.Button();
            this.combo04AlcoholContent = new System.Windows.Forms.ComboBox();
            this.combo04Origin = new System.Windows.Forms.ComboBox();
            this.checkBasicForSparkling = new System.Windows.Forms.CheckBox();
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.butt03reset = new System.Windows.Forms.Button();
            this.butt03P = new System.Windows.Forms.Button();
            this.combo03Action = new System.Windows.Forms.ComboBox();
            this.button03Hide = new System.Windows.Forms.Button();
            this.combo03Product_Concentrate = new System.Windows.Forms.ComboBox();
            this.butt03ADD = new System.Windows.Forms.Button();
            this.butt03DEL = new System.Windows.Forms.Button();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.combo03Packaging = new System.Windows.Forms.ComboBox();
            this.combo03Origin = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.butt02reset = new System.Windows.Forms.Button();
            this.butt02P = new System.Windows.Forms.Button();
            this.combo02Action = new System.Windows.Forms.ComboBox();
            this.combo02Variety = new System.Windows.Forms.ComboBox();
            this.button02Hide = new System.Windows.Forms.Button();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.butt02ADD = new System.Windows.Forms.Button();
            this.combo02AlcoholContent = new System.Windows.Forms.ComboBox();
            this.combo02Origin = new System.Windows.Forms.ComboBox();
            this.combo02Category = new System.Windows.Forms.ComboBox();
            this.butt02DEL = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.butt01reset = new System.Windows.Forms.Button();
            this.butt01P = new System.Windows.Forms.Button();
            this.combo01Action = new System.Windows.Forms.ComboBox();
            this.combo01Variety = new System.Windows.Forms.ComboBox();
            this.button01Hide = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.butt01ADD = new System.Windows.Forms.Button();
            this.combo01AlcoholContent = new System.Windows.Forms.ComboBox();
            this.combo01Origin = new System.Windows.Forms.ComboBox();
            this.combo01Category = new System.Windows.Forms.ComboBox();
            this.butt01DEL = new System.Windows.Forms.Button();
            this.tabcontrol1 = new System.Windows.Forms.TabControl();
            this.tabPage01 = new System.Windows.Forms.TabPage();
            this.label00MWNS = new System.Windows.Forms.Label();
            this.butt00DEL = new System.Windows.Forms.Button();
            this.butt00ADD = new System.Windows.Forms.Button();
            this.combo00Variety = new System.Windows.Forms.ComboBox();
            this.combo00AlcoholContent = new System.Windows.Forms.ComboBox();
            this.combo00Origin = new System.Windows.Forms.ComboBox();
            this.combo00Category = new System.Windows.Forms.ComboBox();
            this.butt00reset = new System.Windows.Forms.Button();
            this.butt00P = new System.Windows.Forms.Button();
            this.combo00Action = new System.Windows.Forms.ComboBox();
            this.button00Hide = new System.Windows.Forms.Button();
            this.dataGridView0 = new System.Windows.Forms.DataGridView();
            this.tabTRANSPORT = new System.Windows.Forms.TabPage();
            this.tabNOTIFICATIONS = new System.Windows.Forms.TabPage();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.buttonUG_CN = new System.Windows.Forms.Button();
            this.buttonUG_RU = new System.Windows.Forms.Button();
            this.buttonUG_IT = new System.Windows.Forms.Button();
            this.buttonUG_FR = new System.Windows.Forms.Button();
            this.buttonUG_ES = new System.Windows.Forms.Button();
            this.buttonUG_DE = new System.Windows.Forms.Button();
            this.buttonUG_EN = new System.Windows.Forms.Button();
            this.label27 = new System.Windows.Forms.Label();
            this.Testx = new System.Windows.Forms.Button();
            this.buttrefresh = new System.Windows.Forms.Button();
            this.lversion = new System.Windows.Forms.Label();
            this.labrequests = new System.Windows.Forms.Label();
            this.laboffers = new System.Windows.Forms.Label();
            this.lblrequests = new System.Windows.Forms.Label();
            this.lbloffers = new System.Windows.Forms.Label();
            this.menulogo = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonChat = new System.Windows.Forms.Button();
            this.buttLogin0 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.CheckUpdate = new System.Windows.Forms.Button();
            this.labelDbVersion = new System.Windows.Forms.Label();
            this.tabPage11.SuspendLayout();
            this.groupBoxOptionDetail.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPageA.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView6)).BeginInit();
            this.tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabcontrol1.SuspendLayout();
            this.tabPage01.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView0)).BeginInit();
            this.tabPage12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menulogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelname
            // 
            this.labelname.Location = new System.Drawing.Point(407, 7);
            this.labelname.Name = "labelname";
            this.labelname.Size = new System.Drawing.Size(360, 24);
            this.labelname.TabIndex = 1;
            this.labelname.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelname.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelname_MouseDown);
            // 
            // vyvojtest
            // 
            this.vyvojtest.AutoSize = true;
            this.vyvojtest.BackColor = System.Drawing.Color.Transparent;
            this.vyvojtest.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.vyvojtest.Location = new System.Drawing.Point(965, 658);
            this.vyvojtest.Name = "vyvojtest";
            this.vyvojtest.Size = new System.Drawing.Size(14, 13);
            this.vyvojtest.TabIndex = 0;
            this.vyvojtest.Text = "X";
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.labelDbVersion);
            this.tabPage11.Controls.Add(this.labelProtocol);
            this.tabPage11.Controls.Add(this.textDatabase);
            this.tabPage11.Controls.Add(this.label4);
            this.tabPage11.Controls.Add(this.comboCDatabase);
            this.tabPage11.Controls.Add(this.checkautobager_onoff);
            this.tabPage11.Controls.Add(this.checkcheckAutoRefreshWindow);
            this.tabPage11.Controls.Add(this.button2);
            this.tabPage11.Controls.Add(this.button1);
            this.tabPage11.Controls.Add(this.textDir);
            this.tabPage11.Controls.Add(this.groupBoxOptionDetail);
            this.tabPage11.Controls.Add(this.buttonCreateAllBager);
            this.tabPage11.Controls.Add(this.textUTCrequestC);
            this.tabPage11.Controls.Add(this.textUTCoffer);
            this.tabPage11.Controls.Add(this.textUTCrequest);
            this.tabPage11.Controls.Add(this.textUTCofferC);
            this.tabPage11.Controls.Add(this.label19);
            this.tabPage11.Controls.Add(this.label18);
            this.tabPage11.Controls.Add(this.label2);
            this.tabPage11.Controls.Add(this.label1);
            this.tabPage11.Controls.Add(this.listBox1);
            this.tabPage11.Location = new System.Drawing.Point(4, 22);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage11.Size = new System.Drawing.Size(952, 610);
            this.tabPage11.TabIndex = 12;
            this.tabPage11.Text = "OPTIONS";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(55, 35);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(268, 13);
            this.label27.TabIndex = 0;
            this.label27.Text = "SELECT LANGUAGE TO VIEW THE USER MANUAL:";
            // 
            // labelProtocol
            // 
            this.labelProtocol.AutoSize = true;
            this.labelProtocol.Location = new System.Drawing.Point(344, 334);
            this.labelProtocol.Name = "labelProtocol";
            this.labelProtocol.Size = new System.Drawing.Size(49, 13);
            this.labelProtocol.TabIndex = 124;
            this.labelProtocol.Text = "Protocol:";
            // 
            // textDatabase
            // 
            this.textDatabase.AutoSize = true;
            this.textDatabase.Location = new System.Drawing.Point(599, 312);
            this.textDatabase.Name = "textDatabase";
            this.textDatabase.Size = new System.Drawing.Size(14, 13);
            this.textDatabase.TabIndex = 123;
            this.textDatabase.Text = "X";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(503, 311);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 122;
            this.label4.Text = "Current Database:";
            this.label4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label4_MouseDown);
            // 
            // comboCDatabase
            // 
            this.comboCDatabase.Enabled = false;
            this.comboCDatabase.FormattingEnabled = true;
            this.comboCDatabase.Items.AddRange(new object[] {
            "VYVOJ",
            "TEST",
            "PRODUKCIA"});
            this.comboCDatabase.Location = new System.Drawing.Point(502, 329);
            this.comboCDatabase.Name = "comboCDatabase";
            this.comboCDatabase.Size = new System.Drawing.Size(115, 21);
            this.comboCDatabase.TabIndex = 121;
            this.comboCDatabase.Tag = "NEW CHAT";
            this.comboCDatabase.Text = "P";
            this.comboCDatabase.Visible = false;
            this.comboCDatabase.SelectionChangeCommitted += new System.EventHandler(this.comboCDatabase_SelectionChangeCommitted);
            // 
            // checkautobager_onoff
            // 
            this.checkautobager_onoff.AutoSize = true;
            this.checkautobager_onoff.Checked = true;
            this.checkautobager_onoff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkautobager_onoff.Location = new System.Drawing.Point(634, 311);
            this.checkautobager_onoff.Name = "checkautobager_onoff";
            this.checkautobager_onoff.Size = new System.Drawing.Size(87, 17);
            this.checkautobager_onoff.TabIndex = 120;
            this.checkautobager_onoff.Text = "Refresh data";
            this.checkautobager_onoff.UseVisualStyleBackColor = true;
            this.checkautobager_onoff.CheckedChanged += new System.EventHandler(this.checkautobager_onoff_CheckedChanged);
            // 
            // checkcheckAutoRefreshWindow
            // 
            this.checkcheckAutoRefreshWindow.AutoSize = true;
            this.checkcheckAutoRefreshWindow.ForeColor = System.Drawing.Color.Red;
            this.checkcheckAutoRefreshWindow.Location = new System.Drawing.Point(634, 333);
            this.checkcheckAutoRefreshWindow.Name = "checkcheckAutoRefreshWindow";
            this.checkcheckAutoRefreshWindow.Size = new System.Drawing.Size(124, 17);
            this.checkcheckAutoRefreshWindow.TabIndex = 119;
            this.checkcheckAutoRefreshWindow.Text = "Autorefresh windows";
            this.checkcheckAutoRefreshWindow.UseVisualStyleBackColor = true;
            this.checkcheckAutoRefreshWindow.CheckedChanged += new System.EventHandler(this.checkcheckAutoRefreshWindow_CheckedChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(347, 279);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 118;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(83, 287);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(141, 59);
            this.button1.TabIndex = 117;
            this.button1.Text = "RUN_STACK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textDir
            // 
            this.textDir.Location = new System.Drawing.Point(39, 562);
            this.textDir.Name = "textDir";
            this.textDir.ReadOnly = true;
            this.textDir.Size = new System.Drawing.Size(874, 20);
            this.textDir.TabIndex = 116;
            // 
            // groupBoxOptionDetail
            // 
            this.groupBoxOptionDetail.Controls.Add(this.buttOptionszrus);
            this.groupBoxOptionDetail.Controls.Add(this.buttOptionsvytvor);
            this.groupBoxOptionDetail.Controls.Add(this.buttOptionsnahraj);
            this.groupBoxOptionDetail.Controls.Add(this.buttOptionsnatianhi);
            this.groupBoxOptionDetail.Controls.Add(this.buttOptionsbager);
            this.groupBoxOptionDetail.Location = new System.Drawing.Point(634, 36);
            this.groupBoxOptionDetail.Name = "groupBoxOptionDetail";
            this.groupBoxOptionDetail.Size = new System.Drawing.Size(197, 261);
            this.groupBoxOptionDetail.TabIndex = 115;
            this.groupBoxOptionDetail.TabStop = false;
            this.groupBoxOptionDetail.Text = "Detail";
            // 
            // buttOptionszrus
            // 
            this.buttOptionszrus.Location = new System.Drawing.Point(41, 13);
            this.buttOptionszrus.Name = "buttOptionszrus";
            this.buttOptionszrus.Size = new System.Drawing.Size(117, 54);
            this.buttOptionszrus.TabIndex = 94;
            this.buttOptionszrus.Text = "Zrušenie Tabuliek";
            this.buttOptionszrus.UseVisualStyleBackColor = true;
            this.buttOptionszrus.Click += new System.EventHandler(this.buttOptionszrus_Click);
            // 
            // buttOptionsvytvor
            // 
            this.buttOptionsvytvor.Location = new System.Drawing.Point(41, 73);
            this.buttOptionsvytvor.Name = "buttOptionsvytvor";
            this.buttOptionsvytvor.Size = new System.Drawing.Size(117, 42);
            this.buttOptionsvytvor.TabIndex = 82;
            this.buttOptionsvytvor.Text = "Vytvorenie Tabuliek";
            this.buttOptionsvytvor.UseVisualStyleBackColor = true;
            this.buttOptionsvytvor.Click += new System.EventHandler(this.buttbuttOptionsvytvor_Click);
            // 
            // buttOptionsnahraj
            // 
            this.buttOptionsnahraj.Location = new System.Drawing.Point(41, 121);
            this.buttOptionsnahraj.Name = "buttOptionsnahraj";
            this.buttOptionsnahraj.Size = new System.Drawing.Size(117, 38);
            this.buttOptionsnahraj.TabIndex = 84;
            this.buttOptionsnahraj.Text = "Ntiahnutie dat zo Servera";
            this.buttOptionsnahraj.UseVisualStyleBackColor = true;
            this.buttOptionsnahraj.Click += new System.EventHandler(this.buttOptionsnahraj_Click);
            // 
            // buttOptionsnatianhi
            // 
            this.buttOptionsnatianhi.Location = new System.Drawing.Point(41, 165);
            this.buttOptionsnatianhi.Name = "buttOptionsnatianhi";
            this.buttOptionsnatianhi.Size = new System.Drawing.Size(117, 38);
            this.buttOptionsnatianhi.TabIndex = 83;
            this.buttOptionsnatianhi.Text = "Natiahnutie z Local do Dictionaries";
            this.buttOptionsnatianhi.UseVisualStyleBackColor = true;
            this.buttOptionsnatianhi.Click += new System.EventHandler(this.buttOptionsnatianhi_Click);
            // 
            // buttOptionsbager
            // 
            this.buttOptionsbager.Location = new System.Drawing.Point(41, 209);
            this.buttOptionsbager.Name = "buttOptionsbager";
            this.buttOptionsbager.Size = new System.Drawing.Size(117, 38);
            this.buttOptionsbager.TabIndex = 86;
            this.buttOptionsbager.Text = "Bager";
            this.buttOptionsbager.UseVisualStyleBackColor = true;
            this.buttOptionsbager.Click += new System.EventHandler(this.buttOptionsbager_Click);
            // 
            // buttonCreateAllBager
            // 
            this.buttonCreateAllBager.Location = new System.Drawing.Point(83, 58);
            this.buttonCreateAllBager.Name = "buttonCreateAllBager";
            this.buttonCreateAllBager.Size = new System.Drawing.Size(141, 191);
            this.buttonCreateAllBager.TabIndex = 114;
            this.buttonCreateAllBager.Text = "           DATABASE                                                      REFRESH";
            this.buttonCreateAllBager.UseVisualStyleBackColor = true;
            this.buttonCreateAllBager.Click += new System.EventHandler(this.buttonCreateAllBager_Click);
            // 
            // textUTCrequestC
            // 
            this.textUTCrequestC.Location = new System.Drawing.Point(347, 174);
            this.textUTCrequestC.Name = "textUTCrequestC";
            this.textUTCrequestC.ReadOnly = true;
            this.textUTCrequestC.Size = new System.Drawing.Size(124, 20);
            this.textUTCrequestC.TabIndex = 108;
            // 
            // textUTCoffer
            // 
            this.textUTCoffer.Location = new System.Drawing.Point(347, 61);
            this.textUTCoffer.Name = "textUTCoffer";
            this.textUTCoffer.ReadOnly = true;
            this.textUTCoffer.Size = new System.Drawing.Size(124, 20);
            this.textUTCoffer.TabIndex = 92;
            // 
            // textUTCrequest
            // 
            this.textUTCrequest.Location = new System.Drawing.Point(347, 135);
            this.textUTCrequest.Name = "textUTCrequest";
            this.textUTCrequest.ReadOnly = true;
            this.textUTCrequest.Size = new System.Drawing.Size(124, 20);
            this.textUTCrequest.TabIndex = 96;
            // 
            // textUTCofferC
            // 
            this.textUTCofferC.Location = new System.Drawing.Point(347, 96);
            this.textUTCofferC.Name = "textUTCofferC";
            this.textUTCofferC.ReadOnly = true;
            this.textUTCofferC.Size = new System.Drawing.Size(124, 20);
            this.textUTCofferC.TabIndex = 106;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(344, 159);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(76, 13);
            this.label19.TabIndex = 109;
            this.label19.Text = "UTCrequestsC";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(344, 82);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(62, 13);
            this.label18.TabIndex = 107;
            this.label18.Text = "UTCoffersC";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(344, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 97;
            this.label2.Text = "UTCrequests";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(344, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 93;
            this.label1.Text = "UTCoffers";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(39, 370);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(874, 186);
            this.listBox1.TabIndex = 90;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.button5print);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(952, 610);
            this.tabPage10.TabIndex = 11;
            this.tabPage10.Text = "GRAPHS";
            this.tabPage10.UseVisualStyleBackColor = true;
            this.tabPage10.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabPage10_MouseClick);
            // 
            // button5print
            // 
            this.button5print.Enabled = false;
            this.button5print.Location = new System.Drawing.Point(789, 32);
            this.button5print.Name = "button5print";
            this.button5print.Size = new System.Drawing.Size(65, 22);
            this.button5print.TabIndex = 96;
            this.button5print.Text = "PRINT";
            this.button5print.UseVisualStyleBackColor = true;
            this.button5print.Visible = false;
            this.button5print.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button5print_MouseUp);
            // 
            // tabPageA
            // 
            this.tabPageA.Controls.Add(this.button6print);
            this.tabPageA.Controls.Add(this.panel2);
            this.tabPageA.Controls.Add(this.buttregister);
            this.tabPageA.Controls.Add(this.panel1);
            this.tabPageA.Controls.Add(this.buttlogout);
            this.tabPageA.Location = new System.Drawing.Point(4, 22);
            this.tabPageA.Name = "tabPageA";
            this.tabPageA.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageA.Size = new System.Drawing.Size(952, 610);
            this.tabPageA.TabIndex = 9;
            this.tabPageA.Tag = "REGISTER / ";
            this.tabPageA.Text = "PROFILE";
            this.tabPageA.UseVisualStyleBackColor = true;
            // 
            // button6print
            // 
            this.button6print.Location = new System.Drawing.Point(218, 528);
            this.button6print.Name = "button6print";
            this.button6print.Size = new System.Drawing.Size(76, 42);
            this.button6print.TabIndex = 96;
            this.button6print.Text = "PRINT";
            this.button6print.UseVisualStyleBackColor = true;
            this.button6print.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button6print_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.checkforwarder);
            this.panel2.Controls.Add(this.button6nofifilter);
            this.panel2.Controls.Add(this.checkcustomer);
            this.panel2.Controls.Add(this.checksupplier);
            this.panel2.Controls.Add(this.checkautomaticnewofferrequestnotification);
            this.panel2.Location = new System.Drawing.Point(39, 462);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(563, 55);
            this.panel2.TabIndex = 1;
            // 
            // checkforwarder
            // 
            this.checkforwarder.Location = new System.Drawing.Point(131, 30);
            this.checkforwarder.Name = "checkforwarder";
            this.checkforwarder.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkforwarder.Size = new System.Drawing.Size(101, 17);
            this.checkforwarder.TabIndex = 4;
            this.checkforwarder.Text = "FORWARDER";
            this.checkforwarder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkforwarder.UseVisualStyleBackColor = true;
            // 
            // button6nofifilter
            // 
            this.button6nofifilter.Location = new System.Drawing.Point(457, 3);
            this.button6nofifilter.Name = "button6nofifilter";
            this.button6nofifilter.Size = new System.Drawing.Size(99, 44);
            this.button6nofifilter.TabIndex = 3;
            this.button6nofifilter.Text = "NOTIFICATION SETTINGS";
            this.button6nofifilter.UseVisualStyleBackColor = true;
            this.button6nofifilter.Visible = false;
            this.button6nofifilter.Click += new System.EventHandler(this.button4_Click_1);
            // 
            // checkcustomer
            // 
            this.checkcustomer.Location = new System.Drawing.Point(26, 30);
            this.checkcustomer.Name = "checkcustomer";
            this.checkcustomer.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkcustomer.Size = new System.Drawing.Size(87, 17);
            this.checkcustomer.TabIndex = 1;
            this.checkcustomer.Text = "BUYER";
            this.checkcustomer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkcustomer.UseVisualStyleBackColor = true;
            // 
            // checksupplier
            // 
            this.checksupplier.Location = new System.Drawing.Point(26, 7);
            this.checksupplier.Name = "checksupplier";
            this.checksupplier.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checksupplier.Size = new System.Drawing.Size(87, 17);
            this.checksupplier.TabIndex = 0;
            this.checksupplier.Text = "SELLER";
            this.checksupplier.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checksupplier.UseVisualStyleBackColor = true;
            // 
            // checkautomaticnewofferrequestnotification
            // 
            this.checkautomaticnewofferrequestnotification.Location = new System.Drawing.Point(317, 30);
            this.checkautomaticnewofferrequestnotification.Name = "checkautomaticnewofferrequestnotification";
            this.checkautomaticnewofferrequestnotification.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkautomaticnewofferrequestnotification.Size = new System.Drawing.Size(114, 17);
            this.checkautomaticnewofferrequestnotification.TabIndex = 2;
            this.checkautomaticnewofferrequestnotification.Text = "NOTIFICATIONS";
            this.checkautomaticnewofferrequestnotification.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkautomaticnewofferrequestnotification.UseVisualStyleBackColor = true;
            this.checkautomaticnewofferrequestnotification.Visible = false;
            // 
            // buttregister
            // 
            this.buttregister.Location = new System.Drawing.Point(477, 528);
            this.buttregister.Name = "buttregister";
            this.buttregister.Size = new System.Drawing.Size(125, 42);
            this.buttregister.TabIndex = 3;
            this.buttregister.Text = "REGISTER / CONFIRM CHANGES";
            this.buttregister.UseVisualStyleBackColor = true;
            this.buttregister.Click += new System.EventHandler(this.buttregister_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.checkPolicy);
            this.panel1.Controls.Add(this.linkLabel);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Controls.Add(this.combo09Contry);
            this.panel1.Controls.Add(this.labeloldpassword);
            this.panel1.Controls.Add(this.textoldpassword);
            this.panel1.Controls.Add(this.textac_no);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.texttw_reg_no);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.textstatutar);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.textaccisenumber);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.textvat);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.textphone);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.textpasswordconfirm);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.textpassword);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.textemail);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.textname);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.textaddress);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.textweb);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.textCompanyname);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(39, 32);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(888, 415);
            this.panel1.TabIndex = 0;
            // 
            // checkPolicy
            // 
            this.checkPolicy.AutoSize = true;
            this.checkPolicy.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkPolicy.Location = new System.Drawing.Point(553, 380);
            this.checkPolicy.Name = "checkPolicy";
            this.checkPolicy.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkPolicy.Size = new System.Drawing.Size(15, 14);
            this.checkPolicy.TabIndex = 101;
            this.checkPolicy.UseVisualStyleBackColor = true;
            this.checkPolicy.KeyUp += new System.Windows.Forms.KeyEventHandler(this.checkPolicy_KeyUp);
            // 
            // linkLabel
            // 
            this.linkLabel.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.linkLabel.LinkArea = new System.Windows.Forms.LinkArea(15, 15);
            this.linkLabel.Location = new System.Drawing.Point(550, 302);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(320, 76);
            this.linkLabel.TabIndex = 103;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "I have seen the privacy policy and agree with the processing of our datas given to" +
    " miraTra Ltd. by the registration process for the purposes of using of the miraTra" +
    " App: ";
            this.linkLabel.UseCompatibleTextRendering = true;
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(18, 395);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(90, 13);
            this.label26.TabIndex = 30;
            this.label26.Text = "* mandatory fields";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(25, 66);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(53, 13);
            this.label25.TabIndex = 29;
            this.label25.Text = "Country  *";
            // 
            // combo09Contry
            // 
            this.combo09Contry.FormattingEnabled = true;
            this.combo09Contry.Location = new System.Drawing.Point(154, 66);
            this.combo09Contry.Name = "combo09Contry";
            this.combo09Contry.Size = new System.Drawing.Size(280, 21);
            this.combo09Contry.TabIndex = 2;
            this.combo09Contry.DropDown += new System.EventHandler(this.combo09Contry_DropDown);
            this.combo09Contry.MouseClick += new System.Windows.Forms.MouseEventHandler(this.combo09Contry_MouseClick);
            // 
            // labeloldpassword
            // 
            this.labeloldpassword.AutoSize = true;
            this.labeloldpassword.Location = new System.Drawing.Point(26, 221);
            this.labeloldpassword.Name = "labeloldpassword";
            this.labeloldpassword.Size = new System.Drawing.Size(95, 13);
            this.labeloldpassword.TabIndex = 27;
            this.labeloldpassword.Text = "OLD PASSWORD";
            // 
            // textoldpassword
            // 
            this.textoldpassword.Location = new System.Drawing.Point(154, 221);
            this.textoldpassword.Name = "textoldpassword";
            this.textoldpassword.Size = new System.Drawing.Size(364, 20);
            this.textoldpassword.TabIndex = 14;
            this.textoldpassword.UseSystemPasswordChar = true;
            // 
            // textac_no
            // 
            this.textac_no.Location = new System.Drawing.Point(154, 376);
            this.textac_no.Name = "textac_no";
            this.textac_no.Size = new System.Drawing.Size(364, 20);
            this.textac_no.TabIndex = 13;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(24, 376);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(129, 13);
            this.label17.TabIndex = 24;
            this.label17.Text = "authorised_consignee_no";
            // 
            // texttw_reg_no
            // 
            this.texttw_reg_no.Location = new System.Drawing.Point(154, 350);
            this.texttw_reg_no.Name = "texttw_reg_no";
            this.texttw_reg_no.Size = new System.Drawing.Size(364, 20);
            this.texttw_reg_no.TabIndex = 12;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(24, 350);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(112, 13);
            this.label16.TabIndex = 22;
            this.label16.Text = "tax warehouse reg. no";
            // 
            // textstatutar
            // 
            this.textstatutar.Location = new System.Drawing.Point(154, 324);
            this.textstatutar.Name = "textstatutar";
            this.textstatutar.Size = new System.Drawing.Size(364, 20);
            this.textstatutar.TabIndex = 11;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(24, 324);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(126, 13);
            this.label15.TabIndex = 20;
            this.label15.Text = "EXECUTIVE DIRECTOR";
            // 
            // textaccisenumber
            // 
            this.textaccisenumber.Location = new System.Drawing.Point(154, 298);
            this.textaccisenumber.Name = "textaccisenumber";
            this.textaccisenumber.Size = new System.Drawing.Size(364, 20);
            this.textaccisenumber.TabIndex = 10;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(24, 298);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(95, 13);
            this.label14.TabIndex = 18;
            this.label14.Text = "ACCISE NUMBER";
            // 
            // textvat
            // 
            this.textvat.Location = new System.Drawing.Point(154, 272);
            this.textvat.Name = "textvat";
            this.textvat.Size = new System.Drawing.Size(364, 20);
            this.textvat.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(24, 272);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(28, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "VAT";
            // 
            // textphone
            // 
            this.textphone.Location = new System.Drawing.Point(154, 246);
            this.textphone.Name = "textphone";
            this.textphone.Size = new System.Drawing.Size(364, 20);
            this.textphone.TabIndex = 8;
            this.textphone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EmptyFieldC_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 246);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 13);
            this.label12.TabIndex = 14;
            this.label12.Text = "PHONE  *";
            // 
            // textpasswordconfirm
            // 
            this.textpasswordconfirm.Location = new System.Drawing.Point(154, 196);
            this.textpasswordconfirm.Name = "textpasswordconfirm";
            this.textpasswordconfirm.Size = new System.Drawing.Size(364, 20);
            this.textpasswordconfirm.TabIndex = 7;
            this.textpasswordconfirm.UseSystemPasswordChar = true;
            this.textpasswordconfirm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textpassword_KeyUp);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(25, 196);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(129, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "CONFIRM PASSWORD *";
            // 
            // textpassword
            // 
            this.textpassword.Location = new System.Drawing.Point(154, 170);
            this.textpassword.Name = "textpassword";
            this.textpassword.Size = new System.Drawing.Size(364, 20);
            this.textpassword.TabIndex = 6;
            this.textpassword.UseSystemPasswordChar = true;
            this.textpassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textpassword_KeyUp);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(25, 170);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 10;
            this.label10.Text = "PASSWORD  *";
            // 
            // textemail
            // 
            this.textemail.Location = new System.Drawing.Point(154, 144);
            this.textemail.Name = "textemail";
            this.textemail.Size = new System.Drawing.Size(364, 20);
            this.textemail.TabIndex = 5;
            this.textemail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textemail_KeyUp);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(25, 144);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "E-MAIL  *";
            // 
            // textname
            // 
            this.textname.Location = new System.Drawing.Point(154, 118);
            this.textname.Name = "textname";
            this.textname.Size = new System.Drawing.Size(364, 20);
            this.textname.TabIndex = 4;
            this.textname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EmptyFieldC_KeyUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(25, 118);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "CONTACT PERSON  *";
            // 
            // textaddress
            // 
            this.textaddress.Location = new System.Drawing.Point(154, 92);
            this.textaddress.Name = "textaddress";
            this.textaddress.Size = new System.Drawing.Size(364, 20);
            this.textaddress.TabIndex = 3;
            this.textaddress.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EmptyFieldC_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(25, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "ADDRESS  *";
            // 
            // textweb
            // 
            this.textweb.Location = new System.Drawing.Point(154, 42);
            this.textweb.Name = "textweb";
            this.textweb.Size = new System.Drawing.Size(364, 20);
            this.textweb.TabIndex = 1;
            this.textweb.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EmptyFieldC_KeyUp);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(25, 42);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Company WEB  *";
            // 
            // textCompanyname
            // 
            this.textCompanyname.Location = new System.Drawing.Point(154, 16);
            this.textCompanyname.Name = "textCompanyname";
            this.textCompanyname.Size = new System.Drawing.Size(364, 20);
            this.textCompanyname.TabIndex = 0;
            this.textCompanyname.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EmptyFieldC_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(25, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Company NAME  *";
            // 
            // buttlogout
            // 
            this.buttlogout.Location = new System.Drawing.Point(300, 528);
            this.buttlogout.Name = "buttlogout";
            this.buttlogout.Size = new System.Drawing.Size(130, 42);
            this.buttlogout.TabIndex = 2;
            this.buttlogout.Text = "LOGOUT";
            this.buttlogout.UseVisualStyleBackColor = true;
            this.buttlogout.Click += new System.EventHandler(this.buttlogout_Click);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.webBrowser1);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(952, 610);
            this.tabPage9.TabIndex = 8;
            this.tabPage9.Text = "CONTACT";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(6, 6);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(941, 493);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.listView8);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(952, 610);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "NEWS";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // listView8
            // 
            this.listView8.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader5});
            this.listView8.FullRowSelect = true;
            this.listView8.Location = new System.Drawing.Point(17, 25);
            this.listView8.MultiSelect = false;
            this.listView8.Name = "listView8";
            this.listView8.Size = new System.Drawing.Size(909, 463);
            this.listView8.TabIndex = 69;
            this.listView8.UseCompatibleStateImageBehavior = false;
            this.listView8.View = System.Windows.Forms.View.Details;
            this.listView8.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView8_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ID_NEWS";
            this.columnHeader1.Width = 144;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "NEWS";
            this.columnHeader5.Width = 530;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.butt06reset);
            this.tabPage7.Controls.Add(this.butt06P);
            this.tabPage7.Controls.Add(this.combo06Action);
            this.tabPage7.Controls.Add(this.combo06Variety);
            this.tabPage7.Controls.Add(this.button06Hide);
            this.tabPage7.Controls.Add(this.wineconc06);
            this.tabPage7.Controls.Add(this.dataGridView6);
            this.tabPage7.Controls.Add(this.butt06ADD);
            this.tabPage7.Controls.Add(this.combo06AlcoholContent);
            this.tabPage7.Controls.Add(this.combo06Origin);
            this.tabPage7.Controls.Add(this.combo06Category);
            this.tabPage7.Controls.Add(this.butt06DEL);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(952, 610);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "INQUIRIES";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // butt06reset
            // 
            this.butt06reset.FlatAppearance.BorderSize = 0;
            this.butt06reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt06reset.Location = new System.Drawing.Point(832, 38);
            this.butt06reset.Name = "butt06reset";
            this.butt06reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt06reset.Size = new System.Drawing.Size(94, 16);
            this.butt06reset.TabIndex = 96;
            this.butt06reset.TabStop = false;
            this.butt06reset.Text = "Column size reset";
            this.butt06reset.UseCompatibleTextRendering = true;
            this.butt06reset.UseVisualStyleBackColor = true;
            this.butt06reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt06P
            // 
            this.butt06P.Location = new System.Drawing.Point(771, 512);
            this.butt06P.Name = "butt06P";
            this.butt06P.Size = new System.Drawing.Size(65, 40);
            this.butt06P.TabIndex = 95;
            this.butt06P.Text = "PRINT";
            this.butt06P.UseVisualStyleBackColor = true;
            this.butt06P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt06P_MouseUp);
            // 
            // combo06Action
            // 
            this.combo06Action.FormattingEnabled = true;
            this.combo06Action.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.combo06Action.Location = new System.Drawing.Point(18, 16);
            this.combo06Action.Name = "combo06Action";
            this.combo06Action.Size = new System.Drawing.Size(95, 21);
            this.combo06Action.TabIndex = 86;
            this.combo06Action.Tag = "NEW CHAT";
            this.combo06Action.Text = "ALL";
            this.combo06Action.SelectionChangeCommitted += new System.EventHandler(this.combo01236Action_SelectionChangeCommitted);
            // 
            // combo06Variety
            // 
            this.combo06Variety.FormattingEnabled = true;
            this.combo06Variety.Location = new System.Drawing.Point(443, 16);
            this.combo06Variety.Name = "combo06Variety";
            this.combo06Variety.Size = new System.Drawing.Size(158, 21);
            this.combo06Variety.TabIndex = 85;
            this.combo06Variety.Text = "VARIETY";
            this.combo06Variety.SelectionChangeCommitted += new System.EventHandler(this.wineconc06_SelectionChangeCommitted);
            // 
            // button06Hide
            // 
            this.button06Hide.Location = new System.Drawing.Point(627, 512);
            this.button06Hide.Name = "button06Hide";
            this.button06Hide.Size = new System.Drawing.Size(65, 40);
            this.button06Hide.TabIndex = 83;
            this.button06Hide.Text = "HIDE";
            this.button06Hide.UseVisualStyleBackColor = true;
            this.button06Hide.Click += new System.EventHandler(this.button01236Hide_Click);
            // 
            // wineconc06
            // 
            this.wineconc06.FormattingEnabled = true;
            this.wineconc06.Items.AddRange(new object[] {
            "ALL WINES",
            "WHITE WINE",
            "RED WINE",
            "ROSÉ",
            "CONCENTRATE"});
            this.wineconc06.Location = new System.Drawing.Point(137, 16);
            this.wineconc06.Name = "wineconc06";
            this.wineconc06.Size = new System.Drawing.Size(116, 21);
            this.wineconc06.TabIndex = 61;
            this.wineconc06.Text = "ALL WINES";
            this.wineconc06.SelectionChangeCommitted += new System.EventHandler(this.wineconc06_SelectionChangeCommitted_1);
            // 
            // dataGridView6
            // 
            this.dataGridView6.AllowUserToAddRows = false;
            this.dataGridView6.AllowUserToDeleteRows = false;
            this.dataGridView6.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView6.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView6.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView6.Location = new System.Drawing.Point(17, 54);
            this.dataGridView6.MultiSelect = false;
            this.dataGridView6.Name = "dataGridView6";
            this.dataGridView6.RowHeadersVisible = false;
            this.dataGridView6.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView6.Size = new System.Drawing.Size(909, 434);
            this.dataGridView6.TabIndex = 60;
            this.dataGridView6.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView6_CellClick);
            this.dataGridView6.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView6_CellDoubleClick);
            this.dataGridView6.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView6.SelectionChanged += new System.EventHandler(this.dataGridView012346_SelectionChanged);
            // 
            // butt06ADD
            // 
            this.butt06ADD.Location = new System.Drawing.Point(698, 512);
            this.butt06ADD.Name = "butt06ADD";
            this.butt06ADD.Size = new System.Drawing.Size(65, 40);
            this.butt06ADD.TabIndex = 59;
            this.butt06ADD.Text = "ADD";
            this.butt06ADD.UseVisualStyleBackColor = true;
            this.butt06ADD.Click += new System.EventHandler(this.butt06ADD_Click);
            // 
            // combo06AlcoholContent
            // 
            this.combo06AlcoholContent.FormattingEnabled = true;
            this.combo06AlcoholContent.Location = new System.Drawing.Point(734, 16);
            this.combo06AlcoholContent.Name = "combo06AlcoholContent";
            this.combo06AlcoholContent.Size = new System.Drawing.Size(138, 21);
            this.combo06AlcoholContent.TabIndex = 58;
            this.combo06AlcoholContent.Text = "ALCOHOL CONTENT";
            this.combo06AlcoholContent.SelectionChangeCommitted += new System.EventHandler(this.wineconc06_SelectionChangeCommitted);
            // 
            // combo06Origin
            // 
            this.combo06Origin.FormattingEnabled = true;
            this.combo06Origin.Location = new System.Drawing.Point(607, 16);
            this.combo06Origin.Name = "combo06Origin";
            this.combo06Origin.Size = new System.Drawing.Size(121, 21);
            this.combo06Origin.TabIndex = 57;
            this.combo06Origin.Text = "ORIGIN";
            this.combo06Origin.SelectionChangeCommitted += new System.EventHandler(this.wineconc06_SelectionChangeCommitted);
            // 
            // combo06Category
            // 
            this.combo06Category.FormattingEnabled = true;
            this.combo06Category.Location = new System.Drawing.Point(277, 16);
            this.combo06Category.Name = "combo06Category";
            this.combo06Category.Size = new System.Drawing.Size(158, 21);
            this.combo06Category.TabIndex = 56;
            this.combo06Category.Text = "CATEGORY";
            this.combo06Category.SelectionChangeCommitted += new System.EventHandler(this.wineconc06_SelectionChangeCommitted);
            // 
            // butt06DEL
            // 
            this.butt06DEL.Location = new System.Drawing.Point(842, 512);
            this.butt06DEL.Name = "butt06DEL";
            this.butt06DEL.Size = new System.Drawing.Size(75, 40);
            this.butt06DEL.TabIndex = 55;
            this.butt06DEL.Text = "DELETE SELECTED";
            this.butt06DEL.UseVisualStyleBackColor = true;
            this.butt06DEL.Click += new System.EventHandler(this.butt06DEL_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.butt05reset);
            this.tabPage6.Controls.Add(this.butt05P);
            this.tabPage6.Controls.Add(this.butt05DEL);
            this.tabPage6.Controls.Add(this.dataGridView5);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(952, 610);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "FAVORITES";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // butt05reset
            // 
            this.butt05reset.FlatAppearance.BorderSize = 0;
            this.butt05reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt05reset.Location = new System.Drawing.Point(832, 9);
            this.butt05reset.Name = "butt05reset";
            this.butt05reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt05reset.Size = new System.Drawing.Size(94, 16);
            this.butt05reset.TabIndex = 95;
            this.butt05reset.TabStop = false;
            this.butt05reset.Text = "Column size reset";
            this.butt05reset.UseCompatibleTextRendering = true;
            this.butt05reset.UseVisualStyleBackColor = true;
            this.butt05reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt05P
            // 
            this.butt05P.Location = new System.Drawing.Point(769, 511);
            this.butt05P.Name = "butt05P";
            this.butt05P.Size = new System.Drawing.Size(65, 40);
            this.butt05P.TabIndex = 94;
            this.butt05P.Text = "PRINT";
            this.butt05P.UseVisualStyleBackColor = true;
            this.butt05P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt05P_MouseUp);
            // 
            // butt05DEL
            // 
            this.butt05DEL.Location = new System.Drawing.Point(840, 511);
            this.butt05DEL.Name = "butt05DEL";
            this.butt05DEL.Size = new System.Drawing.Size(75, 40);
            this.butt05DEL.TabIndex = 67;
            this.butt05DEL.Text = "REMOVE SELECTED";
            this.butt05DEL.UseVisualStyleBackColor = true;
            this.butt05DEL.Click += new System.EventHandler(this.butt05DEL_Click);
            // 
            // dataGridView5
            // 
            this.dataGridView5.AllowUserToAddRows = false;
            this.dataGridView5.AllowUserToDeleteRows = false;
            this.dataGridView5.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView5.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView5.Location = new System.Drawing.Point(17, 25);
            this.dataGridView5.MultiSelect = false;
            this.dataGridView5.Name = "dataGridView5";
            this.dataGridView5.RowHeadersVisible = false;
            this.dataGridView5.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView5.Size = new System.Drawing.Size(909, 463);
            this.dataGridView5.TabIndex = 66;
            this.dataGridView5.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView5.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView5_CellDoubleClick);
            this.dataGridView5.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label3);
            this.tabPage5.Controls.Add(this.butt04reset);
            this.tabPage5.Controls.Add(this.butt04P);
            this.tabPage5.Controls.Add(this.label24);
            this.tabPage5.Controls.Add(this.checkedListBox04cVarietyO);
            this.tabPage5.Controls.Add(this.button12);
            this.tabPage5.Controls.Add(this.label23);
            this.tabPage5.Controls.Add(this.checkedListBox04cVarietyR);
            this.tabPage5.Controls.Add(this.button11);
            this.tabPage5.Controls.Add(this.label22);
            this.tabPage5.Controls.Add(this.checkedListBox04cVarietyW);
            this.tabPage5.Controls.Add(this.button10);
            this.tabPage5.Controls.Add(this.combo04AlcoholContent);
            this.tabPage5.Controls.Add(this.combo04Origin);
            this.tabPage5.Controls.Add(this.checkBasicForSparkling);
            this.tabPage5.Controls.Add(this.dataGridView4);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(952, 610);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "SEARCH";
            this.tabPage5.UseVisualStyleBackColor = true;
            this.tabPage5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabPage5_MouseClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(-2, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 12);
            this.label3.TabIndex = 95;
            this.label3.Text = "SEARCH OFFERS";
            // 
            // butt04reset
            // 
            this.butt04reset.FlatAppearance.BorderSize = 0;
            this.butt04reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt04reset.Location = new System.Drawing.Point(832, 38);
            this.butt04reset.Name = "butt04reset";
            this.butt04reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt04reset.Size = new System.Drawing.Size(94, 16);
            this.butt04reset.TabIndex = 94;
            this.butt04reset.TabStop = false;
            this.butt04reset.Text = "Column size reset";
            this.butt04reset.UseCompatibleTextRendering = true;
            this.butt04reset.UseVisualStyleBackColor = true;
            this.butt04reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt04P
            // 
            this.butt04P.Location = new System.Drawing.Point(845, 512);
            this.butt04P.Name = "butt04P";
            this.butt04P.Size = new System.Drawing.Size(71, 40);
            this.butt04P.TabIndex = 93;
            this.butt04P.Text = "PRINT";
            this.butt04P.UseVisualStyleBackColor = true;
            this.butt04P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt04P_MouseUp);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(694, 3);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(86, 13);
            this.label24.TabIndex = 92;
            this.label24.Text = "VARIETY ROSE";
            // 
            // checkedListBox04cVarietyO
            // 
            this.checkedListBox04cVarietyO.CheckOnClick = true;
            this.checkedListBox04cVarietyO.FormattingEnabled = true;
            this.checkedListBox04cVarietyO.Location = new System.Drawing.Point(667, 38);
            this.checkedListBox04cVarietyO.Name = "checkedListBox04cVarietyO";
            this.checkedListBox04cVarietyO.Size = new System.Drawing.Size(153, 109);
            this.checkedListBox04cVarietyO.TabIndex = 91;
            this.checkedListBox04cVarietyO.Visible = false;
            this.checkedListBox04cVarietyO.Enter += new System.EventHandler(this.Enter_Enter);
            this.checkedListBox04cVarietyO.Leave += new System.EventHandler(this.checkedListBox04cVarietyO_Leave);
            this.checkedListBox04cVarietyO.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBox04cVarietyO_MouseUp);
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(665, 16);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(157, 23);
            this.button12.TabIndex = 90;
            this.button12.Text = "v";
            this.button12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Enter += new System.EventHandler(this.Enter_Enter);
            this.button12.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button12_MouseUp);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(531, 3);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(79, 13);
            this.label23.TabIndex = 89;
            this.label23.Text = "VARIETY RED";
            // 
            // checkedListBox04cVarietyR
            // 
            this.checkedListBox04cVarietyR.CheckOnClick = true;
            this.checkedListBox04cVarietyR.FormattingEnabled = true;
            this.checkedListBox04cVarietyR.Location = new System.Drawing.Point(501, 38);
            this.checkedListBox04cVarietyR.Name = "checkedListBox04cVarietyR";
            this.checkedListBox04cVarietyR.Size = new System.Drawing.Size(152, 109);
            this.checkedListBox04cVarietyR.TabIndex = 88;
            this.checkedListBox04cVarietyR.Visible = false;
            this.checkedListBox04cVarietyR.Enter += new System.EventHandler(this.Enter_Enter);
            this.checkedListBox04cVarietyR.Leave += new System.EventHandler(this.checkedListBox04cVarietyR_Leave);
            this.checkedListBox04cVarietyR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBox04cVarietyR_MouseUp);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(499, 16);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(156, 23);
            this.button11.TabIndex = 87;
            this.button11.Text = "v";
            this.button11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Enter += new System.EventHandler(this.Enter_Enter);
            this.button11.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button11_MouseUp);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(362, 3);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(92, 13);
            this.label22.TabIndex = 86;
            this.label22.Text = "VARIETY WHITE";
            this.label22.Click += new System.EventHandler(this.label22_Click);
            // 
            // checkedListBox04cVarietyW
            // 
            this.checkedListBox04cVarietyW.CheckOnClick = true;
            this.checkedListBox04cVarietyW.FormattingEnabled = true;
            this.checkedListBox04cVarietyW.Location = new System.Drawing.Point(332, 38);
            this.checkedListBox04cVarietyW.Name = "checkedListBox04cVarietyW";
            this.checkedListBox04cVarietyW.Size = new System.Drawing.Size(154, 109);
            this.checkedListBox04cVarietyW.TabIndex = 85;
            this.checkedListBox04cVarietyW.Visible = false;
            this.checkedListBox04cVarietyW.SelectedIndexChanged += new System.EventHandler(this.checkedListBox04cVariety_SelectedIndexChanged);
            this.checkedListBox04cVarietyW.Enter += new System.EventHandler(this.Enter_Enter);
            this.checkedListBox04cVarietyW.Leave += new System.EventHandler(this.checkedListBox04cVariety_Leave);
            this.checkedListBox04cVarietyW.MouseUp += new System.Windows.Forms.MouseEventHandler(this.checkedListBox04cVariety_MouseUp);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(330, 16);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(158, 23);
            this.button10.TabIndex = 84;
            this.button10.Text = "v";
            this.button10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Enter += new System.EventHandler(this.Enter_Enter);
            this.button10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button10_MouseUp);
            // 
            // combo04AlcoholContent
            // 
            this.combo04AlcoholContent.FormattingEnabled = true;
            this.combo04AlcoholContent.Location = new System.Drawing.Point(185, 16);
            this.combo04AlcoholContent.Name = "combo04AlcoholContent";
            this.combo04AlcoholContent.Size = new System.Drawing.Size(136, 21);
            this.combo04AlcoholContent.TabIndex = 79;
            this.combo04AlcoholContent.Text = "ALCOHOL CONTENT";
            this.combo04AlcoholContent.SelectionChangeCommitted += new System.EventHandler(this.combo04AlcoholContent_SelectionChangeCommitted);
            this.combo04AlcoholContent.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // combo04Origin
            // 
            this.combo04Origin.FormattingEnabled = true;
            this.combo04Origin.Location = new System.Drawing.Point(31, 16);
            this.combo04Origin.Name = "combo04Origin";
            this.combo04Origin.Size = new System.Drawing.Size(140, 21);
            this.combo04Origin.TabIndex = 78;
            this.combo04Origin.Text = "ORIGIN";
            this.combo04Origin.SelectionChangeCommitted += new System.EventHandler(this.combo04Origin_SelectionChangeCommitted);
            this.combo04Origin.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // checkBasicForSparkling
            // 
            this.checkBasicForSparkling.Location = new System.Drawing.Point(827, 4);
            this.checkBasicForSparkling.Name = "checkBasicForSparkling";
            this.checkBasicForSparkling.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBasicForSparkling.Size = new System.Drawing.Size(89, 34);
            this.checkBasicForSparkling.TabIndex = 77;
            this.checkBasicForSparkling.Text = "BASIC FOR SPARKLING";
            this.checkBasicForSparkling.CheckedChanged += new System.EventHandler(this.checkBasicForSparkling_CheckedChanged);
            this.checkBasicForSparkling.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // dataGridView4
            // 
            this.dataGridView4.AllowUserToAddRows = false;
            this.dataGridView4.AllowUserToDeleteRows = false;
            this.dataGridView4.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView4.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView4.Location = new System.Drawing.Point(17, 54);
            this.dataGridView4.MultiSelect = false;
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.RowHeadersVisible = false;
            this.dataGridView4.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView4.Size = new System.Drawing.Size(909, 434);
            this.dataGridView4.TabIndex = 72;
            this.dataGridView4.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView4.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView4_CellDoubleClick_1);
            this.dataGridView4.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView4.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.butt03reset);
            this.tabPage4.Controls.Add(this.butt03P);
            this.tabPage4.Controls.Add(this.combo03Action);
            this.tabPage4.Controls.Add(this.button03Hide);
            this.tabPage4.Controls.Add(this.combo03Product_Concentrate);
            this.tabPage4.Controls.Add(this.butt03ADD);
            this.tabPage4.Controls.Add(this.butt03DEL);
            this.tabPage4.Controls.Add(this.dataGridView3);
            this.tabPage4.Controls.Add(this.combo03Packaging);
            this.tabPage4.Controls.Add(this.combo03Origin);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(952, 610);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "CONCENTRATE";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // butt03reset
            // 
            this.butt03reset.FlatAppearance.BorderSize = 0;
            this.butt03reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt03reset.Location = new System.Drawing.Point(832, 38);
            this.butt03reset.Name = "butt03reset";
            this.butt03reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt03reset.Size = new System.Drawing.Size(94, 16);
            this.butt03reset.TabIndex = 90;
            this.butt03reset.TabStop = false;
            this.butt03reset.Text = "Column size reset";
            this.butt03reset.UseCompatibleTextRendering = true;
            this.butt03reset.UseVisualStyleBackColor = true;
            this.butt03reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt03P
            // 
            this.butt03P.Location = new System.Drawing.Point(769, 511);
            this.butt03P.Name = "butt03P";
            this.butt03P.Size = new System.Drawing.Size(65, 40);
            this.butt03P.TabIndex = 89;
            this.butt03P.Text = "PRINT";
            this.butt03P.UseVisualStyleBackColor = true;
            this.butt03P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt03P_MouseUp);
            // 
            // combo03Action
            // 
            this.combo03Action.FormattingEnabled = true;
            this.combo03Action.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.combo03Action.Location = new System.Drawing.Point(18, 16);
            this.combo03Action.Name = "combo03Action";
            this.combo03Action.Size = new System.Drawing.Size(95, 21);
            this.combo03Action.TabIndex = 86;
            this.combo03Action.Tag = "NEW CHAT";
            this.combo03Action.Text = "ALL";
            this.combo03Action.SelectionChangeCommitted += new System.EventHandler(this.combo01236Action_SelectionChangeCommitted);
            // 
            // button03Hide
            // 
            this.button03Hide.Location = new System.Drawing.Point(627, 511);
            this.button03Hide.Name = "button03Hide";
            this.button03Hide.Size = new System.Drawing.Size(65, 40);
            this.button03Hide.TabIndex = 82;
            this.button03Hide.Text = "HIDE";
            this.button03Hide.UseVisualStyleBackColor = true;
            this.button03Hide.Click += new System.EventHandler(this.button01236Hide_Click);
            // 
            // combo03Product_Concentrate
            // 
            this.combo03Product_Concentrate.FormattingEnabled = true;
            this.combo03Product_Concentrate.Location = new System.Drawing.Point(135, 16);
            this.combo03Product_Concentrate.Name = "combo03Product_Concentrate";
            this.combo03Product_Concentrate.Size = new System.Drawing.Size(209, 21);
            this.combo03Product_Concentrate.TabIndex = 73;
            this.combo03Product_Concentrate.Text = "COLOR";
            this.combo03Product_Concentrate.SelectionChangeCommitted += new System.EventHandler(this.combo03_SelectionChangeCommitted);
            // 
            // butt03ADD
            // 
            this.butt03ADD.Location = new System.Drawing.Point(698, 511);
            this.butt03ADD.Name = "butt03ADD";
            this.butt03ADD.Size = new System.Drawing.Size(65, 40);
            this.butt03ADD.TabIndex = 78;
            this.butt03ADD.Text = "ADD";
            this.butt03ADD.UseVisualStyleBackColor = true;
            this.butt03ADD.Click += new System.EventHandler(this.butt03ADD_Click);
            // 
            // butt03DEL
            // 
            this.butt03DEL.Location = new System.Drawing.Point(840, 511);
            this.butt03DEL.Name = "butt03DEL";
            this.butt03DEL.Size = new System.Drawing.Size(75, 40);
            this.butt03DEL.TabIndex = 77;
            this.butt03DEL.Text = "DELETE SELECTED";
            this.butt03DEL.UseVisualStyleBackColor = true;
            this.butt03DEL.Click += new System.EventHandler(this.butt03DEL_Click);
            // 
            // dataGridView3
            // 
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView3.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Location = new System.Drawing.Point(17, 54);
            this.dataGridView3.MultiSelect = false;
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.RowHeadersVisible = false;
            this.dataGridView3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView3.Size = new System.Drawing.Size(909, 434);
            this.dataGridView3.TabIndex = 76;
            this.dataGridView3.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView3.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView3_CellDoubleClick);
            this.dataGridView3.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView3.SelectionChanged += new System.EventHandler(this.dataGridView012346_SelectionChanged);
            // 
            // combo03Packaging
            // 
            this.combo03Packaging.FormattingEnabled = true;
            this.combo03Packaging.Location = new System.Drawing.Point(359, 16);
            this.combo03Packaging.Name = "combo03Packaging";
            this.combo03Packaging.Size = new System.Drawing.Size(136, 21);
            this.combo03Packaging.TabIndex = 75;
            this.combo03Packaging.Text = "PCKAGING";
            this.combo03Packaging.SelectionChangeCommitted += new System.EventHandler(this.combo03_SelectionChangeCommitted);
            // 
            // combo03Origin
            // 
            this.combo03Origin.FormattingEnabled = true;
            this.combo03Origin.Location = new System.Drawing.Point(510, 16);
            this.combo03Origin.Name = "combo03Origin";
            this.combo03Origin.Size = new System.Drawing.Size(121, 21);
            this.combo03Origin.TabIndex = 74;
            this.combo03Origin.Text = "ORIGIN";
            this.combo03Origin.SelectionChangeCommitted += new System.EventHandler(this.combo03_SelectionChangeCommitted);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.butt02reset);
            this.tabPage3.Controls.Add(this.butt02P);
            this.tabPage3.Controls.Add(this.combo02Action);
            this.tabPage3.Controls.Add(this.combo02Variety);
            this.tabPage3.Controls.Add(this.button02Hide);
            this.tabPage3.Controls.Add(this.dataGridView2);
            this.tabPage3.Controls.Add(this.butt02ADD);
            this.tabPage3.Controls.Add(this.combo02AlcoholContent);
            this.tabPage3.Controls.Add(this.combo02Origin);
            this.tabPage3.Controls.Add(this.combo02Category);
            this.tabPage3.Controls.Add(this.butt02DEL);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(952, 610);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "ROSÉ";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // butt02reset
            // 
            this.butt02reset.FlatAppearance.BorderSize = 0;
            this.butt02reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt02reset.Location = new System.Drawing.Point(832, 38);
            this.butt02reset.Name = "butt02reset";
            this.butt02reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt02reset.Size = new System.Drawing.Size(94, 16);
            this.butt02reset.TabIndex = 89;
            this.butt02reset.TabStop = false;
            this.butt02reset.Text = "Column size reset";
            this.butt02reset.UseCompatibleTextRendering = true;
            this.butt02reset.UseVisualStyleBackColor = true;
            this.butt02reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt02P
            // 
            this.butt02P.Location = new System.Drawing.Point(769, 511);
            this.butt02P.Name = "butt02P";
            this.butt02P.Size = new System.Drawing.Size(65, 40);
            this.butt02P.TabIndex = 88;
            this.butt02P.Text = "PRINT";
            this.butt02P.UseVisualStyleBackColor = true;
            this.butt02P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt02P_MouseUp);
            // 
            // combo02Action
            // 
            this.combo02Action.FormattingEnabled = true;
            this.combo02Action.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.combo02Action.Location = new System.Drawing.Point(18, 16);
            this.combo02Action.Name = "combo02Action";
            this.combo02Action.Size = new System.Drawing.Size(95, 21);
            this.combo02Action.TabIndex = 86;
            this.combo02Action.Tag = "NEW CHAT";
            this.combo02Action.Text = "ALL";
            this.combo02Action.SelectionChangeCommitted += new System.EventHandler(this.combo01236Action_SelectionChangeCommitted);
            // 
            // combo02Variety
            // 
            this.combo02Variety.FormattingEnabled = true;
            this.combo02Variety.Location = new System.Drawing.Point(296, 16);
            this.combo02Variety.Name = "combo02Variety";
            this.combo02Variety.Size = new System.Drawing.Size(158, 21);
            this.combo02Variety.TabIndex = 85;
            this.combo02Variety.Text = "VARIETY";
            this.combo02Variety.SelectionChangeCommitted += new System.EventHandler(this.combo02_SelectionChangeCommitted);
            // 
            // button02Hide
            // 
            this.button02Hide.Location = new System.Drawing.Point(627, 511);
            this.button02Hide.Name = "button02Hide";
            this.button02Hide.Size = new System.Drawing.Size(65, 40);
            this.button02Hide.TabIndex = 81;
            this.button02Hide.Text = "HIDE";
            this.button02Hide.UseVisualStyleBackColor = true;
            this.button02Hide.Click += new System.EventHandler(this.button01236Hide_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(17, 54);
            this.dataGridView2.MultiSelect = false;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Size = new System.Drawing.Size(909, 434);
            this.dataGridView2.TabIndex = 71;
            this.dataGridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView2.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView012_CellDoubleClick);
            this.dataGridView2.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView2.SelectionChanged += new System.EventHandler(this.dataGridView012346_SelectionChanged);
            // 
            // butt02ADD
            // 
            this.butt02ADD.Location = new System.Drawing.Point(698, 511);
            this.butt02ADD.Name = "butt02ADD";
            this.butt02ADD.Size = new System.Drawing.Size(65, 40);
            this.butt02ADD.TabIndex = 70;
            this.butt02ADD.Text = "ADD";
            this.butt02ADD.UseVisualStyleBackColor = true;
            this.butt02ADD.Click += new System.EventHandler(this.butt02ADD_Click);
            // 
            // combo02AlcoholContent
            // 
            this.combo02AlcoholContent.FormattingEnabled = true;
            this.combo02AlcoholContent.Location = new System.Drawing.Point(587, 16);
            this.combo02AlcoholContent.Name = "combo02AlcoholContent";
            this.combo02AlcoholContent.Size = new System.Drawing.Size(133, 21);
            this.combo02AlcoholContent.TabIndex = 69;
            this.combo02AlcoholContent.Text = "ALCOHOL CONTENT";
            this.combo02AlcoholContent.SelectionChangeCommitted += new System.EventHandler(this.combo02_SelectionChangeCommitted);
            // 
            // combo02Origin
            // 
            this.combo02Origin.FormattingEnabled = true;
            this.combo02Origin.Location = new System.Drawing.Point(460, 16);
            this.combo02Origin.Name = "combo02Origin";
            this.combo02Origin.Size = new System.Drawing.Size(121, 21);
            this.combo02Origin.TabIndex = 68;
            this.combo02Origin.Text = "ORIGIN";
            this.combo02Origin.SelectionChangeCommitted += new System.EventHandler(this.combo02_SelectionChangeCommitted);
            // 
            // combo02Category
            // 
            this.combo02Category.FormattingEnabled = true;
            this.combo02Category.Location = new System.Drawing.Point(135, 16);
            this.combo02Category.Name = "combo02Category";
            this.combo02Category.Size = new System.Drawing.Size(152, 21);
            this.combo02Category.TabIndex = 67;
            this.combo02Category.Text = "CATEGORY";
            this.combo02Category.SelectionChangeCommitted += new System.EventHandler(this.combo02_SelectionChangeCommitted);
            // 
            // butt02DEL
            // 
            this.butt02DEL.Location = new System.Drawing.Point(840, 511);
            this.butt02DEL.Name = "butt02DEL";
            this.butt02DEL.Size = new System.Drawing.Size(75, 40);
            this.butt02DEL.TabIndex = 66;
            this.butt02DEL.Text = "DELETE SELECTED";
            this.butt02DEL.UseVisualStyleBackColor = true;
            this.butt02DEL.Click += new System.EventHandler(this.butt02DEL_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.butt01reset);
            this.tabPage2.Controls.Add(this.butt01P);
            this.tabPage2.Controls.Add(this.combo01Action);
            this.tabPage2.Controls.Add(this.combo01Variety);
            this.tabPage2.Controls.Add(this.button01Hide);
            this.tabPage2.Controls.Add(this.dataGridView1);
            this.tabPage2.Controls.Add(this.butt01ADD);
            this.tabPage2.Controls.Add(this.combo01AlcoholContent);
            this.tabPage2.Controls.Add(this.combo01Origin);
            this.tabPage2.Controls.Add(this.combo01Category);
            this.tabPage2.Controls.Add(this.butt01DEL);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(952, 610);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "RED";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // butt01reset
            // 
            this.butt01reset.FlatAppearance.BorderSize = 0;
            this.butt01reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt01reset.Location = new System.Drawing.Point(832, 38);
            this.butt01reset.Name = "butt01reset";
            this.butt01reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt01reset.Size = new System.Drawing.Size(94, 16);
            this.butt01reset.TabIndex = 88;
            this.butt01reset.TabStop = false;
            this.butt01reset.Text = "Column size reset";
            this.butt01reset.UseCompatibleTextRendering = true;
            this.butt01reset.UseVisualStyleBackColor = true;
            this.butt01reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt01P
            // 
            this.butt01P.Location = new System.Drawing.Point(769, 511);
            this.butt01P.Name = "butt01P";
            this.butt01P.Size = new System.Drawing.Size(65, 40);
            this.butt01P.TabIndex = 87;
            this.butt01P.Text = "PRINT";
            this.butt01P.UseVisualStyleBackColor = true;
            this.butt01P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt01P_MouseUp);
            // 
            // combo01Action
            // 
            this.combo01Action.FormattingEnabled = true;
            this.combo01Action.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.combo01Action.Location = new System.Drawing.Point(18, 16);
            this.combo01Action.Name = "combo01Action";
            this.combo01Action.Size = new System.Drawing.Size(95, 21);
            this.combo01Action.TabIndex = 86;
            this.combo01Action.Tag = "NEW CHAT";
            this.combo01Action.Text = "ALL";
            this.combo01Action.SelectionChangeCommitted += new System.EventHandler(this.combo01236Action_SelectionChangeCommitted);
            // 
            // combo01Variety
            // 
            this.combo01Variety.FormattingEnabled = true;
            this.combo01Variety.Location = new System.Drawing.Point(296, 16);
            this.combo01Variety.Name = "combo01Variety";
            this.combo01Variety.Size = new System.Drawing.Size(158, 21);
            this.combo01Variety.TabIndex = 85;
            this.combo01Variety.Text = "VARIETY";
            this.combo01Variety.SelectionChangeCommitted += new System.EventHandler(this.combo01_SelectionChangeCommitted);
            // 
            // button01Hide
            // 
            this.button01Hide.Location = new System.Drawing.Point(627, 512);
            this.button01Hide.Name = "button01Hide";
            this.button01Hide.Size = new System.Drawing.Size(65, 40);
            this.button01Hide.TabIndex = 80;
            this.button01Hide.Text = "HIDE";
            this.button01Hide.UseVisualStyleBackColor = true;
            this.button01Hide.Click += new System.EventHandler(this.button01236Hide_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(17, 54);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(909, 434);
            this.dataGridView1.TabIndex = 64;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView012_CellDoubleClick);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView1.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView0_ColumnHeaderMouseDoubleClick);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView012346_SelectionChanged);
            // 
            // butt01ADD
            // 
            this.butt01ADD.Location = new System.Drawing.Point(698, 512);
            this.butt01ADD.Name = "butt01ADD";
            this.butt01ADD.Size = new System.Drawing.Size(65, 40);
            this.butt01ADD.TabIndex = 61;
            this.butt01ADD.Text = "ADD";
            this.butt01ADD.UseVisualStyleBackColor = true;
            this.butt01ADD.Click += new System.EventHandler(this.butt01ADD_Click);
            // 
            // combo01AlcoholContent
            // 
            this.combo01AlcoholContent.FormattingEnabled = true;
            this.combo01AlcoholContent.Location = new System.Drawing.Point(587, 16);
            this.combo01AlcoholContent.Name = "combo01AlcoholContent";
            this.combo01AlcoholContent.Size = new System.Drawing.Size(133, 21);
            this.combo01AlcoholContent.TabIndex = 60;
            this.combo01AlcoholContent.Text = "ALCOHOL CONTENT";
            this.combo01AlcoholContent.SelectionChangeCommitted += new System.EventHandler(this.combo01_SelectionChangeCommitted);
            // 
            // combo01Origin
            // 
            this.combo01Origin.FormattingEnabled = true;
            this.combo01Origin.Location = new System.Drawing.Point(460, 16);
            this.combo01Origin.Name = "combo01Origin";
            this.combo01Origin.Size = new System.Drawing.Size(121, 21);
            this.combo01Origin.TabIndex = 59;
            this.combo01Origin.Text = "ORIGIN";
            this.combo01Origin.SelectionChangeCommitted += new System.EventHandler(this.combo01_SelectionChangeCommitted);
            // 
            // combo01Category
            // 
            this.combo01Category.FormattingEnabled = true;
            this.combo01Category.Location = new System.Drawing.Point(135, 16);
            this.combo01Category.Name = "combo01Category";
            this.combo01Category.Size = new System.Drawing.Size(153, 21);
            this.combo01Category.TabIndex = 58;
            this.combo01Category.Text = "CATEGORY";
            this.combo01Category.SelectionChangeCommitted += new System.EventHandler(this.combo01_SelectionChangeCommitted);
            // 
            // butt01DEL
            // 
            this.butt01DEL.Location = new System.Drawing.Point(840, 511);
            this.butt01DEL.Name = "butt01DEL";
            this.butt01DEL.Size = new System.Drawing.Size(75, 40);
            this.butt01DEL.TabIndex = 57;
            this.butt01DEL.Text = "DELETE SELECTED";
            this.butt01DEL.UseVisualStyleBackColor = true;
            this.butt01DEL.Click += new System.EventHandler(this.butt01DEL_Click);
            // 
            // tabcontrol1
            // 
            this.tabcontrol1.Controls.Add(this.tabPage01);
            this.tabcontrol1.Controls.Add(this.tabPage2);
            this.tabcontrol1.Controls.Add(this.tabPage3);
            this.tabcontrol1.Controls.Add(this.tabPage4);
            this.tabcontrol1.Controls.Add(this.tabPage5);
            this.tabcontrol1.Controls.Add(this.tabPage6);
            this.tabcontrol1.Controls.Add(this.tabPage7);
            this.tabcontrol1.Controls.Add(this.tabTRANSPORT);
            this.tabcontrol1.Controls.Add(this.tabNOTIFICATIONS);
            this.tabcontrol1.Controls.Add(this.tabPage8);
            this.tabcontrol1.Controls.Add(this.tabPage10);
            this.tabcontrol1.Controls.Add(this.tabPage9);
            this.tabcontrol1.Controls.Add(this.tabPageA);
            this.tabcontrol1.Controls.Add(this.tabPage12);
            this.tabcontrol1.Controls.Add(this.tabPage11);
            this.tabcontrol1.Location = new System.Drawing.Point(16, 38);
            this.tabcontrol1.Name = "tabcontrol1";
            this.tabcontrol1.SelectedIndex = 1;
            this.tabcontrol1.Size = new System.Drawing.Size(960, 636);
            this.tabcontrol1.TabIndex = 12;
            this.tabcontrol1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabcontrol1.Click += new System.EventHandler(this.tabcontrol1_Click);
            this.tabcontrol1.Enter += new System.EventHandler(this.Enter_Enter);
            // 
            // tabPage01
            // 
            this.tabPage01.Controls.Add(this.label00MWNS);
            this.tabPage01.Controls.Add(this.butt00DEL);
            this.tabPage01.Controls.Add(this.butt00ADD);
            this.tabPage01.Controls.Add(this.combo00Variety);
            this.tabPage01.Controls.Add(this.combo00AlcoholContent);
            this.tabPage01.Controls.Add(this.combo00Origin);
            this.tabPage01.Controls.Add(this.combo00Category);
            this.tabPage01.Controls.Add(this.butt00reset);
            this.tabPage01.Controls.Add(this.butt00P);
            this.tabPage01.Controls.Add(this.combo00Action);
            this.tabPage01.Controls.Add(this.button00Hide);
            this.tabPage01.Controls.Add(this.dataGridView0);
            this.tabPage01.Location = new System.Drawing.Point(4, 22);
            this.tabPage01.Name = "tabPage01";
            this.tabPage01.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage01.Size = new System.Drawing.Size(952, 610);
            this.tabPage01.TabIndex = 13;
            this.tabPage01.Text = "WHITE WINE";
            this.tabPage01.ToolTipText = "Column size reset";
            this.tabPage01.UseVisualStyleBackColor = true;
            // 
            // label00MWNS
            // 
            this.label00MWNS.AutoSize = true;
            this.label00MWNS.Location = new System.Drawing.Point(740, 18);
            this.label00MWNS.Name = "label00MWNS";
            this.label00MWNS.Size = new System.Drawing.Size(182, 13);
            this.label00MWNS.TabIndex = 93;
            this.label00MWNS.Text = "* = Matching with notification settings";
            // 
            // butt00DEL
            // 
            this.butt00DEL.Location = new System.Drawing.Point(842, 511);
            this.butt00DEL.Name = "butt00DEL";
            this.butt00DEL.Size = new System.Drawing.Size(73, 40);
            this.butt00DEL.TabIndex = 92;
            this.butt00DEL.Text = "DELETE SELECTED";
            this.butt00DEL.UseVisualStyleBackColor = true;
            this.butt00DEL.Click += new System.EventHandler(this.butt00DEL_Click);
            // 
            // butt00ADD
            // 
            this.butt00ADD.Location = new System.Drawing.Point(700, 511);
            this.butt00ADD.Name = "butt00ADD";
            this.butt00ADD.Size = new System.Drawing.Size(65, 40);
            this.butt00ADD.TabIndex = 91;
            this.butt00ADD.Text = "ADD";
            this.butt00ADD.UseVisualStyleBackColor = true;
            this.butt00ADD.Click += new System.EventHandler(this.butt00ADD_Click);
            // 
            // combo00Variety
            // 
            this.combo00Variety.FormattingEnabled = true;
            this.combo00Variety.Location = new System.Drawing.Point(296, 16);
            this.combo00Variety.Name = "combo00Variety";
            this.combo00Variety.Size = new System.Drawing.Size(158, 21);
            this.combo00Variety.TabIndex = 90;
            this.combo00Variety.Text = "VARIETY";
            this.combo00Variety.SelectionChangeCommitted += new System.EventHandler(this.combo00_SelectionChangeCommitted);
            // 
            // combo00AlcoholContent
            // 
            this.combo00AlcoholContent.FormattingEnabled = true;
            this.combo00AlcoholContent.Location = new System.Drawing.Point(587, 16);
            this.combo00AlcoholContent.Name = "combo00AlcoholContent";
            this.combo00AlcoholContent.Size = new System.Drawing.Size(133, 21);
            this.combo00AlcoholContent.TabIndex = 89;
            this.combo00AlcoholContent.Text = "ALCOHOL CONTENT";
            this.combo00AlcoholContent.SelectionChangeCommitted += new System.EventHandler(this.combo00_SelectionChangeCommitted);
            // 
            // combo00Origin
            // 
            this.combo00Origin.FormattingEnabled = true;
            this.combo00Origin.Location = new System.Drawing.Point(460, 16);
            this.combo00Origin.Name = "combo00Origin";
            this.combo00Origin.Size = new System.Drawing.Size(121, 21);
            this.combo00Origin.TabIndex = 88;
            this.combo00Origin.Text = "ORIGIN";
            this.combo00Origin.SelectionChangeCommitted += new System.EventHandler(this.combo00_SelectionChangeCommitted);
            // 
            // combo00Category
            // 
            this.combo00Category.FormattingEnabled = true;
            this.combo00Category.Location = new System.Drawing.Point(135, 16);
            this.combo00Category.Name = "combo00Category";
            this.combo00Category.Size = new System.Drawing.Size(153, 21);
            this.combo00Category.TabIndex = 87;
            this.combo00Category.Text = "CATEGORY";
            this.combo00Category.SelectionChangeCommitted += new System.EventHandler(this.combo00_SelectionChangeCommitted);
            // 
            // butt00reset
            // 
            this.butt00reset.FlatAppearance.BorderSize = 0;
            this.butt00reset.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.butt00reset.Location = new System.Drawing.Point(832, 38);
            this.butt00reset.Name = "butt00reset";
            this.butt00reset.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.butt00reset.Size = new System.Drawing.Size(94, 16);
            this.butt00reset.TabIndex = 86;
            this.butt00reset.TabStop = false;
            this.butt00reset.Text = "Column size reset";
            this.butt00reset.UseCompatibleTextRendering = true;
            this.butt00reset.UseVisualStyleBackColor = true;
            this.butt00reset.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt012346reset_Click);
            // 
            // butt00P
            // 
            this.butt00P.Location = new System.Drawing.Point(771, 511);
            this.butt00P.Name = "butt00P";
            this.butt00P.Size = new System.Drawing.Size(65, 40);
            this.butt00P.TabIndex = 83;
            this.butt00P.Text = "PRINT";
            this.butt00P.UseVisualStyleBackColor = true;
            this.butt00P.MouseUp += new System.Windows.Forms.MouseEventHandler(this.butt00P_MouseUp);
            // 
            // combo00Action
            // 
            this.combo00Action.FormattingEnabled = true;
            this.combo00Action.Items.AddRange(new object[] {
            "ALL",
            "MY",
            "NOT MY"});
            this.combo00Action.Location = new System.Drawing.Point(18, 16);
            this.combo00Action.Name = "combo00Action";
            this.combo00Action.Size = new System.Drawing.Size(95, 21);
            this.combo00Action.TabIndex = 85;
            this.combo00Action.Tag = "NEW CHAT";
            this.combo00Action.Text = "ALL";
            this.combo00Action.SelectionChangeCommitted += new System.EventHandler(this.combo01236Action_SelectionChangeCommitted);
            // 
            // button00Hide
            // 
            this.button00Hide.Location = new System.Drawing.Point(629, 511);
            this.button00Hide.Name = "button00Hide";
            this.button00Hide.Size = new System.Drawing.Size(65, 40);
            this.button00Hide.TabIndex = 83;
            this.button00Hide.Text = "HIDE";
            this.button00Hide.UseVisualStyleBackColor = true;
            this.button00Hide.Click += new System.EventHandler(this.button01236Hide_Click);
            // 
            // dataGridView0
            // 
            this.dataGridView0.AllowUserToAddRows = false;
            this.dataGridView0.AllowUserToDeleteRows = false;
            this.dataGridView0.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView0.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView0.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView0.Location = new System.Drawing.Point(17, 54);
            this.dataGridView0.MultiSelect = false;
            this.dataGridView0.Name = "dataGridView0";
            this.dataGridView0.RowHeadersVisible = false;
            this.dataGridView0.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.dataGridView0.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView0.Size = new System.Drawing.Size(909, 434);
            this.dataGridView0.TabIndex = 0;
            this.dataGridView0.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView01234_CellClick);
            this.dataGridView0.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView012_CellDoubleClick);
            this.dataGridView0.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView0123456_CellFormatting);
            this.dataGridView0.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView0_ColumnHeaderMouseDoubleClick);
            this.dataGridView0.SelectionChanged += new System.EventHandler(this.dataGridView012346_SelectionChanged);
            // 
            // tabTRANSPORT
            // 
            this.tabTRANSPORT.Location = new System.Drawing.Point(4, 22);
            this.tabTRANSPORT.Name = "tabTRANSPORT";
            this.tabTRANSPORT.Size = new System.Drawing.Size(952, 610);
            this.tabTRANSPORT.TabIndex = 15;
            this.tabTRANSPORT.Text = "TRANSPORT";
            this.tabTRANSPORT.UseVisualStyleBackColor = true;
            // 
            // tabNOTIFICATIONS
            // 
            this.tabNOTIFICATIONS.Location = new System.Drawing.Point(4, 22);
            this.tabNOTIFICATIONS.Name = "tabNOTIFICATIONS";
            this.tabNOTIFICATIONS.Size = new System.Drawing.Size(952, 610);
            this.tabNOTIFICATIONS.TabIndex = 16;
            this.tabNOTIFICATIONS.Text = "NOTIFICATIONS";
            this.tabNOTIFICATIONS.UseVisualStyleBackColor = true;
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.buttonUG_CN);
            this.tabPage12.Controls.Add(this.buttonUG_RU);
            this.tabPage12.Controls.Add(this.buttonUG_IT);
            this.tabPage12.Controls.Add(this.buttonUG_FR);
            this.tabPage12.Controls.Add(this.buttonUG_ES);
            this.tabPage12.Controls.Add(this.buttonUG_DE);
            this.tabPage12.Controls.Add(this.buttonUG_EN);
            this.tabPage12.Controls.Add(this.label27);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(952, 610);
            this.tabPage12.TabIndex = 17;
            this.tabPage12.Text = "USER GUIDE";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // buttonUG_CN
            // 
            this.buttonUG_CN.Location = new System.Drawing.Point(45, 241);
            this.buttonUG_CN.Name = "buttonUG_CN";
            this.buttonUG_CN.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_CN.TabIndex = 7;
            this.buttonUG_CN.Text = "CN - 中文-";
            this.buttonUG_CN.UseVisualStyleBackColor = true;
            this.buttonUG_CN.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_RU
            // 
            this.buttonUG_RU.Location = new System.Drawing.Point(45, 212);
            this.buttonUG_RU.Name = "buttonUG_RU";
            this.buttonUG_RU.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_RU.TabIndex = 6;
            this.buttonUG_RU.Text = "RU – русски";
            this.buttonUG_RU.UseVisualStyleBackColor = true;
            this.buttonUG_RU.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_IT
            // 
            this.buttonUG_IT.Location = new System.Drawing.Point(45, 183);
            this.buttonUG_IT.Name = "buttonUG_IT";
            this.buttonUG_IT.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_IT.TabIndex = 5;
            this.buttonUG_IT.Text = "IT – italiano";
            this.buttonUG_IT.UseVisualStyleBackColor = true;
            this.buttonUG_IT.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_FR
            // 
            this.buttonUG_FR.Location = new System.Drawing.Point(45, 154);
            this.buttonUG_FR.Name = "buttonUG_FR";
            this.buttonUG_FR.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_FR.TabIndex = 4;
            this.buttonUG_FR.Text = "FR – français";
            this.buttonUG_FR.UseVisualStyleBackColor = true;
            this.buttonUG_FR.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_ES
            // 
            this.buttonUG_ES.Location = new System.Drawing.Point(45, 125);
            this.buttonUG_ES.Name = "buttonUG_ES";
            this.buttonUG_ES.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_ES.TabIndex = 3;
            this.buttonUG_ES.Text = "ES – español";
            this.buttonUG_ES.UseVisualStyleBackColor = true;
            this.buttonUG_ES.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_DE
            // 
            this.buttonUG_DE.Location = new System.Drawing.Point(45, 96);
            this.buttonUG_DE.Name = "buttonUG_DE";
            this.buttonUG_DE.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_DE.TabIndex = 2;
            this.buttonUG_DE.Text = "DE – deutsch";
            this.buttonUG_DE.UseVisualStyleBackColor = true;
            this.buttonUG_DE.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // buttonUG_EN
            // 
            this.buttonUG_EN.Location = new System.Drawing.Point(45, 67);
            this.buttonUG_EN.Name = "buttonUG_EN";
            this.buttonUG_EN.Size = new System.Drawing.Size(297, 23);
            this.buttonUG_EN.TabIndex = 1;
            this.buttonUG_EN.Text = "EN – english ";
            this.buttonUG_EN.UseVisualStyleBackColor = true;
            this.buttonUG_EN.Click += new System.EventHandler(this.buttonUG_Click);
            // 
            // Testx
            // 
            this.Testx.Location = new System.Drawing.Point(217, 7);
            this.Testx.Name = "Testx";
            this.Testx.Size = new System.Drawing.Size(75, 23);
            this.Testx.TabIndex = 101;
            this.Testx.Text = "Test";
            this.Testx.Visible = false;
            this.Testx.Click += new System.EventHandler(this.Test_Click);
            // 
            // buttrefresh
            // 
            this.buttrefresh.Location = new System.Drawing.Point(848, 0);
            this.buttrefresh.Name = "buttrefresh";
            this.buttrefresh.Size = new System.Drawing.Size(135, 26);
            this.buttrefresh.TabIndex = 17;
            this.buttrefresh.Text = "REFRESH";
            this.buttrefresh.UseVisualStyleBackColor = true;
            this.buttrefresh.Click += new System.EventHandler(this.buttrefresh_Click);
            // 
            // lversion
            // 
            this.lversion.AutoSize = true;
            this.lversion.BackColor = System.Drawing.Color.Transparent;
            this.lversion.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lversion.Location = new System.Drawing.Point(918, 658);
            this.lversion.Name = "lversion";
            this.lversion.Size = new System.Drawing.Size(41, 13);
            this.lversion.TabIndex = 18;
            this.lversion.Text = "label17";
            // 
            // labrequests
            // 
            this.labrequests.AutoSize = true;
            this.labrequests.BackColor = System.Drawing.SystemColors.Window;
            this.labrequests.Font = new System.Drawing.Font("Palatino Linotype", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labrequests.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.labrequests.Location = new System.Drawing.Point(479, 630);
            this.labrequests.Name = "labrequests";
            this.labrequests.Size = new System.Drawing.Size(62, 17);
            this.labrequests.TabIndex = 79;
            this.labrequests.Text = "Inquiries_";
            // 
            // laboffers
            // 
            this.laboffers.AutoSize = true;
            this.laboffers.BackColor = System.Drawing.SystemColors.Window;
            this.laboffers.Font = new System.Drawing.Font("Palatino Linotype", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.laboffers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.laboffers.Location = new System.Drawing.Point(357, 630);
            this.laboffers.Name = "laboffers";
            this.laboffers.Size = new System.Drawing.Size(48, 17);
            this.laboffers.TabIndex = 78;
            this.laboffers.Text = "Offers_";
            // 
            // lblrequests
            // 
            this.lblrequests.AutoSize = true;
            this.lblrequests.BackColor = System.Drawing.SystemColors.Window;
            this.lblrequests.Font = new System.Drawing.Font("Arial Rounded MT Bold", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblrequests.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(79)))), ((int)(((byte)(83)))));
            this.lblrequests.Location = new System.Drawing.Point(539, 624);
            this.lblrequests.Name = "lblrequests";
            this.lblrequests.Size = new System.Drawing.Size(65, 24);
            this.lblrequests.TabIndex = 76;
            this.lblrequests.Text = "počet";
            // 
            // lbloffers
            // 
            this.lbloffers.AutoSize = true;
            this.lbloffers.BackColor = System.Drawing.SystemColors.Window;
            this.lbloffers.Font = new System.Drawing.Font("Arial Rounded MT Bold", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbloffers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(74)))), ((int)(((byte)(79)))), ((int)(((byte)(83)))));
            this.lbloffers.Location = new System.Drawing.Point(403, 624);
            this.lbloffers.Name = "lbloffers";
            this.lbloffers.Size = new System.Drawing.Size(65, 24);
            this.lbloffers.TabIndex = 75;
            this.lbloffers.Text = "počet";
            // 
            // menulogo
            // 
            this.menulogo.BackColor = System.Drawing.Color.White;
            this.menulogo.Image = global::QuameLin.Properties.Resources.logo_miratra45;
            this.menulogo.ImageLocation = "";
            this.menulogo.Location = new System.Drawing.Point(34, 574);
            this.menulogo.Name = "menulogo";
            this.menulogo.Size = new System.Drawing.Size(48, 81);
            this.menulogo.TabIndex = 77;
            this.menulogo.TabStop = false;
            this.menulogo.Tag = " ";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::QuameLin.Properties.Resources.miratra;
            this.pictureBox1.ImageLocation = "";
            this.pictureBox1.Location = new System.Drawing.Point(16, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(53, 17);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 80;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = " ";
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // buttonChat
            // 
            this.buttonChat.Location = new System.Drawing.Point(775, 0);
            this.buttonChat.Name = "buttonChat";
            this.buttonChat.Size = new System.Drawing.Size(71, 26);
            this.buttonChat.TabIndex = 82;
            this.buttonChat.Text = "Chat Admin";
            this.buttonChat.UseVisualStyleBackColor = true;
            this.buttonChat.Click += new System.EventHandler(this.buttonChat_Click);
            // 
            // buttLogin0
            // 
            this.buttLogin0.Location = new System.Drawing.Point(703, 0);
            this.buttLogin0.Name = "buttLogin0";
            this.buttLogin0.Size = new System.Drawing.Size(71, 26);
            this.buttLogin0.TabIndex = 83;
            this.buttLogin0.Text = "LOGIN";
            this.buttLogin0.UseVisualStyleBackColor = true;
            this.buttLogin0.Click += new System.EventHandler(this.buttLogin0_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(438, 7);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 84;
            this.button3.TabStop = false;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // CheckUpdate
            // 
            this.CheckUpdate.Location = new System.Drawing.Point(821, 657);
            this.CheckUpdate.Name = "CheckUpdate";
            this.CheckUpdate.Size = new System.Drawing.Size(87, 19);
            this.CheckUpdate.TabIndex = 87;
            this.CheckUpdate.Text = "Check Update";
            this.CheckUpdate.UseVisualStyleBackColor = true;
            this.CheckUpdate.Visible = false;
            this.CheckUpdate.Click += new System.EventHandler(this.CheckUpdate_Click);
            // 
            // labelDbVersion
            // 
            this.labelDbVersion.AutoSize = true;
            this.labelDbVersion.Location = new System.Drawing.Point(344, 315);
            this.labelDbVersion.Name = "labelDbVersion";
            this.labelDbVersion.Size = new System.Drawing.Size(59, 13);
            this.labelDbVersion.TabIndex = 125;
            this.labelDbVersion.Text = "DbVersion:";
            // 
            // Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 678);
            this.Controls.Add(this.Testx);
            this.Controls.Add(this.CheckUpdate);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.buttLogin0);
            this.Controls.Add(this.buttonChat);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labrequests);
            this.Controls.Add(this.lblrequests);
            this.Controls.Add(this.laboffers);
            this.Controls.Add(this.menulogo);
            this.Controls.Add(this.lbloffers);
            this.Controls.Add(this.lversion);
            this.Controls.Add(this.buttrefresh);
            this.Controls.Add(this.vyvojtest);
            this.Controls.Add(this.labelname);
            this.Controls.Add(this.tabcontrol1);
            this.DoubleBuffered = true;
            this.Location = new System.Drawing.Point(-6, 20);
            this.Name = "Menu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "miratra client";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Menu_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Menu_FormClosed);
            this.Load += new System.EventHandler(this.Menu_Load);
            this.SizeChanged += new System.EventHandler(this.Menu_SizeChanged);
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.groupBoxOptionDetail.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.tabPageA.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView6)).EndInit();
            this.tabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView5)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView4)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabcontrol1.ResumeLayout(false);
            this.tabPage01.ResumeLayout(false);
            this.tabPage01.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView0)).EndInit();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menulogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelname;
        private System.Windows.Forms.Label vyvojtest;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.Label labelProtocol;
        private System.Windows.Forms.Label textDatabase;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboCDatabase;
        private System.Windows.Forms.CheckBox checkautobager_onoff;
        private System.Windows.Forms.CheckBox checkcheckAutoRefreshWindow;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textDir;
        private System.Windows.Forms.GroupBox groupBoxOptionDetail;
        private System.Windows.Forms.Button buttOptionszrus;
        private System.Windows.Forms.Button buttOptionsvytvor;
        private System.Windows.Forms.Button buttOptionsnahraj;
        private System.Windows.Forms.Button buttOptionsnatianhi;
        private System.Windows.Forms.Button buttOptionsbager;
        private System.Windows.Forms.Button buttonCreateAllBager;
        private System.Windows.Forms.TextBox textUTCrequestC;
        private System.Windows.Forms.TextBox textUTCoffer;
        private System.Windows.Forms.TextBox textUTCrequest;
        private System.Windows.Forms.TextBox textUTCofferC;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.Button button5print;
        private System.Windows.Forms.TabPage tabPageA;
        private System.Windows.Forms.Button button6print;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkforwarder;
        private System.Windows.Forms.Button button6nofifilter;
        private System.Windows.Forms.CheckBox checkcustomer;
        private System.Windows.Forms.CheckBox checksupplier;
        private System.Windows.Forms.CheckBox checkautomaticnewofferrequestnotification;
        private System.Windows.Forms.Button buttregister;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkPolicy;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox combo09Contry;
        private System.Windows.Forms.Label labeloldpassword;
        private System.Windows.Forms.TextBox textoldpassword;
        private System.Windows.Forms.TextBox textac_no;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox texttw_reg_no;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textstatutar;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textaccisenumber;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textvat;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textphone;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textpasswordconfirm;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textpassword;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textemail;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textname;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textaddress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textweb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textCompanyname;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttlogout;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.ListView listView8;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Button butt06reset;
        private System.Windows.Forms.Button butt06P;
        private System.Windows.Forms.ComboBox combo06Action;
        private System.Windows.Forms.ComboBox combo06Variety;
        private System.Windows.Forms.Button button06Hide;
        private System.Windows.Forms.ComboBox wineconc06;
        private System.Windows.Forms.DataGridView dataGridView6;
        private System.Windows.Forms.Button butt06ADD;
        private System.Windows.Forms.ComboBox combo06AlcoholContent;
        private System.Windows.Forms.ComboBox combo06Origin;
        private System.Windows.Forms.ComboBox combo06Category;
        private System.Windows.Forms.Button butt06DEL;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.Button butt05reset;
        private System.Windows.Forms.Button butt05P;
        private System.Windows.Forms.Button butt05DEL;
        private System.Windows.Forms.DataGridView dataGridView5;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button butt04reset;
        private System.Windows.Forms.Button butt04P;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckedListBox checkedListBox04cVarietyO;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckedListBox checkedListBox04cVarietyR;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckedListBox checkedListBox04cVarietyW;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.ComboBox combo04AlcoholContent;
        private System.Windows.Forms.ComboBox combo04Origin;
        private System.Windows.Forms.CheckBox checkBasicForSparkling;
        private System.Windows.Forms.DataGridView dataGridView4;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button butt03reset;
        private System.Windows.Forms.Button butt03P;
        private System.Windows.Forms.ComboBox combo03Action;
        private System.Windows.Forms.Button button03Hide;
        private System.Windows.Forms.ComboBox combo03Product_Concentrate;
        private System.Windows.Forms.Button butt03ADD;
        private System.Windows.Forms.Button butt03DEL;
        private System.Windows.Forms.DataGridView dataGridView3;
        private System.Windows.Forms.ComboBox combo03Packaging;
        private System.Windows.Forms.ComboBox combo03Origin;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button butt02reset;
        private System.Windows.Forms.Button butt02P;
        private System.Windows.Forms.ComboBox combo02Action;
        private System.Windows.Forms.ComboBox combo02Variety;
        private System.Windows.Forms.Button button02Hide;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Button butt02ADD;
        private System.Windows.Forms.ComboBox combo02AlcoholContent;
        private System.Windows.Forms.ComboBox combo02Origin;
        private System.Windows.Forms.ComboBox combo02Category;
        private System.Windows.Forms.Button butt02DEL;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button butt01reset;
        private System.Windows.Forms.Button butt01P;
        private System.Windows.Forms.ComboBox combo01Action;
        private System.Windows.Forms.ComboBox combo01Variety;
        private System.Windows.Forms.Button button01Hide;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button butt01ADD;
        private System.Windows.Forms.ComboBox combo01AlcoholContent;
        private System.Windows.Forms.ComboBox combo01Origin;
        private System.Windows.Forms.ComboBox combo01Category;
        private System.Windows.Forms.Button butt01DEL;
        private System.Windows.Forms.TabControl tabcontrol1;
        private System.Windows.Forms.TabPage tabPage01;
        private System.Windows.Forms.Label label00MWNS;
        private System.Windows.Forms.Button butt00DEL;
        private System.Windows.Forms.Button butt00ADD;
        private System.Windows.Forms.ComboBox combo00Variety;
        private System.Windows.Forms.ComboBox combo00AlcoholContent;
        private System.Windows.Forms.ComboBox combo00Origin;
        private System.Windows.Forms.ComboBox combo00Category;
        private System.Windows.Forms.Button butt00reset;
        private System.Windows.Forms.Button butt00P;
        private System.Windows.Forms.ComboBox combo00Action;
        private System.Windows.Forms.Button button00Hide;
        private System.Windows.Forms.DataGridView dataGridView0;
        private System.Windows.Forms.TabPage tabTRANSPORT;
        private System.Windows.Forms.TabPage tabNOTIFICATIONS;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.Button buttonUG_CN;
        private System.Windows.Forms.Button buttonUG_RU;
        private System.Windows.Forms.Button buttonUG_IT;
        private System.Windows.Forms.Button buttonUG_FR;
        private System.Windows.Forms.Button buttonUG_ES;
        private System.Windows.Forms.Button buttonUG_DE;
        private System.Windows.Forms.Button buttonUG_EN;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Button Testx;
        private System.Windows.Forms.Button buttrefresh;
        private System.Windows.Forms.Label lversion;
        private System.Windows.Forms.Label labrequests;
        private System.Windows.Forms.Label laboffers;
        private System.Windows.Forms.Label lblrequests;
        private System.Windows.Forms.Label lbloffers;
        private System.Windows.Forms.PictureBox menulogo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button buttonChat;
        private System.Windows.Forms.Button buttLogin0;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button CheckUpdate;
        private System.Windows.Forms.Label labelDbVersion;
    }
}
