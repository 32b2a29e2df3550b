namespace HObO
{
	partial class frmImportSite
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblGenComment;
		private System.Windows.Forms.Panel pnlImportType;
		private System.Windows.Forms.Panel pnlUpdateType;
		private System.Windows.Forms.ComboBox cboUpdateButFlagged;
		private System.Windows.Forms.ComboBox cboUpdateFlagged;
		private System.Windows.Forms.RadioButton rdoUpdateButFlagged;
		private System.Windows.Forms.RadioButton rdoUpdateFlagged;
		private System.Windows.Forms.RadioButton rdoUpdateAll;
		private System.Windows.Forms.ComboBox cboImportProp;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdImport;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button cmdGetSTFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button cmdGetWLFile;
		public System.Windows.Forms.TextBox txtWLInFile;
		private System.Windows.Forms.Label label13;
		public ImportField.Fieldcontrol ctlSiteComm;
		public ImportField.Fieldcontrol ctlSiteFlag;
		public ImportField.Fieldcontrol ctlSiteBOP;
		public ImportField.Fieldcontrol ctlSiteTOP;
		public ImportField.Fieldcontrol ctlSiteLSD;
		public ImportField.Fieldcontrol ctlSiteComNm;
		public ImportField.Fieldcontrol ctlSiteWellID;
		public ImportField.Fieldcontrol ctlSitePrj;
		public ImportField.Fieldcontrol ctlSiteYVal;
		public ImportField.Fieldcontrol ctlSiteXVal;
		public ImportField.Fieldcontrol ctlWLComm;
		public ImportField.Fieldcontrol ctlWLSecond;
		public ImportField.Fieldcontrol ctlWLPrim;
		public ImportField.Fieldcontrol ctlWLAlt;
		public ImportField.Fieldcontrol ctlWLDep;
		public ImportField.Fieldcontrol ctlWLDateTime;
		public ImportField.Fieldcontrol ctlWLWellID;
		public System.Windows.Forms.RichTextBox txtComment;
		public System.Windows.Forms.TextBox txtStInfile;
		public System.Windows.Forms.TextBox txtSiteSeparator;
		public System.Windows.Forms.TextBox txtWLSeparator;
		private System.Windows.Forms.Panel pnlSiteFile;
		private System.Windows.Forms.Panel pnlWLFile;
		public System.Windows.Forms.RadioButton rdoImpReplace;
		public System.Windows.Forms.RadioButton rdoImpUpdate;
		public System.Windows.Forms.RadioButton rdoImpNewOnly;
		private System.Windows.Forms.Label label4;
		public System.Windows.Forms.TextBox txtFlagSeperator;
		public ImportField.Fieldcontrol ctlWLWeight;
		public System.Windows.Forms.CheckBox chkSiteUseTab;
		public System.Windows.Forms.CheckBox chkWLUseTab;
		public System.Windows.Forms.CheckBox chkFlagsUseTab;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportSite));
			this.pnlSiteFile = new System.Windows.Forms.Panel();
			this.ctlSiteComm = new ImportField.Fieldcontrol();
			this.ctlSiteFlag = new ImportField.Fieldcontrol();
			this.ctlSiteBOP = new ImportField.Fieldcontrol();
			this.ctlSiteTOP = new ImportField.Fieldcontrol();
			this.ctlSiteLSD = new ImportField.Fieldcontrol();
			this.ctlSiteComNm = new ImportField.Fieldcontrol();
			this.ctlSiteWellID = new ImportField.Fieldcontrol();
			this.ctlSitePrj = new ImportField.Fieldcontrol();
			this.ctlSiteYVal = new ImportField.Fieldcontrol();
			this.ctlSiteXVal = new ImportField.Fieldcontrol();
			this.pnlWLFile = new System.Windows.Forms.Panel();
			this.ctlWLWeight = new ImportField.Fieldcontrol();
			this.ctlWLComm = new ImportField.Fieldcontrol();
			this.ctlWLSecond = new ImportField.Fieldcontrol();
			this.ctlWLPrim = new ImportField.Fieldcontrol();
			this.ctlWLAlt = new ImportField.Fieldcontrol();
			this.ctlWLDep = new ImportField.Fieldcontrol();
			this.ctlWLDateTime = new ImportField.Fieldcontrol();
			this.ctlWLWellID = new ImportField.Fieldcontrol();
			this.txtComment = new System.Windows.Forms.RichTextBox();
			this.lblGenComment = new System.Windows.Forms.Label();
			this.pnlImportType = new System.Windows.Forms.Panel();
			this.rdoImpReplace = new System.Windows.Forms.RadioButton();
			this.rdoImpUpdate = new System.Windows.Forms.RadioButton();
			this.rdoImpNewOnly = new System.Windows.Forms.RadioButton();
			this.pnlUpdateType = new System.Windows.Forms.Panel();
			this.cboUpdateButFlagged = new System.Windows.Forms.ComboBox();
			this.cboUpdateFlagged = new System.Windows.Forms.ComboBox();
			this.rdoUpdateButFlagged = new System.Windows.Forms.RadioButton();
			this.rdoUpdateFlagged = new System.Windows.Forms.RadioButton();
			this.rdoUpdateAll = new System.Windows.Forms.RadioButton();
			this.cboImportProp = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdImport = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.txtStInfile = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.cmdGetSTFile = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtSiteSeparator = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtWLSeparator = new System.Windows.Forms.TextBox();
			this.cmdGetWLFile = new System.Windows.Forms.Button();
			this.txtWLInFile = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtFlagSeperator = new System.Windows.Forms.TextBox();
			this.chkSiteUseTab = new System.Windows.Forms.CheckBox();
			this.chkWLUseTab = new System.Windows.Forms.CheckBox();
			this.chkFlagsUseTab = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.pnlSiteFile.SuspendLayout();
			this.pnlWLFile.SuspendLayout();
			this.pnlImportType.SuspendLayout();
			this.pnlUpdateType.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSiteFile
			// 
			this.pnlSiteFile.Controls.Add(this.label5);
			this.pnlSiteFile.Controls.Add(this.ctlSiteComm);
			this.pnlSiteFile.Controls.Add(this.ctlSiteFlag);
			this.pnlSiteFile.Controls.Add(this.ctlSiteBOP);
			this.pnlSiteFile.Controls.Add(this.ctlSiteTOP);
			this.pnlSiteFile.Controls.Add(this.ctlSiteLSD);
			this.pnlSiteFile.Controls.Add(this.ctlSiteComNm);
			this.pnlSiteFile.Controls.Add(this.ctlSiteWellID);
			this.pnlSiteFile.Controls.Add(this.ctlSitePrj);
			this.pnlSiteFile.Controls.Add(this.ctlSiteYVal);
			this.pnlSiteFile.Controls.Add(this.ctlSiteXVal);
			this.pnlSiteFile.Enabled = false;
			this.pnlSiteFile.Location = new System.Drawing.Point(1, 214);
			this.pnlSiteFile.Name = "pnlSiteFile";
			this.pnlSiteFile.Size = new System.Drawing.Size(350, 360);
			this.pnlSiteFile.TabIndex = 0;
			// 
			// ctlSiteComm
			// 
			this.ctlSiteComm.AlwaysChecked = false;
			this.ctlSiteComm.Checked = false;
			this.ctlSiteComm.FieldLabel = "Well comment field";
			this.ctlSiteComm.FieldValue = null;
			this.ctlSiteComm.Location = new System.Drawing.Point(14, 330);
			this.ctlSiteComm.Name = "ctlSiteComm";
			this.ctlSiteComm.Required = false;
			this.ctlSiteComm.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteComm.TabIndex = 9;
			this.ctlSiteComm.Tag = "NONPRJ";
			this.ctlSiteComm.UpdateValue = false;
			// 
			// ctlSiteFlag
			// 
			this.ctlSiteFlag.AlwaysChecked = false;
			this.ctlSiteFlag.Checked = false;
			this.ctlSiteFlag.FieldLabel = "Well flag field";
			this.ctlSiteFlag.FieldValue = null;
			this.ctlSiteFlag.Location = new System.Drawing.Point(13, 296);
			this.ctlSiteFlag.Name = "ctlSiteFlag";
			this.ctlSiteFlag.Required = false;
			this.ctlSiteFlag.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteFlag.TabIndex = 8;
			this.ctlSiteFlag.Tag = "NONPRJ";
			this.ctlSiteFlag.UpdateValue = false;
			// 
			// ctlSiteBOP
			// 
			this.ctlSiteBOP.AlwaysChecked = false;
			this.ctlSiteBOP.Checked = false;
			this.ctlSiteBOP.FieldLabel = "Bottom of perforation value field";
			this.ctlSiteBOP.FieldValue = null;
			this.ctlSiteBOP.Location = new System.Drawing.Point(13, 262);
			this.ctlSiteBOP.Name = "ctlSiteBOP";
			this.ctlSiteBOP.Required = false;
			this.ctlSiteBOP.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteBOP.TabIndex = 7;
			this.ctlSiteBOP.Tag = "NONPRJ";
			this.ctlSiteBOP.UpdateValue = false;
			// 
			// ctlSiteTOP
			// 
			this.ctlSiteTOP.AlwaysChecked = false;
			this.ctlSiteTOP.Checked = false;
			this.ctlSiteTOP.FieldLabel = "Top of perforation value field";
			this.ctlSiteTOP.FieldValue = null;
			this.ctlSiteTOP.Location = new System.Drawing.Point(13, 229);
			this.ctlSiteTOP.Name = "ctlSiteTOP";
			this.ctlSiteTOP.Required = false;
			this.ctlSiteTOP.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteTOP.TabIndex = 6;
			this.ctlSiteTOP.Tag = "NONPRJ";
			this.ctlSiteTOP.UpdateValue = false;
			// 
			// ctlSiteLSD
			// 
			this.ctlSiteLSD.AlwaysChecked = false;
			this.ctlSiteLSD.Checked = false;
			this.ctlSiteLSD.FieldLabel = "Land-surface altitude value field";
			this.ctlSiteLSD.FieldValue = null;
			this.ctlSiteLSD.Location = new System.Drawing.Point(14, 195);
			this.ctlSiteLSD.Name = "ctlSiteLSD";
			this.ctlSiteLSD.Required = false;
			this.ctlSiteLSD.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteLSD.TabIndex = 5;
			this.ctlSiteLSD.Tag = "NONPRJ";
			this.ctlSiteLSD.UpdateValue = false;
			// 
			// ctlSiteComNm
			// 
			this.ctlSiteComNm.AlwaysChecked = false;
			this.ctlSiteComNm.Checked = false;
			this.ctlSiteComNm.FieldLabel = "Common name field";
			this.ctlSiteComNm.FieldValue = null;
			this.ctlSiteComNm.Location = new System.Drawing.Point(13, 161);
			this.ctlSiteComNm.Name = "ctlSiteComNm";
			this.ctlSiteComNm.Required = false;
			this.ctlSiteComNm.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteComNm.TabIndex = 4;
			this.ctlSiteComNm.Tag = "NONPRJ";
			this.ctlSiteComNm.UpdateValue = false;
			// 
			// ctlSiteWellID
			// 
			this.ctlSiteWellID.AlwaysChecked = true;
			this.ctlSiteWellID.Checked = true;
			this.ctlSiteWellID.FieldLabel = "Well ID field";
			this.ctlSiteWellID.FieldValue = null;
			this.ctlSiteWellID.Location = new System.Drawing.Point(13, 128);
			this.ctlSiteWellID.Name = "ctlSiteWellID";
			this.ctlSiteWellID.Required = true;
			this.ctlSiteWellID.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteWellID.TabIndex = 3;
			this.ctlSiteWellID.Tag = "NONPRJ";
			this.ctlSiteWellID.UpdateValue = false;
			// 
			// ctlSitePrj
			// 
			this.ctlSitePrj.AlwaysChecked = false;
			this.ctlSitePrj.Checked = false;
			this.ctlSitePrj.FieldLabel = "XY projection";
			this.ctlSitePrj.FieldValue = null;
			this.ctlSitePrj.Location = new System.Drawing.Point(13, 95);
			this.ctlSitePrj.Name = "ctlSitePrj";
			this.ctlSitePrj.Required = true;
			this.ctlSitePrj.Size = new System.Drawing.Size(332, 27);
			this.ctlSitePrj.TabIndex = 2;
			this.ctlSitePrj.Tag = "PRJ";
			this.ctlSitePrj.UpdateValue = false;
			this.ctlSitePrj.CheckChanged += new System.EventHandler(this.ctlSitePrj_CheckChanged);
			// 
			// ctlSiteYVal
			// 
			this.ctlSiteYVal.AlwaysChecked = false;
			this.ctlSiteYVal.Checked = false;
			this.ctlSiteYVal.FieldLabel = "Y value field";
			this.ctlSiteYVal.FieldValue = null;
			this.ctlSiteYVal.Location = new System.Drawing.Point(13, 62);
			this.ctlSiteYVal.Name = "ctlSiteYVal";
			this.ctlSiteYVal.Required = true;
			this.ctlSiteYVal.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteYVal.TabIndex = 1;
			this.ctlSiteYVal.Tag = "NONPRJ";
			this.ctlSiteYVal.UpdateValue = false;
			this.ctlSiteYVal.CheckChanged += new System.EventHandler(this.ctlSiteYVal_CheckChanged);
			// 
			// ctlSiteXVal
			// 
			this.ctlSiteXVal.AlwaysChecked = false;
			this.ctlSiteXVal.Checked = false;
			this.ctlSiteXVal.FieldLabel = "X value field";
			this.ctlSiteXVal.FieldValue = null;
			this.ctlSiteXVal.Location = new System.Drawing.Point(13, 29);
			this.ctlSiteXVal.Name = "ctlSiteXVal";
			this.ctlSiteXVal.Required = true;
			this.ctlSiteXVal.Size = new System.Drawing.Size(332, 27);
			this.ctlSiteXVal.TabIndex = 0;
			this.ctlSiteXVal.Tag = "NONPRJ";
			this.ctlSiteXVal.UpdateValue = false;
			this.ctlSiteXVal.CheckChanged += new System.EventHandler(this.ctlSiteXVal_CheckChanged);
			// 
			// pnlWLFile
			// 
			this.pnlWLFile.Controls.Add(this.label6);
			this.pnlWLFile.Controls.Add(this.ctlWLWeight);
			this.pnlWLFile.Controls.Add(this.ctlWLComm);
			this.pnlWLFile.Controls.Add(this.ctlWLSecond);
			this.pnlWLFile.Controls.Add(this.ctlWLPrim);
			this.pnlWLFile.Controls.Add(this.ctlWLAlt);
			this.pnlWLFile.Controls.Add(this.ctlWLDep);
			this.pnlWLFile.Controls.Add(this.ctlWLDateTime);
			this.pnlWLFile.Controls.Add(this.ctlWLWellID);
			this.pnlWLFile.Enabled = false;
			this.pnlWLFile.Location = new System.Drawing.Point(351, 214);
			this.pnlWLFile.Name = "pnlWLFile";
			this.pnlWLFile.Size = new System.Drawing.Size(350, 291);
			this.pnlWLFile.TabIndex = 1;
			// 
			// ctlWLWeight
			// 
			this.ctlWLWeight.AlwaysChecked = false;
			this.ctlWLWeight.Checked = false;
			this.ctlWLWeight.FieldLabel = "WL weight field";
			this.ctlWLWeight.FieldValue = null;
			this.ctlWLWeight.Location = new System.Drawing.Point(6, 261);
			this.ctlWLWeight.Name = "ctlWLWeight";
			this.ctlWLWeight.Required = false;
			this.ctlWLWeight.Size = new System.Drawing.Size(332, 27);
			this.ctlWLWeight.TabIndex = 7;
			this.ctlWLWeight.UpdateValue = false;
			// 
			// ctlWLComm
			// 
			this.ctlWLComm.AlwaysChecked = false;
			this.ctlWLComm.Checked = false;
			this.ctlWLComm.FieldLabel = "WL comments field";
			this.ctlWLComm.FieldValue = null;
			this.ctlWLComm.Location = new System.Drawing.Point(6, 229);
			this.ctlWLComm.Name = "ctlWLComm";
			this.ctlWLComm.Required = false;
			this.ctlWLComm.Size = new System.Drawing.Size(332, 27);
			this.ctlWLComm.TabIndex = 6;
			this.ctlWLComm.UpdateValue = false;
			// 
			// ctlWLSecond
			// 
			this.ctlWLSecond.AlwaysChecked = false;
			this.ctlWLSecond.Checked = false;
			this.ctlWLSecond.FieldLabel = "WL secondary flag field";
			this.ctlWLSecond.FieldValue = null;
			this.ctlWLSecond.Location = new System.Drawing.Point(6, 195);
			this.ctlWLSecond.Name = "ctlWLSecond";
			this.ctlWLSecond.Required = false;
			this.ctlWLSecond.Size = new System.Drawing.Size(332, 27);
			this.ctlWLSecond.TabIndex = 5;
			this.ctlWLSecond.UpdateValue = false;
			// 
			// ctlWLPrim
			// 
			this.ctlWLPrim.AlwaysChecked = false;
			this.ctlWLPrim.Checked = false;
			this.ctlWLPrim.FieldLabel = "WL primary flag field";
			this.ctlWLPrim.FieldValue = null;
			this.ctlWLPrim.Location = new System.Drawing.Point(6, 161);
			this.ctlWLPrim.Name = "ctlWLPrim";
			this.ctlWLPrim.Required = false;
			this.ctlWLPrim.Size = new System.Drawing.Size(332, 27);
			this.ctlWLPrim.TabIndex = 4;
			this.ctlWLPrim.UpdateValue = false;
			// 
			// ctlWLAlt
			// 
			this.ctlWLAlt.AlwaysChecked = false;
			this.ctlWLAlt.Checked = false;
			this.ctlWLAlt.FieldLabel = "WL altitude value field";
			this.ctlWLAlt.FieldValue = null;
			this.ctlWLAlt.Location = new System.Drawing.Point(6, 128);
			this.ctlWLAlt.Name = "ctlWLAlt";
			this.ctlWLAlt.Required = true;
			this.ctlWLAlt.Size = new System.Drawing.Size(332, 27);
			this.ctlWLAlt.TabIndex = 3;
			this.ctlWLAlt.UpdateValue = false;
			// 
			// ctlWLDep
			// 
			this.ctlWLDep.AlwaysChecked = false;
			this.ctlWLDep.Checked = false;
			this.ctlWLDep.FieldLabel = "WL depth value field";
			this.ctlWLDep.FieldValue = null;
			this.ctlWLDep.Location = new System.Drawing.Point(6, 95);
			this.ctlWLDep.Name = "ctlWLDep";
			this.ctlWLDep.Required = true;
			this.ctlWLDep.Size = new System.Drawing.Size(332, 27);
			this.ctlWLDep.TabIndex = 2;
			this.ctlWLDep.UpdateValue = false;
			// 
			// ctlWLDateTime
			// 
			this.ctlWLDateTime.AlwaysChecked = true;
			this.ctlWLDateTime.Checked = true;
			this.ctlWLDateTime.FieldLabel = "WL date/time field";
			this.ctlWLDateTime.FieldValue = null;
			this.ctlWLDateTime.Location = new System.Drawing.Point(6, 62);
			this.ctlWLDateTime.Name = "ctlWLDateTime";
			this.ctlWLDateTime.Required = true;
			this.ctlWLDateTime.Size = new System.Drawing.Size(332, 27);
			this.ctlWLDateTime.TabIndex = 1;
			this.ctlWLDateTime.UpdateValue = false;
			// 
			// ctlWLWellID
			// 
			this.ctlWLWellID.AlwaysChecked = true;
			this.ctlWLWellID.Checked = true;
			this.ctlWLWellID.FieldLabel = "Well ID field";
			this.ctlWLWellID.FieldValue = null;
			this.ctlWLWellID.Location = new System.Drawing.Point(6, 29);
			this.ctlWLWellID.Name = "ctlWLWellID";
			this.ctlWLWellID.Required = true;
			this.ctlWLWellID.Size = new System.Drawing.Size(332, 27);
			this.ctlWLWellID.TabIndex = 0;
			this.ctlWLWellID.UpdateValue = false;
			// 
			// txtComment
			// 
			this.txtComment.Enabled = false;
			this.txtComment.Location = new System.Drawing.Point(360, 524);
			this.txtComment.MaxLength = 160;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(329, 50);
			this.txtComment.TabIndex = 86;
			this.txtComment.Text = "";
			// 
			// lblGenComment
			// 
			this.lblGenComment.Enabled = false;
			this.lblGenComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGenComment.Location = new System.Drawing.Point(357, 508);
			this.lblGenComment.Name = "lblGenComment";
			this.lblGenComment.Size = new System.Drawing.Size(133, 13);
			this.lblGenComment.TabIndex = 87;
			this.lblGenComment.Text = "General comments";
			// 
			// pnlImportType
			// 
			this.pnlImportType.BackColor = System.Drawing.SystemColors.Control;
			this.pnlImportType.Controls.Add(this.rdoImpReplace);
			this.pnlImportType.Controls.Add(this.rdoImpUpdate);
			this.pnlImportType.Controls.Add(this.rdoImpNewOnly);
			this.pnlImportType.Enabled = false;
			this.pnlImportType.Location = new System.Drawing.Point(14, 39);
			this.pnlImportType.Name = "pnlImportType";
			this.pnlImportType.Size = new System.Drawing.Size(208, 76);
			this.pnlImportType.TabIndex = 104;
			// 
			// rdoImpReplace
			// 
			this.rdoImpReplace.AutoSize = true;
			this.rdoImpReplace.Location = new System.Drawing.Point(4, 49);
			this.rdoImpReplace.Name = "rdoImpReplace";
			this.rdoImpReplace.Size = new System.Drawing.Size(196, 17);
			this.rdoImpReplace.TabIndex = 2;
			this.rdoImpReplace.Text = "Replace existing data with new data";
			this.rdoImpReplace.UseVisualStyleBackColor = true;
			this.rdoImpReplace.CheckedChanged += new System.EventHandler(this.rdoImpReplace_CheckedChanged);
			// 
			// rdoImpUpdate
			// 
			this.rdoImpUpdate.AutoSize = true;
			this.rdoImpUpdate.Location = new System.Drawing.Point(4, 26);
			this.rdoImpUpdate.Name = "rdoImpUpdate";
			this.rdoImpUpdate.Size = new System.Drawing.Size(189, 17);
			this.rdoImpUpdate.TabIndex = 1;
			this.rdoImpUpdate.Text = "Update current data with new data";
			this.rdoImpUpdate.UseVisualStyleBackColor = true;
			this.rdoImpUpdate.CheckedChanged += new System.EventHandler(this.rdoImpUpdate_CheckedChanged);
			// 
			// rdoImpNewOnly
			// 
			this.rdoImpNewOnly.AutoSize = true;
			this.rdoImpNewOnly.Checked = true;
			this.rdoImpNewOnly.Location = new System.Drawing.Point(4, 3);
			this.rdoImpNewOnly.Name = "rdoImpNewOnly";
			this.rdoImpNewOnly.Size = new System.Drawing.Size(113, 17);
			this.rdoImpNewOnly.TabIndex = 0;
			this.rdoImpNewOnly.TabStop = true;
			this.rdoImpNewOnly.Text = "Add only new data";
			this.rdoImpNewOnly.UseVisualStyleBackColor = true;
			this.rdoImpNewOnly.CheckedChanged += new System.EventHandler(this.rdoImpNewOnly_CheckedChanged);
			// 
			// pnlUpdateType
			// 
			this.pnlUpdateType.Controls.Add(this.cboUpdateButFlagged);
			this.pnlUpdateType.Controls.Add(this.cboUpdateFlagged);
			this.pnlUpdateType.Controls.Add(this.rdoUpdateButFlagged);
			this.pnlUpdateType.Controls.Add(this.rdoUpdateFlagged);
			this.pnlUpdateType.Controls.Add(this.rdoUpdateAll);
			this.pnlUpdateType.Enabled = false;
			this.pnlUpdateType.Location = new System.Drawing.Point(238, 39);
			this.pnlUpdateType.Name = "pnlUpdateType";
			this.pnlUpdateType.Size = new System.Drawing.Size(450, 76);
			this.pnlUpdateType.TabIndex = 105;
			// 
			// cboUpdateButFlagged
			// 
			this.cboUpdateButFlagged.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUpdateButFlagged.FormattingEnabled = true;
			this.cboUpdateButFlagged.Location = new System.Drawing.Point(211, 48);
			this.cboUpdateButFlagged.Name = "cboUpdateButFlagged";
			this.cboUpdateButFlagged.Size = new System.Drawing.Size(236, 21);
			this.cboUpdateButFlagged.TabIndex = 4;
			// 
			// cboUpdateFlagged
			// 
			this.cboUpdateFlagged.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUpdateFlagged.FormattingEnabled = true;
			this.cboUpdateFlagged.Location = new System.Drawing.Point(211, 25);
			this.cboUpdateFlagged.Name = "cboUpdateFlagged";
			this.cboUpdateFlagged.Size = new System.Drawing.Size(236, 21);
			this.cboUpdateFlagged.TabIndex = 3;
			// 
			// rdoUpdateButFlagged
			// 
			this.rdoUpdateButFlagged.AutoSize = true;
			this.rdoUpdateButFlagged.Location = new System.Drawing.Point(6, 49);
			this.rdoUpdateButFlagged.Name = "rdoUpdateButFlagged";
			this.rdoUpdateButFlagged.Size = new System.Drawing.Size(203, 17);
			this.rdoUpdateButFlagged.TabIndex = 2;
			this.rdoUpdateButFlagged.Text = "Replace all wells but wells flagged as:";
			this.rdoUpdateButFlagged.UseVisualStyleBackColor = true;
			// 
			// rdoUpdateFlagged
			// 
			this.rdoUpdateFlagged.AutoSize = true;
			this.rdoUpdateFlagged.Location = new System.Drawing.Point(6, 26);
			this.rdoUpdateFlagged.Name = "rdoUpdateFlagged";
			this.rdoUpdateFlagged.Size = new System.Drawing.Size(189, 17);
			this.rdoUpdateFlagged.TabIndex = 1;
			this.rdoUpdateFlagged.Text = "Replace wells currently flagged as:";
			this.rdoUpdateFlagged.UseVisualStyleBackColor = true;
			// 
			// rdoUpdateAll
			// 
			this.rdoUpdateAll.AutoSize = true;
			this.rdoUpdateAll.Checked = true;
			this.rdoUpdateAll.Location = new System.Drawing.Point(6, 3);
			this.rdoUpdateAll.Name = "rdoUpdateAll";
			this.rdoUpdateAll.Size = new System.Drawing.Size(152, 17);
			this.rdoUpdateAll.TabIndex = 0;
			this.rdoUpdateAll.TabStop = true;
			this.rdoUpdateAll.Text = "Update or replace all wells.";
			this.rdoUpdateAll.UseVisualStyleBackColor = true;
			// 
			// cboImportProp
			// 
			this.cboImportProp.FormattingEnabled = true;
			this.cboImportProp.Location = new System.Drawing.Point(86, 12);
			this.cboImportProp.Name = "cboImportProp";
			this.cboImportProp.Size = new System.Drawing.Size(197, 21);
			this.cboImportProp.TabIndex = 106;
			this.cboImportProp.SelectedIndexChanged += new System.EventHandler(this.cboImportProp_SelectedIndexChanged);
			this.cboImportProp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboImportProp_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 15);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(68, 13);
			this.label3.TabIndex = 107;
			this.label3.Text = "Import name:";
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(533, 580);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 109;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdImport
			// 
			this.cmdImport.Location = new System.Drawing.Point(614, 580);
			this.cmdImport.Name = "cmdImport";
			this.cmdImport.Size = new System.Drawing.Size(75, 23);
			this.cmdImport.TabIndex = 108;
			this.cmdImport.Text = "Import";
			this.cmdImport.UseVisualStyleBackColor = true;
			this.cmdImport.Click += new System.EventHandler(this.cmdImport_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// txtStInfile
			// 
			this.txtStInfile.Enabled = false;
			this.txtStInfile.Location = new System.Drawing.Point(14, 146);
			this.txtStInfile.Name = "txtStInfile";
			this.txtStInfile.Size = new System.Drawing.Size(306, 20);
			this.txtStInfile.TabIndex = 110;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(11, 130);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(61, 17);
			this.label10.TabIndex = 112;
			this.label10.Text = "Well file";
			// 
			// cmdGetSTFile
			// 
			this.cmdGetSTFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.cmdGetSTFile.Image = ((System.Drawing.Image)(resources.GetObject("cmdGetSTFile.Image")));
			this.cmdGetSTFile.Location = new System.Drawing.Point(326, 145);
			this.cmdGetSTFile.Name = "cmdGetSTFile";
			this.cmdGetSTFile.Size = new System.Drawing.Size(19, 21);
			this.cmdGetSTFile.TabIndex = 111;
			this.cmdGetSTFile.UseVisualStyleBackColor = true;
			this.cmdGetSTFile.Click += new System.EventHandler(this.cmdGetSTFile_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 176);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(129, 13);
			this.label1.TabIndex = 114;
			this.label1.Text = "Field separation character";
			// 
			// txtSiteSeparator
			// 
			this.txtSiteSeparator.Enabled = false;
			this.txtSiteSeparator.Location = new System.Drawing.Point(161, 173);
			this.txtSiteSeparator.MaxLength = 1;
			this.txtSiteSeparator.Name = "txtSiteSeparator";
			this.txtSiteSeparator.Size = new System.Drawing.Size(24, 20);
			this.txtSiteSeparator.TabIndex = 113;
			this.txtSiteSeparator.TextChanged += new System.EventHandler(this.txtSiteSeparator_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(357, 176);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(129, 13);
			this.label2.TabIndex = 119;
			this.label2.Text = "Field separation character";
			// 
			// txtWLSeparator
			// 
			this.txtWLSeparator.Enabled = false;
			this.txtWLSeparator.Location = new System.Drawing.Point(492, 173);
			this.txtWLSeparator.MaxLength = 1;
			this.txtWLSeparator.Name = "txtWLSeparator";
			this.txtWLSeparator.Size = new System.Drawing.Size(24, 20);
			this.txtWLSeparator.TabIndex = 118;
			this.txtWLSeparator.TextChanged += new System.EventHandler(this.txtWLSeparator_TextChanged);
			// 
			// cmdGetWLFile
			// 
			this.cmdGetWLFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.cmdGetWLFile.Image = ((System.Drawing.Image)(resources.GetObject("cmdGetWLFile.Image")));
			this.cmdGetWLFile.Location = new System.Drawing.Point(673, 145);
			this.cmdGetWLFile.Name = "cmdGetWLFile";
			this.cmdGetWLFile.Size = new System.Drawing.Size(19, 21);
			this.cmdGetWLFile.TabIndex = 115;
			this.cmdGetWLFile.UseVisualStyleBackColor = true;
			this.cmdGetWLFile.Click += new System.EventHandler(this.cmdGetWLFile_Click);
			// 
			// txtWLInFile
			// 
			this.txtWLInFile.Enabled = false;
			this.txtWLInFile.Location = new System.Drawing.Point(360, 146);
			this.txtWLInFile.Name = "txtWLInFile";
			this.txtWLInFile.Size = new System.Drawing.Size(307, 20);
			this.txtWLInFile.TabIndex = 117;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(357, 130);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(77, 13);
			this.label13.TabIndex = 116;
			this.label13.Text = "Water-level file";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(522, 176);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(125, 13);
			this.label4.TabIndex = 120;
			this.label4.Text = "Secondary flag separator";
			// 
			// txtFlagSeperator
			// 
			this.txtFlagSeperator.Enabled = false;
			this.txtFlagSeperator.Location = new System.Drawing.Point(653, 173);
			this.txtFlagSeperator.MaxLength = 1;
			this.txtFlagSeperator.Name = "txtFlagSeperator";
			this.txtFlagSeperator.Size = new System.Drawing.Size(24, 20);
			this.txtFlagSeperator.TabIndex = 121;
			// 
			// chkSiteUseTab
			// 
			this.chkSiteUseTab.AutoSize = true;
			this.chkSiteUseTab.Enabled = false;
			this.chkSiteUseTab.Location = new System.Drawing.Point(29, 192);
			this.chkSiteUseTab.Name = "chkSiteUseTab";
			this.chkSiteUseTab.Size = new System.Drawing.Size(110, 17);
			this.chkSiteUseTab.TabIndex = 122;
			this.chkSiteUseTab.Text = "Use tab separator";
			this.chkSiteUseTab.UseVisualStyleBackColor = true;
			this.chkSiteUseTab.CheckedChanged += new System.EventHandler(this.chkSiteUseTab_CheckedChanged);
			// 
			// chkWLUseTab
			// 
			this.chkWLUseTab.AutoSize = true;
			this.chkWLUseTab.Enabled = false;
			this.chkWLUseTab.Location = new System.Drawing.Point(360, 192);
			this.chkWLUseTab.Name = "chkWLUseTab";
			this.chkWLUseTab.Size = new System.Drawing.Size(110, 17);
			this.chkWLUseTab.TabIndex = 123;
			this.chkWLUseTab.Text = "Use tab separator";
			this.chkWLUseTab.UseVisualStyleBackColor = true;
			this.chkWLUseTab.CheckedChanged += new System.EventHandler(this.chkWLUseTab_CheckedChanged);
			// 
			// chkFlagsUseTab
			// 
			this.chkFlagsUseTab.AutoSize = true;
			this.chkFlagsUseTab.Enabled = false;
			this.chkFlagsUseTab.Location = new System.Drawing.Point(525, 192);
			this.chkFlagsUseTab.Name = "chkFlagsUseTab";
			this.chkFlagsUseTab.Size = new System.Drawing.Size(110, 17);
			this.chkFlagsUseTab.TabIndex = 124;
			this.chkFlagsUseTab.Text = "Use tab separator";
			this.chkFlagsUseTab.UseVisualStyleBackColor = true;
			this.chkFlagsUseTab.CheckedChanged += new System.EventHandler(this.chkFlagsUseTab_CheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(220, 13);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(109, 13);
			this.label5.TabIndex = 10;
			this.label5.Text = "Field name in well file:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(199, 13);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(142, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Field name in water-level file:";
			// 
			// frmImportSite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(701, 615);
			this.Controls.Add(this.chkFlagsUseTab);
			this.Controls.Add(this.chkWLUseTab);
			this.Controls.Add(this.chkSiteUseTab);
			this.Controls.Add(this.txtFlagSeperator);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.pnlWLFile);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtWLSeparator);
			this.Controls.Add(this.cmdGetWLFile);
			this.Controls.Add(this.txtWLInFile);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtSiteSeparator);
			this.Controls.Add(this.txtStInfile);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.cmdGetSTFile);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdImport);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboImportProp);
			this.Controls.Add(this.pnlUpdateType);
			this.Controls.Add(this.pnlImportType);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.lblGenComment);
			this.Controls.Add(this.pnlSiteFile);
			this.Name = "frmImportSite";
			this.Text = "Import data";
			this.pnlSiteFile.ResumeLayout(false);
			this.pnlSiteFile.PerformLayout();
			this.pnlWLFile.ResumeLayout(false);
			this.pnlWLFile.PerformLayout();
			this.pnlImportType.ResumeLayout(false);
			this.pnlImportType.PerformLayout();
			this.pnlUpdateType.ResumeLayout(false);
			this.pnlUpdateType.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
