namespace Talrelor.DALLENOR
{
    partial class SetSerialNumber
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_serialnumber = new System.Windows.Forms.Label();
            this.tb_serialnumber = new System.Windows.Forms.TextBox();
            this.pb_ok = new System.Windows.Forms.Button();
            this.pb_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_serialnumber
            // 
            this.lbl_serialnumber.AutoSize = true;
            this.lbl_serialnumber.Location = new System.Drawing.Point(12, 15);
            this.lbl_serialnumber.Name = "lbl_serialnumber";
            this.lbl_serialnumber.Size = new System.Drawing.Size(76, 13);
            this.lbl_serialnumber.TabIndex = 0;
            this.lbl_serialnumber.Text = "Serial number:";
            // 
            // tb_serialnumber
            // 
            this.tb_serialnumber.Location = new System.Drawing.Point(15, 35);
            this.tb_serialnumber.Name = "tb_serialnumber";
            this.tb_serialnumber.Size = new System.Drawing.Size(235, 20);
            this.tb_serialnumber.TabIndex = 1;
            // 
            // pb_ok
            // 
            this.pb_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pb_ok.Location = new System.Drawing.Point(94, 70);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(75, 23);
            this.pb_ok.TabIndex = 2;
            this.pb_ok.Text = "OK";
            this.pb_ok.UseVisualStyleBackColor = true;
            // 
            // pb_cancel
            // 
            this.pb_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pb_cancel.Location = new System.Drawing.Point(175, 70);
            this.pb_cancel.Name = "pb_cancel";
            this.pb_cancel.Size = new System.Drawing.Size(75, 23);
            this.pb_cancel.TabIndex = 3;
            this.pb_cancel.Text = "Cancel";
            this.pb_cancel.UseVisualStyleBackColor = true;
            // 
            // SetSerialNumber
            // 
            this.AcceptButton = this.pb_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pb_cancel;
            this.ClientSize = new System.Drawing.Size(264, 105);
            this.Controls.Add(this.pb_cancel);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.tb_serialnumber);
            this.Controls.Add(this.lbl_serialnumber);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetSerialNumber";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Serial Number";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_serialnumber;
        private System.Windows.Forms.TextBox tb_serialnumber;
        private System.Windows.Forms.Button pb_ok;
        private System.Windows.Forms.Button pb_cancel;
    }
}
