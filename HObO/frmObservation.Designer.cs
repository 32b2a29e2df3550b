namespace HObO
{
    partial class frmObservation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmObservation));
            this.cboObservationName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chklbPrimaryflags = new System.Windows.Forms.CheckedListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rtbObservationPeriods = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmdImportPeriods = new System.Windows.Forms.Button();
            this.txtOutFileName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmdGetOutFile = new System.Windows.Forms.Button();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // cboObservationName
            // 
            this.cboObservationName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboObservationName.FormattingEnabled = true;
            this.cboObservationName.Location = new System.Drawing.Point(85, 6);
            this.cboObservationName.Name = "cboObservationName";
            this.cboObservationName.Size = new System.Drawing.Size(245, 21);
            this.cboObservationName.TabIndex = 0;
            this.cboObservationName.SelectedIndexChanged += new System.EventHandler(this.cboObservationName_SelectedIndexChanged);
            this.cboObservationName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboObservationName_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Observation:";
            // 
            // chklbPrimaryflags
            // 
            this.chklbPrimaryflags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.chklbPrimaryflags.CheckOnClick = true;
            this.chklbPrimaryflags.Enabled = false;
            this.chklbPrimaryflags.FormattingEnabled = true;
            this.chklbPrimaryflags.Location = new System.Drawing.Point(15, 57);
            this.chklbPrimaryflags.Name = "chklbPrimaryflags";
            this.chklbPrimaryflags.Size = new System.Drawing.Size(316, 124);
            this.chklbPrimaryflags.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Primary flag";
            // 
            // rtbObservationPeriods
            // 
            this.rtbObservationPeriods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbObservationPeriods.Location = new System.Drawing.Point(15, 201);
            this.rtbObservationPeriods.Name = "rtbObservationPeriods";
            this.rtbObservationPeriods.ReadOnly = true;
            this.rtbObservationPeriods.Size = new System.Drawing.Size(316, 105);
            this.rtbObservationPeriods.TabIndex = 4;
            this.rtbObservationPeriods.Text = "";
            this.rtbObservationPeriods.WordWrap = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 185);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Observation periods";
            // 
            // cmdImportPeriods
            // 
            this.cmdImportPeriods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdImportPeriods.Location = new System.Drawing.Point(15, 312);
            this.cmdImportPeriods.Name = "cmdImportPeriods";
            this.cmdImportPeriods.Size = new System.Drawing.Size(98, 23);
            this.cmdImportPeriods.TabIndex = 9;
            this.cmdImportPeriods.Text = "Import periods";
            this.cmdImportPeriods.UseVisualStyleBackColor = true;
            this.cmdImportPeriods.Click += new System.EventHandler(this.cmdImportPeriods_Click);
            // 
            // txtOutFileName
            // 
            this.txtOutFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutFileName.Location = new System.Drawing.Point(15, 381);
            this.txtOutFileName.Name = "txtOutFileName";
            this.txtOutFileName.ReadOnly = true;
            this.txtOutFileName.Size = new System.Drawing.Size(292, 20);
            this.txtOutFileName.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 365);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Output file name";
            // 
            // cmdGetOutFile
            // 
            this.cmdGetOutFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdGetOutFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cmdGetOutFile.Image = ((System.Drawing.Image)(resources.GetObject("cmdGetOutFile.Image")));
            this.cmdGetOutFile.Location = new System.Drawing.Point(313, 380);
            this.cmdGetOutFile.Name = "cmdGetOutFile";
            this.cmdGetOutFile.Size = new System.Drawing.Size(19, 21);
            this.cmdGetOutFile.TabIndex = 112;
            this.cmdGetOutFile.UseVisualStyleBackColor = true;
            this.cmdGetOutFile.Click += new System.EventHandler(this.cmdGetOutFile_Click);
            // 
            // cmdProcess
            // 
            this.cmdProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdProcess.Location = new System.Drawing.Point(257, 407);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 113;
            this.cmdProcess.Text = "Process";
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Location = new System.Drawing.Point(176, 407);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 114;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 339);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(252, 13);
            this.label5.TabIndex = 118;
            this.label5.Text = "Import file format: observation tag, from date, to date";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmObservation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 441);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdProcess);
            this.Controls.Add(this.cmdGetOutFile);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtOutFileName);
            this.Controls.Add(this.cmdImportPeriods);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rtbObservationPeriods);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chklbPrimaryflags);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboObservationName);
            this.Name = "frmObservation";
            this.Text = "Observations";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox cboObservationName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox chklbPrimaryflags;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox rtbObservationPeriods;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cmdImportPeriods;
        private System.Windows.Forms.TextBox txtOutFileName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button cmdGetOutFile;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
