namespace Talrelor.DALLENOR
{
	partial class AutoLoader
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
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoLoader));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cms_lv_instrumentscan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_setsftfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_visualidentify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_setserialnumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ViewHeaderInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Verification = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.serviceModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_about = new System.Windows.Forms.ToolStripMenuItem();
            this.ofd_firmwarefilename = new System.Windows.Forms.OpenFileDialog();
            this.pb_loadfirmware = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.pb_cancel = new System.Windows.Forms.Button();
            this.lbl_info = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dc_Selected = new System.Data.DataColumn();
            this.dc_Instrument = new System.Data.DataColumn();
            this.dc_Status = new System.Data.DataColumn();
            this.dc_SerialNumber = new System.Data.DataColumn();
            this.dc_IPAddress = new System.Data.DataColumn();
            this.dc_InstrumentVersion = new System.Data.DataColumn();
            this.dc_FileVersion = new System.Data.DataColumn();
            this.dc_InstrumentChecksum = new System.Data.DataColumn();
            this.dc_FileChecksum = new System.Data.DataColumn();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.selectedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.instrumentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iPAddressDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.instrumentVersionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileVersionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.instrumentChecksumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fileChecksumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms_lv_instrumentscan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // cms_lv_instrumentscan
            // 
            this.cms_lv_instrumentscan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_setsftfile,
            this.toolStripSeparator1,
            this.tsmi_visualidentify,
            this.tsmi_setserialnumber,
            this.tsmi_ViewHeaderInformation,
            this.tsmi_Verification,
            this.toolStripSeparator2,
            this.serviceModeToolStripMenuItem,
            this.tsmi_about});
            this.cms_lv_instrumentscan.Name = "contextMenuStrip1";
            resources.ApplyResources(this.cms_lv_instrumentscan, "cms_lv_instrumentscan");
            this.cms_lv_instrumentscan.Opening += new System.ComponentModel.CancelEventHandler(this.cms_lv_instrumentscan_Opening);
            // 
            // tsmi_setsftfile
            // 
            this.tsmi_setsftfile.Name = "tsmi_setsftfile";
            resources.ApplyResources(this.tsmi_setsftfile, "tsmi_setsftfile");
            this.tsmi_setsftfile.Click += new System.EventHandler(this.tsmi_setsftfile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsmi_visualidentify
            // 
            this.tsmi_visualidentify.Name = "tsmi_visualidentify";
            resources.ApplyResources(this.tsmi_visualidentify, "tsmi_visualidentify");
            this.tsmi_visualidentify.Click += new System.EventHandler(this.tsmi_visualidentify_Click);
            // 
            // tsmi_setserialnumber
            // 
            this.tsmi_setserialnumber.Name = "tsmi_setserialnumber";
            resources.ApplyResources(this.tsmi_setserialnumber, "tsmi_setserialnumber");
            this.tsmi_setserialnumber.Click += new System.EventHandler(this.tsmi_setserialnumber_Click);
            // 
            // tsmi_ViewHeaderInformation
            // 
            this.tsmi_ViewHeaderInformation.Name = "tsmi_ViewHeaderInformation";
            resources.ApplyResources(this.tsmi_ViewHeaderInformation, "tsmi_ViewHeaderInformation");
            this.tsmi_ViewHeaderInformation.Click += new System.EventHandler(this.tsmi_ViewHeaderInformation_Click);
            // 
            // tsmi_Verification
            // 
            this.tsmi_Verification.Checked = true;
            this.tsmi_Verification.CheckOnClick = true;
            this.tsmi_Verification.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmi_Verification.Name = "tsmi_Verification";
            resources.ApplyResources(this.tsmi_Verification, "tsmi_Verification");
            this.tsmi_Verification.Click += new System.EventHandler(this.tsmi_Verification_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // serviceModeToolStripMenuItem
            // 
            this.serviceModeToolStripMenuItem.Name = "serviceModeToolStripMenuItem";
            resources.ApplyResources(this.serviceModeToolStripMenuItem, "serviceModeToolStripMenuItem");
            this.serviceModeToolStripMenuItem.Click += new System.EventHandler(this.serviceModeToolStripMenuItem_Click);
            // 
            // tsmi_about
            // 
            this.tsmi_about.Name = "tsmi_about";
            resources.ApplyResources(this.tsmi_about, "tsmi_about");
            this.tsmi_about.Click += new System.EventHandler(this.tsmi_about_Click);
            // 
            // ofd_firmwarefilename
            // 
            resources.ApplyResources(this.ofd_firmwarefilename, "ofd_firmwarefilename");
            // 
            // pb_loadfirmware
            // 
            resources.ApplyResources(this.pb_loadfirmware, "pb_loadfirmware");
            this.pb_loadfirmware.Name = "pb_loadfirmware";
            this.pb_loadfirmware.UseVisualStyleBackColor = true;
            this.pb_loadfirmware.Click += new System.EventHandler(this.pb_loadfirmware_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pb_cancel
            // 
            resources.ApplyResources(this.pb_cancel, "pb_cancel");
            this.pb_cancel.Name = "pb_cancel";
            this.pb_cancel.UseVisualStyleBackColor = true;
            this.pb_cancel.Click += new System.EventHandler(this.pb_cancel_Click);
            // 
            // lbl_info
            // 
            resources.ApplyResources(this.lbl_info, "lbl_info");
            this.lbl_info.Name = "lbl_info";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.ReshowDelay = 500;
            this.toolTip1.ShowAlways = true;
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dc_Selected,
            this.dc_Instrument,
            this.dc_Status,
            this.dc_SerialNumber,
            this.dc_IPAddress,
            this.dc_InstrumentVersion,
            this.dc_FileVersion,
            this.dc_InstrumentChecksum,
            this.dc_FileChecksum});
            this.dataTable1.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {"IP Address"}, true)});
            this.dataTable1.PrimaryKey = new System.Data.DataColumn[] { this.dc_IPAddress };
            this.dataTable1.TableName = "Table1";
            // 
            // dc_Selected
            // 
            this.dc_Selected.Caption = "";
            this.dc_Selected.ColumnName = "Selected";
            this.dc_Selected.DataType = typeof(bool);
            this.dc_Selected.DefaultValue = false;
            // 
            // dc_Instrument
            // 
            this.dc_Instrument.Caption = "Instrument";
            this.dc_Instrument.ColumnName = "Instrument";
            // 
            // dc_Status
            // 
            this.dc_Status.Caption = "Status";
            this.dc_Status.ColumnName = "Status";
            // 
            // dc_SerialNumber
            // 
            this.dc_SerialNumber.Caption = "Serial Number";
            this.dc_SerialNumber.ColumnName = "Serial Number";
            // 
            // dc_IPAddress
            // 
            this.dc_IPAddress.AllowDBNull = false;
            this.dc_IPAddress.Caption = "IP Address";
            this.dc_IPAddress.ColumnName = "IP Address";
            // 
            // dc_InstrumentVersion
            // 
            this.dc_InstrumentVersion.ColumnName = "Instrument Version";
            // 
            // dc_FileVersion
            // 
            this.dc_FileVersion.ColumnName = "File Version";
            // 
            // dc_InstrumentChecksum
            // 
            this.dc_InstrumentChecksum.ColumnName = "Instrument Checksum";
            // 
            // dc_FileChecksum
            // 
            this.dc_FileChecksum.ColumnName = "File Checksum";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedDataGridViewCheckBoxColumn,
            this.instrumentDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn,
            this.serialNumberDataGridViewTextBoxColumn,
            this.iPAddressDataGridViewTextBoxColumn,
            this.instrumentVersionDataGridViewTextBoxColumn,
            this.fileVersionDataGridViewTextBoxColumn,
            this.instrumentChecksumDataGridViewTextBoxColumn,
            this.fileChecksumDataGridViewTextBoxColumn});
            this.dataGridView1.ContextMenuStrip = this.cms_lv_instrumentscan;
            this.dataGridView1.DataMember = "Table1";
            this.dataGridView1.DataSource = this.dataSet1;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // selectedDataGridViewCheckBoxColumn
            // 
            this.selectedDataGridViewCheckBoxColumn.DataPropertyName = "Selected";
            this.selectedDataGridViewCheckBoxColumn.FalseValue = "false";
            resources.ApplyResources(this.selectedDataGridViewCheckBoxColumn, "selectedDataGridViewCheckBoxColumn");
            this.selectedDataGridViewCheckBoxColumn.Name = "selectedDataGridViewCheckBoxColumn";
            this.selectedDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.selectedDataGridViewCheckBoxColumn.TrueValue = "true";
            // 
            // instrumentDataGridViewTextBoxColumn
            // 
            this.instrumentDataGridViewTextBoxColumn.DataPropertyName = "Instrument";
            resources.ApplyResources(this.instrumentDataGridViewTextBoxColumn, "instrumentDataGridViewTextBoxColumn");
            this.instrumentDataGridViewTextBoxColumn.Name = "instrumentDataGridViewTextBoxColumn";
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "Status";
            resources.ApplyResources(this.statusDataGridViewTextBoxColumn, "statusDataGridViewTextBoxColumn");
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            // 
            // serialNumberDataGridViewTextBoxColumn
            // 
            this.serialNumberDataGridViewTextBoxColumn.DataPropertyName = "Serial Number";
            resources.ApplyResources(this.serialNumberDataGridViewTextBoxColumn, "serialNumberDataGridViewTextBoxColumn");
            this.serialNumberDataGridViewTextBoxColumn.Name = "serialNumberDataGridViewTextBoxColumn";
            // 
            // iPAddressDataGridViewTextBoxColumn
            // 
            this.iPAddressDataGridViewTextBoxColumn.DataPropertyName = "IP Address";
            resources.ApplyResources(this.iPAddressDataGridViewTextBoxColumn, "iPAddressDataGridViewTextBoxColumn");
            this.iPAddressDataGridViewTextBoxColumn.Name = "iPAddressDataGridViewTextBoxColumn";
            // 
            // instrumentVersionDataGridViewTextBoxColumn
            // 
            this.instrumentVersionDataGridViewTextBoxColumn.DataPropertyName = "Instrument Version";
            resources.ApplyResources(this.instrumentVersionDataGridViewTextBoxColumn, "instrumentVersionDataGridViewTextBoxColumn");
            this.instrumentVersionDataGridViewTextBoxColumn.Name = "instrumentVersionDataGridViewTextBoxColumn";
            // 
            // fileVersionDataGridViewTextBoxColumn
            // 
            this.fileVersionDataGridViewTextBoxColumn.DataPropertyName = "File Version";
            resources.ApplyResources(this.fileVersionDataGridViewTextBoxColumn, "fileVersionDataGridViewTextBoxColumn");
            this.fileVersionDataGridViewTextBoxColumn.Name = "fileVersionDataGridViewTextBoxColumn";
            // 
            // instrumentChecksumDataGridViewTextBoxColumn
            // 
            this.instrumentChecksumDataGridViewTextBoxColumn.DataPropertyName = "Instrument Checksum";
            resources.ApplyResources(this.instrumentChecksumDataGridViewTextBoxColumn, "instrumentChecksumDataGridViewTextBoxColumn");
            this.instrumentChecksumDataGridViewTextBoxColumn.Name = "instrumentChecksumDataGridViewTextBoxColumn";
            // 
            // fileChecksumDataGridViewTextBoxColumn
            // 
            this.fileChecksumDataGridViewTextBoxColumn.DataPropertyName = "File Checksum";
            resources.ApplyResources(this.fileChecksumDataGridViewTextBoxColumn, "fileChecksumDataGridViewTextBoxColumn");
            this.fileChecksumDataGridViewTextBoxColumn.Name = "fileChecksumDataGridViewTextBoxColumn";
            // 
            // AutoLoader
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(234)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.lbl_info);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pb_cancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pb_loadfirmware);
            this.MaximizeBox = false;
            this.Name = "AutoLoader";
            this.ShowIcon = false;
            this.cms_lv_instrumentscan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.OpenFileDialog ofd_firmwarefilename;
        private System.Windows.Forms.Button pb_loadfirmware;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button pb_cancel;
        private System.Windows.Forms.ContextMenuStrip cms_lv_instrumentscan;
        private System.Windows.Forms.ToolStripMenuItem tsmi_setsftfile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmi_visualidentify;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmi_about;
        private System.Windows.Forms.Label lbl_info;
        private System.Windows.Forms.ToolStripMenuItem tsmi_setserialnumber;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dc_Instrument;
        private System.Data.DataColumn dc_Status;
        private System.Data.DataColumn dc_SerialNumber;
        private System.Data.DataColumn dc_IPAddress;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Data.DataColumn dc_Selected;
        private System.Data.DataColumn dc_InstrumentVersion;
        private System.Data.DataColumn dc_FileVersion;
        private System.Data.DataColumn dc_InstrumentChecksum;
        private System.Data.DataColumn dc_FileChecksum;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn instrumentDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNumberDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iPAddressDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn instrumentVersionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileVersionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn instrumentChecksumDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileChecksumDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem tsmi_ViewHeaderInformation;
        private System.Windows.Forms.ToolStripMenuItem tsmi_Verification;
        private System.Windows.Forms.ToolStripMenuItem serviceModeToolStripMenuItem;
	}
}
