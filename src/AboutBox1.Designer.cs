namespace Talrelor.DALLENOR
{
    partial class AboutBox1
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
            this.lbl_productname = new System.Windows.Forms.Label();
            this.lbl_version = new System.Windows.Forms.Label();
            this.pb_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_productname
            // 
            this.lbl_productname.AutoSize = true;
            this.lbl_productname.Location = new System.Drawing.Point(12, 15);
            this.lbl_productname.Name = "lbl_productname";
            this.lbl_productname.Size = new System.Drawing.Size(0, 13);
            this.lbl_productname.TabIndex = 0;
            // 
            // lbl_version
            // 
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(12, 40);
            this.lbl_version.Name = "lbl_version";
            this.lbl_version.Size = new System.Drawing.Size(0, 13);
            this.lbl_version.TabIndex = 1;
            // 
            // pb_ok
            // 
            this.pb_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pb_ok.Location = new System.Drawing.Point(177, 70);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(75, 23);
            this.pb_ok.TabIndex = 2;
            this.pb_ok.Text = "OK";
            this.pb_ok.UseVisualStyleBackColor = true;
            // 
            // AboutBox1
            // 
            this.AcceptButton = this.pb_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pb_ok;
            this.ClientSize = new System.Drawing.Size(264, 105);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.lbl_version);
            this.Controls.Add(this.lbl_productname);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_productname;
        private System.Windows.Forms.Label lbl_version;
        private System.Windows.Forms.Button pb_ok;
    }
}
