namespace HObO
{
    partial class frmSetMultiFlags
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
            this.chklstWells = new System.Windows.Forms.CheckedListBox();
            this.grpNewWLFlags = new System.Windows.Forms.GroupBox();
            this.cmdAddSecFlag = new System.Windows.Forms.Button();
            this.cmdAddPrimFlag = new System.Windows.Forms.Button();
            this.cboPrim = new System.Windows.Forms.ComboBox();
            this.lstSecondary = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cboCurrentWellFlag = new System.Windows.Forms.ComboBox();
            this.rdoWellFlagSelect = new System.Windows.Forms.RadioButton();
            this.rdoWellFlagAll = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cboCurrentWLFlag = new System.Windows.Forms.ComboBox();
            this.rdoWLFlagAll = new System.Windows.Forms.RadioButton();
            this.rdoWLFlagSelect = new System.Windows.Forms.RadioButton();
            this.chkNewWLs = new System.Windows.Forms.CheckBox();
            this.grpNewWellFlags = new System.Windows.Forms.GroupBox();
            this.cmdAddWellFlag = new System.Windows.Forms.Button();
            this.cboNewWellFlag = new System.Windows.Forms.ComboBox();
            this.chkNewWellFlag = new System.Windows.Forms.CheckBox();
            this.cmdUpdate = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpNewWLFlags.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpNewWellFlags.SuspendLayout();
            this.SuspendLayout();
            // 
            // chklstWells
            // 
            this.chklstWells.CheckOnClick = true;
            this.chklstWells.FormattingEnabled = true;
            this.chklstWells.Location = new System.Drawing.Point(15, 25);
            this.chklstWells.Name = "chklstWells";
            this.chklstWells.Size = new System.Drawing.Size(252, 394);
            this.chklstWells.TabIndex = 0;
            // 
            // grpNewWLFlags
            // 
            this.grpNewWLFlags.Controls.Add(this.cmdAddSecFlag);
            this.grpNewWLFlags.Controls.Add(this.cmdAddPrimFlag);
            this.grpNewWLFlags.Controls.Add(this.cboPrim);
            this.grpNewWLFlags.Controls.Add(this.lstSecondary);
            this.grpNewWLFlags.Controls.Add(this.label1);
            this.grpNewWLFlags.Controls.Add(this.label2);
            this.grpNewWLFlags.Enabled = false;
            this.grpNewWLFlags.Location = new System.Drawing.Point(273, 147);
            this.grpNewWLFlags.Name = "grpNewWLFlags";
            this.grpNewWLFlags.Size = new System.Drawing.Size(386, 496);
            this.grpNewWLFlags.TabIndex = 2;
            this.grpNewWLFlags.TabStop = false;
            this.grpNewWLFlags.Text = "New water-level flags:";
            // 
            // cmdAddSecFlag
            // 
            this.cmdAddSecFlag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAddSecFlag.Location = new System.Drawing.Point(295, 93);
            this.cmdAddSecFlag.Name = "cmdAddSecFlag";
            this.cmdAddSecFlag.Size = new System.Drawing.Size(75, 23);
            this.cmdAddSecFlag.TabIndex = 24;
            this.cmdAddSecFlag.Text = "Add flag:";
            this.cmdAddSecFlag.UseVisualStyleBackColor = true;
            this.cmdAddSecFlag.Click += new System.EventHandler(this.cmdAddSecFlag_Click);
            // 
            // cmdAddPrimFlag
            // 
            this.cmdAddPrimFlag.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAddPrimFlag.Location = new System.Drawing.Point(295, 40);
            this.cmdAddPrimFlag.Name = "cmdAddPrimFlag";
            this.cmdAddPrimFlag.Size = new System.Drawing.Size(75, 23);
            this.cmdAddPrimFlag.TabIndex = 23;
            this.cmdAddPrimFlag.Text = "Add flag:";
            this.cmdAddPrimFlag.Click += new System.EventHandler(this.cmdAddPrimFlag_Click);
            // 
            // cboPrim
            // 
            this.cboPrim.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboPrim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPrim.FormattingEnabled = true;
            this.cboPrim.Location = new System.Drawing.Point(16, 41);
            this.cboPrim.Name = "cboPrim";
            this.cboPrim.Size = new System.Drawing.Size(273, 21);
            this.cboPrim.TabIndex = 19;
            // 
            // lstSecondary
            // 
            this.lstSecondary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSecondary.CheckOnClick = true;
            this.lstSecondary.FormattingEnabled = true;
            this.lstSecondary.Location = new System.Drawing.Point(16, 93);
            this.lstSecondary.Name = "lstSecondary";
            this.lstSecondary.Size = new System.Drawing.Size(273, 364);
            this.lstSecondary.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Secondary flag:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 20;
            this.label2.Text = "Primary flag:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Select wells:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cboCurrentWellFlag);
            this.groupBox2.Controls.Add(this.rdoWellFlagSelect);
            this.groupBox2.Controls.Add(this.rdoWellFlagAll);
            this.groupBox2.Location = new System.Drawing.Point(15, 437);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(252, 100);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Current well flag:";
            // 
            // cboCurrentWellFlag
            // 
            this.cboCurrentWellFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCurrentWellFlag.Enabled = false;
            this.cboCurrentWellFlag.FormattingEnabled = true;
            this.cboCurrentWellFlag.Location = new System.Drawing.Point(6, 65);
            this.cboCurrentWellFlag.Name = "cboCurrentWellFlag";
            this.cboCurrentWellFlag.Size = new System.Drawing.Size(240, 21);
            this.cboCurrentWellFlag.TabIndex = 2;
            // 
            // rdoWellFlagSelect
            // 
            this.rdoWellFlagSelect.AutoSize = true;
            this.rdoWellFlagSelect.Location = new System.Drawing.Point(6, 42);
            this.rdoWellFlagSelect.Name = "rdoWellFlagSelect";
            this.rdoWellFlagSelect.Size = new System.Drawing.Size(190, 17);
            this.rdoWellFlagSelect.TabIndex = 1;
            this.rdoWellFlagSelect.TabStop = true;
            this.rdoWellFlagSelect.Text = "Use only wells currently flagged as:";
            this.rdoWellFlagSelect.UseVisualStyleBackColor = true;
            this.rdoWellFlagSelect.CheckedChanged += new System.EventHandler(this.rdoWellFlagSelect_CheckedChanged);
            // 
            // rdoWellFlagAll
            // 
            this.rdoWellFlagAll.AutoSize = true;
            this.rdoWellFlagAll.Checked = true;
            this.rdoWellFlagAll.Location = new System.Drawing.Point(6, 19);
            this.rdoWellFlagAll.Name = "rdoWellFlagAll";
            this.rdoWellFlagAll.Size = new System.Drawing.Size(202, 17);
            this.rdoWellFlagAll.TabIndex = 0;
            this.rdoWellFlagAll.TabStop = true;
            this.rdoWellFlagAll.Text = "Use all wells regardless of current flag";
            this.rdoWellFlagAll.UseVisualStyleBackColor = true;
            this.rdoWellFlagAll.CheckedChanged += new System.EventHandler(this.rdoWellFlagAll_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cboCurrentWLFlag);
            this.groupBox3.Controls.Add(this.rdoWLFlagAll);
            this.groupBox3.Controls.Add(this.rdoWLFlagSelect);
            this.groupBox3.Location = new System.Drawing.Point(15, 543);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(252, 100);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Current water-level flag:";
            // 
            // cboCurrentWLFlag
            // 
            this.cboCurrentWLFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCurrentWLFlag.Enabled = false;
            this.cboCurrentWLFlag.FormattingEnabled = true;
            this.cboCurrentWLFlag.Location = new System.Drawing.Point(6, 63);
            this.cboCurrentWLFlag.Name = "cboCurrentWLFlag";
            this.cboCurrentWLFlag.Size = new System.Drawing.Size(240, 21);
            this.cboCurrentWLFlag.TabIndex = 5;
            // 
            // rdoWLFlagAll
            // 
            this.rdoWLFlagAll.AutoSize = true;
            this.rdoWLFlagAll.Checked = true;
            this.rdoWLFlagAll.Location = new System.Drawing.Point(6, 17);
            this.rdoWLFlagAll.Name = "rdoWLFlagAll";
            this.rdoWLFlagAll.Size = new System.Drawing.Size(229, 17);
            this.rdoWLFlagAll.TabIndex = 3;
            this.rdoWLFlagAll.TabStop = true;
            this.rdoWLFlagAll.Text = "Use all water-levls regardless of current flag";
            this.rdoWLFlagAll.UseVisualStyleBackColor = true;
            this.rdoWLFlagAll.CheckedChanged += new System.EventHandler(this.rdoWLFlagAll_CheckedChanged);
            // 
            // rdoWLFlagSelect
            // 
            this.rdoWLFlagSelect.AutoSize = true;
            this.rdoWLFlagSelect.Location = new System.Drawing.Point(6, 40);
            this.rdoWLFlagSelect.Name = "rdoWLFlagSelect";
            this.rdoWLFlagSelect.Size = new System.Drawing.Size(223, 17);
            this.rdoWLFlagSelect.TabIndex = 4;
            this.rdoWLFlagSelect.TabStop = true;
            this.rdoWLFlagSelect.Text = "Use only water-levels currently flagged as:";
            this.rdoWLFlagSelect.UseVisualStyleBackColor = true;
            this.rdoWLFlagSelect.CheckedChanged += new System.EventHandler(this.rdoWLFlagSelect_CheckedChanged);
            // 
            // chkNewWLs
            // 
            this.chkNewWLs.AutoSize = true;
            this.chkNewWLs.Location = new System.Drawing.Point(275, 124);
            this.chkNewWLs.Name = "chkNewWLs";
            this.chkNewWLs.Size = new System.Drawing.Size(147, 17);
            this.chkNewWLs.TabIndex = 6;
            this.chkNewWLs.Text = "Set new water-level flags.";
            this.chkNewWLs.UseVisualStyleBackColor = true;
            this.chkNewWLs.CheckedChanged += new System.EventHandler(this.chkNewWLs_CheckedChanged);
            // 
            // grpNewWellFlags
            // 
            this.grpNewWellFlags.Controls.Add(this.cmdAddWellFlag);
            this.grpNewWellFlags.Controls.Add(this.cboNewWellFlag);
            this.grpNewWellFlags.Enabled = false;
            this.grpNewWellFlags.Location = new System.Drawing.Point(273, 48);
            this.grpNewWellFlags.Name = "grpNewWellFlags";
            this.grpNewWellFlags.Size = new System.Drawing.Size(385, 65);
            this.grpNewWellFlags.TabIndex = 7;
            this.grpNewWellFlags.TabStop = false;
            this.grpNewWellFlags.Text = "New well flag:";
            // 
            // cmdAddWellFlag
            // 
            this.cmdAddWellFlag.Location = new System.Drawing.Point(295, 28);
            this.cmdAddWellFlag.Name = "cmdAddWellFlag";
            this.cmdAddWellFlag.Size = new System.Drawing.Size(75, 23);
            this.cmdAddWellFlag.TabIndex = 1;
            this.cmdAddWellFlag.Text = "Add flag:";
            this.cmdAddWellFlag.UseVisualStyleBackColor = true;
            this.cmdAddWellFlag.Click += new System.EventHandler(this.cmdAddWellFlag_Click);
            // 
            // cboNewWellFlag
            // 
            this.cboNewWellFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNewWellFlag.FormattingEnabled = true;
            this.cboNewWellFlag.Location = new System.Drawing.Point(16, 28);
            this.cboNewWellFlag.Name = "cboNewWellFlag";
            this.cboNewWellFlag.Size = new System.Drawing.Size(273, 21);
            this.cboNewWellFlag.TabIndex = 0;
            // 
            // chkNewWellFlag
            // 
            this.chkNewWellFlag.AutoSize = true;
            this.chkNewWellFlag.Location = new System.Drawing.Point(273, 25);
            this.chkNewWellFlag.Name = "chkNewWellFlag";
            this.chkNewWellFlag.Size = new System.Drawing.Size(109, 17);
            this.chkNewWellFlag.TabIndex = 8;
            this.chkNewWellFlag.Text = "Set new well flag.";
            this.chkNewWellFlag.UseVisualStyleBackColor = true;
            this.chkNewWellFlag.CheckedChanged += new System.EventHandler(this.chkNewWellFlag_CheckedChanged);
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.Location = new System.Drawing.Point(583, 649);
            this.cmdUpdate.Name = "cmdUpdate";
            this.cmdUpdate.Size = new System.Drawing.Size(75, 23);
            this.cmdUpdate.TabIndex = 9;
            this.cmdUpdate.Text = "Update";
            this.cmdUpdate.UseVisualStyleBackColor = true;
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(502, 649);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmSetMultiFlags
            // 
            this.AcceptButton = this.cmdUpdate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(672, 679);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdUpdate);
            this.Controls.Add(this.chkNewWellFlag);
            this.Controls.Add(this.grpNewWellFlags);
            this.Controls.Add(this.chkNewWLs);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.grpNewWLFlags);
            this.Controls.Add(this.chklstWells);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmSetMultiFlags";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flag multiple wells";
            this.grpNewWLFlags.ResumeLayout(false);
            this.grpNewWLFlags.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpNewWellFlags.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox chklstWells;
        private System.Windows.Forms.GroupBox grpNewWLFlags;
        private System.Windows.Forms.Button cmdAddSecFlag;
        private System.Windows.Forms.Button cmdAddPrimFlag;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboPrim;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox lstSecondary;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdoWellFlagAll;
        private System.Windows.Forms.RadioButton rdoWellFlagSelect;
        private System.Windows.Forms.ComboBox cboCurrentWellFlag;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cboCurrentWLFlag;
        private System.Windows.Forms.RadioButton rdoWLFlagSelect;
        private System.Windows.Forms.RadioButton rdoWLFlagAll;
        private System.Windows.Forms.CheckBox chkNewWLs;
        private System.Windows.Forms.GroupBox grpNewWellFlags;
        private System.Windows.Forms.Button cmdAddWellFlag;
        private System.Windows.Forms.ComboBox cboNewWellFlag;
        private System.Windows.Forms.CheckBox chkNewWellFlag;
        private System.Windows.Forms.Button cmdUpdate;
        private System.Windows.Forms.Button cmdCancel;
    }
}
