namespace QuameLin
{
  partial class Detail_Validity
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
      this.label4 = new System.Windows.Forms.Label();
      this.textvalid_until = new System.Windows.Forms.TextBox();
      this.detail = new System.Windows.Forms.Panel();
      this.ButtonCancel = new System.Windows.Forms.Button();
      this.ButtSubmit = new System.Windows.Forms.Button();
      this.monthCalendarvalid_until = new System.Windows.Forms.MonthCalendar();
      this.detail.SuspendLayout();
      this.SuspendLayout();
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(11, 10);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(55, 13);
      this.label4.TabIndex = 84;
      this.label4.Text = "VALIDITY";
      // 
      // textvalid_until
      // 
      this.textvalid_until.Location = new System.Drawing.Point(77, 7);
      this.textvalid_until.Name = "textvalid_until";
      this.textvalid_until.ReadOnly = true;
      this.textvalid_until.Size = new System.Drawing.Size(67, 20);
      this.textvalid_until.TabIndex = 85;
      // 
      // detail
      // 
      this.detail.BackColor = System.Drawing.Color.WhiteSmoke;
      this.detail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.detail.Controls.Add(this.textvalid_until);
      this.detail.Controls.Add(this.label4);
      this.detail.Location = new System.Drawing.Point(12, 13);
      this.detail.Name = "detail";
      this.detail.Size = new System.Drawing.Size(153, 37);
      this.detail.TabIndex = 1;
      // 
      // ButtonCancel
      // 
      this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.ButtonCancel.Location = new System.Drawing.Point(12, 69);
      this.ButtonCancel.Name = "ButtonCancel";
      this.ButtonCancel.Size = new System.Drawing.Size(75, 40);
      this.ButtonCancel.TabIndex = 87;
      this.ButtonCancel.Text = "BACK";
      this.ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // ButtSubmit
      // 
      this.ButtSubmit.Location = new System.Drawing.Point(90, 69);
      this.ButtSubmit.Name = "ButtSubmit";
      this.ButtSubmit.Size = new System.Drawing.Size(75, 40);
      this.ButtSubmit.TabIndex = 88;
      this.ButtSubmit.Text = "SUBMIT";
      this.ButtSubmit.UseVisualStyleBackColor = true;
      this.ButtSubmit.Click += new System.EventHandler(this.ButtSubmit_Click);
      // 
      // monthCalendarvalid_until
      // 
      this.monthCalendarvalid_until.Location = new System.Drawing.Point(170, -4);
      this.monthCalendarvalid_until.Name = "monthCalendarvalid_until";
      this.monthCalendarvalid_until.TabIndex = 89;
      this.monthCalendarvalid_until.Tag = "*";
      this.monthCalendarvalid_until.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarvalid_until_DateSelected);
      // 
      // Detail_Validity
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.ButtonCancel;
      this.ClientSize = new System.Drawing.Size(325, 155);
      this.Controls.Add(this.monthCalendarvalid_until);
      this.Controls.Add(this.ButtSubmit);
      this.Controls.Add(this.ButtonCancel);
      this.Controls.Add(this.detail);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Detail_Validity";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Form1";
      this.Shown += new System.EventHandler(this.Detail_Validity_Shown);
      this.detail.ResumeLayout(false);
      this.detail.PerformLayout();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox textvalid_until;
    private System.Windows.Forms.Panel detail;
    private System.Windows.Forms.Button ButtonCancel;
    private System.Windows.Forms.Button ButtSubmit;
    private System.Windows.Forms.MonthCalendar monthCalendarvalid_until;
  }
}
