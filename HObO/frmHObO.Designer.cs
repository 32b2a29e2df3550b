namespace HObO
{
	partial class frmHObO
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.grpDatabase = new System.Windows.Forms.GroupBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnCleanUp = new System.Windows.Forms.Button();
			this.lblDB = new System.Windows.Forms.Label();
			this.lblMXD = new System.Windows.Forms.Label();
			this.grpData = new System.Windows.Forms.GroupBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnNWISWeb = new System.Windows.Forms.Button();
			this.btnNWISXml = new System.Windows.Forms.Button();
			this.btnSetFlags = new System.Windows.Forms.Button();
			this.btnObservations = new System.Windows.Forms.Button();
			this.btnEditStatus = new System.Windows.Forms.Button();
			this.btnEditPrimary = new System.Windows.Forms.Button();
			this.btnEditSecondary = new System.Windows.Forms.Button();
			this.grpWells = new System.Windows.Forms.GroupBox();
			this.chkCommonName = new System.Windows.Forms.CheckBox();
			this.lblSortFrom = new System.Windows.Forms.Label();
			this.numSortFrom = new System.Windows.Forms.NumericUpDown();
			this.clbWells = new System.Windows.Forms.CheckedListBox();
			this.lblWellID = new System.Windows.Forms.Label();
			this.lblCommonName = new System.Windows.Forms.Label();
			this.lblAlt = new System.Windows.Forms.Label();
			this.lblTop = new System.Windows.Forms.Label();
			this.lblBop = new System.Windows.Forms.Label();
			this.lblSource = new System.Windows.Forms.Label();
			this.lblSourceDate = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cboWellID = new System.Windows.Forms.ComboBox();
			this.cboCommonName = new System.Windows.Forms.ComboBox();
			this.txtAlt = new System.Windows.Forms.TextBox();
			this.txtTop = new System.Windows.Forms.TextBox();
			this.txtBop = new System.Windows.Forms.TextBox();
			this.txtSource = new System.Windows.Forms.TextBox();
			this.txtSourceDate = new System.Windows.Forms.TextBox();
			this.cboStatus = new System.Windows.Forms.ComboBox();
			this.lblComments = new System.Windows.Forms.Label();
			this.rtbComments = new System.Windows.Forms.RichTextBox();
			this.btnSaveWell = new System.Windows.Forms.Button();
			this.grpReadings = new System.Windows.Forms.GroupBox();
			this.chart = new Steema.TeeChart.TChart();
			this.chkShortLegend = new System.Windows.Forms.CheckBox();
			this.chkShowWellID = new System.Windows.Forms.CheckBox();
			this.chkShowSource = new System.Windows.Forms.CheckBox();
			this.chkShowSourceDate = new System.Windows.Forms.CheckBox();
			this.grid = new TenTec.Windows.iGridLib.iGrid();
			this.lblPrim = new System.Windows.Forms.Label();
			this.cboPrim = new System.Windows.Forms.ComboBox();
			this.lblSecond = new System.Windows.Forms.Label();
			this.clbSecond = new System.Windows.Forms.CheckedListBox();
			this.lblWLComment = new System.Windows.Forms.Label();
			this.rtbWLComment = new System.Windows.Forms.RichTextBox();
			this.btnSaveReading = new System.Windows.Forms.Button();
			this.lblSourceRecord = new System.Windows.Forms.Label();
			this.rtbSourceRecord = new System.Windows.Forms.RichTextBox();
			this.lblSourceReadings = new System.Windows.Forms.Label();
			this.gridSource = new TenTec.Windows.iGridLib.iGrid();
			this.grpDatabase.SuspendLayout();
			this.grpData.SuspendLayout();
			this.grpWells.SuspendLayout();
			this.grpReadings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSortFrom)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDatabase
			// 
			this.grpDatabase.Controls.Add(this.btnNew);
			this.grpDatabase.Controls.Add(this.btnOpen);
			this.grpDatabase.Controls.Add(this.btnCleanUp);
			this.grpDatabase.Controls.Add(this.lblDB);
			this.grpDatabase.Controls.Add(this.lblMXD);
			this.grpDatabase.Location = new System.Drawing.Point(8, 4);
			this.grpDatabase.Name = "grpDatabase";
			this.grpDatabase.Size = new System.Drawing.Size(948, 52);
			this.grpDatabase.TabIndex = 0;
			this.grpDatabase.TabStop = false;
			this.grpDatabase.Text = "Database";
			// 
			// btnNew
			// 
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Location = new System.Drawing.Point(8, 18);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.TabIndex = 0;
			this.btnNew.Text = "New...";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnOpen
			// 
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Location = new System.Drawing.Point(89, 18);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Text = "Open...";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnCleanUp
			// 
			this.btnCleanUp.UseVisualStyleBackColor = true;
			this.btnCleanUp.Location = new System.Drawing.Point(170, 18);
			this.btnCleanUp.Name = "btnCleanUp";
			this.btnCleanUp.Size = new System.Drawing.Size(75, 23);
			this.btnCleanUp.TabIndex = 2;
			this.btnCleanUp.Text = "Clean up";
			this.btnCleanUp.Click += new System.EventHandler(this.btnCleanUp_Click);
			// 
			// lblDB
			// 
			this.lblDB.AutoSize = true;
			this.lblDB.Location = new System.Drawing.Point(256, 16);
			this.lblDB.Name = "lblDB";
			this.lblDB.TabIndex = 3;
			this.lblDB.Text = "Database: (none)";
			// 
			// lblMXD
			// 
			this.lblMXD.AutoSize = true;
			this.lblMXD.Location = new System.Drawing.Point(256, 32);
			this.lblMXD.Name = "lblMXD";
			this.lblMXD.TabIndex = 4;
			this.lblMXD.Text = "Map document:";
			// 
			// grpData
			// 
			this.grpData.Controls.Add(this.btnImport);
			this.grpData.Controls.Add(this.btnNWISWeb);
			this.grpData.Controls.Add(this.btnNWISXml);
			this.grpData.Controls.Add(this.btnSetFlags);
			this.grpData.Controls.Add(this.btnObservations);
			this.grpData.Controls.Add(this.btnEditStatus);
			this.grpData.Controls.Add(this.btnEditPrimary);
			this.grpData.Controls.Add(this.btnEditSecondary);
			this.grpData.Location = new System.Drawing.Point(8, 60);
			this.grpData.Name = "grpData";
			this.grpData.Size = new System.Drawing.Size(948, 52);
			this.grpData.TabIndex = 1;
			this.grpData.TabStop = false;
			this.grpData.Text = "Data";
			// 
			// btnImport
			// 
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Location = new System.Drawing.Point(8, 18);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(80, 23);
			this.btnImport.TabIndex = 0;
			this.btnImport.Text = "Import...";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnNWISWeb
			// 
			this.btnNWISWeb.UseVisualStyleBackColor = true;
			this.btnNWISWeb.Location = new System.Drawing.Point(94, 18);
			this.btnNWISWeb.Name = "btnNWISWeb";
			this.btnNWISWeb.Size = new System.Drawing.Size(130, 23);
			this.btnNWISWeb.TabIndex = 1;
			this.btnNWISWeb.Text = "Get NWIS web data";
			this.btnNWISWeb.Click += new System.EventHandler(this.btnNWISWeb_Click);
			// 
			// btnNWISXml
			// 
			this.btnNWISXml.UseVisualStyleBackColor = true;
			this.btnNWISXml.Location = new System.Drawing.Point(230, 18);
			this.btnNWISXml.Name = "btnNWISXml";
			this.btnNWISXml.Size = new System.Drawing.Size(125, 23);
			this.btnNWISXml.TabIndex = 2;
			this.btnNWISXml.Text = "Import NWIS XML...";
			this.btnNWISXml.Click += new System.EventHandler(this.btnNWISXml_Click);
			// 
			// btnSetFlags
			// 
			this.btnSetFlags.UseVisualStyleBackColor = true;
			this.btnSetFlags.Location = new System.Drawing.Point(361, 18);
			this.btnSetFlags.Name = "btnSetFlags";
			this.btnSetFlags.Size = new System.Drawing.Size(85, 23);
			this.btnSetFlags.TabIndex = 3;
			this.btnSetFlags.Text = "Set flags...";
			this.btnSetFlags.Click += new System.EventHandler(this.btnSetFlags_Click);
			// 
			// btnObservations
			// 
			this.btnObservations.UseVisualStyleBackColor = true;
			this.btnObservations.Location = new System.Drawing.Point(452, 18);
			this.btnObservations.Name = "btnObservations";
			this.btnObservations.Size = new System.Drawing.Size(100, 23);
			this.btnObservations.TabIndex = 4;
			this.btnObservations.Text = "Observations...";
			this.btnObservations.Click += new System.EventHandler(this.btnObservations_Click);
			// 
			// btnEditStatus
			// 
			this.btnEditStatus.UseVisualStyleBackColor = true;
			this.btnEditStatus.Location = new System.Drawing.Point(558, 18);
			this.btnEditStatus.Name = "btnEditStatus";
			this.btnEditStatus.Size = new System.Drawing.Size(120, 23);
			this.btnEditStatus.TabIndex = 5;
			this.btnEditStatus.Text = "Edit well status...";
			this.btnEditStatus.Click += new System.EventHandler(this.btnEditStatus_Click);
			// 
			// btnEditPrimary
			// 
			this.btnEditPrimary.UseVisualStyleBackColor = true;
			this.btnEditPrimary.Location = new System.Drawing.Point(684, 18);
			this.btnEditPrimary.Name = "btnEditPrimary";
			this.btnEditPrimary.Size = new System.Drawing.Size(125, 23);
			this.btnEditPrimary.TabIndex = 6;
			this.btnEditPrimary.Text = "Edit primary flags...";
			this.btnEditPrimary.Click += new System.EventHandler(this.btnEditPrimary_Click);
			// 
			// btnEditSecondary
			// 
			this.btnEditSecondary.UseVisualStyleBackColor = true;
			this.btnEditSecondary.Location = new System.Drawing.Point(815, 18);
			this.btnEditSecondary.Name = "btnEditSecondary";
			this.btnEditSecondary.Size = new System.Drawing.Size(125, 23);
			this.btnEditSecondary.TabIndex = 7;
			this.btnEditSecondary.Text = "Edit secondary flags...";
			this.btnEditSecondary.Click += new System.EventHandler(this.btnEditSecondary_Click);
			// 
			// grpWells
			// 
			this.grpWells.Controls.Add(this.chkCommonName);
			this.grpWells.Controls.Add(this.lblSortFrom);
			this.grpWells.Controls.Add(this.numSortFrom);
			this.grpWells.Controls.Add(this.clbWells);
			this.grpWells.Controls.Add(this.lblWellID);
			this.grpWells.Controls.Add(this.lblCommonName);
			this.grpWells.Controls.Add(this.lblAlt);
			this.grpWells.Controls.Add(this.lblTop);
			this.grpWells.Controls.Add(this.lblBop);
			this.grpWells.Controls.Add(this.lblSource);
			this.grpWells.Controls.Add(this.lblSourceDate);
			this.grpWells.Controls.Add(this.lblStatus);
			this.grpWells.Controls.Add(this.cboWellID);
			this.grpWells.Controls.Add(this.cboCommonName);
			this.grpWells.Controls.Add(this.txtAlt);
			this.grpWells.Controls.Add(this.txtTop);
			this.grpWells.Controls.Add(this.txtBop);
			this.grpWells.Controls.Add(this.txtSource);
			this.grpWells.Controls.Add(this.txtSourceDate);
			this.grpWells.Controls.Add(this.cboStatus);
			this.grpWells.Controls.Add(this.lblComments);
			this.grpWells.Controls.Add(this.rtbComments);
			this.grpWells.Controls.Add(this.btnSaveWell);
			this.grpWells.Location = new System.Drawing.Point(8, 116);
			this.grpWells.Name = "grpWells";
			this.grpWells.Size = new System.Drawing.Size(280, 596);
			this.grpWells.TabIndex = 2;
			this.grpWells.TabStop = false;
			this.grpWells.Text = "Wells";
			// 
			// chkCommonName
			// 
			this.chkCommonName.AutoSize = true;
			this.chkCommonName.Location = new System.Drawing.Point(8, 19);
			this.chkCommonName.Name = "chkCommonName";
			this.chkCommonName.TabIndex = 0;
			this.chkCommonName.Text = "Common names";
			this.chkCommonName.CheckedChanged += new System.EventHandler(this.chkCommonName_CheckedChanged);
			// 
			// lblSortFrom
			// 
			this.lblSortFrom.AutoSize = true;
			this.lblSortFrom.Location = new System.Drawing.Point(130, 20);
			this.lblSortFrom.Name = "lblSortFrom";
			this.lblSortFrom.TabIndex = 1;
			this.lblSortFrom.Text = "Sort from";
			// 
			// numSortFrom
			// 
			this.numSortFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numSortFrom.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.numSortFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.numSortFrom.Location = new System.Drawing.Point(188, 17);
			this.numSortFrom.Name = "numSortFrom";
			this.numSortFrom.Size = new System.Drawing.Size(50, 20);
			this.numSortFrom.TabIndex = 2;
			this.numSortFrom.ValueChanged += new System.EventHandler(this.numSortFrom_ValueChanged);
			// 
			// clbWells
			// 
			this.clbWells.CheckOnClick = true;
			this.clbWells.FormattingEnabled = true;
			this.clbWells.Location = new System.Drawing.Point(8, 42);
			this.clbWells.Name = "clbWells";
			this.clbWells.Size = new System.Drawing.Size(264, 154);
			this.clbWells.TabIndex = 3;
			this.clbWells.SelectedIndexChanged += new System.EventHandler(this.clbWells_SelectedIndexChanged);
			// 
			// lblWellID
			// 
			this.lblWellID.AutoSize = true;
			this.lblWellID.Location = new System.Drawing.Point(8, 207);
			this.lblWellID.Name = "lblWellID";
			this.lblWellID.TabIndex = 4;
			this.lblWellID.Text = "Well ID:";
			// 
			// lblCommonName
			// 
			this.lblCommonName.AutoSize = true;
			this.lblCommonName.Location = new System.Drawing.Point(8, 233);
			this.lblCommonName.Name = "lblCommonName";
			this.lblCommonName.TabIndex = 5;
			this.lblCommonName.Text = "Common name:";
			// 
			// lblAlt
			// 
			this.lblAlt.AutoSize = true;
			this.lblAlt.Location = new System.Drawing.Point(8, 259);
			this.lblAlt.Name = "lblAlt";
			this.lblAlt.TabIndex = 6;
			this.lblAlt.Text = "Altitude:";
			// 
			// lblTop
			// 
			this.lblTop.AutoSize = true;
			this.lblTop.Location = new System.Drawing.Point(8, 285);
			this.lblTop.Name = "lblTop";
			this.lblTop.TabIndex = 7;
			this.lblTop.Text = "Top of perf.:";
			// 
			// lblBop
			// 
			this.lblBop.AutoSize = true;
			this.lblBop.Location = new System.Drawing.Point(8, 311);
			this.lblBop.Name = "lblBop";
			this.lblBop.TabIndex = 8;
			this.lblBop.Text = "Bottom of perf.:";
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(8, 337);
			this.lblSource.Name = "lblSource";
			this.lblSource.TabIndex = 9;
			this.lblSource.Text = "Source:";
			// 
			// lblSourceDate
			// 
			this.lblSourceDate.AutoSize = true;
			this.lblSourceDate.Location = new System.Drawing.Point(8, 363);
			this.lblSourceDate.Name = "lblSourceDate";
			this.lblSourceDate.TabIndex = 10;
			this.lblSourceDate.Text = "Source date:";
			// 
			// lblStatus
			// 
			this.lblStatus.AutoSize = true;
			this.lblStatus.Location = new System.Drawing.Point(8, 389);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.TabIndex = 11;
			this.lblStatus.Text = "Status:";
			// 
			// cboWellID
			// 
			this.cboWellID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWellID.FormattingEnabled = true;
			this.cboWellID.Location = new System.Drawing.Point(98, 204);
			this.cboWellID.Name = "cboWellID";
			this.cboWellID.Size = new System.Drawing.Size(174, 21);
			this.cboWellID.TabIndex = 12;
			this.cboWellID.SelectedIndexChanged += new System.EventHandler(this.cboWellID_SelectedIndexChanged);
			// 
			// cboCommonName
			// 
			this.cboCommonName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCommonName.FormattingEnabled = true;
			this.cboCommonName.Location = new System.Drawing.Point(98, 230);
			this.cboCommonName.Name = "cboCommonName";
			this.cboCommonName.Size = new System.Drawing.Size(174, 21);
			this.cboCommonName.TabIndex = 13;
			this.cboCommonName.SelectedIndexChanged += new System.EventHandler(this.cboCommonName_SelectedIndexChanged);
			// 
			// txtAlt
			// 
			this.txtAlt.Location = new System.Drawing.Point(98, 256);
			this.txtAlt.Name = "txtAlt";
			this.txtAlt.Size = new System.Drawing.Size(174, 20);
			this.txtAlt.TabIndex = 14;
			// 
			// txtTop
			// 
			this.txtTop.Location = new System.Drawing.Point(98, 282);
			this.txtTop.Name = "txtTop";
			this.txtTop.Size = new System.Drawing.Size(174, 20);
			this.txtTop.TabIndex = 15;
			// 
			// txtBop
			// 
			this.txtBop.Location = new System.Drawing.Point(98, 308);
			this.txtBop.Name = "txtBop";
			this.txtBop.Size = new System.Drawing.Size(174, 20);
			this.txtBop.TabIndex = 16;
			// 
			// txtSource
			// 
			this.txtSource.ReadOnly = true;
			this.txtSource.Location = new System.Drawing.Point(98, 334);
			this.txtSource.Name = "txtSource";
			this.txtSource.Size = new System.Drawing.Size(174, 20);
			this.txtSource.TabIndex = 17;
			// 
			// txtSourceDate
			// 
			this.txtSourceDate.ReadOnly = true;
			this.txtSourceDate.Location = new System.Drawing.Point(98, 360);
			this.txtSourceDate.Name = "txtSourceDate";
			this.txtSourceDate.Size = new System.Drawing.Size(174, 20);
			this.txtSourceDate.TabIndex = 18;
			// 
			// cboStatus
			// 
			this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStatus.FormattingEnabled = true;
			this.cboStatus.Location = new System.Drawing.Point(98, 386);
			this.cboStatus.Name = "cboStatus";
			this.cboStatus.Size = new System.Drawing.Size(174, 21);
			this.cboStatus.TabIndex = 19;
			// 
			// lblComments
			// 
			this.lblComments.AutoSize = true;
			this.lblComments.Location = new System.Drawing.Point(8, 412);
			this.lblComments.Name = "lblComments";
			this.lblComments.TabIndex = 20;
			this.lblComments.Text = "Comments:";
			// 
			// rtbComments
			// 
			this.rtbComments.Location = new System.Drawing.Point(8, 428);
			this.rtbComments.Name = "rtbComments";
			this.rtbComments.Size = new System.Drawing.Size(264, 130);
			this.rtbComments.TabIndex = 21;
			this.rtbComments.Text = "";
			// 
			// btnSaveWell
			// 
			this.btnSaveWell.UseVisualStyleBackColor = true;
			this.btnSaveWell.Location = new System.Drawing.Point(8, 564);
			this.btnSaveWell.Name = "btnSaveWell";
			this.btnSaveWell.Size = new System.Drawing.Size(90, 23);
			this.btnSaveWell.TabIndex = 22;
			this.btnSaveWell.Text = "Save well";
			this.btnSaveWell.Click += new System.EventHandler(this.btnSaveWell_Click);
			// 
			// grpReadings
			// 
			this.grpReadings.Controls.Add(this.chart);
			this.grpReadings.Controls.Add(this.chkShortLegend);
			this.grpReadings.Controls.Add(this.chkShowWellID);
			this.grpReadings.Controls.Add(this.chkShowSource);
			this.grpReadings.Controls.Add(this.chkShowSourceDate);
			this.grpReadings.Controls.Add(this.grid);
			this.grpReadings.Controls.Add(this.lblPrim);
			this.grpReadings.Controls.Add(this.cboPrim);
			this.grpReadings.Controls.Add(this.lblSecond);
			this.grpReadings.Controls.Add(this.clbSecond);
			this.grpReadings.Controls.Add(this.lblWLComment);
			this.grpReadings.Controls.Add(this.rtbWLComment);
			this.grpReadings.Controls.Add(this.btnSaveReading);
			this.grpReadings.Controls.Add(this.lblSourceRecord);
			this.grpReadings.Controls.Add(this.rtbSourceRecord);
			this.grpReadings.Controls.Add(this.lblSourceReadings);
			this.grpReadings.Controls.Add(this.gridSource);
			this.grpReadings.Location = new System.Drawing.Point(296, 116);
			this.grpReadings.Name = "grpReadings";
			this.grpReadings.Size = new System.Drawing.Size(660, 596);
			this.grpReadings.TabIndex = 3;
			this.grpReadings.TabStop = false;
			this.grpReadings.Text = "Water levels";
			// 
			// chart
			// 
			this.chart.Location = new System.Drawing.Point(8, 18);
			this.chart.Name = "chart";
			this.chart.Size = new System.Drawing.Size(396, 230);
			this.chart.TabIndex = 0;
			// 
			// chkShortLegend
			// 
			this.chkShortLegend.AutoSize = true;
			this.chkShortLegend.Location = new System.Drawing.Point(412, 19);
			this.chkShortLegend.Name = "chkShortLegend";
			this.chkShortLegend.TabIndex = 1;
			this.chkShortLegend.Text = "Short legend";
			this.chkShortLegend.CheckedChanged += new System.EventHandler(this.chkRedraw_CheckedChanged);
			// 
			// chkShowWellID
			// 
			this.chkShowWellID.AutoSize = true;
			this.chkShowWellID.Location = new System.Drawing.Point(412, 42);
			this.chkShowWellID.Name = "chkShowWellID";
			this.chkShowWellID.TabIndex = 2;
			this.chkShowWellID.Text = "Show well ID";
			this.chkShowWellID.CheckedChanged += new System.EventHandler(this.chkRedraw_CheckedChanged);
			// 
			// chkShowSource
			// 
			this.chkShowSource.AutoSize = true;
			this.chkShowSource.Location = new System.Drawing.Point(412, 65);
			this.chkShowSource.Name = "chkShowSource";
			this.chkShowSource.TabIndex = 3;
			this.chkShowSource.Text = "Show source";
			this.chkShowSource.CheckedChanged += new System.EventHandler(this.chkRedraw_CheckedChanged);
			// 
			// chkShowSourceDate
			// 
			this.chkShowSourceDate.AutoSize = true;
			this.chkShowSourceDate.Location = new System.Drawing.Point(412, 88);
			this.chkShowSourceDate.Name = "chkShowSourceDate";
			this.chkShowSourceDate.TabIndex = 4;
			this.chkShowSourceDate.Text = "Show source date";
			this.chkShowSourceDate.CheckedChanged += new System.EventHandler(this.chkRedraw_CheckedChanged);
			// 
			// grid
			// 
			this.grid.Location = new System.Drawing.Point(8, 254);
			this.grid.Name = "grid";
			this.grid.Size = new System.Drawing.Size(396, 200);
			this.grid.TabIndex = 5;
			this.grid.CurRowChanged += new System.EventHandler(this.grid_CurRowChanged);
			this.grid.AfterCommitEdit += new TenTec.Windows.iGridLib.iGAfterCommitEditEventHandler(this.grid_AfterCommitEdit);
			// 
			// lblPrim
			// 
			this.lblPrim.AutoSize = true;
			this.lblPrim.Location = new System.Drawing.Point(412, 116);
			this.lblPrim.Name = "lblPrim";
			this.lblPrim.TabIndex = 6;
			this.lblPrim.Text = "Primary flag:";
			// 
			// cboPrim
			// 
			this.cboPrim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboPrim.FormattingEnabled = true;
			this.cboPrim.Location = new System.Drawing.Point(412, 132);
			this.cboPrim.Name = "cboPrim";
			this.cboPrim.Size = new System.Drawing.Size(240, 21);
			this.cboPrim.TabIndex = 7;
			// 
			// lblSecond
			// 
			this.lblSecond.AutoSize = true;
			this.lblSecond.Location = new System.Drawing.Point(412, 160);
			this.lblSecond.Name = "lblSecond";
			this.lblSecond.TabIndex = 8;
			this.lblSecond.Text = "Secondary flags:";
			// 
			// clbSecond
			// 
			this.clbSecond.CheckOnClick = true;
			this.clbSecond.FormattingEnabled = true;
			this.clbSecond.Location = new System.Drawing.Point(412, 176);
			this.clbSecond.Name = "clbSecond";
			this.clbSecond.Size = new System.Drawing.Size(240, 124);
			this.clbSecond.TabIndex = 9;
			// 
			// lblWLComment
			// 
			this.lblWLComment.AutoSize = true;
			this.lblWLComment.Location = new System.Drawing.Point(412, 306);
			this.lblWLComment.Name = "lblWLComment";
			this.lblWLComment.TabIndex = 10;
			this.lblWLComment.Text = "Comment:";
			// 
			// rtbWLComment
			// 
			this.rtbWLComment.Location = new System.Drawing.Point(412, 322);
			this.rtbWLComment.Name = "rtbWLComment";
			this.rtbWLComment.Size = new System.Drawing.Size(240, 100);
			this.rtbWLComment.TabIndex = 11;
			this.rtbWLComment.Text = "";
			// 
			// btnSaveReading
			// 
			this.btnSaveReading.UseVisualStyleBackColor = true;
			this.btnSaveReading.Location = new System.Drawing.Point(412, 428);
			this.btnSaveReading.Name = "btnSaveReading";
			this.btnSaveReading.Size = new System.Drawing.Size(100, 23);
			this.btnSaveReading.TabIndex = 12;
			this.btnSaveReading.Text = "Save reading";
			this.btnSaveReading.Click += new System.EventHandler(this.btnSaveReading_Click);
			// 
			// lblSourceRecord
			// 
			this.lblSourceRecord.AutoSize = true;
			this.lblSourceRecord.Location = new System.Drawing.Point(8, 460);
			this.lblSourceRecord.Name = "lblSourceRecord";
			this.lblSourceRecord.TabIndex = 13;
			this.lblSourceRecord.Text = "Source record:";
			// 
			// rtbSourceRecord
			// 
			this.rtbSourceRecord.ReadOnly = true;
			this.rtbSourceRecord.Location = new System.Drawing.Point(8, 476);
			this.rtbSourceRecord.Name = "rtbSourceRecord";
			this.rtbSourceRecord.Size = new System.Drawing.Size(196, 112);
			this.rtbSourceRecord.TabIndex = 14;
			this.rtbSourceRecord.Text = "";
			// 
			// lblSourceReadings
			// 
			this.lblSourceReadings.AutoSize = true;
			this.lblSourceReadings.Location = new System.Drawing.Point(210, 460);
			this.lblSourceReadings.Name = "lblSourceReadings";
			this.lblSourceReadings.TabIndex = 15;
			this.lblSourceReadings.Text = "Source readings:";
			// 
			// gridSource
			// 
			this.gridSource.Location = new System.Drawing.Point(210, 476);
			this.gridSource.Name = "gridSource";
			this.gridSource.Size = new System.Drawing.Size(442, 112);
			this.gridSource.TabIndex = 16;
			// 
			// frmHObO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(964, 720);
			this.Controls.Add(this.grpDatabase);
			this.Controls.Add(this.grpData);
			this.Controls.Add(this.grpWells);
			this.Controls.Add(this.grpReadings);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmHObO";
			this.Text = "HObO";
			this.grpDatabase.ResumeLayout(false);
			this.grpDatabase.PerformLayout();
			this.grpData.ResumeLayout(false);
			this.grpData.PerformLayout();
			this.grpWells.ResumeLayout(false);
			this.grpWells.PerformLayout();
			this.grpReadings.ResumeLayout(false);
			this.grpReadings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSortFrom)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox grpDatabase;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnCleanUp;
		private System.Windows.Forms.Label lblDB;
		private System.Windows.Forms.Label lblMXD;
		private System.Windows.Forms.GroupBox grpData;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnNWISWeb;
		private System.Windows.Forms.Button btnNWISXml;
		private System.Windows.Forms.Button btnSetFlags;
		private System.Windows.Forms.Button btnObservations;
		private System.Windows.Forms.Button btnEditStatus;
		private System.Windows.Forms.Button btnEditPrimary;
		private System.Windows.Forms.Button btnEditSecondary;
		private System.Windows.Forms.GroupBox grpWells;
		private System.Windows.Forms.CheckBox chkCommonName;
		private System.Windows.Forms.Label lblSortFrom;
		private System.Windows.Forms.NumericUpDown numSortFrom;
		private System.Windows.Forms.CheckedListBox clbWells;
		private System.Windows.Forms.Label lblWellID;
		private System.Windows.Forms.Label lblCommonName;
		private System.Windows.Forms.Label lblAlt;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Label lblBop;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.Label lblSourceDate;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ComboBox cboWellID;
		private System.Windows.Forms.ComboBox cboCommonName;
		private System.Windows.Forms.TextBox txtAlt;
		private System.Windows.Forms.TextBox txtTop;
		private System.Windows.Forms.TextBox txtBop;
		private System.Windows.Forms.TextBox txtSource;
		private System.Windows.Forms.TextBox txtSourceDate;
		private System.Windows.Forms.ComboBox cboStatus;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.RichTextBox rtbComments;
		private System.Windows.Forms.Button btnSaveWell;
		private System.Windows.Forms.GroupBox grpReadings;
		private Steema.TeeChart.TChart chart;
		private System.Windows.Forms.CheckBox chkShortLegend;
		private System.Windows.Forms.CheckBox chkShowWellID;
		private System.Windows.Forms.CheckBox chkShowSource;
		private System.Windows.Forms.CheckBox chkShowSourceDate;
		private TenTec.Windows.iGridLib.iGrid grid;
		private System.Windows.Forms.Label lblPrim;
		private System.Windows.Forms.ComboBox cboPrim;
		private System.Windows.Forms.Label lblSecond;
		private System.Windows.Forms.CheckedListBox clbSecond;
		private System.Windows.Forms.Label lblWLComment;
		private System.Windows.Forms.RichTextBox rtbWLComment;
		private System.Windows.Forms.Button btnSaveReading;
		private System.Windows.Forms.Label lblSourceRecord;
		private System.Windows.Forms.RichTextBox rtbSourceRecord;
		private System.Windows.Forms.Label lblSourceReadings;
		private TenTec.Windows.iGridLib.iGrid gridSource;
	}
}
