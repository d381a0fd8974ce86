namespace Talrelor.DALLENOR
{
    partial class HeaderInformationForm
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
            this.tb_headers = new System.Windows.Forms.TextBox();
            this.pb_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tb_headers
            // 
            this.tb_headers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_headers.Location = new System.Drawing.Point(12, 12);
            this.tb_headers.Multiline = true;
            this.tb_headers.Name = "tb_headers";
            this.tb_headers.ReadOnly = true;
            this.tb_headers.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_headers.Size = new System.Drawing.Size(560, 300);
            this.tb_headers.TabIndex = 1;
            this.tb_headers.WordWrap = false;
            // 
            // pb_ok
            // 
            this.pb_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.pb_ok.Location = new System.Drawing.Point(497, 322);
            this.pb_ok.Name = "pb_ok";
            this.pb_ok.Size = new System.Drawing.Size(75, 23);
            this.pb_ok.TabIndex = 0;
            this.pb_ok.Text = "OK";
            this.pb_ok.UseVisualStyleBackColor = true;
            // 
            // HeaderInformationForm
            // 
            this.AcceptButton = this.pb_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.pb_ok;
            this.ClientSize = new System.Drawing.Size(584, 357);
            this.Controls.Add(this.pb_ok);
            this.Controls.Add(this.tb_headers);
            this.MinimizeBox = false;
            this.Name = "HeaderInformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Header Information";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tb_headers;
        private System.Windows.Forms.Button pb_ok;
    }
}
