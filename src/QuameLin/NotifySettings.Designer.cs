namespace QuameLin
{
    partial class NotifySettings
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
            this.tabControlWC = new System.Windows.Forms.TabControl();
            this.tabPageW = new System.Windows.Forms.TabPage();
            this.tabControlGV = new System.Windows.Forms.TabControl();
            this.tabPageG = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewGenerig = new System.Windows.Forms.DataGridView();
            this.tabPageV = new System.Windows.Forms.TabPage();
            this.dataGridViewVarietalwine = new System.Windows.Forms.DataGridView();
            this.radioo = new System.Windows.Forms.RadioButton();
            this.radior = new System.Windows.Forms.RadioButton();
            this.radiow = new System.Windows.Forms.RadioButton();
            this.tabPageC = new System.Windows.Forms.TabPage();
            this.checkBoxNsellerconcentrateRed = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerconcentrateWhite = new System.Windows.Forms.CheckBox();
            this.checkBoxNsellerconcentrateRecitified = new System.Windows.Forms.CheckBox();
            this.radioButtonSeller = new System.Windows.Forms.RadioButton();
            this.radioButtonBuyer = new System.Windows.Forms.RadioButton();
            this.checkactive = new System.Windows.Forms.CheckBox();
            this.checksnchat = new System.Windows.Forms.CheckBox();
            this.checksnemail = new System.Windows.Forms.CheckBox();
            this.tabControlWC.SuspendLayout();
            this.tabPageW.SuspendLayout();
            this.tabControlGV.SuspendLayout();
            this.tabPageG.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGenerig)).BeginInit();
            this.tabPageV.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVarietalwine)).BeginInit();
            this.tabPageC.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlWC
            // 
            this.tabControlWC.Controls.Add(this.tabPageW);
            this.tabControlWC.Controls.Add(this.tabPageC);
            this.tabControlWC.Location = new System.Drawing.Point(3, 26);
            this.tabControlWC.Name = "tabControlWC";
            this.tabControlWC.SelectedIndex = 0;
            this.tabControlWC.Size = new System.Drawing.Size(862, 541);
            this.tabControlWC.TabIndex = 1;
            this.tabControlWC.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageW
            // 
            this.tabPageW.Controls.Add(this.tabControlGV);
            this.tabPageW.Controls.Add(this.radioo);
            this.tabPageW.Controls.Add(this.radior);
            this.tabPageW.Controls.Add(this.radiow);
            this.tabPageW.Location = new System.Drawing.Point(4, 22);
            this.tabPageW.Name = "tabPageW";
            this.tabPageW.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageW.Size = new System.Drawing.Size(854, 515);
            this.tabPageW.TabIndex = 0;
            this.tabPageW.Text = "Wine";
            this.tabPageW.UseVisualStyleBackColor = true;
            this.tabPageW.Leave += new System.EventHandler(this.tabPageW_Leave);
            // 
            // tabControlGV
            // 
            this.tabControlGV.Controls.Add(this.tabPageG);
            this.tabControlGV.Controls.Add(this.tabPageV);
            this.tabControlGV.Location = new System.Drawing.Point(3, 26);
            this.tabControlGV.Name = "tabControlGV";
            this.tabControlGV.SelectedIndex = 0;
            this.tabControlGV.Size = new System.Drawing.Size(837, 474);
            this.tabControlGV.TabIndex = 7;
            this.tabControlGV.SelectedIndexChanged += new System.EventHandler(this.tabControl3_SelectedIndexChanged);
            // 
            // tabPageG
            // 
            this.tabPageG.Controls.Add(this.label1);
            this.tabPageG.Controls.Add(this.dataGridViewGenerig);
            this.tabPageG.Location = new System.Drawing.Point(4, 22);
            this.tabPageG.Name = "tabPageG";
            this.tabPageG.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageG.Size = new System.Drawing.Size(829, 448);
            this.tabPageG.TabIndex = 0;
            this.tabPageG.Text = "Generic";
            this.tabPageG.UseVisualStyleBackColor = true;
            this.tabPageG.Leave += new System.EventHandler(this.tabPageG_Leave);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(344, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(327, 309);
            this.label1.TabIndex = 2;
            // 
            // dataGridViewGenerig
            // 
            this.dataGridViewGenerig.AllowUserToAddRows = false;
            this.dataGridViewGenerig.AllowUserToDeleteRows = false;
            this.dataGridViewGenerig.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridViewGenerig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGenerig.Location = new System.Drawing.Point(9, 6);
            this.dataGridViewGenerig.MultiSelect = false;
            this.dataGridViewGenerig.Name = "dataGridViewGenerig";
            this.dataGridViewGenerig.RowHeadersVisible = false;
            this.dataGridViewGenerig.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewGenerig.Size = new System.Drawing.Size(276, 436);
            this.dataGridViewGenerig.TabIndex = 1;
            this.dataGridViewGenerig.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGenerig_CellContentClick);
            // 
            // tabPageV
            // 
            this.tabPageV.Controls.Add(this.dataGridViewVarietalwine);
            this.tabPageV.Location = new System.Drawing.Point(4, 22);
            this.tabPageV.Name = "tabPageV";
            this.tabPageV.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageV.Size = new System.Drawing.Size(829, 448);
            this.tabPageV.TabIndex = 1;
            this.tabPageV.Text = "Varietal wine";
            this.tabPageV.UseVisualStyleBackColor = true;
            this.tabPageV.Leave += new System.EventHandler(this.tabPageV_Leave);
            // 
            // dataGridViewVarietalwine
            // 
            this.dataGridViewVarietalwine.AllowUserToAddRows = false;
            this.dataGridViewVarietalwine.AllowUserToDeleteRows = false;
            this.dataGridViewVarietalwine.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridViewVarietalwine.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewVarietalwine.EnableHeadersVisualStyles = false;
            this.dataGridViewVarietalwine.Location = new System.Drawing.Point(6, 6);
            this.dataGridViewVarietalwine.MultiSelect = false;
            this.dataGridViewVarietalwine.Name = "dataGridViewVarietalwine";
            this.dataGridViewVarietalwine.RowHeadersVisible = false;
            this.dataGridViewVarietalwine.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewVarietalwine.Size = new System.Drawing.Size(817, 436);
            this.dataGridViewVarietalwine.TabIndex = 5;
            this.dataGridViewVarietalwine.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewVarietalwine_CellContentClick);
            this.dataGridViewVarietalwine.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewVarietalwine_CellContentClick);
            this.dataGridViewVarietalwine.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewVarietalwine_CellFormatting);
            this.dataGridViewVarietalwine.MouseLeave += new System.EventHandler(this.dataGridViewVarietalwine_MouseLeave);
            this.dataGridViewVarietalwine.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridViewVarietalwine_MouseMove);
            // 
            // radioo
            // 
            this.radioo.AutoSize = true;
            this.radioo.Location = new System.Drawing.Point(119, 6);
            this.radioo.Name = "radioo";
            this.radioo.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radioo.Size = new System.Drawing.Size(50, 17);
            this.radioo.TabIndex = 6;
            this.radioo.Text = "Rose";
            this.radioo.UseVisualStyleBackColor = true;
            this.radioo.CheckedChanged += new System.EventHandler(this.radioo_CheckedChanged);
            // 
            // radior
            // 
            this.radior.AutoSize = true;
            this.radior.Location = new System.Drawing.Point(68, 6);
            this.radior.Name = "radior";
            this.radior.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radior.Size = new System.Drawing.Size(45, 17);
            this.radior.TabIndex = 5;
            this.radior.Text = "Red";
            this.radior.UseVisualStyleBackColor = true;
            this.radior.CheckedChanged += new System.EventHandler(this.radior_CheckedChanged);
            // 
            // radiow
            // 
            this.radiow.AutoSize = true;
            this.radiow.Checked = true;
            this.radiow.Location = new System.Drawing.Point(11, 6);
            this.radiow.Name = "radiow";
            this.radiow.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radiow.Size = new System.Drawing.Size(53, 17);
            this.radiow.TabIndex = 4;
            this.radiow.TabStop = true;
            this.radiow.Text = "White";
            this.radiow.UseVisualStyleBackColor = true;
            this.radiow.CheckedChanged += new System.EventHandler(this.radiow_CheckedChanged);
            // 
            // tabPageC
            // 
            this.tabPageC.Controls.Add(this.checkBoxNsellerconcentrateRed);
            this.tabPageC.Controls.Add(this.checkBoxNsellerconcentrateWhite);
            this.tabPageC.Controls.Add(this.checkBoxNsellerconcentrateRecitified);
            this.tabPageC.Location = new System.Drawing.Point(4, 22);
            this.tabPageC.Name = "tabPageC";
            this.tabPageC.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageC.Size = new System.Drawing.Size(854, 515);
            this.tabPageC.TabIndex = 1;
            this.tabPageC.Text = "Concentrate";
            this.tabPageC.UseVisualStyleBackColor = true;
            this.tabPageC.Leave += new System.EventHandler(this.tabPageC_Leave);
            // 
            // checkBoxNsellerconcentrateRed
            // 
            this.checkBoxNsellerconcentrateRed.Location = new System.Drawing.Point(32, 59);
            this.checkBoxNsellerconcentrateRed.Name = "checkBoxNsellerconcentrateRed";
            this.checkBoxNsellerconcentrateRed.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateRed.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateRed.TabIndex = 102;
            this.checkBoxNsellerconcentrateRed.Text = "RED";
            this.checkBoxNsellerconcentrateRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateRed.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerconcentrateWhite
            // 
            this.checkBoxNsellerconcentrateWhite.Location = new System.Drawing.Point(32, 44);
            this.checkBoxNsellerconcentrateWhite.Name = "checkBoxNsellerconcentrateWhite";
            this.checkBoxNsellerconcentrateWhite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateWhite.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateWhite.TabIndex = 101;
            this.checkBoxNsellerconcentrateWhite.Text = "WHITE";
            this.checkBoxNsellerconcentrateWhite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateWhite.UseVisualStyleBackColor = true;
            // 
            // checkBoxNsellerconcentrateRecitified
            // 
            this.checkBoxNsellerconcentrateRecitified.Location = new System.Drawing.Point(32, 29);
            this.checkBoxNsellerconcentrateRecitified.Name = "checkBoxNsellerconcentrateRecitified";
            this.checkBoxNsellerconcentrateRecitified.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkBoxNsellerconcentrateRecitified.Size = new System.Drawing.Size(94, 16);
            this.checkBoxNsellerconcentrateRecitified.TabIndex = 100;
            this.checkBoxNsellerconcentrateRecitified.Text = "RECITIFIED";
            this.checkBoxNsellerconcentrateRecitified.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxNsellerconcentrateRecitified.UseVisualStyleBackColor = true;
            // 
            // radioButtonSeller
            // 
            this.radioButtonSeller.AutoSize = true;
            this.radioButtonSeller.Location = new System.Drawing.Point(66, 2);
            this.radioButtonSeller.Name = "radioButtonSeller";
            this.radioButtonSeller.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radioButtonSeller.Size = new System.Drawing.Size(64, 17);
            this.radioButtonSeller.TabIndex = 2;
            this.radioButtonSeller.Text = "Inquiries";
            this.radioButtonSeller.UseVisualStyleBackColor = true;
            this.radioButtonSeller.CheckedChanged += new System.EventHandler(this.radioButtonSeller_CheckedChanged);
            // 
            // radioButtonBuyer
            // 
            this.radioButtonBuyer.AutoSize = true;
            this.radioButtonBuyer.Checked = true;
            this.radioButtonBuyer.Location = new System.Drawing.Point(7, 2);
            this.radioButtonBuyer.Name = "radioButtonBuyer";
            this.radioButtonBuyer.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.radioButtonBuyer.Size = new System.Drawing.Size(53, 17);
            this.radioButtonBuyer.TabIndex = 3;
            this.radioButtonBuyer.TabStop = true;
            this.radioButtonBuyer.Text = "Offers";
            this.radioButtonBuyer.UseVisualStyleBackColor = true;
            this.radioButtonBuyer.CheckedChanged += new System.EventHandler(this.radioButtonBuyer_CheckedChanged);
            // 
            // checkactive
            // 
            this.checkactive.Location = new System.Drawing.Point(171, 3);
            this.checkactive.Name = "checkactive";
            this.checkactive.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checkactive.Size = new System.Drawing.Size(59, 18);
            this.checkactive.TabIndex = 6;
            this.checkactive.Text = "Active";
            this.checkactive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkactive.UseVisualStyleBackColor = true;
            this.checkactive.CheckedChanged += new System.EventHandler(this.checkactive_CheckedChanged);
            // 
            // checksnchat
            // 
            this.checksnchat.Location = new System.Drawing.Point(272, 2);
            this.checksnchat.Name = "checksnchat";
            this.checksnchat.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checksnchat.Size = new System.Drawing.Size(148, 18);
            this.checksnchat.TabIndex = 7;
            this.checksnchat.Text = "Send notifications to chat";
            this.checksnchat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checksnchat.UseVisualStyleBackColor = true;
            // 
            // checksnemail
            // 
            this.checksnemail.Location = new System.Drawing.Point(467, 3);
            this.checksnemail.Name = "checksnemail";
            this.checksnemail.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.checksnemail.Size = new System.Drawing.Size(152, 18);
            this.checksnemail.TabIndex = 8;
            this.checksnemail.Text = "Send notifications to email";
            this.checksnemail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checksnemail.UseVisualStyleBackColor = true;
            // 
            // NotifySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(869, 581);
            this.Controls.Add(this.checksnemail);
            this.Controls.Add(this.checksnchat);
            this.Controls.Add(this.checkactive);
            this.Controls.Add(this.radioButtonBuyer);
            this.Controls.Add(this.radioButtonSeller);
            this.Controls.Add(this.tabControlWC);
            this.MinimizeBox = false;
            this.Name = "NotifySettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Notification Settings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NotifySettings_FormClosed);
            this.Shown += new System.EventHandler(this.NotifySettings_Shown);
            this.SizeChanged += new System.EventHandler(this.NotifySettings_SizeChanged);
            this.tabControlWC.ResumeLayout(false);
            this.tabPageW.ResumeLayout(false);
            this.tabPageW.PerformLayout();
            this.tabControlGV.ResumeLayout(false);
            this.tabPageG.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGenerig)).EndInit();
            this.tabPageV.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVarietalwine)).EndInit();
            this.tabPageC.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TabControl tabControlWC;
        private System.Windows.Forms.TabPage tabPageW;
        private System.Windows.Forms.TabPage tabPageC;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateRed;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateWhite;
        private System.Windows.Forms.CheckBox checkBoxNsellerconcentrateRecitified;
        private System.Windows.Forms.RadioButton radioButtonSeller;
        private System.Windows.Forms.RadioButton radioButtonBuyer;
        private System.Windows.Forms.TabControl tabControlGV;
        private System.Windows.Forms.TabPage tabPageG;
        private System.Windows.Forms.DataGridView dataGridViewGenerig;
        private System.Windows.Forms.TabPage tabPageV;
        private System.Windows.Forms.RadioButton radioo;
        private System.Windows.Forms.RadioButton radior;
        private System.Windows.Forms.RadioButton radiow;
        private System.Windows.Forms.DataGridView dataGridViewVarietalwine;
        private System.Windows.Forms.CheckBox checkactive;
        private System.Windows.Forms.CheckBox checksnchat;
        private System.Windows.Forms.CheckBox checksnemail;
        private System.Windows.Forms.Label label1;
    }
}
