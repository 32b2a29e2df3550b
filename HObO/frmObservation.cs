/*
 * Lets the user pick a stored observation definition or name a new one, then runs
 * HObOHOBs.MakeObservations for it against the Access geodatabase path given to the constructor.
 * Choosing a name, or pressing Enter in the combo box, calls checkObservationName, which sets
 * isnewflag and either unlocks the primary-flag list for a new definition or fills the controls
 * from the stored one. For a new definition the user imports comma-separated periods into the
 * read-only text box and picks an output file. Process then checks the inputs, stores a definition
 * row and a per-definition periods table under a random unused flag, and only then makes the
 * observations. Cancel and a successful Process both hide the form rather than close it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HObO
{
    public partial class frmObservation : Form
    {
        /// <summary>
        /// Geodatabase file path. checkObservationName does nothing while it is null or empty, and
        /// both save methods open their workspace from it.
        /// </summary>
        private string currentdb;
        /// <summary>
        /// True only after the user confirms a name not yet stored. cmdProcess_Click uses it to
        /// choose between saving a new definition first and processing an existing one.
        /// </summary>
        private bool isnewflag;

        /// <summary>
        /// If filling the combo box raises SelectedIndexChanged, checkObservationName returns at
        /// once, because currentdb is only set afterwards.
        /// </summary>
        public frmObservation(string CurrentDB)
        {

            InitializeComponent();
            HObODataBase pdb = new HObODataBase();
            HObOHOBs phobno = new HObOHOBs();
            //populate primaryflag checklist
            pdb.Populate_PrimaryFlagChkList(CurrentDB, chklbPrimaryflags);
            //populate observation combobox
            phobno.PopulateDiscript(CurrentDB, cboObservationName);
            currentdb = CurrentDB;
            isnewflag = false;
        }

        private void cmdImportPeriods_Click(object sender, EventArgs e)
        {
            //load csv file - format: flag, from, to
            openFileDialog1.Filter = "CSV file (*.csv)|*.csv|Text file (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A new import replaces any earlier periods rather than adding to them.
                rtbObservationPeriods.Text = "";
                System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog1.FileName);
                string[] sfields;
                string line = sr.ReadLine();
                while (line != null)
                {
                    // Blank and whitespace-only lines are skipped, not rejected.
                    if (line.Trim().Length > 0)
                    {
                        // A line with no comma aborts this file: the reader is closed and the
                        // handler calls itself to reopen the dialog. If the user then cancels, the
                        // box stays empty.
                        if (line.IndexOf(',') < 0)
                        {
                            MessageBox.Show("Please select a file with \"observation tag\", \"start date\" and \"end date\" seperated by a comma", "Select file");
                            sr.Close();
                            cmdImportPeriods_Click(sender, e);
                            return;
                        }
                        sfields = line.Split(',');
                        //convert to dates
                        try
                        {
                            // GetUpperBound(0) below 2 means fewer than three fields; for example
                            // "T1,x" splits into two. Reading stops, and lines accepted so far
                            // stay in the box.
                            if (sfields.GetUpperBound(0) < 2)
                            {
                                MessageBox.Show("There seems to be less than 3 columns of data. \nPlease select a file with \"observation tag\", \"start date\" and \"end date\" seperated by a comma", "Select file");
                                break;
                            }
                            // The converted values are discarded; these calls only check that both
                            // date fields parse, so saveperiods can convert them again. Fields
                            // beyond the third are ignored here and in saveperiods.
                            Convert.ToDateTime(sfields[2]);
                            Convert.ToDateTime(sfields[1]);
                        }
                        catch (FormatException)
                        {
                            // On a bad date the whole box is cleared, so no part of the file is
                            // kept.
                            MessageBox.Show("Unable to convert line:\n" + line + "\nto date/time format)", "Conversion error");
                            rtbObservationPeriods.Text = "";
                            break;
                        }
                        // Each accepted line is kept as it was read, ending in '\n', which is the
                        // separator saveperiods splits on.
                        rtbObservationPeriods.Text += line + "\n";
                    }
                    line = sr.ReadLine();
                }
                sr.Close();
            
            }
        }

        /// <summary>
        /// An empty name does nothing. For a name IsNewKey reports as new, the user's answer sets
        /// isnewflag and whether the flag list is unlocked. For a stored name the list is locked
        /// and UpdateControls loads that definition's flags, periods and output file.
        /// </summary>
        private void checkObservationName()
        {
            HObOHOBs phobno = new HObOHOBs();
            if (currentdb == null || currentdb.Length == 0) return;
            if (cboObservationName.Text.Length > 0)
            { 
                //check that it's new
                if (phobno.IsNewKey(currentdb, cboObservationName.Text))
                {
                    if (MessageBox.Show("Do you want to define a new observation definition (" + cboObservationName.Text + ")?", "New definition?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        isnewflag = true;
                        activeateform(true);    //activate form controls for editing
                    }
                    else
                    {
                        isnewflag = false;
                        activeateform(false);
                    }
                }
                else
                {
                    isnewflag = false;
                    activeateform(false);   //deactive form controls so user cannot edit information
                    phobno.UpdateControls(currentdb, cboObservationName.Text, chklbPrimaryflags, rtbObservationPeriods, txtOutFileName);
                }
            }
        
        }
        private void cboObservationName_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkObservationName();
        }

        private void cboObservationName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the Enter key.
            if (e.KeyChar == (char)13) checkObservationName(); //detect if the user enter enter otherwise it doesn't work properly - doesn't automatically set check list
        }

        /// <summary>
        /// Only the primary-flag list is toggled; the import and output-file buttons stay usable
        /// either way.
        /// </summary>
        private void activeateform(bool enableit)
        {
            chklbPrimaryflags.Enabled = enableit;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Hide leaves the form and its state in place instead of closing it.
            this.Hide();            
        }

        private void cmdProcess_Click(object sender, EventArgs e)
        {
            HObOHOBs hno = new HObOHOBs();
            if (isnewflag)
            {
                //check all data has been selected
                if (hasrequireddata())
                {
                    // A definition whose periods could not be saved (the error is shown) is not
                    // processed, and the form stays open.
                    if (!savedata()) return;
                    hno.MakeObservations(currentdb, cboObservationName.Text, txtOutFileName.Text);
                    this.Hide();
                }
                
            }
            else
            {
                // For an existing definition only the name and output file are checked, and
                // nothing is shown when either is missing.
                if (txtOutFileName.Text.Length > 0 && cboObservationName.Text.Length > 0)
                {
                    hno.MakeObservations(currentdb, cboObservationName.Text, txtOutFileName.Text);
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Picks a FlagID not yet in HObOObservationDef and creates the definition row with name,
        /// output path and primary flags. The row is stored only after saveperiods succeeds;
        /// otherwise the method returns false.
        /// </summary>
        private bool savedata()
        {
            //save data to database
            HObOGetExternalData pgetexternal = new HObOGetExternalData();
            ESRI.ArcGIS.Geodatabase.IWorkspace  pws;
            ESRI.ArcGIS.Geodatabase.IWorkspaceFactory pwsfact;
            ESRI.ArcGIS.Geodatabase.IFeatureWorkspace pfws;
            ESRI.ArcGIS.Geodatabase.ITable ptbl;

            pwsfact = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
            pws = pwsfact.OpenFromFile(currentdb, 0);
            pfws = (ESRI.ArcGIS.Geodatabase.IFeatureWorkspace)pws;
            ptbl = pfws.OpenTable("HObOObservationDef");

            //need to get unique flag
            string newflagval = NewFlag();
            ptbl.RowCount(null);
            ESRI.ArcGIS.Geodatabase.IQueryFilter2 pqf = new ESRI.ArcGIS.Geodatabase.QueryFilterClass();
            pqf.WhereClause = "FlagID = '" + newflagval + "'";
            ESRI.ArcGIS.Geodatabase.ICursor pcur = ptbl.Search(pqf, false);
            ESRI.ArcGIS.Geodatabase.IRow prw;
            prw = pcur.NextRow();
            // Regenerates the flag until the search finds no row with it, so the chosen FlagID was
            // unused when checked.
            while (!(prw == null))
            {
                newflagval = NewFlag();
                pqf = new ESRI.ArcGIS.Geodatabase.QueryFilterClass();
                pqf.WhereClause = "FlagID = '" + newflagval + "'";
                pcur = ptbl.Search(pqf, false);
                prw = pcur.NextRow();
            }
                       

            ESRI.ArcGIS.Geodatabase.IRow prow = ptbl.CreateRow();
            prow.set_Value(ptbl.FindField("FlagID"), newflagval);
            prow.set_Value(ptbl.FindField("Description"), cboObservationName.Text);
            prow.set_Value(ptbl.FindField("OutputLoc"), txtOutFileName.Text);
            // Stored as the comma-joined three-character codes built by getprimflags.
            prow.set_Value(ptbl.FindField("PrimaryFlags"), getprimflags());
            // Creates and fills the HObO<flag>Pds table before the definition row is stored; the
            // row is not stored when that fails.
            if (!saveperiods(newflagval))
            {
                prow.Delete();
                return false;
            }
            prow.Store();
            return true;
        }

        /// <summary>
        /// Builds a table named HObO plus the flag plus Pds, for example HObOAB3CDPds for flag
        /// AB3CD. It has an OID, a required ten-character ObsTag and two date fields, and gets one
        /// row per imported period. Any exception is logged through HObODebug and reported as
        /// false.
        /// </summary>
        private bool saveperiods(string newflagval)
        {
            
            //save from and to into field with propper name i.e. based on newflagval
            ESRI.ArcGIS.Geodatabase.IFieldsEdit pFs;
            ESRI.ArcGIS.Geodatabase.IFieldEdit pF;

            try{


            pFs = new ESRI.ArcGIS.Geodatabase.FieldsClass();

            pF = new ESRI.ArcGIS.Geodatabase.FieldClass();
            pF.Name = "OID";
            pF.Type = ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeOID;
            pFs.AddField(pF);

            pF = new ESRI.ArcGIS.Geodatabase.FieldClass();
            pF.Name = "ObsTag";
            pF.Type = ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeString;
            pF.Length = 10;
            pF.Required = true;
            pFs.AddField(pF);

            pF = new ESRI.ArcGIS.Geodatabase.FieldClass();
            pF.Name = "FromDate";
            pF.Type = ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeDate;
            pFs.AddField(pF);

            pF = new ESRI.ArcGIS.Geodatabase.FieldClass();
            pF.Name = "ToDate";
            pF.Type = ESRI.ArcGIS.Geodatabase.esriFieldType.esriFieldTypeDate;
            pFs.AddField(pF);

            ESRI.ArcGIS.Geodatabase.IWorkspace pws;
            ESRI.ArcGIS.Geodatabase.IWorkspaceFactory pwsfact;
            ESRI.ArcGIS.Geodatabase.IFeatureWorkspace pfws;

            pwsfact = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
            pws = pwsfact.OpenFromFile(currentdb, 0);
            pfws = (ESRI.ArcGIS.Geodatabase.IFeatureWorkspace)pws;


            //create table it
            ESRI.ArcGIS.Geodatabase.ITable ptbl;
            ptbl = pfws.CreateTable("HObO" + newflagval + "Pds", pFs, null, null, "");
          

            ESRI.ArcGIS.Geodatabase.IRow prw;
            // The text ends with '\n', so the last piece of the split is empty. It, like any line
            // with fewer than three fields, is skipped.
            foreach (string line in rtbObservationPeriods.Text.Split('\n'))
            {
                string[] sfields;
                sfields = line.Split(',');
                if (sfields.GetUpperBound(0) >= 2)
                {
                    prw = ptbl.CreateRow();
                    prw.set_Value(prw.Fields.FindField("ObsTag"), sfields[0]);
                    prw.set_Value(prw.Fields.FindField("FromDate"), Convert.ToDateTime(sfields[1]));
                    prw.set_Value(prw.Fields.FindField("ToDate"), Convert.ToDateTime(sfields[2]));
                    prw.Store();
                }
            }

          



            }
            catch (Exception exc)
            {
                HObODebug phdebug = new HObODebug();
                phdebug.WriteError(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins the first three characters of each checked item with commas; for example, checked
        /// items "ABC x" and "DEF y" give "ABC,DEF". No checked items give an empty string, and an
        /// item shorter than three characters makes Substring throw.
        /// </summary>
        private string getprimflags()
        {
            string primflags = "";
            for (int i = 0; i < chklbPrimaryflags.CheckedItems.Count; i++)
            {
                if (primflags.Length == 0)
                {
                    //add first one
                    primflags = (chklbPrimaryflags.CheckedItems[i].ToString()).Substring(0,3);
                }
                else
                {
                    //add to current ones
                    primflags += "," + (chklbPrimaryflags.CheckedItems[i].ToString()).Substring(0, 3);
                }
            }
            return primflags;
        }

        /// <summary>
        /// Draws five values from Next(35), which returns 0 to 34, and maps each through TmpChar.
        /// Flags are therefore built from A to Z and the digits 0 to 8. A new Random is created on
        /// each call.
        /// </summary>
        private string NewFlag()
        {
            //create a random 5 character string
            System.Random prand = new Random();
            string rflag;

            rflag = (TmpChar(prand.Next(35))) + (TmpChar(prand.Next(35))) + (TmpChar(prand.Next(35))) + (TmpChar(prand.Next(35))) + (TmpChar(prand.Next(35)));
            return rflag;
        }

        private string TmpChar(int inum)
        {
            string tmpchar;
            // Values 26 to 34 become the digits 0 to 8; for example, 30 gives "4". Values 0 to 25
            // are shifted to character codes 65 to 90, A to Z; for example, 3 gives 'D'.
            if (inum >= 26)
            {
                inum -= 26;
                tmpchar = inum.ToString();
            }
            else
            {
                inum += 65;
                tmpchar = ((char)inum).ToString();
            }
            return tmpchar;
        }

        private bool hasrequireddata()
        {
            // Shows only one message, checked in this order: name, periods, primary flags, output
            // file. It focuses the matching control.
            if (txtOutFileName.Text.Length == 0 || rtbObservationPeriods.Text.Length == 0 || chklbPrimaryflags.CheckedItems.Count == 0 || cboObservationName.Text.Length == 0)
            {
                if (cboObservationName.Text.Length == 0)
                {
                    MessageBox.Show("Please select an observation or create a new observation", "Error");
                    cboObservationName.Focus();
                }
                else if (rtbObservationPeriods.Text.Length == 0)
                {
                    MessageBox.Show("Please load observation periods", "Error");
                    cmdImportPeriods.Focus();
                }
                else if (chklbPrimaryflags.CheckedItems.Count == 0)
                {
                    MessageBox.Show("Please select primary flags to use", "Error");
                    chklbPrimaryflags.Focus();
                }
                else
                {
                    MessageBox.Show("Please select an output file name", "Error");
                    txtOutFileName.Focus();
                }
                return false;
            }
            else
            {
                return true;
            }

        }

        private void cmdGetOutFile_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current path. The box is read-only, so the user sets it
            // through this dialog, and cancelling leaves it unchanged.
            saveFileDialog1.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FileName = txtOutFileName.Text;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtOutFileName.Text = saveFileDialog1.FileName;
            }

        }
    }
}
