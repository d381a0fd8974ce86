namespace Talrelor.DALLENOR
{
    partial class ServiceMessageBox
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
            this.lbl_password = new System.Windows.Forms.Label();
            this.tb_password = new System.Windows.Forms.TextBox();
            this.pb_ok = new System.Windows.Forms.Button();
            this.pb_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_password
            // 
            this.lbl_password.AutoSize = true;
            this.lbl_password.Location = new System.Drawing.Point(12, 15);
            this.lbl_password.Name = "lbl_password";
            this.lbl_password.Size = new System.Drawing.Size(136, 13);
            this.lbl_password.TabIndex = 0;
            this.lbl_password.Text = "Service mode password:";
            // 
            // tb_password
            // 
            this.tb_password.Location = new System.Drawing.Point(15, 35);
            this.tb_password.Name = "tb_password";
            this.tb_password.PasswordChar = '*';
            this.tb_password.Size = new System.Drawing.Size(235, 20);
            this.tb_password.TabIndex = 1;
            // 
            // pb_ok
            // 
            this.pb_ok.Location = new System.Drawing.Point(94, 70);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(75, 23);
            this.pb_ok.TabIndex = 2;
            this.pb_ok.Text = "OK";
            this.pb_ok.UseVisualStyleBackColor = true;
            this.pb_ok.Click += new System.EventHandler(this.pb_ok_Click);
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
            // ServiceMessageBox
            // 
            this.AcceptButton = this.pb_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pb_cancel;
            this.ClientSize = new System.Drawing.Size(264, 105);
            this.Controls.Add(this.pb_cancel);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.tb_password);
            this.Controls.Add(this.lbl_password);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Service Mode";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_password;
        private System.Windows.Forms.TextBox tb_password;
        private System.Windows.Forms.Button pb_ok;
        private System.Windows.Forms.Button pb_cancel;
    }
}
