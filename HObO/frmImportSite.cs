/*
 * Drives a dialog that maps the columns of a well file and a water-level file onto database fields
 * and then runs an import. Choosing an import name calls checkKey, which either loads a stored
 * definition through HObOGetExternalData.UpdateForm or, once the user agrees, starts a new one and
 * sets newkey. For a new definition, picking a file reads its column names into the Fieldcontrol
 * lists, straight away for DBF and CSV files or once a separator or the tab option is given.
 * cmdImport_Click validates the form, saves a new definition to HObOSourceLUT and HObOImportDef,
 * then passes the flag, file paths and update choice to GetData. The dialog hides rather than
 * closes, so the caller can still read UserCanceled, PropertyFlag and the file names.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesGDB;


namespace HObO
{
	public partial class frmImportSite : Form
	{
		/// <summary>
		/// Path of the database; SaveNewImport opens it as an Access workspace, and the lookup
		/// helpers receive it as well.
		/// </summary>
		private string currentdb;
		/// <summary>
		/// True only after checkKey found no stored definition for the typed name and the user
		/// chose to create one; it decides whether picking a file loads columns and whether
		/// cmdImport saves a new definition.
		/// </summary>
		private bool newkey;
		/// <summary>
		/// Starts true, so a dialog dismissed without a successful Import click reads as canceled.
		/// </summary>
		private bool usercanceled = true;
		/// <summary>
		/// Flag ID of the chosen definition; it stays empty for a new name until SaveNewImport
		/// stores a generated flag.
		/// </summary>
		private string currentpropflag = "";
		/// <summary>
		/// Set while one coordinate handler unchecks the others, so their own CheckChanged handlers
		/// return at once instead of prompting again.
		/// </summary>
		private bool checkediting;
        private HObOLog hlog;

        public frmImportSite(string DatabaseName, HObOLog inhlog)
		{
			InitializeComponent();
            hlog = inhlog;
			// Set the projections
			HObOGetExternalData MyDat = new HObOGetExternalData();
			// The projection control gets its choices from the database, not from an input file,
			// which is why PopulateSiteFields skips the control tagged PRJ.
			ctlSitePrj.SetFields(MyDat.GetProjections(DatabaseName));

			// Populate the existing import names
			MyDat.PopulateImportPropCboBx(DatabaseName, cboImportProp);

			currentdb = DatabaseName;
		}

		#region Public properties

		public bool UserCanceled
		{
			get { return (usercanceled); }
		}

		public string PropertyFlag
		{
			get { return (currentpropflag); }
		}

	    public string InputFileName
	    {
	        get
	        {
	            return txtStInfile.Text;
	        }
	    }

	    public string InputWLFileName
	    {
	        get
	        {
	            return txtWLInFile.Text;
	        }
	    }

	    #endregion

		#region Event handling subroutines

		private void cmdCancel_Click(object sender, EventArgs e)
		{
			// The form is hidden, not closed, so the caller can still read its properties after
			// this.
			usercanceled = true;
			this.Hide();
		}

		/// <summary>
		/// "Y" when the chosen file was read as DBF, "N" otherwise, and empty while no file has
		/// been handled for a new definition; SaveNewImport writes these to STIsDBF and WLIsDBF,
		/// and setval skips the empty value.
		/// </summary>
		private string stisdbf = "";
		private string wlisdbf = "";

		private void cmdGetSTFile_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = "DBase file (*.dbf)|*.dbf|Text file (*.txt)|*.txt|Comma separated text file (*.csv)|*.csv|All files (*.*)|*.*";
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtStInfile.Text = openFileDialog1.FileName;
				// For a stored definition only the path is taken; the column mapping already comes
				// from the stored definition.
				if (newkey)
				{
					var f = new FileInfo(openFileDialog1.FileName);
					switch (f.Extension.ToUpper())
					{
						case ".DBF":
							// A DBF file needs no separator, so PopulateSiteFields uses the
							// single-argument GetImportFields; if no columns come back, the path
							// is cleared so the file counts as not chosen.
							if (PopulateSiteFields())
							{
								stisdbf = "Y";
								pnlSiteFile.Enabled = true;
								return;
							}
							txtStInfile.Text = "";

							return;
						case ".CSV":
							Cursor = Cursors.WaitCursor;
							Application.DoEvents();
							// The separator box is still disabled here, so its TextChanged handler
							// does nothing and the columns are loaded by the explicit call below.
							txtSiteSeparator.Text = ",";
							if (!PopulateSiteFields())
							{
								txtStInfile.Text = "";
								txtSiteSeparator.Text = "";
								Cursor = Cursors.Default;
								return;
							}
							stisdbf = "N";
							pnlSiteFile.Enabled = true;
							Cursor = Cursors.Default;
							return;
						// Other files wait for the user to type a separator or tick the tab
						// option; those handlers then load the columns and enable the panel.
						default:
							stisdbf = "N";
							txtSiteSeparator.Enabled = true;
							chkSiteUseTab.Enabled = true;
							break;
					}
				}
			}
		}

		private void cmdGetWLFile_Click(object sender, EventArgs e)
		{
			openFileDialog1.Filter = "DBase file (*.dbf)|*.dbf|Text file (*.txt)|*.txt|Comma separated text file (*.csv)|*.csv|All files (*.*)|*.*";
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				txtWLInFile.Text = openFileDialog1.FileName;
				if (newkey)
				{
					var f = new FileInfo(openFileDialog1.FileName);
					switch (f.Extension.ToUpper())
					{
						// The water-level branch matches the well-file branch, but also enables
						// the secondary-flag separator once the file's columns are known.
						case ".DBF":
							if (PopulateWLFields())
							{
								wlisdbf = "Y";
								pnlWLFile.Enabled = true;
								txtFlagSeperator.Enabled = true;
								chkFlagsUseTab.Enabled = true;
								return;
							}
							txtWLInFile.Text = "";
							return;
						case ".CSV":
							Cursor = Cursors.WaitCursor;
							Application.DoEvents();
							txtWLSeparator.Text = ",";
							if (!PopulateWLFields())
							{
								txtWLInFile.Text = "";
								txtWLSeparator.Text = "";
								Cursor = Cursors.Default;
								return;
							}
							wlisdbf = "N";
							pnlWLFile.Enabled = true;
							txtFlagSeperator.Enabled = true;
							chkFlagsUseTab.Enabled = true;
							Cursor = Cursors.Default;
							return;
						// The flag separator is enabled together with the field separator, so it
						// can be set before the columns are read.
						default:
							wlisdbf = "N"; 
							txtWLSeparator.Enabled = true;
							chkWLUseTab.Enabled = true;
							txtFlagSeperator.Enabled = true;
							chkFlagsUseTab.Enabled = true;
							break;
					}
				}
			}
		}

		private void cboImportProp_SelectedIndexChanged(object sender, EventArgs e)
		{
			checkKey();
		}

		private void checkKey()
		{
			if (cboImportProp.Text.Length > 0)
			{
				var othervars = new HObOGetExternalData();
				// An empty result means the database holds no definition under this name.
				string myflag = othervars.getkeyfromdisc(currentdb, cboImportProp.Text);
				if (myflag.Length == 0)
				{
					// If the user answers No, newkey and currentpropflag keep their earlier values
					// and nothing is enabled.
					if (MessageBox.Show("Do you want to define a new import definition (" + cboImportProp.Text + ")?",
					                    "New definition?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						newkey = true;
						txtComment.Enabled = true;
						lblGenComment.Enabled = true;
						pnlImportType.Enabled = true;
						currentpropflag = myflag;
					}
				}
				else
				{
					currentpropflag = myflag;
					// Fills the form from the stored definition, so a later Import only has to
					// check the update flag choice.
					othervars.UpdateForm(currentdb, this);
					newkey = false;
				}
			}
		}

		private void cboImportProp_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 13 is Enter, so typing a name and pressing Enter runs the same check as
			// picking one from the list.
			if (e.KeyChar == 13)
			{
				checkKey();
			}
		}

		private void clearform()
		{
			foreach (var c in pnlSiteFile.Controls)
			{
				if (c is ImportField.Fieldcontrol)
				{
					var ctl = (ImportField.Fieldcontrol)c;
					ctl.Reset();
				}
			}
			foreach (var c in pnlWLFile.Controls)
			{
				if (c is ImportField.Fieldcontrol)
				{
					var ctl = (ImportField.Fieldcontrol)c;
					// The water-level well ID and date/time controls are left alone; in the
					// designer both are set to AlwaysChecked and Required.
					if (ctl.Name != "ctlWLWellID" && ctl.Name != "ctlWLDateTime")
					{
						ctl.Reset();
					}
				}
			}
			txtComment.Text = "";
			chkFlagsUseTab.Checked = false;
			chkSiteUseTab.Checked = false;
			chkWLUseTab.Checked = false;
		}

		#region Import Button

		private void cmdImport_Click(object sender, EventArgs e)
		{
			// myform is shown while GetData runs and is passed to it, then hidden at the end
			// whatever the result.
			var othervars = new HObOGetExternalData();
			var myform = new frmInfo();
			if (newkey)
			{
				// A new definition needs the full check of the field mappings, because
				// SaveNewImport stores whatever the controls hold.
				if (HasRequiredData(false))
				{
					// A definition that could not be saved (the error is shown) imports nothing,
					// and the form stays open.
					if (!SaveNewImport()) return;
					usercanceled = false;
					Hide();
					Application.DoEvents();
					myform.Show();
					Application.DoEvents();
                    // Runs under the flag that SaveNewImport just stored in currentpropflag.
                    if (othervars.GetData(currentdb, currentpropflag, txtStInfile.Text, txtWLInFile.Text, myform, getupdatetype(), getupdateflag(), hlog))
						MessageBox.Show("Successfully imported data", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
					else MessageBox.Show("Failed to import the data", "Fail", MessageBoxButtons.OK, MessageBoxIcon.Information); 
				}
			}
			else
			{
				// A stored definition already carries its mappings, so only the update flag choice
				// is checked.
				if (HasRequiredData(true))
				{
					usercanceled = false;
					Hide();
					Application.DoEvents();
					myform.Show();
					Application.DoEvents();

                    if (othervars.GetData(currentdb, currentpropflag, txtStInfile.Text, txtWLInFile.Text, myform, getupdatetype(), getupdateflag(), hlog))
						MessageBox.Show("Successfully imported data", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else MessageBox.Show("Failed to import the data", "Fail", MessageBoxButtons.OK, MessageBoxIcon.Information); 
				}
			}
			myform.Hide();
		}

		private HObOUpdateType getupdatetype()
		{
			if (rdoUpdateAll.Checked) return HObOUpdateType.All;
			if (rdoUpdateFlagged.Checked) return HObOUpdateType.OnlyFlagged;
			if (rdoUpdateButFlagged.Checked) return HObOUpdateType.AllButFlagged; 
            return HObOUpdateType.Unknown;
		}

		private string getupdateflag()
		{
			// The flag code is the first three characters of the chosen list entry, so each entry
			// that PopulateWellsList adds is expected to begin with that code.
			if (rdoUpdateFlagged.Checked) return (cboUpdateFlagged.Text.Substring(0, 3));
			if (rdoUpdateButFlagged.Checked) return (cboUpdateButFlagged.Text.Substring(0, 3));
            return "";
		}

		private bool HasRequiredData(bool checkflagonly)
		{
			// The flag lists only matter in update or replace mode; "Add only new data" skips this
			// part.
			if (!rdoImpNewOnly.Checked)
			{
				if (rdoUpdateFlagged.Checked)
				{
					if (cboUpdateFlagged.Text.Length == 0)
					{ cboUpdateFlagged.Focus(); 
						MessageBox.Show("Please select a flag.", "Missing data", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
				else if (rdoUpdateButFlagged.Checked)
				{
					if (cboUpdateButFlagged.Text.Length == 0)
					{ rdoUpdateButFlagged.Focus();
						MessageBox.Show("Please select a flag.", "Missing data", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
			}

			// The remaining checks run only for a panel whose input file path is set, so a
			// single-file import needs mappings only for that file.
			if (checkflagonly) return true;

			if (txtStInfile.Text.Length > 0)
			{
				foreach (var c in pnlSiteFile.Controls)
				{
					if (c is ImportField.Fieldcontrol)
					{
						var ctl = (ImportField.Fieldcontrol)c;
						// HasRequired decides per control; the first control that fails gets the
						// focus and stops the check, so only one message is shown.
						if (ctl.HasRequired()) continue;
						ctl.Focus();
						MessageBox.Show("Please fill in all required data.", "Missing data", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
			}
			if (txtWLInFile.Text.Length > 0)
			{
				foreach (var c in pnlWLFile.Controls)
				{
					if (c is ImportField.Fieldcontrol)
					{
						var ctl = (ImportField.Fieldcontrol)c;
						if (ctl.HasRequired()) continue;
						ctl.Focus();
						MessageBox.Show("Please fill in all required data.", "Missing data", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return false;
					}
				}
			}
            return true;
		}

		/// <summary>
		/// Save settings for a new import type
		/// </summary>
		private bool SaveNewImport()
		{
			try
			{
				HObOGetExternalData othervars = new HObOGetExternalData();
				IWorkspaceFactory workspaceFactory = new AccessWorkspaceFactoryClass();
				IWorkspace theWorkspace = workspaceFactory.OpenFromFile(currentdb, 0);
				IFeatureWorkspace theFWS = (IFeatureWorkspace)theWorkspace;
				ITable Tab = theFWS.OpenTable("HObOSourceLUT");

				// A new random flag is drawn until no HObOSourceLUT row has that FlagID; with 35
				// symbols in five places a clash is rare but still possible.
				string myflag = NewFlag();
				int j;
				j = Tab.RowCount(null);
				IQueryFilter qFilter = new QueryFilterClass();
				qFilter.WhereClause = "FlagID = '" + myflag + "'";
				ICursor myrows = Tab.Search(qFilter, false);
				IRow myrow = myrows.NextRow();
				while (myrow != null)
				{
					myflag = NewFlag();
					qFilter = new QueryFilterClass();
					qFilter.WhereClause = "FlagID = '" + myflag + "'";
					myrows = Tab.Search(qFilter, false);
					myrow = myrows.NextRow();
				}

				// Add to HObOSourceLUT
				myrow = Tab.CreateRow();
				myrow.set_Value(Tab.FindField("FlagID"), myflag);
				myrow.set_Value(Tab.FindField("Description"), cboImportProp.Text);
				// The site well ID column is preferred, and the water-level one is used when no
				// well file column was chosen.
				if (ctlSiteWellID.FieldValue != null)
					myrow.set_Value(Tab.FindField("SourceWellID"), ctlSiteWellID.FieldValue);
				else
					myrow.set_Value(Tab.FindField("SourceWellID"), ctlWLWellID.FieldValue);
				myrow.Store();

				// Add to HObOImportDef
				Tab = theFWS.OpenTable("HObOImportDef");
				myrow = Tab.CreateRow();
				setval(myrow, "Description", cboImportProp.Text);
				setval(myrow, "FlagID", myflag);
				setval(myrow, "ImportType", (Int32)getimporttype());
				// A ticked tab option stores a tab character, and in that case the text box is not
				// used.
				if (chkSiteUseTab.Checked) setval(myrow, "STFieldSeparator", "\t");
				else setval(myrow, "STFieldSeparator", txtSiteSeparator.Text);
				setval(myrow, "STXField", ctlSiteXVal.FieldValue);
				setval(myrow, "STYField", ctlSiteYVal.FieldValue);
				object val = ctlSitePrj.FieldValue;
				// The projection name shown in the control is turned into its numeric constant
				// through a database lookup before it is stored.
				if (val != null) setval(myrow, "STESRIProjectionConstant", othervars.GetProjConst(currentdb, val.ToString()));
				setval(myrow, "STWellIDField", ctlSiteWellID.FieldValue);
				setval(myrow, "STCommonNmField", ctlSiteComNm.FieldValue);
				setval(myrow, "STLSAltField", ctlSiteLSD.FieldValue);
				setval(myrow, "STTOPField", ctlSiteTOP.FieldValue);
				setval(myrow, "STBOPField", ctlSiteBOP.FieldValue);
				setval(myrow, "STFlagField", ctlSiteFlag.FieldValue);
				setval(myrow, "STCommentField", ctlSiteComm.FieldValue);
				setval(myrow, "STSourceLoc", txtStInfile.Text);

				setval(myrow, "WLWellIDField", ctlWLWellID.FieldValue);
				setval(myrow, "WLDateTimeField", ctlWLDateTime.FieldValue);
				setval(myrow, "WLDepthField", ctlWLDep.FieldValue);
				setval(myrow, "WLALTField", ctlWLAlt.FieldValue);
				setval(myrow, "WLPFlagField", ctlWLPrim.FieldValue);
				setval(myrow, "WLSFlagField", ctlWLSecond.FieldValue);
				setval(myrow, "WLCommentField", ctlWLComm.FieldValue);
				setval(myrow, "OBSWeightField", ctlWLWeight.FieldValue);
				setval(myrow, "WLSourceLoc", txtWLInFile.Text);
				if (chkWLUseTab.Checked) setval(myrow, "WLFieldSeperator", "\t");
				else setval(myrow, "WLFieldSeperator", txtWLSeparator.Text);
				if (chkFlagsUseTab.Checked) setval(myrow, "WLSFlagSeperator", "\t");
				else setval(myrow, "WLSFlagSeperator", txtFlagSeperator.Text);
				setval(myrow, "Comments", txtComment.Text);
				setval(myrow, "WLIsDBF", wlisdbf);
				setval(myrow, "STIsDBF", stisdbf);

				myrow.Store();

				// Set only after both rows are stored, so a failure leaves the previous flag in
				// place.
				currentpropflag = myflag;
				return true;
			}
			catch (Exception ex)
			{
                // Any failure in opening the database, searching or storing is written to the
                // debug log and reported as false, which stops cmdImport_Click.
                var mydebug = new HObODebug(); mydebug.WriteError(ex.Message + "\n" + ex.StackTrace); return false;
			}
		}

		private HObOImportType getimporttype()
		{
			if (rdoImpNewOnly.Checked) return HObOImportType.Add;
			if (rdoImpReplace.Checked) return HObOImportType.Change;
			if (rdoImpUpdate.Checked) return HObOImportType.Update;
			return HObOImportType.Unknown;
		}

		/// <summary>
		/// Null or empty values are skipped and the field keeps its default; any other value is
		/// written as its string form, looked up by name on the row's own field list.
		/// </summary>
		private bool setval(IRow torow, string fieldnm, object dataval)
		{
			try
			{
				if (dataval == null) return true;
				if (dataval.ToString().Length > 0)
				{
					torow.set_Value(torow.Fields.FindField(fieldnm), dataval.ToString());
				}
				return true;
			}
			catch (Exception ex)
			{
                var mydebug = new HObODebug(); mydebug.WriteError(ex.Message + "\n" + ex.StackTrace); return false;
			}
		}

		/// <summary>
		/// Create a new random five-character flag.
		/// </summary>
		private string NewFlag()
		{
			Random rnd = new Random();
			// rnd.Next(26 + 9) returns 0 to 34, so each of the five places is drawn from 35
			// symbols.
			string mystr = TmpChar(rnd.Next(26 + 9)) + TmpChar(rnd.Next(26 + 9)) + TmpChar(rnd.Next(26 + 9)) +
							TmpChar(rnd.Next(26 + 9)) + TmpChar(rnd.Next(26 + 9));
			return (mystr);
		}

		private string TmpChar(int inum)
		{
			string mystr;
			// Values 26 to 34 become the digits "0" to "8"; for example 30 becomes "4".
			if (inum >= 26)
			{ inum -= 26; mystr = inum.ToString(); }
			else
			{
				// Values 0 to 25 are shifted to the ASCII capitals, so 0 gives "A" and 3 gives 68,
				// which is "D".
				inum += 65; mystr = ((char)inum).ToString();
			}
			return (mystr);
		}

		#endregion

		#region Populate site and WL file fields

		public bool PopulateSiteFields()
		{
			if (txtStInfile.Text.Length > 0)
			{
				var mydat = new HObOGetExternalData();
				ArrayList fields;
				// Either a separator or the tab option chooses the delimited-text reader; without
				// them the single-argument overload is used, as for DBF files.
				if (txtSiteSeparator.Text.Length > 0 || chkSiteUseTab.Checked)
					fields = mydat.GetImportFields(txtStInfile.Text, chkSiteUseTab.Checked ? "\t" : txtSiteSeparator.Text);
				else
					fields = mydat.GetImportFields(txtStInfile.Text);
				// A null field list means the file could not be read, and the caller then clears
				// the path.
				if (fields != null)
				{
					foreach (var c in pnlSiteFile.Controls)
					{
						if (c is ImportField.Fieldcontrol)
						{
							var ctl = (ImportField.Fieldcontrol)c;
							// Controls without a Tag or tagged PRJ keep their lists; the
							// projection list comes from the database.
							if (ctl.Tag != null)
							{
								if (ctl.Tag.ToString() != "PRJ")
								{
									ctl.SetFields(fields);
								}
							}
						}
					}
					return true;
				}
			}
			return false;
		}

		public bool PopulateWLFields()
		{
			if (txtWLInFile.Text.Length > 0)
			{
				var mydat = new HObOGetExternalData();
				ArrayList fields;
				if (txtWLSeparator.Text.Length > 0 || chkWLUseTab.Checked)
					fields = mydat.GetImportFields(txtWLInFile.Text, chkWLUseTab.Checked ? "\t" : txtWLSeparator.Text);
				else
					fields = mydat.GetImportFields(txtWLInFile.Text);
				if (fields != null)
				{
					foreach (var c in pnlWLFile.Controls)
					{
						if (c is ImportField.Fieldcontrol)
						{
							var ctl = (ImportField.Fieldcontrol)c;
							// Every water-level control takes the file's columns, because that
							// panel has no projection control.
							ctl.SetFields(fields);
						}
					}
					return true;
				}
			}
			return false;
		}

		#endregion

		private void rdoImpUpdate_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoImpUpdate.Checked)
			{
				rdoUpdateAll.Text = "Update all wells.";
				rdoUpdateButFlagged.Text = "Update all wells but wells flagged as:";
				rdoUpdateFlagged.Text = "Update wells currently flagged as:";
				var dbase = new HObODataBase();
				// Both flag lists are filled from the same database call, one for updating flagged
				// wells and one for all but flagged wells.
				dbase.PopulateWellsList(currentdb, cboUpdateFlagged);
				dbase.PopulateWellsList(currentdb, cboUpdateButFlagged);
				pnlUpdateType.Enabled = true;
				// Update mode sets UpdateValue on every field control in both panels; replace and
				// add-only clear it.
				setupdate(true);
			}
		}

		private void rdoImpReplace_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoImpReplace.Checked)
			{
				rdoUpdateAll.Text = "Replace all wells.";
				rdoUpdateButFlagged.Text = "Replace all wells but wells flagged as:";
				rdoUpdateFlagged.Text = "Replace wells currently flagged as:";
				var dbase = new HObODataBase();
				dbase.PopulateWellsList(currentdb, cboUpdateFlagged);
				dbase.PopulateWellsList(currentdb, cboUpdateButFlagged);
				pnlUpdateType.Enabled = true;
				setupdate(false);
			}
		}

		private void setupdate(bool setit)
		{
			foreach (var c in pnlSiteFile.Controls)
			{
				if (c is ImportField.Fieldcontrol)
				{
					var ctl = (ImportField.Fieldcontrol)c;
					ctl.UpdateValue = setit;
				}
			}
			foreach (var c in pnlWLFile.Controls)
			{
				if (c is ImportField.Fieldcontrol)
				{
					var ctl = (ImportField.Fieldcontrol)c;
					ctl.UpdateValue = setit;
				}
			}
		}

		private void rdoImpNewOnly_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoImpNewOnly.Checked)
			{
				pnlUpdateType.Enabled = false;
				setupdate(false);
			}
		}

        private void txtSiteSeparator_TextChanged(object sender, EventArgs e)
        {
            // The early return keeps the handler idle when other code clears the separator, as the
            // tab handlers and the failure branch below do.
            if (txtSiteSeparator.Text.Length == 0) return;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            if (txtSiteSeparator.Enabled)
            {
                if (txtSiteSeparator.Text.Length > 0 || chkSiteUseTab.Checked)
                {
                    if (PopulateSiteFields())
                        pnlSiteFile.Enabled = true;
                    else
                    {
                        // Clearing the separator fires this handler again, which returns at the
                        // empty-text check above.
                        txtSiteSeparator.Text = "";
                        txtStInfile.Text = "";
                    }
                }
                else { pnlSiteFile.Enabled = false; }
            }
            Cursor = Cursors.Default;
	}

        private void txtWLSeparator_TextChanged(object sender, EventArgs e)
        {
            if (txtWLSeparator.Text.Length == 0) return;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            if (txtWLSeparator.Enabled)
            {
                if (txtWLSeparator.Text.Length > 0 || chkWLUseTab.Checked)
                {
                    // The panel is enabled whether or not the columns could be read.
                    PopulateWLFields();
                    pnlWLFile.Enabled = true;
                }
                else { pnlWLFile.Enabled = false; }
            }
            Cursor = Cursors.Default;
	}

        #region Events for checking x and y coordinate fields

        private void ctlSiteXVal_CheckChanged(object sender, EventArgs e)
		{
			if (checkediting) return;
			// X, Y and the projection are linked only in update mode; other modes let each be
			// ticked on its own.
			if (getimporttype() == HObOImportType.Update)
			{
				// Ticking X ticks Y and the projection too; each of those changes can run its own
				// handler, which finds the group already ticked.
				if (ctlSiteXVal.Checked)
				{ ctlSiteYVal.Checked = true; ctlSitePrj.Checked = true; } 
                else if (ctlSiteYVal.Checked || ctlSitePrj.Checked)
				{ if (MessageBox.Show("Do you want to uncheck x, y, and the projection?", "Uncheck?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{ checkediting = true; ctlSiteYVal.Checked = false; ctlSitePrj.Checked = false; } 
					else ctlSiteXVal.Checked = true; }
			} 
            // Cleared on every exit path, so the guard lasts only for the nested changes made
            // above.
            checkediting = false;
		}

		private void ctlSiteYVal_CheckChanged(object sender, EventArgs e)
		{
			if (checkediting) return;
			// Same rule as for X: Y follows the group, with the same prompt before unticking the
			// others.
			if (getimporttype() == HObOImportType.Update)
			{
				if (ctlSiteYVal.Checked)
				{
					ctlSiteXVal.Checked = true; ctlSitePrj.Checked = true;
				} 
                else if (ctlSitePrj.Checked || ctlSiteXVal.Checked)
				{
					if (MessageBox.Show("Do you want to uncheck x, y, and the projection?", "Uncheck?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{ checkediting = true; ctlSiteXVal.Checked = false; ctlSitePrj.Checked = false; } 
					else ctlSiteYVal.Checked = true;
				}
			}
			checkediting = false;
		}

		private void ctlSitePrj_CheckChanged(object sender, EventArgs e)
		{
			if (checkediting) return;
			// The projection follows the same rule, so a projection is never kept without both
			// coordinates in update mode.
			if (getimporttype() == HObOImportType.Update)
			{
				if (ctlSitePrj.Checked)
				{
					ctlSiteXVal.Checked = true; ctlSiteYVal.Checked = true; 
				} 
                else if (ctlSiteYVal.Checked || ctlSiteXVal.Checked)
				{
					if (MessageBox.Show("Do you want to uncheck x, y, and the projection?", "Uncheck?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						checkediting = true;
						ctlSiteXVal.Checked = false;
						ctlSiteYVal.Checked = false;
					} 
					else ctlSitePrj.Checked = true;
				}
			}
			checkediting = false;
		}
        #endregion

        #region Events for checking use of tab as separator

        private void chkSiteUseTab_CheckedChanged(object sender, EventArgs e)
		{
			// Only ticking acts; unticking leaves the columns and the separator box as they are.
			if (chkSiteUseTab.Checked)
			{
				// Clearing the text fires txtSiteSeparator_TextChanged, which returns at once
				// because the text is empty.
				txtSiteSeparator.Text = "";
				Cursor = Cursors.WaitCursor;
				Application.DoEvents();
				// The separator box is enabled only for files that are not DBF or CSV, so for
				// those two types ticking tab does not reload the columns.
				if (txtSiteSeparator.Enabled)
				{
					if (txtSiteSeparator.Text.Length > 0 || chkSiteUseTab.Checked)
					{
						if (PopulateSiteFields())
						{
							pnlSiteFile.Enabled = true;
						}
						else
						{
							txtSiteSeparator.Text = "";
							txtStInfile.Text = "";
						}
					}
					else { pnlSiteFile.Enabled = false; }
				}
				Cursor = Cursors.Default;
			}
		}

		private void chkWLUseTab_CheckedChanged(object sender, EventArgs e)
		{
			if (chkWLUseTab.Checked)
			{ 
                txtWLSeparator.Text = "";
				// The field separator and the secondary-flag separator cannot both be set to tab,
				// so ticking one unticks the other.
				chkFlagsUseTab.Checked = false;
				// The empty separator makes txtWLSeparator_TextChanged return early, so the columns
				// are reloaded here, as for the site file.
				Cursor = Cursors.WaitCursor;
				Application.DoEvents();
				if (txtWLSeparator.Enabled)
				{
					// If the file cannot be read as tab-separated, its path is cleared so it no
					// longer counts as chosen.
					if (PopulateWLFields()) pnlWLFile.Enabled = true;
					else txtWLInFile.Text = "";
				}
				Cursor = Cursors.Default;
			} 
		}

        private void chkFlagsUseTab_CheckedChanged(object sender, EventArgs e)
		{
			if (chkFlagsUseTab.Checked)
			{
				txtFlagSeperator.Text = "";
				// Unticking the water-level tab option here means that, with an empty separator
				// box, the water-level panel is disabled below until a field separator is typed.
				chkWLUseTab.Checked = false;
				Cursor = Cursors.WaitCursor;
				Application.DoEvents();
				if (txtWLSeparator.Enabled)
				{
					// chkWLUseTab was just unticked, so only a typed field separator reloads the
					// columns at this point.
					if (txtWLSeparator.Text.Length > 0 || chkWLUseTab.Checked)
					{
						PopulateWLFields();
						pnlWLFile.Enabled = true;
					}
					else { pnlWLFile.Enabled = false; }
				}
				Cursor = Cursors.Default;
			}
		}
        #endregion

        #endregion

    }
}
