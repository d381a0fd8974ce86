namespace Talrelor.DALLENOR
{
    partial class SelectSFTFile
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
            this.lbl_files = new System.Windows.Forms.Label();
            this.lb_files = new System.Windows.Forms.ListBox();
            this.pb_ok = new System.Windows.Forms.Button();
            this.pb_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_files
            // 
            this.lbl_files.AutoSize = true;
            this.lbl_files.Location = new System.Drawing.Point(12, 9);
            this.lbl_files.Name = "lbl_files";
            this.lbl_files.Size = new System.Drawing.Size(180, 13);
            this.lbl_files.TabIndex = 0;
            this.lbl_files.Text = "Select the firmware file to load:";
            // 
            // lb_files
            // 
            this.lb_files.FormattingEnabled = true;
            this.lb_files.HorizontalScrollbar = true;
            this.lb_files.Location = new System.Drawing.Point(15, 28);
            this.lb_files.Name = "lb_files";
            this.lb_files.Size = new System.Drawing.Size(457, 121);
            this.lb_files.TabIndex = 1;
            // 
            // pb_ok
            // 
            this.pb_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pb_ok.Location = new System.Drawing.Point(316, 160);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(75, 23);
            this.pb_ok.TabIndex = 2;
            this.pb_ok.Text = "OK";
            this.pb_ok.UseVisualStyleBackColor = true;
            // 
            // pb_cancel
            // 
            this.pb_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pb_cancel.Location = new System.Drawing.Point(397, 160);
            this.pb_cancel.Name = "pb_cancel";
            this.pb_cancel.Size = new System.Drawing.Size(75, 23);
            this.pb_cancel.TabIndex = 3;
            this.pb_cancel.Text = "Cancel";
            this.pb_cancel.UseVisualStyleBackColor = true;
            // 
            // SelectSFTFile
            // 
            this.AcceptButton = this.pb_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pb_cancel;
            this.ClientSize = new System.Drawing.Size(484, 195);
            this.Controls.Add(this.pb_cancel);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.lb_files);
            this.Controls.Add(this.lbl_files);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSFTFile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Firmware File";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_files;
        private System.Windows.Forms.ListBox lb_files;
        private System.Windows.Forms.Button pb_ok;
        private System.Windows.Forms.Button pb_cancel;
    }
}
