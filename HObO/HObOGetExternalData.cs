/*
 * Imports well sites and water-level readings from dBASE or delimited text files into an Access
 * geodatabase, and fills the Windows Forms controls used to set up such an import. GetData runs
 * ImportSites and then ImportWL. Each of these reads its column mapping from the HObOImportDef row
 * whose FlagID is the import key, copies the input file into a temporary Access table, and opens
 * or makes a per-source table named from the key. Depending on the import type, it then adds,
 * clears and reloads, or updates rows in HObOWells, HObOWL and the comment tables, logging changes
 * through HObOLog. Helper methods copy and compare fields, check flag codes against lookup tables
 * and build table schemas. Most methods catch their own exceptions, write them through HObODebug
 * and return false, null or an empty value instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using HObOFileReader;

namespace HObO
{
	/// <summary>
	/// The class keeps no fields: each method opens the Access workspace it needs from the database
	/// path passed in. Calls therefore share no state and need no set-up order beyond the database
	/// holding the tables they name.
	/// </summary>
	internal class HObOGetExternalData
	{
		public HObOGetExternalData()
		{

		}
		/// <summary>
		/// Opens a dBASE file through the shapefile workspace factory, using the file's folder as
		/// the workspace and its file name as the table, and returns the names of all its fields in
		/// order. Returns null when a name fails validation, after CheckFields has shown the bad
		/// names, or when opening fails.
		/// </summary>
		public ArrayList GetImportFields(string filename)
		{
			//Load the table from file name, 
			//and read the fields and  add them to the arraylist
			FileInfo thefileinfo;
			IWorkspaceFactory wsfactory;
			IWorkspace ws;
			IFeatureWorkspace thefws;
			ITable thetable;
			ArrayList newlist;

			try
			{
				thefileinfo = new FileInfo(filename);
				wsfactory = new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass();
				ws  = wsfactory.OpenFromFile(thefileinfo.DirectoryName,0);
				thefws = (IFeatureWorkspace)ws;
				thetable = thefws.OpenTable(thefileinfo.Name);
				newlist = new ArrayList();
                // CheckFields runs the geodatabase field checker on the file's own fields, so a
                // name the Access tables could not take stops the import set-up here instead of
                // later in ImportDBFTable.
                if (CheckFields(thetable.Fields))
                {
                    for (int i = 0; i < thetable.Fields.FieldCount; i++)
                    {
                        newlist.Add(thetable.Fields.get_Field(i).Name);
                    }
                    return newlist;
                }
                return null;
			}
			catch(Exception ex)
			{
			    HObODebug thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return null;
			}
		}
        /// <summary>
        /// Validates a delimited text file instead. The reader infers a type for each column, and
        /// mkTXTFileFields turns these into a field set only so CheckFields can test the names. The
        /// returned list is the reader's own column list, not names taken from that field set.
        /// Returns null on a failed check or any exception.
        /// </summary>
        public ArrayList GetImportFields(string filename, string separator)
        {
            HObOTextFileReader txtfilereader;
            ArrayList fieldtypes;
            IFields thefields;
            ArrayList theoutlist;

            try
            {
                txtfilereader = new HObOTextFileReader(filename, separator);
                fieldtypes = txtfilereader.FieldTypes();
                thefields = mkTXTFileFields(fieldtypes);
                if (CheckFields(thefields))
                {
                    theoutlist = txtfilereader.FieldList();
                    return theoutlist;
                }
                return null;
            }
            catch (Exception ex)
            {
                HObODebug thedebug = new HObODebug();
                thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }
		/// <summary>
		/// Fills the import form from the HObOImportDef row whose FlagID equals the form's
		/// PropertyFlag. Returns true without touching the form when no flag is set. Returns false,
		/// after logging, when anything throws, including when no definition row matches, because
		/// the null row is then dereferenced. Site settings are filled before water-level settings
		/// and the comment last, so a throw partway leaves the earlier controls already changed.
		/// </summary>
		public bool UpdateForm(string currentdb, frmImportSite impfrm)
		{
			//Update the import site form to reflect the settings it found
			FileInfo thefile;
            string theflag;
            IWorkspaceFactory wsfactory;
            IWorkspace thews;
            IFeatureWorkspace thefws;
            ITable thetable;
            IQueryFilter thefilter;
            ICursor tmpcur;
            IRow hoborow;
            try
            {
                if (impfrm.PropertyFlag == "")
                {
                    return true;
                }
                theflag = impfrm.PropertyFlag;
                wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
                thews = wsfactory.OpenFromFile(currentdb, 0);
                thefws = (IFeatureWorkspace)thews;
                thetable = thefws.OpenTable("HObOImportDef");
                thefilter = new QueryFilterClass();
                // The flag is quoted through quotesql, and only the first matching row is read;
                // any later rows with the same FlagID are ignored.
                thefilter.WhereClause = "FlagID = '" + quotesql(theflag) + "'";
                tmpcur = thetable.Search(thefilter, false);
                hoborow = tmpcur.NextRow();
				// ImportType picks which of the three radio buttons is checked; a value other than
				// 1, 2 or 3 leaves them as they were. The stored value must box as an int, since
				// unboxing any other numeric type throws and the method then returns false.
				switch (((int)hoborow.get_Value(hoborow.Fields.FindField("ImportType"))))
				{
					case 1:
						impfrm.rdoImpNewOnly.Checked = true;
						impfrm.rdoImpUpdate.Checked = false;
						impfrm.rdoImpReplace.Checked = false;
						break;
					case 2:
						impfrm.rdoImpNewOnly.Checked = false;
						impfrm.rdoImpUpdate.Checked = true;
						impfrm.rdoImpReplace.Checked = false;
						break;
					case 3:
						impfrm.rdoImpNewOnly.Checked = false;
						impfrm.rdoImpUpdate.Checked = false;
						impfrm.rdoImpReplace.Checked = true;
						break;
				}
				
				//Site import file locations

                impfrm.txtStInfile.Text = (hoborow.get_Value(hoborow.Fields.FindField("STSourceLoc"))).ToString();
                // A separator containing a tab anywhere is shown by ticking the tab box alone. The
                // separator text box is written only in the other case, so after a tab it keeps
                // whatever it held before.
                if ((hoborow.get_Value(hoborow.Fields.FindField("STFieldSeparator"))).ToString().IndexOf("\t") >= 0)
                {
                    impfrm.chkSiteUseTab.Checked = true;
                }
                else
                {
                    impfrm.chkSiteUseTab.Checked = false;
                    impfrm.txtSiteSeparator.Text = (hoborow.get_Value(hoborow.Fields.FindField("STFieldSeparator"))).ToString();
                }
                // Column names are loaded only when a site file path is stored. If that file no
                // longer exists on disk, the path is blanked but the column names stay filled in.
                if (impfrm.txtStInfile.Text.Length > 0)
                {            
                    impfrm.ctlSiteXVal.SetText((hoborow.get_Value(hoborow.Fields.FindField("STXField"))).ToString());
                    impfrm.ctlSiteYVal.SetText((hoborow.get_Value(hoborow.Fields.FindField("STYField"))).ToString());
                    impfrm.ctlSiteWellID.SetText((hoborow.get_Value(hoborow.Fields.FindField("STWellIDField"))).ToString());
                    impfrm.ctlSiteComNm.SetText((hoborow.get_Value(hoborow.Fields.FindField("STCommonNmField"))).ToString());
                    impfrm.ctlSiteLSD.SetText((hoborow.get_Value(hoborow.Fields.FindField("STLSAltField"))).ToString());
                    impfrm.ctlSiteBOP.SetText((hoborow.get_Value(hoborow.Fields.FindField("STBOPField"))).ToString());
                    impfrm.ctlSiteTOP.SetText((hoborow.get_Value(hoborow.Fields.FindField("STTOPField"))).ToString());
                    impfrm.ctlSiteFlag.SetText((hoborow.get_Value(hoborow.Fields.FindField("STFlagField"))).ToString());
                    impfrm.ctlSiteComm.SetText((hoborow.get_Value(hoborow.Fields.FindField("STCommentField"))).ToString());
                    // The stored projection constant is turned into its description by
                    // GetProjDescript, which gives null when HObOProjectionInfo has no match, so
                    // the projection control may receive null.
                    impfrm.ctlSitePrj.SetText(GetProjDescript(currentdb,(hoborow.get_Value(hoborow.Fields.FindField("STESRIProjectionConstant"))).ToString()));
                    thefile = new FileInfo(impfrm.txtStInfile.Text);
                    if (!(thefile.Exists))
                    {
                        impfrm.txtStInfile.Text = "";
                    }
                }
                else
                {
                    // With no site file, every site column control is emptied and the tab box
                    // cleared. This runs after the separator check above, so it overrides a tab
                    // found there.
                    impfrm.ctlSiteXVal.SetText("");
                    impfrm.ctlSiteYVal.SetText("");
                    impfrm.ctlSiteWellID.SetText("");
                    impfrm.ctlSiteComNm.SetText("");
                    impfrm.ctlSiteLSD.SetText("");
                    impfrm.ctlSiteBOP.SetText("");
                    impfrm.ctlSiteTOP.SetText("");
                    impfrm.ctlSiteFlag.SetText("");
                    impfrm.ctlSiteComm.SetText("");
                    impfrm.ctlSitePrj.SetText("");
                    impfrm.chkSiteUseTab.Checked = false;
                }

                //WL data
                impfrm.txtWLInFile.Text = (hoborow.get_Value(hoborow.Fields.FindField("WLSourceLoc"))).ToString();
                // The water-level file and the secondary-flag list each have their own separator
                // and tab box, set by the same rule as the site separator: any tab ticks the box,
                // otherwise the stored text is shown.
                if ((hoborow.get_Value(hoborow.Fields.FindField("WLFieldSeperator"))).ToString().IndexOf("\t") >= 0)
                {
                    impfrm.chkWLUseTab.Checked = true;
                }
                else
                {
                    impfrm.chkWLUseTab.Checked = false;
                    impfrm.txtWLSeparator.Text = (hoborow.get_Value(hoborow.Fields.FindField("WLFieldSeperator"))).ToString();
                }

                if ((hoborow.get_Value(hoborow.Fields.FindField("WLSFlagSeperator"))).ToString().IndexOf("\t") >= 0)
                {
                    impfrm.chkFlagsUseTab.Checked = true;
                }
                else
                {
                    impfrm.chkFlagsUseTab.Checked = false;
                    impfrm.txtFlagSeperator.Text = (hoborow.get_Value(hoborow.Fields.FindField("WLSFlagSeperator"))).ToString();
                }
                // Same pattern as the site block: columns are filled only when a path is stored,
                // and a path to a missing file is blanked while the columns stay.
                if (impfrm.txtWLInFile.Text.Length > 0)
                {
                    impfrm.ctlWLAlt.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLALTField"))).ToString());
                    impfrm.ctlWLComm.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLCommentField"))).ToString());
                    impfrm.ctlWLDateTime.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLDateTimeField"))).ToString());
                    impfrm.ctlWLDep.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLDepthField"))).ToString());
                    impfrm.ctlWLPrim.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLPFlagField"))).ToString());
                    impfrm.ctlWLSecond.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLSFlagField"))).ToString());
                    impfrm.ctlWLWellID.SetText((hoborow.get_Value(hoborow.Fields.FindField("WLWellIDField"))).ToString());
                    impfrm.ctlWLWeight.SetText((hoborow.get_Value(hoborow.Fields.FindField("OBSWeightField"))).ToString());
                    thefile = new FileInfo(impfrm.txtWLInFile.Text);
                    if (!(thefile.Exists))
                    {
                        impfrm.txtWLInFile.Text = "";
                    }
                }
                else
                {
                    impfrm.ctlWLAlt.SetText("");
                    impfrm.ctlWLComm.SetText("");
                    impfrm.ctlWLDateTime.SetText("");
                    impfrm.ctlWLDep.SetText("");
                    impfrm.ctlWLPrim.SetText("");
                    impfrm.ctlWLSecond.SetText("");
                    impfrm.ctlWLWellID.SetText("");
                    impfrm.ctlWLWeight.SetText("");
                    // Both water-level tab boxes are cleared when there is no file, overriding the
                    // separator checks above.
                    impfrm.chkFlagsUseTab.Checked = false;
                    impfrm.chkWLUseTab.Checked = false;
                }

				//Comments getting added in 
				impfrm.txtComment.Text = (hoborow.get_Value(hoborow.Fields.FindField("Comments"))).ToString();

				return true;
			}
			catch(Exception ex)
			{
				HObODebug thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return false;
			}
		}
		/// <summary>
		/// Sets a combo box from a stored value: an empty value clears the selection to index -1,
		/// otherwise the text is assigned. A null value throws on Length and is reported as false.
		/// </summary>
		private bool setcombobx(ComboBox cbx, string datavalue)
		{
			HObODebug thedebug;
			try
			{
				if (datavalue.Length == 0)
				{
					cbx.SelectedIndex = -1;
				}
				else
				{
					cbx.Text = datavalue;
				}
				return true;
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return false;
			}
		}
		/// <summary>
		/// Maps a source description back to its FlagID through mkrevlutdict, which reads
		/// HObOSourceLUT afresh on every call. Returns an empty string when the description is
		/// absent, and also when the lookup table could not be read, since mkrevlutdict then gives
		/// an empty dictionary.
		/// </summary>
		public string getkeyfromdisc(string currentdb, string discription)
		{
			ListDictionary thedict = mkrevlutdict(currentdb, "HObOSourceLUT");
			if (thedict.Contains(discription)){
				return(thedict[discription].ToString());
			}
			else{
				return("");
			}

		}
		/// <summary>
		/// Lists in the combo box the description of every import definition whose FlagID also
		/// appears in HObOSourceLUT, in HObOImportDef cursor order, and leaves nothing selected.
		/// The display text is the description, so getkeyfromdisc is the way back from a chosen
		/// item to its FlagID.
		/// </summary>
		public bool PopulateImportPropCboBx(string currentdb, ComboBox cbobx)
		{
			//Pupulate the combobox, saving the listdict to hold the names
			HObODebug thedebug;
			try
			{
				ListDictionary thedict;
                IWorkspaceFactory wsfactory;
                IWorkspace thews;
                IFeatureWorkspace thefws;
                ITable thetable1;
                ICursor tmpcur;
                IRow hoborow;

				cbobx.Items.Clear();
				// The lookup dictionary is built before the definitions are read. If it fails it
				// comes back empty, every indexer lookup gives null and the combo box stays empty.
				thedict = mklutdict(currentdb,"HObOSourceLUT");
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				thetable1 = thefws.OpenTable("HObOImportDef");
				tmpcur = thetable1.Search(null, false);
				hoborow = tmpcur.NextRow();
				string flagid;
				while(hoborow != null)
				{
					flagid = hoborow.get_Value(hoborow.Fields.FindField("FlagID")).ToString();
					// A definition whose source has no lookup row is left out.
					if ((flagid.Length>0) && (thedict[flagid] != null))
					{
						cbobx.Items.Add(thedict[flagid]);
					}
					hoborow = tmpcur.NextRow();
				}
				cbobx.SelectedIndex = -1;          
				return(true);
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Builds Description to FlagID pairs from every row of the named lookup table, in cursor
		/// order. ListDictionary.Add throws on a repeated key, so two rows with the same
		/// description make the whole call return an empty dictionary rather than a partial one.
		/// </summary>
		private ListDictionary mkrevlutdict(string dbfilename, string lutname)
		{
			/*
			 * Create a list of the lut values from the passed lut table
			 * first Description, second Code value
			 * to match what is in the listview so if a description is selected,
			 * the code can be found easily
			 */
			HObODebug thedebug;
			try
			{
                ListDictionary thedict;
                IWorkspaceFactory wsfactory;
                IWorkspace thews;
                IFeatureWorkspace thefws;
                ITable thetable1;
                ICursor tmpcur;
                IRow hoborow;
 
				thedict = new ListDictionary();
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(dbfilename,0);
				thefws = (IFeatureWorkspace)thews;
				thetable1 = thefws.OpenTable(lutname);
				tmpcur = thetable1.Search(null, false);
				hoborow = tmpcur.NextRow();
				while (hoborow != null)
				{
					thedict.Add(hoborow.get_Value(thetable1.FindField("Description")).ToString(),
						            hoborow.get_Value(thetable1.FindField("FlagID")).ToString());   
					hoborow = tmpcur.NextRow();
				}
				return(thedict);
			}
			catch(Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				// Any failure, in opening or in reading, gives an empty dictionary, never null, so
				// callers can use Contains and the indexer without a null check.
				return(new ListDictionary());
			}
		}
		/// <summary>
		/// Same walk as mkrevlutdict with the pair reversed, FlagID to Description. A repeated
		/// FlagID likewise throws and yields an empty dictionary; the indexer then returns null for
		/// any key, which PopulateImportPropCboBx treats as no match.
		/// </summary>
		private ListDictionary mklutdict(string dbfilename, string lutname)
		{
			/*
			 * Return the dicitionary in the key value format, and not
			 * the reverse described above 
			 */
			HObODebug thedebug;
			try
			{
                ListDictionary thedict;
                IWorkspaceFactory wsfactory;
                IWorkspace thews;
                IFeatureWorkspace thefws;
                ITable thetable1;
                ICursor tmpcur;
                IRow hoborow;
 
				thedict = new ListDictionary();
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(dbfilename,0);
				thefws = (IFeatureWorkspace)thews;
				thetable1 = thefws.OpenTable(lutname);
				tmpcur = thetable1.Search(null, false);
				hoborow = tmpcur.NextRow();
				while (hoborow != null)
				{
					thedict.Add(
						hoborow.get_Value(thetable1.FindField("FlagID")).ToString(),
						hoborow.get_Value(thetable1.FindField("Description")).ToString());   
					hoborow = tmpcur.NextRow();
				}
				return(thedict);
			}
			catch(Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(new ListDictionary());
			}
		}
        
        /// <summary>
        /// Returns a list holding one fixed projection description for every database; the database
        /// is not opened.
        /// </summary>
        public ArrayList GetProjections(string currentdb)
        {
            ArrayList outlist;
            try
            {
                outlist = new ArrayList();
                outlist.Add("NAD 1983 Latitude/Longitude");
                return outlist;
            }
            catch (Exception ex)
            {
                HObODebug thedebug = new HObODebug();
                thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
                return new ArrayList();
            }
        }
		/// <summary>
		/// Fills the projection combo box with the same single description as GetProjections and
		/// does not set a selection.
		/// </summary>
		public bool PopulateProjectonCboBx(string currentdb, ComboBox cbobx)
		{
			//Pupulate the combobox 
			HObODebug thedebug;
			try
			{
				cbobx.Items.Clear();
                cbobx.Items.Add("NAD 1983 Latitude/Longitude");
				return(true);
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Replaces the combo box items with the ToString text of each list entry, in list order,
		/// and clears the selection. A null list or a null entry throws and gives false, with the
		/// items already cleared.
		/// </summary>
		public bool PopulateComboBox(ArrayList datalist, ComboBox cbobx)
		{
			//Pupulate the combobox 
			HObODebug thedebug;
			try
			{

				cbobx.Items.Clear();
				foreach(object item in datalist)
				{
					cbobx.Items.Add(item.ToString());
				}
				cbobx.SelectedIndex = -1;          
				return(true);
			}
			catch(Exception ex)
			{
                thedebug = new HObODebug();
                thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Loads water-level readings from a dBASE file into this source's WL table (HObO, key,
		/// WLs) and HObOWL. Each input row is keyed by makeWLUID from its well ID and date columns.
		/// Rows for wells missing from HObOWells, and rows whose UID is already in the WL table,
		/// are skipped. It runs no clearing step and takes no update type, so it only adds.
		/// </summary>
		private bool GetWL(string currentdb, 
			string importkey,
			string inputfilename,
			frmInfo infoform)
		{
			HObODataBase thedatabase;
            string tmptable;
            ITable intable;
            int inrows;
            string uname;
            ITable newtable;
            IWorkspaceFactory wsfactory1;
            IWorkspace thews;
            IFeatureWorkspace thefws;
            IEnumDatasetName theenum;
            bool tablehere;
            IDatasetName thedsn;
            IFeatureClass portfc;
            ITable siteinfotable;
            ITable commetable;
            ITable imptable;
            IQueryFilter thefilter;
            ICursor acur;
            IRow importrow;
            string wid;
            string dtime;
            int indx;
            int dindx;
            ICursor newcur;
            string siteval;
            string wluidval;
            IFeatureCursor newportfc;
            IRow createdrow;
            IFeature in1;
            ICursor oldcursor;
            IRow oldrow;
            ICursor tmpcursor;
            IRow tmprow;
            int rowcount;
            IRow newrow;

			try
			{
                //create tmp with data, open all tables, fields, etc....
                thedatabase = new HObODataBase();
                tmptable = thedatabase.TmpName();
                // The file is first copied into a new Access table with a temporary name, and all
                // reading is from that copy. If the copy fails, ImportDBFTable returns null,
                // RowCount throws and the whole method returns false.
                intable = ImportDBFTable(inputfilename,tmptable,currentdb);
                inrows = intable.RowCount(null);
                //open the table to be updated
				uname = "HObO" + importkey + "WLs";
				wsfactory1 = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory1.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				// The workspace's table names are scanned for this source's WL table, and the scan
				// runs to the end even after a match. When the table is absent, it is made from
				// the temporary table's fields.
				theenum = thews.get_DatasetNames(esriDatasetType.esriDTTable);
				tablehere = false;
				thedsn = theenum.Next();
				while (thedsn != null)
				{
					if (thedsn.Name == uname){
						tablehere = true;
					}
					thedsn = theenum.Next();
				}
				if (tablehere)
				{
					newtable = thefws.OpenTable(uname);
				}
				else
				{
					newtable = MakeWLTable(currentdb, uname, intable.Fields, thefws);
				}
                //opent the rest of the tables
                portfc = thefws.OpenFeatureClass("HObOWells");
                siteinfotable = thefws.OpenTable("HObOWL");
                commetable = thefws.OpenTable("HObOWellComments");
                imptable = thefws.OpenTable("HObOImportDef");
                thefilter = new QueryFilterClass();
                // The import definition is read only for the names of the well ID and date-time
                // columns, which are then located in the temporary table by name.
                thefilter.WhereClause = "FlagID = '" + quotesql(importkey) + "'";
                acur = imptable.Search(thefilter, false);
                importrow = acur.NextRow();
                wid = importrow.get_Value(importrow.Fields.FindField("WLWellIDField")).ToString();
                dtime = importrow.get_Value(importrow.Fields.FindField("WLDateTimeField")).ToString();
                imptable = null;
                // These indexes are found once and reused for every row, so both columns must
                // exist in the file.
                indx = intable.FindField(wid);
                dindx = intable.FindField(dtime);
                newcur = intable.Search(null, false);
                newrow = newcur.NextRow();
                rowcount = 1;
                siteval = "";
                wluidval = "";
                while (newrow != null)
                {
                    infoform.infotext("Processing " + rowcount + " of " + inrows);
                    siteval = newrow.get_Value(indx).ToString();
                    // The date column value is cast straight to DateTime, so every row must hold a
                    // date there. A null or text value throws and stops the import at that row,
                    // with earlier rows already written.
                    wluidval = makeWLUID(siteval,(System.DateTime)newrow.get_Value(dindx));
                    thefilter = new QueryFilterClass();
                    thefilter.WhereClause = "WellID = '" + quotesql(siteval) + "'";
                    // Only the first matching well is checked. A reading is loaded only when
                    // HObOWells already has a feature with that WellID, which is why GetData
                    // imports sites before readings.
                    newportfc = portfc.Search(thefilter, false);
                    in1 = newportfc.NextFeature();
                    if (in1 != null)
                    {
                        //Do the add here
                        thefilter = new QueryFilterClass();
                        thefilter.WhereClause = "UID = '" + quotesql(wluidval) + "'";
                        // The UID filter is reused below to search HObOWL, so the same key marks a
                        // reading in both tables.
                        oldcursor = newtable.Search(thefilter, false);
                        oldrow = oldcursor.NextRow();
                        if (oldrow == null)
                        {
                            // The new WL row is stored only when copywlrow succeeds, and an HObOWL
                            // row is set up only when none has this UID.
                            createdrow = newtable.CreateRow();
                                //at this point copy the row
                            if (copywlrow(newrow, createdrow, wluidval, importkey))
                            {
                                createdrow.Store();
                                    //build on the info one here
                                tmpcursor = siteinfotable.Search(thefilter, false);
                                tmprow = tmpcursor.NextRow();
                                if (tmprow == null)
                                {
                                    tmprow = siteinfotable.CreateRow();
                                        //copy hobowl fields, import file fields
                                    copynewwls(currentdb,
                                        createdrow,
                                        tmprow,
                                        importrow);
                                }
                                tmpcursor = null;
                                tmprow = null;
                            }
                            createdrow = null;
                        }
                        oldcursor = null;
                        oldrow = null;                       
                        in1 = newportfc.NextFeature();
                        GC.Collect();
                    }
                    newrow = newcur.NextRow();
                    // The counter advances for skipped rows too, so the progress text counts input
                    // rows.
                    rowcount = rowcount + 1;
                }
                return(true);
			}
			catch(Exception ex)
			{
                HObODebug thedebug;
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Main water-level import. Reads the water-level mapping of the import definition and
		/// copies the input file into a temporary table. Opens or makes this source's WL table,
		/// logs a summary line, clears data first in Change mode, then walks the input rows. Add
		/// and Change insert readings not yet present. Update only rewrites HObOWL rows that
		/// already exist, with the flagged options filtering on each well's WellFlag against
		/// updateflag. Returns false on any uncaught failure, leaving rows already written in
		/// place.
		/// </summary>
		private bool ImportWL(string currentdb, 
			string importkey,
			string inputfilename,
			frmInfo infoform,
			HObOUpdateType updatetype,
			string updateflag,
			HObOLog hlog)
		{
			//differences for dbf and txt at the front
			//create tmp with data, open all tables, fields, etc....

			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable imptable;
			IQueryFilter thefilter;
			ICursor acur;
			IRow importrow;
			string wid;
			string dtime;
			string sep;
			string codedbf;
			HObOImportType impType;
			HObODataBase thedatabase;
			string tmptable;
			ITable intable;
			int inrows;
			string uname;
			ITable newtable;
			IEnumDatasetName theenum;
			bool tablehere;
			IDatasetName thedsn;
			IFeatureClass portfc;
			ITable siteinfotable;
			ITable commetable;
			string tmpstr;
			int indx;
			int dindx;
			ICursor newcur;
			IRow newrow;
			int rowcount;
			string siteval;
			string dateval;
			string commfield;
			IFeatureCursor newportfc;
			IFeature in1;
			string sflag;
			string wluidval;
			IRow createdrow;
			ICursor oldcursor;
			IRow oldrow;
			ICursor tmpcursor;
			IRow tmprow;

			try
			{
                //get the importkey information read fieldnames and tins
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				imptable = thefws.OpenTable("HObOImportDef");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "FlagID = '" + quotesql(importkey) + "'";
				acur = imptable.Search(thefilter, false);
				importrow = acur.NextRow();
				// The definition's column names are read once: the well ID, date-time and comment
				// columns of the input file, plus the field separator and file type. Only the
				// first definition row with this FlagID is used.
				wid = importrow.get_Value(importrow.Fields.FindField("WLWellIDField")).ToString();
				dtime = importrow.get_Value(importrow.Fields.FindField("WLDateTimeField")).ToString();
				commfield = importrow.get_Value(importrow.Fields.FindField("WLCommentField")).ToString();
				sep = importrow.get_Value(importrow.Fields.FindField("WLFieldSeperator")).ToString();
				codedbf = importrow.get_Value(importrow.Fields.FindField("WLIsDBF")).ToString();
				impType = (HObOImportType)(importrow.get_Value(importrow.Fields.FindField("ImportType")));
                    //create tmp with data, open all tables, fields, etc....
				thedatabase = new HObODataBase();
				tmptable = thedatabase.TmpName();
				// WLIsDBF must be exactly "Y" for the dBASE path; any other value, empty included,
				// reads the file as delimited text with the stored separator.
				if (codedbf=="Y"){
					intable = ImportDBFTable(inputfilename,tmptable,currentdb);
				}
				else{
					intable = ImportTXTTable(inputfilename,sep,tmptable,currentdb);
				}
				inrows = intable.RowCount(null);
                //create/retrieved table exists
				uname = "HObO" + importkey + "WLs";
				theenum = thews.get_DatasetNames(esriDatasetType.esriDTTable);
				tablehere = false;
				thedsn = theenum.Next();
				while (thedsn != null)
				{
					if (thedsn.Name == uname){
						tablehere = true;
					}
					thedsn = theenum.Next();
				}
				if (tablehere)
				{
					newtable = thefws.OpenTable(uname);
				}
				else
				{
					newtable = MakeWLTable(currentdb, uname, intable.Fields, thefws);
				}
                //opent the rest of the tables
                portfc = thefws.OpenFeatureClass("HObOWells");
                siteinfotable = thefws.OpenTable("HObOWL");
                // Reading comments go to HObOWLComments here, while site comments use
                // HObOWellComments.
                commetable = thefws.OpenTable("HObOWLComments");
				tmpstr = "";
				// The log line joins the import type and the update type. For example, Update with
				// OnlyFlagged and flag X gives "Updating  all WLs flagged as X from " followed by
				// the file, " to ", the database and a full stop, with a double space where the
				// pieces meet.
				switch(impType)
				{
					case HObOImportType.Change:
						tmpstr = "Changing ";
						break;
					case HObOImportType.Add:
						tmpstr = "Adding ";
						break;
					case HObOImportType.Update:
						tmpstr = "Updating ";
						break;
				}
				switch (updatetype)
				{
					case HObOUpdateType.All:
						tmpstr = tmpstr + " all WLs from " + inputfilename + " to " + currentdb + ".";
						break;
					case HObOUpdateType.AllButFlagged:
						tmpstr = tmpstr + " all WLs but those flagged as " + updateflag + " from " + inputfilename + " to " + currentdb + ".";
						break;
					case HObOUpdateType.OnlyFlagged:
						tmpstr = tmpstr + " all WLs flagged as " + updateflag + " from " + inputfilename + " to " + currentdb + ".";
						break;
				}
				hlog.WriteLog(tmpstr);

                // Change mode clears data before loading. All removes every HObOWL row (each one
                // logged), this source's WL table and all reading comments. The flagged options
                // clear the chosen wells' readings from both tables but keep the wells.
                if (impType == HObOImportType.Change)
                {
                    switch (updatetype)
                    {
                        case HObOUpdateType.All:
                            acur = siteinfotable.Search(null,false);
							deleterows(acur, hlog);
                            acur = newtable.Search(null, false);
                            deleterows(acur);
                            acur =  commetable.Search(null, false);
                            deleterows(acur);
                            break;
                        case HObOUpdateType.OnlyFlagged:
                            thefilter = new QueryFilterClass();
                            // Wells are chosen from HObOWells by WellFlag. The first pass clears
                            // their rows from this source's WL table, matched on the file's well
                            // ID column. The second pass uses a fresh search with the same filter,
                            // because the first pass used up its cursor, and clears their HObOWL
                            // rows matched on WellID.
                            thefilter.WhereClause = "WellFlag = '" + quotesql(updateflag) + "'";   
                            newportfc = portfc.Search(thefilter,false);
                            deleteRecords(newportfc,commetable,portfc,wid,false,newtable, hlog);
                            deleteRecords(portfc.Search(thefilter, false), commetable, portfc, "WellID", false, siteinfotable, hlog);
                            break;
                        case HObOUpdateType.AllButFlagged:
                            thefilter = new QueryFilterClass();
                            // In SQL a null WellFlag satisfies neither = nor !=, so wells with no
                            // flag are cleared by neither flagged option.
                            thefilter.WhereClause = "WellFlag != '" + quotesql(updateflag) + "'";  
                            newportfc = portfc.Search( thefilter, false);
                            deleteRecords(newportfc, commetable, portfc, wid, false, newtable, hlog);
                            deleteRecords(portfc.Search(thefilter, false), commetable, portfc, "WellID", false, siteinfotable, hlog);
                            break;
                    }
                    thefilter = null;
                    acur = null;
                    System.GC.Collect();
                }
                imptable = null;
                // Column indexes for well ID and date are found once, and both columns must exist
                // in the input for the loop to run.
                indx = intable.FindField(wid);
                dindx = intable.FindField(dtime);
                newcur = intable.Search(null, false);
                newrow = newcur.NextRow();
                rowcount = 1;
                siteval = "";
                wluidval = "";
                while (newrow != null)
                {
                    infoform.infotext("Processing " + rowcount + " of " + inrows);
                    siteval = newrow.get_Value(indx).ToString();
                    dateval = newrow.get_Value(dindx).ToString();
                    // A row with an empty date is skipped entirely, in every mode, without an
                    // error. Otherwise the text is parsed with Convert.ToDateTime under the
                    // current culture, and text that does not parse throws and ends the import.
                    if (dateval.Length != 0)
                    {
                        wluidval = makeWLUID(siteval, System.Convert.ToDateTime(dateval));
                        thefilter = new QueryFilterClass();
                        thefilter.WhereClause = "WellID = '" + quotesql(siteval) + "'";
                        newportfc = portfc.Search(thefilter, false);
                        in1 = newportfc.NextFeature();
                        if (in1 != null)
                        {
                            // The well's flag is read here only for the Update filters below. Add
                            // and Change ignore it and load readings for every well present, even
                            // after a flagged clear.
                            sflag = in1.get_Value(in1.Fields.FindField("WellFlag")).ToString();
                            thefilter = new QueryFilterClass();
                            thefilter.WhereClause = "UID = '" + quotesql(wluidval) + "'";
                            oldcursor = newtable.Search(thefilter, false);
                            oldrow = oldcursor.NextRow();
                            // Add and Change share one branch: both insert only readings whose UID
                            // is not yet in the WL table. Change differs only in the clearing step
                            // run earlier.
                            switch (impType)
                            {
                                case HObOImportType.Add: //Add
                                case HObOImportType.Change:
                                    if (oldrow == null)
                                    {
                                        createdrow = newtable.CreateRow();
                                        //at this point copy the row
                                        if (copywlrow(newrow, createdrow, wluidval, importkey))
                                        {
                                            createdrow.Store();
                                            //build on the info one here
                                            tmpcursor = siteinfotable.Search(thefilter, false);
                                            tmprow = tmpcursor.NextRow();
                                            if (tmprow == null)
                                            {
                                                tmprow = siteinfotable.CreateRow();
                                                //copy hobowl fields, import file fields
                                                if (copynewwls(currentdb,
                                                    createdrow,
                                                    tmprow,
                                                    importrow))
												{
													// The UID logged is read back from the HObOWL row,
													// which copynewwls copied from the stored WL row.
													hlog.AddWL(tmprow.get_Value(tmprow.Fields.FindField("UID")).ToString());
													tmprow.Store();
													// The reading's comment is kept under its UID, as a site's is under its well ID.
													if (commfield.Trim().Length > 0)
													{
														// commfield names a column of the input file, and
														// the comment is read from the input row, not from
														// the WL table copy.
														thedatabase.UpdateComments(commetable, wluidval, newrow.get_Value(newrow.Fields.FindField(commfield)).ToString());
													}
												}
                                            }
                                            tmpcursor = null;
											tmprow = null;
                                        }
                                        createdrow = null;
								
                                    }
                                    oldcursor = null;
                                    oldrow = null;
                                    break;
                                case HObOImportType.Update: //Replace
                                    // Update mode never adds: a reading with no HObOWL row of the
                                    // same UID is skipped, and the WL table itself is not touched.
                                    tmpcursor = siteinfotable.Search(thefilter, false);
                                    tmprow = tmpcursor.NextRow();
                                    if (tmprow != null)
                                    {
                                        switch (updatetype)
                                        {
                                            case HObOUpdateType.All:
                                                if(updatewls(currentdb, newrow, tmprow, importrow, hlog))
												{
													tmprow.Store();
												}
                                                break;
                                            case HObOUpdateType.OnlyFlagged:
                                                // sflag is the WellFlag of the matched well.
                                                // updatewls runs for a flagged well here and for an
                                                // unflagged one in the next case, and the row is
                                                // stored only when updatewls returns true.
                                                if (sflag == updateflag)
                                                {
                                                    if(updatewls(currentdb, newrow, tmprow, importrow, hlog))
													{
														tmprow.Store();
													}
                                                }
                                                break;
                                            case HObOUpdateType.AllButFlagged:
                                                if (sflag != updateflag)
                                                {
                                                    if(updatewls(currentdb, newrow, tmprow, importrow, hlog))
													{
														tmprow.Store();
													}
                                                }
                                                break;
                                        }
                                        tmpcursor = null;
										tmprow = null;
                                    }
                                    break;
                            }
                        }
                    }
                    // Collection runs once per input row, skipped rows included.
                    GC.Collect();
                    newrow = newcur.NextRow();
                    rowcount = rowcount + 1;
                }
                return true;
            }
            catch (Exception ex)
			{
				HObODebug thedebug;
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
			
		}
        /// <summary>
        /// Builds the reading key from the well ID, an underscore, the year, two-digit month and
        /// day, another underscore, then two-digit hour and minute. For well W1 with year 2005,
        /// month 3, day 7, hour 9 and minute 5, the key is W1_20050307_0905. Seconds are dropped,
        /// so two readings of one well in the same minute share a key and the second is treated as
        /// already present.
        /// </summary>
        private string makeWLUID(string sitenumber, System.DateTime wldate)
		{
			return( (sitenumber + "_" + wldate.Year.ToString()) + 
                    wldate.Month.ToString("00") +
                    wldate.Day.ToString("00") + "_" +
					wldate.Hour.ToString("00") +
					wldate.Minute.ToString("00"));
		}
		/// <summary>
		/// Runs the site import before the water-level import, because readings are loaded only for
		/// wells already in HObOWells. An empty file name skips that part. The results of the two
		/// imports are not checked, so this returns true even when one of them failed and logged
		/// its error.
		/// </summary>
		public bool GetData(string currentdb, string propertyFlag, string siteFileName,
			string wlFileName, frmInfo infoform, HObOUpdateType updatetype, string updateflag,
			HObOLog hlog)
		{
			//This is the main function that imports the site file and then the WL file

			HObODebug thedebug;
			try
			{
				if (siteFileName.Length > 0)
				{
					ImportSites(currentdb, propertyFlag, siteFileName, infoform,updatetype,updateflag, hlog);
				}
                if (wlFileName.Length > 0)
                {
                    ImportWL(currentdb, propertyFlag, wlFileName, infoform, updatetype, updateflag, hlog);
                }
				return(true);
			}
			catch(Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Reports whether the site file (checksitefile true) or the water-level file of a
		/// definition is dBASE. Only the exact text "Y" gives true; empty text, any other text, a
		/// missing definition row or any error gives false.
		/// </summary>
		private bool isdbf(string currentdb, string propertyFlag, bool checksitefile)
		{
			//need to go into the importdef table and read the code, already have read property code
			//check if site or wl and then check if code is Y or N
            IWorkspaceFactory wsfactory;
            IWorkspace thews;
            IFeatureWorkspace thefws;
            ITable thetable1;
            IQueryFilter thefilter;
            ICursor tmpcur;
            IRow hoborow;
            HObODebug thedebug;
            string retval;
			try
			{

				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				thetable1 = thefws.OpenTable("HObOImportDef");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "FlagID = '" + quotesql(propertyFlag) + "'";
				tmpcur = thetable1.Search(thefilter, false);
				hoborow = tmpcur.NextRow();
				if (checksitefile)
				{
					retval = hoborow.get_Value(hoborow.Fields.FindField("STIsDBF")).ToString();
				}
				else
				{
					retval = hoborow.get_Value(hoborow.Fields.FindField("WLIsDBF")).ToString();
				}
				if (retval.Length == 0)
				{
					return(false);
				}
				else
				{
					if (retval=="Y")
					{
						return(true);
					}
					else
					{
						return(false);
					}
				}
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Main site import. Reads the site mapping of the definition, loads the study area as one
		/// geometry collection and copies the input file into a temporary table. Opens or makes
		/// this source's site feature class (HObO, key, Sites), logs a summary, clears data first
		/// in Change mode, and walks the input rows. Add and Change create a source site feature
		/// for each new well ID inside the study area, plus an HObOWells feature when that WellID
		/// is new. Update only rewrites existing HObOWells features, filtered by WellFlag.
		/// </summary>
		private bool ImportSites(string currentdb, 
			string importkey,
			string inputfilename,
			frmInfo infoform,
			HObOUpdateType updatetype,
			string updateflag,
			HObOLog hlog)
		{
			//Need to know if it is a dbf file or a text file with delimiter, read in these
			//fields figure out an overall way to go between these two files types
			
			//The way the dbf system works, create dbf name based on prefix, then add  other fields
			//onto the end since the file is read exclusively at this point it can not be added
			//to until it is closed, therefore can not update it, import it to access
			//inanother table then use that table for the data access only, do not
			//update the dbf file itself
			
			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable portimportdef;
			IQueryFilter thefilter;
			ICursor acur;
			IRow datarow;
			string wellidfield;
			string xfield;
			string yfield;
			string sepchar;
			string isdbf;
			HObOImportType impflag;
			HObODataBase thedatabase;
			IFeatureClass studyareafc;
			string tmptable;
			ITable datatable;
			int rowcount;
			IGeometryCollection studyareageoms;
			IRelationalOperator rel;
			string uname;
			IFeatureClass sitesfc;
			IEnumDatasetName theenum;
			bool tablehere = false;
			IDatasetName thedsn;
			IFeatureClass portfc;
			ITable commtable;
			string tmpstr;
			int indx;
			ICursor newcur;
			IRow newrow;
			int currec;
			IFeatureCursor thefeat;
			IFeature infeat;
			IFeature in1;
			IFeature portfeat;
			IFeatureCursor newfc;

			try
			{
                //get importd def fields, create tmp file, get rowcount
                //create studyarea geometries, create sites table adding wl special fields to it,
                //create port site feature class
				thedatabase = new HObODataBase();
				// The study-area feature class comes from HObODataBase, and all of its shapes are
				// later gathered into one geometry bag for the containment test on each site.
				studyareafc = thedatabase.GetStudyArea(currentdb);
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				portimportdef = thefws.OpenTable("HObOImportDef");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "FlagID = '" + quotesql(importkey) + "'";
				acur = portimportdef.Search(thefilter, false);
				datarow = acur.NextRow();
				wellidfield = datarow.get_Value(datarow.Fields.FindField("STWellIDField")).ToString();
				xfield = datarow.get_Value(datarow.Fields.FindField("STXField")).ToString();
				yfield = datarow.get_Value(datarow.Fields.FindField("STYField")).ToString();
				sepchar = datarow.get_Value(datarow.Fields.FindField("STFieldSeparator")).ToString();
				isdbf = datarow.get_Value(datarow.Fields.FindField("STIsDBF")).ToString();
				impflag = (HObOImportType)(datarow.get_Value(datarow.Fields.FindField("ImportType")));
				tmptable = thedatabase.TmpName();
				// STIsDBF must be exactly "Y" to read the file as dBASE; otherwise it is read as
				// text split by STFieldSeparator.
				if (isdbf=="Y")
				{
					datatable = ImportDBFTable(inputfilename,tmptable,currentdb);
				}
				else
				{
					datatable = ImportTXTTable(inputfilename,sepchar,tmptable,currentdb);
                }
				rowcount = datatable.RowCount(null);
				studyareageoms = getallgeoms(studyareafc);
				// The bag is used through IRelationalOperator so copysitefeatures can test each
				// new point with one Contains call against the whole bag.
				rel = (IRelationalOperator)studyareageoms;
				//Start the feature addition portion here
				uname = "HObO" + importkey + "Sites";
				// Feature classes, not tables, are scanned here, and the scan stops at the first
				// match. A missing class is made from the temporary table's fields plus a point
				// Shape field and the two source fields.
				theenum = thews.get_DatasetNames(esriDatasetType.esriDTFeatureClass);
				tablehere = false;
				thedsn = theenum.Next();
				while (thedsn != null)
				{
					if (thedsn.Name == uname){
						tablehere = true;
						break;
					}
					thedsn = theenum.Next();
				}
				if (tablehere)
				{
					sitesfc = thefws.OpenFeatureClass(uname);
				}
				else
				{
					sitesfc = MakeSiteFC(currentdb,uname,datatable.Fields,thefws);
				}
				//Now read lines from the table and add them to the proper features and tables.
				portfc = thefws.OpenFeatureClass("HObOWells");
				commtable = thefws.OpenTable("HObOWellComments");

				tmpstr = "";
				switch(impflag)
				{
					case HObOImportType.Change:
						tmpstr = "Changing ";
						break;
					case HObOImportType.Add:
						tmpstr = "Adding ";
						break;
					case HObOImportType.Update:
						tmpstr = "Updating ";
						break;
				}
				switch (updatetype)
				{
					case HObOUpdateType.All:
						tmpstr = tmpstr + " all wells from " + inputfilename + " to " + currentdb + ".";
						break;
					case HObOUpdateType.AllButFlagged:
						tmpstr = tmpstr + " all wells but those flagged as " + updateflag + " from " + inputfilename + " to " + currentdb + ".";
						break;
					case HObOUpdateType.OnlyFlagged:
						tmpstr = tmpstr + " all wells flagged as " + updateflag + " from " + inputfilename + " to " + currentdb + ".";
						break;
				}
				hlog.WriteLog(tmpstr);

				// Change mode clears before loading. With All, it removes every HObOWells feature
				// (each logged), every feature of this source's site class and every row of
				// HObOWellComments, so every in-area row of the file is then added again. The
				// flagged options remove only the chosen wells, together with their source site
				// features and comments.
				if (impflag == HObOImportType.Change)
				{
					switch(updatetype)
					{
						case HObOUpdateType.All:
							thefeat = portfc.Search(null,false);
							deletefeatures(thefeat, hlog);
							thefeat = sitesfc.Search(null, false);
							deletefeatures(thefeat);
							newcur = commtable.Search(null, false);
							deleterows(newcur);
							break;
						case HObOUpdateType.OnlyFlagged:
							thefilter = new QueryFilterClass();
							// deleteRecords removes, for each chosen well, its feature in this
							// source's site class matched on the file's well ID column, its
							// comment rows and the well itself, logging each well removed.
							thefilter.WhereClause = "WellFlag = '" + quotesql(updateflag) + "'";
							thefeat = portfc.Search(thefilter, false);
							deleteRecords(thefeat, commtable, sitesfc, wellidfield, hlog);
							break;
						case HObOUpdateType.AllButFlagged:
							thefilter = new QueryFilterClass();
							thefilter.WhereClause = "WellFlag != '" + quotesql(updateflag) + "'";
							thefeat = portfc.Search(thefilter, false);
							deleteRecords(thefeat, commtable, sitesfc, wellidfield, hlog);
							break;
					}
					thefilter = null;
					thefeat = null;
					GC.Collect();
				}
				
				portimportdef = null;
				// The well ID column index is found once. The column name is also placed unquoted
				// as a field name in the filters below, so it must be a valid field name in the
				// site class.
				indx = datatable.FindField(wellidfield);
				newcur = datatable.Search(null, false);
				newrow = newcur.NextRow();
				currec = 1;
				while (newrow != null) 
				{
					infoform.infotext("Processing " + currec + " of " + rowcount);
					thefilter = new QueryFilterClass();
					// The site class is searched on the file's own well ID column, because it
					// holds the file's columns as copied, not the HObOWells field names.
					thefilter.WhereClause = wellidfield + " = '" + quotesql(newrow.get_Value(indx).ToString()) + "'";
					thefeat = sitesfc.Search(thefilter, false);
					infeat = thefeat.NextFeature();
					// Add and Change both insert only well IDs not yet in this source's site
					// class; Change differs only in the clearing run before the loop.
					switch (impflag)
					{
						case HObOImportType.Add: //Add
						case HObOImportType.Change:
							if (infeat == null)
							{
								// The new site feature gets every column of the input row plus a
								// point built from the X and Y columns. It is stored only when
								// copysitefeatures succeeds, which needs the point to lie in the
								// study area.
								in1 = sitesfc.CreateFeature();
									//at this point copy the feature
								if (copysitefeatures(rel,newrow,in1,xfield, yfield,importkey))
								{
									in1.Store();
									//then add the ID to the PortID tables if it is not  in there already
									thefilter = new QueryFilterClass();
									thefilter.WhereClause = "WellID = '" + quotesql(newrow.get_Value(indx).ToString()) + "'";
									newfc = portfc.Search(thefilter, false);
									portfeat = newfc.NextFeature();
									// The HObOWells feature is made only for a WellID not already
									// there, so a well already loaded from another source keeps
									// its existing values.
									if (portfeat == null)
									{
										portfeat = portfc.CreateFeature();
										if(copynewsites(currentdb,in1,portfeat,datarow))
										{
											// The well is logged before it is stored. Its comment
											// is copied from the source site feature into
											// HObOWellComments only after the well is stored.
											hlog.AddSite(portfeat.get_Value(portfeat.Fields.FindField("WellID")).ToString());
											portfeat.Store();
											copycomments(in1,commtable, datarow);
										}									
									}
									newfc = null;
									portfeat = null;
								}
								else
								{
									// A site that is not copied (outside the study area) is
									// deleted again.
									in1.Delete();
								}
								in1 = null;
							}
							thefeat = null;
							infeat = null;
							newrow = newcur.NextRow();
							GC.Collect();
							currec = currec + 1;
							break;
						// Update mode never adds wells and never writes the source site class. It
						// rewrites an existing HObOWells feature from the row and stores it only
						// when updatesites returns true; a well ID not in HObOWells is skipped.
						case HObOImportType.Update: //Replace
							thefilter = new QueryFilterClass();
							thefilter.WhereClause = "WellID = '" + quotesql(newrow.get_Value(indx).ToString()) + "'";
							newfc = portfc.Search(thefilter, false);
							in1 = newfc.NextFeature();
							if (in1 != null)
							{
								switch (updatetype)
									{
										case HObOUpdateType.All:
											if (updatesites(currentdb, newrow, in1, datarow,hlog))
											{
												in1.Store();
											}
											break;
										// Both flagged cases compare the well's current WellFlag
										// with updateflag before the update, so a flag the update
										// may write does not decide whether that same well is
										// updated.
										case HObOUpdateType.OnlyFlagged:
											if (in1.get_Value(in1.Fields.FindField("WellFlag")).ToString() == updateflag)
											{
												if(updatesites(currentdb, newrow, in1, datarow,hlog))
												{
													in1.Store();
												}
											}
											break;
										case HObOUpdateType.AllButFlagged:
											if (in1.get_Value(in1.Fields.FindField("WellFlag")).ToString() != updateflag)
											{
												if (updatesites(currentdb, newrow, in1, datarow,hlog))
												{
													in1.Store();
												}
											}
											break;
									}
							}
							newfc = null;
							in1 = null;
							thefeat = null;
							infeat = null;
							newrow = newcur.NextRow();
							GC.Collect();
							currec = currec + 1;
							break;
					}
				}
				return(true);
			}
			catch(Exception ex)
			{
                HObODebug thedebug;
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Removes each well in the cursor together with its source site feature and comments, by
		/// calling the overload below with deletefeat true.
		/// </summary>
		private bool deleteRecords(IFeatureCursor hobocur, ITable hobocommtable, IFeatureClass sitefc,
			string wellidfield, HObOLog hlog)
		{
			//go through the fcur, delete the features and the comments
			HObODebug thedebug;
			try
			{
				return(deleteRecords(hobocur, hobocommtable, sitefc,
					wellidfield, true, hlog));
			}
			catch (Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// For each well feature in the cursor, deletes the feature in sitefc whose well ID column
		/// (wellidfield) equals the well's WellID. It then deletes every row of the comment table
		/// whose ID equals that WellID, logs the well and deletes it.
		/// </summary>
		private bool deleteRecords(IFeatureCursor hobocur, ITable hobocommtable, IFeatureClass sitefc,
			string wellidfield, bool deletefeat, HObOLog hlog)
		{
			//go through the fcur, delete the features and the comments
			IFeature inf;
			string idval;
			IQueryFilter thefilter;
			IFeatureCursor sitecur;
			IFeature sitefeat;
			ICursor newcur;
			HObODebug thedebug;
			try
			{
				// When deletefeat is false, the method returns at once and deletes nothing,
				// comments included; past this point deletefeat is always true.
				if (deletefeat == false)
				{
					return(true);
				}
				inf = hobocur.NextFeature();
				while (inf != null)
				{
					idval = inf.get_Value(inf.Fields.FindField("WellID")).ToString();
					thefilter = new QueryFilterClass();
					thefilter.WhereClause = wellidfield + " = '" + quotesql(idval) + "'";
					sitecur = sitefc.Search(thefilter, false);
					sitefeat = sitecur.NextFeature();
					if (sitefeat != null)
					{
						if (deletefeat)
						{
							sitefeat.Delete();
						}
					}
					// Only the first site feature with the ID is deleted; comments are removed by
					// a separate search on the ID column.
					thefilter = new QueryFilterClass();
					thefilter.WhereClause = "ID = '" + quotesql(idval) + "'";
					newcur = hobocommtable.Search(thefilter, false);
					deleterows(newcur);
					if (deletefeat)
					{
						hlog.DeleteSite(idval);
						inf.Delete();
					}
					inf = hobocur.NextFeature();
				}
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}	
		}
		/// <summary>
		/// Unlike the overload above, deletefeat only controls whether well and site features are
		/// removed. The comment rows and water-level rows of each well are always deleted. ImportWL
		/// passes false, so wells stay and only their readings are cleared.
		/// </summary>
		private bool deleteRecords(IFeatureCursor hobocur, ITable hobocommtable, IFeatureClass sitefc,
			string wellidfield, bool deletefeat, ITable wltable, HObOLog hlog)
		{
			//go through the fcur, delete the features and the comments
			IFeature inf;
			string idval;
			IQueryFilter thefilter;
			IFeatureCursor sitecur;
			IFeature sitefeat;
			ICursor newcur;
			HObODebug thedebug;
			try
			{
				inf = hobocur.NextFeature();
				while (inf != null)
				{
					idval = inf.get_Value(inf.Fields.FindField("WellID")).ToString();
					thefilter = new QueryFilterClass();
					// Unlike the overload above, site features here are matched on a field named
					// WellID, not on wellidfield; wellidfield is used only for the water-level
					// rows.
					thefilter.WhereClause = "WellID = '" + quotesql(idval) + "'";
					sitecur = sitefc.Search(thefilter, false);
					sitefeat = sitecur.NextFeature();
					if (sitefeat != null)
					{
						if (deletefeat)
						{
							sitefeat.Delete();
						}
					}
					thefilter = new QueryFilterClass();
					thefilter.WhereClause = "ID = '" + quotesql(idval) + "'";
					newcur = hobocommtable.Search(thefilter, false);
					deleterows(newcur);
					// Water-level rows are matched on wellidfield: the file's well-ID column in the
					// source's WL table, WellID in HObOWL.
					thefilter = new QueryFilterClass();
					thefilter.WhereClause = wellidfield + " = '" + quotesql(idval) + "'";
					newcur = wltable.Search(thefilter, false);
					deleterows(newcur);
					if (deletefeat)
					{
						hlog.DeleteSite(idval);
						inf.Delete();
					}
					inf = hobocur.NextFeature();
				}
				
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}	
		}
		/// <summary>
		/// Deletes every row the cursor returns, one at a time. It stops and returns false at the
		/// first failure, and rows already deleted stay removed.
		/// </summary>
		private bool deleterows(ICursor cur)
		{
			IRow newrow;
			HObODebug thedebug;
			try
			{
				newrow = cur.NextRow();
				while (newrow != null)
				{
					newrow.Delete();
					newrow = cur.NextRow();
				}
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Works as deleterows above but logs each row's UID before deleting it, so every row read
		/// must have a UID field, as HObOWL rows do.
		/// </summary>
		private bool deleterows(ICursor cur, HObOLog hlog)
		{
			IRow newrow;
			HObODebug thedebug;
			try
			{
				newrow = cur.NextRow();
				while (newrow != null)
				{
					hlog.DeleteWL(newrow.get_Value(newrow.Fields.FindField("UID")).ToString());
					newrow.Delete();
					newrow = cur.NextRow();
				}
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Deletes every feature from the cursor, logging its WellID first, so the cursor must come
		/// from a class with a WellID field.
		/// </summary>
		private bool deletefeatures(IFeatureCursor fcur, HObOLog hlog)
		{
			IFeature newfeat;
			HObODebug thedebug;
			try
			{
				newfeat = fcur.NextFeature();
				while (newfeat != null)
				{
					hlog.DeleteSite(newfeat.get_Value(newfeat.Fields.FindField("WellID")).ToString());
					newfeat.Delete();
					newfeat = fcur.NextFeature();
				}
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Deletes every feature from the cursor without logging; ImportSites uses it for the
		/// source site class, whose rows are not recorded in the log.
		/// </summary>
		private bool deletefeatures(IFeatureCursor fcur)
		{
			IFeature newfeat;
			HObODebug thedebug;
			try
			{
				newfeat = fcur.NextFeature();
				while (newfeat != null)
				{
					newfeat.Delete();
					newfeat = fcur.NextFeature();
				}
				return(true);
			}
			catch (Exception ex)
			{				
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message  + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Loads sites from a dBASE file into this source's site class and HObOWells in add-only
		/// form, with no log, no clearing and no update path. The caller supplies the study-area
		/// class. Unlike ImportSites, a created site feature whose point lies outside the study
		/// area is not deleted here.
		/// </summary>
		private bool GetSites(string currentdb, 
			string importkey,
			string inputfilename,
			IFeatureClass studyareafc, 
			frmInfo infoform)
		{
			//The dbf file is imported to a tmp table in access and that table
			//is used for the data access only, the dbf file itself is not updated
			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable portimportdef;
			IQueryFilter thefilter;
			ICursor acur;
			IRow datarow;
			string wellidfield;
			string xfield;
			string yfield;
			HObODataBase thedatabase;
			string tmptable;
			ITable datatable;
			int rowcount;
			IGeometryCollection studyareageoms;
			IRelationalOperator rel;
			string uname;
			IFeatureClass sitesfc;
			IEnumDatasetName theenum;
			bool tablehere = false;
			IDatasetName thedsn;
			IFeatureClass portfc;
			ITable commtable;
			int indx;
			ICursor newcur;
			IRow newrow;
			int currec;
			IFeatureCursor thefeat;
			IFeature infeat;
			IFeature in1;
			IFeature portfeat;
			IFeatureCursor newfc;

			try
			{
                //create tmp file, get rowcount
                //create studyarea geometries, create sites table adding wl special fields to it,
                //create port site feature class
				thedatabase = new HObODataBase();
				tmptable = thedatabase.TmpName();
				// The input is always read as dBASE here, whatever the definition says.
				datatable = ImportDBFTable(inputfilename, tmptable, currentdb);
				rowcount = datatable.RowCount(null);
				studyareageoms = getallgeoms(studyareafc);
				rel = (IRelationalOperator)studyareageoms;
				//Start the feature addition portion here
				uname = "HObO" + importkey + "Sites";
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				theenum = thews.get_DatasetNames(esriDatasetType.esriDTFeatureClass);
				tablehere = false;
				thedsn = theenum.Next();
				while (thedsn != null)
				{
					if (thedsn.Name == uname){
						tablehere = true;
						break;
					}
					thedsn = theenum.Next();
				}
				if (tablehere)
				{
					sitesfc = thefws.OpenFeatureClass(uname);
				}
				else
				{
					sitesfc = MakeSiteFC(currentdb,uname,datatable.Fields,thefws);
				}
				//Now read lines from the table and add them to the proper features and tables.
				portfc = thefws.OpenFeatureClass("HObOWells");
				commtable = thefws.OpenTable("HObOWellComments");
				portimportdef = thefws.OpenTable("HObOImportDef");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "FlagID = '" + quotesql(importkey) + "'";
				acur = portimportdef.Search(thefilter, false);
				datarow = acur.NextRow();
				wellidfield = datarow.get_Value(datarow.Fields.FindField("STWellIDField")).ToString();
				xfield = datarow.get_Value(datarow.Fields.FindField("STXField")).ToString();
				yfield = datarow.get_Value(datarow.Fields.FindField("STYField")).ToString();
				portimportdef = null;

				indx = datatable.FindField(wellidfield);
				newcur = datatable.Search(null, false);
				newrow = newcur.NextRow();
				currec = 1;
				while (newrow != null) 
				{
					infoform.infotext("Processing " + currec + " of " + rowcount);
					thefilter = new QueryFilterClass();
					thefilter.WhereClause = wellidfield + " = '" + quotesql(newrow.get_Value(indx).ToString()) + "'";
					thefeat = sitesfc.Search(thefilter, false);
					infeat = thefeat.NextFeature();
					if (infeat == null)
					{
						in1 = sitesfc.CreateFeature();
						//at this point copy the feature
						if (copysitefeatures(rel,newrow,in1,xfield, yfield,importkey))
						{
							in1.Store();
							//then add the ID to the PortID tables if it is not  in there already
							thefilter = new QueryFilterClass();
							thefilter.WhereClause = "WellID = '" + quotesql(newrow.get_Value(indx).ToString()) + "'";
							newfc = portfc.Search(thefilter, false);
							portfeat = newfc.NextFeature();
							if (portfeat == null)
							{
								portfeat = portfc.CreateFeature();
								if(copynewsites(currentdb,in1,portfeat,datarow))
								{
									portfeat.Store();
									copycomments(in1,commtable, datarow);
								}
							
							}
							newfc = null;
							portfeat = null;
						}
						in1 = null;
					}
					thefeat = null;
					infeat = null;
					newrow = newcur.NextRow();
					GC.Collect();
					currec++;
				}
				return(true);
			}
			catch(Exception ex)
			{
                HObODebug thedebug;
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Copies one site's comment into the comment table. datarow is the import definition row,
		/// which gives the names of the well ID and comment columns; both values are read from the
		/// stored source site feature. Nothing is written when no comment column is configured or
		/// the comment is empty.
		/// </summary>
		private bool copycomments(IFeature newfeat, ITable commenttable, IRow datarow)
		{
			HObODataBase thedatabase;
            string tmpstr;
            string idval;
            string thecomm;
            HObODebug thedebug;
			try
			{
				thedatabase = new HObODataBase();
                tmpstr = (datarow.get_Value(datarow.Fields.FindField("STWellIDField"))).ToString();
                thecomm = (datarow.get_Value(datarow.Fields.FindField("STCommentField"))).ToString();
				if (thecomm.Trim().Length>0){
					// tmpstr first holds the well ID column name and is then reused for the
					// comment text itself.
					idval = (newfeat.get_Value(newfeat.Fields.FindField(tmpstr))).ToString();
					tmpstr = (newfeat.get_Value(newfeat.Fields.FindField(thecomm))).ToString();
					if (tmpstr.Length >0)
					{
						thedatabase.UpdateComments(commenttable, idval,tmpstr);
					}
				}
				return(true);
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
			    return false;
			}
		}
        /// <summary>
        /// Compares the mapped water-level columns of the input row with an existing HObOWL row.
        /// For each configured column whose value differs, it logs the old and new values and sets
        /// the new one. Depth, altitude and weight are compared with Equals on the boxed values,
        /// while flags are first checked against lookup tables. The caller stores the row only when
        /// this returns true.
        /// </summary>
        private bool updatewls(string currentdb,
			IRow newrow, IRow hoborow, IRow datarow, HObOLog hlog)
		{
			string hoboid;
			string fieldnm;
			string sepstr;
			string[] sflags;
			string retstr;
			string sflagstr;
			string tmpstr;
			int i;
			HObODebug thedebug;
			try
			{
				hoboid = hoborow.get_Value(hoborow.Fields.FindField("UID")).ToString();
                fieldnm = datarow.get_Value(datarow.Fields.FindField("WLDepthField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					// Equals on boxed values needs the same type as well as the same value. A
					// stored 2.5 against an input 2.5 of the same type is left alone. A stored
					// null (DBNull, shown as an empty string in the log) against 2.5 is logged and
					// replaced, and values of different numeric types never compare equal.
					if (!hoborow.get_Value(hoborow.Fields.FindField("WaterLevelDep")).Equals(newrow.get_Value(newrow.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.WL,
							hoboid, "WaterLevelDep",
							hoborow.get_Value(hoborow.Fields.FindField("WaterLevelDep")).ToString(),newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString());
						hoborow.set_Value(hoborow.Fields.FindField("WaterLevelDep"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("WLALTField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					if (!hoborow.get_Value(hoborow.Fields.FindField("WaterLevelAlt")).Equals(newrow.get_Value(newrow.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.WL,
							hoboid, "WaterLevelAlt",
							hoborow.get_Value(hoborow.Fields.FindField("WaterLevelAlt")).ToString(),newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString());
						hoborow.set_Value(hoborow.Fields.FindField("WaterLevelAlt"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("OBSWeightField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					if (!hoborow.get_Value(hoborow.Fields.FindField("OBSWeight")).Equals(newrow.get_Value(newrow.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.WL,
							hoboid, "OBSWeight",
							hoborow.get_Value(hoborow.Fields.FindField("OBSWeight")).ToString(),newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString());						
						hoborow.set_Value(hoborow.Fields.FindField("OBSWeight"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
                }
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLPFlagField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					// A primary flag of one to three characters is upper-cased and checked in
					// HObOPrimaryLUT. An unknown code comes back empty and, if different, clears
					// PrimaryFlag. An empty value or one longer than three characters leaves the
					// field unchanged.
					retstr = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					if (retstr.Trim().Length>0)
					{
						if (retstr.Trim().Length <=3)
						{
							retstr = codecheck(currentdb,retstr.Trim().ToUpper(),"HObOPrimaryLUT");
							if (hoborow.get_Value(hoborow.Fields.FindField("PrimaryFlag")).ToString() != retstr)
							{
								hlog.WriteUpdate(
									HObOTableType.WL,
									hoboid, "PrimaryFlag",
									hoborow.get_Value(hoborow.Fields.FindField("PrimaryFlag")).ToString(), retstr);
								hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), retstr);
							}
						}	
					}	
                }
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLSFlagField")).ToString();
				sepstr = datarow.get_Value(datarow.Fields.FindField("WLSFlagSeperator")).ToString();
				if (fieldnm.Trim().Length > 0)
                {
					sflagstr = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString().Trim();
					if (sflagstr != "")
					{
						// The first character of the separator is taken, so an empty separator
						// throws here. The method then returns false and the row is not stored,
						// although earlier fields were already logged.
						sflags = sflagstr.Split(new char[] { sepstr[0] });
						tmpstr = "";
						retstr = "";
						for (i=0;i<=sflags.GetUpperBound(0);i++)
						{
							if (sflags[i].Trim().Length <= 3)
							{
								tmpstr = codecheck(currentdb,sflags[i].Trim().ToUpper(),"HObOSecondaryLUT");
							}
							if (tmpstr.Length >0)
							{
								if (retstr.Length ==0)
								{
									retstr = tmpstr;
								}
								else
								{
									// A code already found in the joined text, even as part of a
									// longer code, is not appended again. For example, parts a, b,
									// a give A,B when both codes are in the table.
									if (retstr.IndexOf(tmpstr)<0)
									{
										retstr = retstr + "," + tmpstr;
									}
								}
							}
						}
						// The joined result replaces SecondaryFlag whenever it differs, so a list
						// in which no code is known clears the field. A blank input value leaves
						// it as it was.
						if (hoborow.get_Value(hoborow.Fields.FindField("SecondaryFlag")).ToString() != retstr)
						{
							hlog.WriteUpdate(
								HObOTableType.WL,
								hoboid, "SecondaryFlag",
								hoborow.get_Value(hoborow.Fields.FindField("SecondaryFlag")).ToString(), retstr);
							hoborow.set_Value(hoborow.Fields.FindField("SecondaryFlag"), retstr);
						}
					}
                }
				// As for a site's comment in updatesites, the reading's comment is passed on
				// whenever a comment field is configured.
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLCommentField")).ToString();
				if (fieldnm.Trim().Length > 0)
				{
					new HObODataBase().UpdateWLComment(currentdb, hoboid, newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString());
				}
				return(true);
			}
			catch(Exception ex)
			{
                thedebug = new HObODebug();
                thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Fills a new HObOWL row from the just-stored WL table row (named newrow here), using the
		/// column names in the definition row. Returns false, with nothing else set, when the well
		/// ID is empty, and the caller then does not store the row. A missing weight gives 1 and a
		/// missing or unknown primary flag gives NEW. The key and source fields come from the WL
		/// table row.
		/// </summary>
		private bool copynewwls(string currentdb,
			IRow newrow, IRow hoborow, IRow datarow)
		{
			string readsite;
			string fieldnm;
			string readdate;
			char[] thesep;
			char thechar;
			string[] sflags;
			string retstr;
			string tmpstr;
			int i;
			string pflag;
			HObODebug thedebug;
			try
			{
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLWellIDField")).ToString();
                readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
                if (readsite.Length > 0)
                {
                    hoborow.set_Value(hoborow.Fields.FindField("WellID"), readsite);
                }
                else
                {
                    return (false);
                }
                // The date is copied as the stored value, not parsed again, and only when present.
                fieldnm = datarow.get_Value(datarow.Fields.FindField("WLDateTimeField")).ToString();
				if (fieldnm.Trim().Length > 0)
				{
					readdate = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					if (readdate.Length >0){
						hoborow.set_Value(hoborow.Fields.FindField("DateTime"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
				}
                fieldnm = datarow.get_Value(datarow.Fields.FindField("WLDepthField")).ToString();
				if (fieldnm.Trim().Length > 0)
				{
					readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					if (readsite.Length >0){
						hoborow.set_Value(hoborow.Fields.FindField("WaterLevelDep"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
				}
                fieldnm = datarow.get_Value(datarow.Fields.FindField("WLALTField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					if (readsite.Length >0){
						hoborow.set_Value(hoborow.Fields.FindField("WaterLevelAlt"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
                }
                // OBSWeight defaults to 1.0 both when no weight column is configured and when the
                // row's weight is empty.
                fieldnm = datarow.get_Value(datarow.Fields.FindField("OBSWeightField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					if (readsite.Length >0){
						hoborow.set_Value(hoborow.Fields.FindField("OBSWeight"), 
							newrow.get_Value(newrow.Fields.FindField(fieldnm)));
					}
					else
					{
						hoborow.set_Value(hoborow.Fields.FindField("OBSWeight"), 
							System.Convert.ToDouble(1));
					}
                }
                else
                {
					hoborow.set_Value(hoborow.Fields.FindField("OBSWeight"), 
                        System.Convert.ToDouble(1));
                }
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLPFlagField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString();
					// The primary flag starts as NEW. A value of one to three characters is
					// checked as it is, and a longer one by its first three characters, so ABCD is
					// checked as ABC. The longer case cuts the untrimmed text, so leading spaces
					// count towards the three. Any code not in HObOPrimaryLUT gives NEW.
					pflag = "NEW";
					if (readsite.Trim().Length >0 && readsite.Trim().Length <= 3)
					{
						pflag = codecheck(currentdb,readsite.Trim().ToUpper(),"HObOPrimaryLUT");
					}
					else if (readsite.Trim().Length > 3)
					{
						pflag = codecheck(currentdb,readsite.Substring(0,3).ToUpper(),"HObOPrimaryLUT");
					}
                    if (pflag.Length == 0)
                    {
						hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), "NEW");
                    }
                    else
                    {
						hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), pflag);
                    }
                }
                else
                {
					hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), "NEW");
                }
				fieldnm = datarow.get_Value(datarow.Fields.FindField("WLSFlagField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					readsite = newrow.get_Value(newrow.Fields.FindField(fieldnm)).ToString().Trim();
					tmpstr = datarow.get_Value(datarow.Fields.FindField("WLSFlagSeperator")).ToString();
					// A blank secondary-flag separator falls back to a single space, so a blank
					// setting splits on spaces.
					if (tmpstr.Trim().Length == 0)
					{
						tmpstr = " ";
					}
					thesep = tmpstr.ToCharArray();
					thechar = thesep[0];
					if (readsite != "")
					{
						sflags = readsite.Split(thechar);
						retstr = "";
						tmpstr = "";
						for (i=0;i<=sflags.GetUpperBound(0);i++)
						{
							// Parts of three characters or fewer are checked after trimming;
							// longer parts are checked by their first three characters, untrimmed.
							// Unlike updatewls, a repeated code is kept here, so a;a gives A,A.
							if (sflags[i].Trim().Length <= 3)
							{
								tmpstr = codecheck(currentdb,sflags[i].Trim().ToUpper(),"HObOSecondaryLUT");
							}
							else
							{
								tmpstr = codecheck(currentdb,sflags[i].Substring(0,3).ToUpper(),"HObOSecondaryLUT");
							}
							// Each part is looked up in HObOSecondaryLUT and joined with commas.
							// For example, "a;b" with separator ";" gives "A,B" when both codes
							// exist.
							// A code missing from the table (empty) is left out.
							if (retstr.Length ==0)
							{
								retstr = tmpstr;
							}
							else if (tmpstr.Length > 0)
							{
								retstr = retstr + "," + tmpstr;
							}
						}
						// SecondaryFlag is set only when at least one code was found; otherwise
						// the new row leaves it unset.
						if (retstr.Length >0)
						{
							hoborow.set_Value(hoborow.Fields.FindField("SecondaryFlag"), retstr);
						}
					}
				}
                  // UID, DataSource and SourceDateTime are copied from the WL table row, where
                  // copywlrow set them, so HObOWL and the source table share the key and source
                  // stamp.
                  hoborow.set_Value(hoborow.Fields.FindField("UID"), 
                      newrow.get_Value(newrow.Fields.FindField("UID")));
                  hoborow.set_Value(hoborow.Fields.FindField("DataSource"), 
                      newrow.get_Value(newrow.Fields.FindField("DataSource")));
                  hoborow.set_Value(hoborow.Fields.FindField("SourceDateTime"), 
                      newrow.get_Value(newrow.Fields.FindField("SourceDateTime")));

                return (true);
			}
			catch (Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return (false);
			}
		}
		/// <summary>
		/// Checks a flag code against a lookup table by FlagID and returns the code as passed in
		/// when a row matches. Returns an empty string when none matches, when the code is empty
		/// (without opening the database) and on any error. Each call opens the workspace and table
		/// again, so a row with several flags makes one lookup per flag.
		/// </summary>
		private string codecheck(string currentdb, string codeval, string lutname)
		{
			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable thetable1;
			QueryFilter thefilter;
			ICursor tmpcur;
			IRow hoborow;
			HObODebug thedebug;
			try
			{
				if (codeval.Length == 0)
				{
					return("");
				}
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				thetable1 = thefws.OpenTable(lutname);
				thefilter = new QueryFilterClass();
				((IQueryFilter)thefilter).WhereClause = "FlagID = '" + quotesql(codeval) + "'";
				tmpcur = thetable1.Search((IQueryFilter)thefilter, false);
				hoborow = tmpcur.NextRow();
				if (hoborow == null)
				{
					return("");
				}
				else
				{
					return(codeval);
				}
			}
			catch(Exception ex)
			{
                thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return("");
			}
		}
		/// <summary>
		/// Rewrites an existing HObOWells feature from an input row: for each configured column
		/// whose value differs, it logs the old and new values and sets the new one. When a comment
		/// column is configured, the comment is always passed to UpdateComments. The point is moved
		/// when X, Y and projection are all configured and the coordinates differ. The caller
		/// stores the feature only on true.
		/// </summary>
		private bool updatesites(string currentdb,
			IRow newfeat, IFeature hobofeat, IRow datarow, HObOLog hlog)
		{
            string hoboid;
			string fieldnm;
			string tmpstr1;
			string tmpstr2;
			string tmpstr;
			HObODataBase thedatabase;
			IWorkspaceFactory wsfactory;
			IWorkspace dbs;
			IFeatureWorkspace ws;
			ITable tb;
			IGeometry geo;
			IPoint pt;
			double xval;
			double yval;
			HObODebug thedebug;
			try
			{
                hoboid = hobofeat.get_Value(hobofeat.Fields.FindField("WellID")).ToString();
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STLSAltField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					// As in updatewls, Equals on boxed values needs matching types, so a value of
					// another numeric type is logged and written even when numerically equal.
					if (!hobofeat.get_Value(hobofeat.Fields.FindField("LSAltitude")).Equals(newfeat.get_Value(newfeat.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.Site,
							hoboid, "LSAltitude",
							hobofeat.get_Value(hobofeat.Fields.FindField("LSAltitude")).ToString()
							, newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString());
						hobofeat.set_Value(hobofeat.Fields.FindField("LSAltitude"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)));
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STCommonNmField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					if (!hobofeat.get_Value(hobofeat.Fields.FindField("CommonName")).Equals(newfeat.get_Value(newfeat.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.Site,
							hoboid, "CommonName",
							hobofeat.get_Value(hobofeat.Fields.FindField("CommonName")).ToString(),
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString());
						hobofeat.set_Value(hobofeat.Fields.FindField("CommonName"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)));
					}

                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STTOPField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					if (!hobofeat.get_Value(hobofeat.Fields.FindField("TopOfPerf")).Equals(newfeat.get_Value(newfeat.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.Site,
							hoboid, "TopOfPerf",
							hobofeat.get_Value(hobofeat.Fields.FindField("TopOfPerf")).ToString(),
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString());
						hobofeat.set_Value(hobofeat.Fields.FindField("TopOfPerf"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)));
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STBOPField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					if (!hobofeat.get_Value(hobofeat.Fields.FindField("BottomOfPerf")).Equals(newfeat.get_Value(newfeat.Fields.FindField(fieldnm))))
					{
						hlog.WriteUpdate(
							HObOTableType.Site,
							hoboid, "BottomOfPerf",
							hobofeat.get_Value(hobofeat.Fields.FindField("BottomOfPerf")).ToString(),
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString());
						hobofeat.set_Value(hobofeat.Fields.FindField("BottomOfPerf"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldnm)));
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STFlagField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					tmpstr = newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString().Trim();
					// A flag of up to three characters, empty included, is checked in
					// HObOWellsLUT. codecheck gives empty for an empty or unknown code, which then
					// clears WellFlag if it was set. A longer value leaves WellFlag unchanged.
					if (tmpstr.Length <= 3)
                    {
						tmpstr = codecheck(currentdb,tmpstr.Trim().ToUpper(),"HObOWellsLUT");
						if (hobofeat.get_Value(hobofeat.Fields.FindField("WellFlag")).ToString() != tmpstr)
						{
							hlog.WriteUpdate(
								HObOTableType.Site,
								hoboid, "WellFlag",
								hobofeat.get_Value(hobofeat.Fields.FindField("WellFlag")).ToString(), tmpstr);
							hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), tmpstr);
						}
					}
                }
                fieldnm = datarow.get_Value(datarow.Fields.FindField("STCommentField")).ToString();
                if (fieldnm.Trim().Length > 0)
                {
					thedatabase = new HObODataBase();

					// The comment table is opened afresh for each updated well, and UpdateComments
					// gets the well ID and the input comment even when the comment is empty.
					wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
					dbs = wsfactory.OpenFromFile(currentdb,0);
					ws = (IFeatureWorkspace)dbs;
					tb = ws.OpenTable("HObOWellComments");
					thedatabase.UpdateComments(tb, hoboid, newfeat.get_Value(newfeat.Fields.FindField(fieldnm)).ToString());
				}
				tmpstr1 = datarow.get_Value(datarow.Fields.FindField("STXField")).ToString();
				tmpstr2 = datarow.get_Value(datarow.Fields.FindField("STYField")).ToString();
				tmpstr = datarow.get_Value(datarow.Fields.FindField("STESRIProjectionConstant")).ToString();
				// The projection constant is only tested for being present; coordinates are
				// written as read, with no reprojection.
				if ((tmpstr1.Trim().Length>0) && (tmpstr2.Trim().Length>0) && (tmpstr.Trim().Length>0))
				{
					geo = hobofeat.ShapeCopy;
					if (geo is IPoint)
					{
						pt = (IPoint)geo;
						// Both coordinate columns must hold doubles. Unboxing any other type, or a
						// null, throws and the method returns false, so the feature is not stored
						// even though other fields were already changed and logged.
						xval = ((double)newfeat.get_Value(newfeat.Fields.FindField(tmpstr1)));
						yval = ((double)newfeat.get_Value(newfeat.Fields.FindField(tmpstr2)));
						// The comparison is exact, so any difference in the stored doubles moves
						// the point. ShapeCopy returns a copy, which is why the changed point is
						// assigned back to Shape.
						if (pt.X != xval || pt.Y != yval)
						{
							hlog.WriteUpdate(
								HObOTableType.Site,
								hoboid, "Point location",
								"(" + pt.X.ToString() + "," + pt.Y.ToString() + ")",
								"(" + xval.ToString() + "," + yval.ToString() + ")");
							pt.PutCoords(xval, yval);
							hobofeat.Shape = (IGeometry)pt;
						}
					}
				}
				return(true);
			}
			catch(Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Fills a new HObOWells feature from a stored source site feature, using column names from
		/// the definition row. An empty well ID returns false before anything else is set, and the
		/// caller then neither logs nor stores the well. Other mapped values are copied only when
		/// present, and the shape is copied last.
		/// </summary>
		private bool copynewsites(string currentdb,
			IFeature newfeat, IFeature hobofeat, IRow datarow)
		{
			string readsite;
			string fieldname;
			string theflag;
			HObODebug thedebug;
			try
			{
                fieldname = datarow.get_Value(datarow.Fields.FindField("STWellIDField")).ToString();
                readsite = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
                if (readsite.Length > 0)
                {
                    hobofeat.set_Value(hobofeat.Fields.FindField("WellID"), readsite);
                }
                else
                {
                    return (false);
                }
                fieldname = datarow.get_Value(datarow.Fields.FindField("STLSAltField")).ToString();
                if (fieldname.Trim().Length > 0)
                {
					readsite = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
					if (readsite.Length > 0)
                        {
						hobofeat.set_Value(hobofeat.Fields.FindField("LSAltitude"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldname)));
                    }
                }
                fieldname = datarow.get_Value(datarow.Fields.FindField("STCommonNmField")).ToString();
                if (fieldname.Trim().Length > 0)
                {
					readsite = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
					if (readsite.Length > 0)
                    {
						hobofeat.set_Value(hobofeat.Fields.FindField("CommonName"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldname)));
                    }
                }
                fieldname = datarow.get_Value(datarow.Fields.FindField("STTOPField")).ToString();
                if (fieldname.Trim().Length > 0)
                {
					readsite = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
					if (readsite.Length > 0)
                    {
						hobofeat.set_Value(hobofeat.Fields.FindField("TopOfPerf"), newfeat.get_Value(newfeat.Fields.FindField(fieldname)));
                    }
                }
                fieldname = datarow.get_Value(datarow.Fields.FindField("STBOPField")).ToString();
                if (fieldname.Trim().Length > 0)
                {
					readsite = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
					if (readsite.Length > 0)
                    {
						hobofeat.set_Value(hobofeat.Fields.FindField("BottomOfPerf"), 
							newfeat.get_Value(newfeat.Fields.FindField(fieldname)));
                    }
                }
				 // DataSource and SourceDateTime are copied from the source site feature, where
				 // copysitefeatures stamped them.
				 hobofeat.set_Value(hobofeat.Fields.FindField("DataSource"), 
                        newfeat.get_Value(newfeat.Fields.FindField("DataSource")));
                  hobofeat.set_Value(hobofeat.Fields.FindField("SourceDateTime"), 
                      newfeat.get_Value(newfeat.Fields.FindField("SourceDateTime")));
                fieldname = datarow.get_Value(datarow.Fields.FindField("STFlagField")).ToString();
                if (fieldname.Trim().Length > 0)
                {
					theflag = newfeat.get_Value(newfeat.Fields.FindField(fieldname)).ToString();
					// WellFlag defaults to NEW: a blank value stays NEW, and a value of up to
					// three characters is checked in HObOWellsLUT. A longer value is checked by
					// its first three characters after trimming and upper-casing, and an unknown
					// code also falls back to NEW.
					fieldname = "NEW";
					if (theflag.Trim() == "")
					{
						fieldname = "NEW";
					}
					else if (theflag.Trim().Length <= 3)
                    {
						fieldname = codecheck(currentdb,theflag.Trim().ToUpper(),"HObOWellsLUT");
					}
					else
					{
						fieldname = codecheck(currentdb,theflag.Trim().ToUpper().Substring(0,3),"HObOWellsLUT");
					}
					if (fieldname.Length > 0)
					{
						hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), fieldname);
					}
					else
					{
						hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), "NEW");
					}
				}
                else
				{
					hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), "NEW");
				}
				// ShapeCopy gives the well its own copy of the site point instead of sharing the
				// source feature's geometry object.
				hobofeat.Shape = newfeat.ShapeCopy;
                return (true);
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Copies every non-object-ID field of the input row into the new WL row by name, then sets
		/// UID, the current time as SourceDateTime and the import key as DataSource. Each input
		/// field is looked up by the same name in the target, which matches when the target was
		/// made by MakeWLTable from the same file layout.
		/// </summary>
		private bool copywlrow(IRow oldrow, IRow newrow, string uidvalue, string importkey)
		{
			IField oneField;
			string onename;
			HObODebug thedebug;
			try
			{
                //Assume field alias names are the same as the previous import script
                for(int i=0; i < oldrow.Fields.FieldCount; i++)
                {
                    //enumerate the fields get the field name
                    oneField = oldrow.Fields.get_Field(i);
                    onename = oneField.Name;
                    if (oneField.Type != esriFieldType.esriFieldTypeOID)
                    {
                        newrow.set_Value(newrow.Fields.FindField(onename),
                            oldrow.get_Value(oldrow.Fields.FindField(onename)));
                    }
                }
                newrow.set_Value(newrow.Fields.FindField("UID"), uidvalue);
                newrow.set_Value(newrow.Fields.FindField("SourceDateTime"), System.DateTime.Now);
                newrow.set_Value(newrow.Fields.FindField("DataSource"), importkey);
                return (true);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
			    // Only COM errors are caught here; any other exception passes to the caller's
			    // handler and ends that import.
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return (false);
			}
		}
		/// <summary>
		/// Copies every non-object-ID field of the input row into the new site feature by name,
		/// then builds a point from the X and Y columns. Returns true only when the study-area
		/// collection contains the point, after setting the shape, the current time and the import
		/// key. The caller decides whether to store or delete the feature.
		/// </summary>
		private bool copysitefeatures(IRelationalOperator reloper, IRow oldfeat, 
			IFeature newfeat, string xfield, string yfield,string importkey)
		{
			IField oneField;
			string onename;
			double x;
			double y;
			IPoint pt;
			HObODebug thedebug;
			try
			{
                //Assume field alias names are the same as the previous import script
                for(int i=0; i < oldfeat.Fields.FieldCount; i++)
                {
                    //enumerate the fields get the field name
                    oneField = oldfeat.Fields.get_Field(i);
                    onename = oneField.Name;
                    if (oneField.Type != esriFieldType.esriFieldTypeOID)
                    {
                        newfeat.set_Value(newfeat.Fields.FindField(onename),
                            oldfeat.get_Value(oldfeat.Fields.FindField(onename)));
                    }
                }
                // Both columns must hold doubles. Unboxing an integer or a null throws
                // InvalidCastException, which this catch does not take, so it reaches the caller's
                // handler and ends the site import.
                x = (double)(oldfeat.get_Value(oldfeat.Fields.FindField(xfield)));
                y = (double)(oldfeat.get_Value(oldfeat.Fields.FindField(yfield)));
                pt = new PointClass();
                pt.X = x;
                pt.Y = y;
                // A point outside the study area returns false, with the copied attributes left
                // unsaved and no shape set.
                if(reloper.Contains(pt))
                {
                    newfeat.Shape = pt;
                    newfeat.set_Value(newfeat.Fields.FindField("SourceDateTime"), System.DateTime.Now);
                    newfeat.set_Value(newfeat.Fields.FindField("DataSource"), importkey);
                    return(true);
                }
                else
                {
                    return(false);
                }
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return (false);
			}
		}
		/// <summary>
		/// Creates this source's water-level table with a 30-character UID text field first, then
		/// every field of the input table in order, then a 5-character DataSource text field and a
		/// SourceDateTime date field. Returns null on failure.
		/// </summary>
		private ITable MakeWLTable(string currentdb, string wltablename, IFields thefields, IFeatureWorkspace fws)
		{
			IFieldsEdit thefields1;
			IFieldEdit thefield;
			IField onefield;
			ITable newtable;
			HObODebug thedebug;

			try
			{
				thefields1 = new FieldsClass();
				thefield = new FieldClass();
				thefield.Name = "UID";
				thefield.Type = esriFieldType.esriFieldTypeString;
				thefield.Length = 30;
				thefields1.AddField(thefield);
				for (int i =0;i< thefields.FieldCount;i++)
				{
					onefield = thefields.get_Field(i);
					thefields1.AddField(onefield);
				}
				thefield = new FieldClass();
				thefield.Name = "DataSource";
				thefield.Type = esriFieldType.esriFieldTypeString;
				thefield.Length = 5;
				thefields1.AddField(thefield);
				thefield = new FieldClass();
				thefield.Name = "SourceDateTime";
				thefield.Type = esriFieldType.esriFieldTypeDate;
				thefields1.AddField(thefield);
				// The table is created with default class IDs and no configuration keyword.
				newtable = fws.CreateTable(wltablename, thefields1, null, null, "");
				return(newtable);
			}
			catch (Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(null);
			}
		}
		/// <summary>
		/// Creates this source's site feature class: a point Shape field in NAD 1983 geographic
		/// coordinates first, then every field of the input table, then DataSource and
		/// SourceDateTime as in MakeWLTable. Returns null on failure.
		/// </summary>
		private IFeatureClass MakeSiteFC(string currentdb, string sitefcname, IFields thefields, IFeatureWorkspace fws)
		{
			IFieldsEdit thefields1;
			IFieldEdit thefield;
			SpatialReferenceEnvironment thegc;
			IGeographicCoordinateSystem thespacialref;
			ISpatialReference thesptref;
			IGeometryDefEdit thegeomdef;
			IField onefield;
			IFeatureClass newclass;
			HObODebug thedebug;

			try
			{
				thefields1 = new FieldsClass();
				thegc = new SpatialReferenceEnvironmentClass();
				thespacialref = ((ISpatialReferenceFactory)thegc).CreateGeographicCoordinateSystem((int)esriSRGeoCSType.esriSRGeoCS_NAD1983);
				thesptref = thespacialref;
				// The XY domain runs from -400 to 400 on both axes, and the spatial index below
				// uses one grid level of size 1000.
				thesptref.SetDomain(-400, 400, -400, 400);
				thegeomdef = new GeometryDefClass();
				thegeomdef.GeometryType = esriGeometryType.esriGeometryPoint;
				thegeomdef.GridCount = 1;
				thegeomdef.HasM = false;
				thegeomdef.HasZ = false;
				thegeomdef.set_GridSize(0, 1000);
				thegeomdef.SpatialReference = thesptref;
				thefield = new FieldClass();
				thefield.Name = "Shape";
				thefield.Type = esriFieldType.esriFieldTypeGeometry;
				thefield.GeometryDef = thegeomdef;
				thefields1.AddField(thefield);
				for (int i =0 ; i < thefields.FieldCount ; i++)
				{
					onefield = thefields.get_Field(i);
					thefields1.AddField(onefield);
				}
				thefield = new FieldClass();
				thefield.Name = "DataSource";
				thefield.Type = esriFieldType.esriFieldTypeString;
				thefield.Length = 5;
				thefields1.AddField(thefield);
				thefield = new FieldClass();
				thefield.Name = "SourceDateTime";
				thefield.Type = esriFieldType.esriFieldTypeDate;
				thefields1.AddField(thefield);
				// Shape is named as the geometry field, with default class IDs, a simple feature
				// type and no configuration keyword.
				newclass = fws.CreateFeatureClass(sitefcname,
					thefields1, null, null, esriFeatureType.esriFTSimple, "Shape", "");
				return(newclass);
			}
			catch (Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
                return null;
			}
		}
		/// <summary>
		/// Sets a field from text only when the text is non-empty, leaving the field as it was
		/// otherwise. A null text throws on Length and is reported as false.
		/// </summary>
		private bool setval(IRow torow, string fieldnm, string dataval)
		{
			HObODebug thedebug;
			try
			{
				if (dataval.Length >0 )
				{
					torow.set_Value(torow.Fields.FindField(fieldnm), dataval);
				}
				return(true);
			}
			catch(Exception ex)
			{
				thedebug = new HObODebug();
				thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(false);
			}
		}
		/// <summary>
		/// Looks up a projection description by its ESRIConstant text in HObOProjectionInfo.
		/// Returns null, not an empty string, both when nothing matches and on error.
		/// </summary>
		private string GetProjDescript(string currentdb, string prjconstant)
		{
			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable newtable;
			IQueryFilter thefilter;
			ICursor tmpcur;
			IRow hoborow;
			HObODebug thedebug;
			try
			{
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				newtable = thefws.OpenTable("HObOProjectionInfo");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "ESRIConstant = '" + quotesql(prjconstant) + "'";
				tmpcur = newtable.Search(thefilter, false);
				hoborow = tmpcur.NextRow();
                if (hoborow == null)
                {
                    return (null);
                }
                return (hoborow.get_Value(hoborow.Fields.FindField("Description")).ToString());
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
			    return null;
			}
		}
		/// <summary>
		/// Reverse of GetProjDescript: finds the ESRIConstant for a description. A null or empty
		/// description returns an empty string without opening the database, as do no match and any
		/// error.
		/// </summary>
		public string GetProjConst(string currentdb, string discription)
		{
			IWorkspaceFactory wsfactory;
			IWorkspace thews;
			IFeatureWorkspace thefws;
			ITable newtable;
			IQueryFilter thefilter;
			ICursor tmpcur;
			IRow hoborow;
			HObODebug thedebug;
			try
			{
				if (discription == null)
				{
					return("");
				}
				if (discription.Length == 0)
				{
					return("");
				}
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				thews = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)thews;
				newtable = thefws.OpenTable("HObOProjectionInfo");
				thefilter = new QueryFilterClass();
				thefilter.WhereClause = "Description = '" + quotesql(discription) + "'";
				tmpcur = newtable.Search(thefilter, false);
				hoborow = tmpcur.NextRow();
                if (hoborow == null)
                {
                    return ("");
                }
                return (hoborow.get_Value(hoborow.Fields.FindField("ESRIConstant")).ToString());
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
			    return "";
			}
		}
		/// <summary>
		/// Prepares a value for use between single quotes in a where clause by doubling each quote,
		/// so a'b becomes a''b; null becomes an empty string. Field names placed into where clauses
		/// are not passed through here.
		/// </summary>
		private string quotesql(string val)
		{
			if (val == null)
			{
				return ("");
			}
			return (val.Replace("'", "''"));
		}
		// delimited files


        private ITable ImportTXTTable(string TXTFilename, string Separator, string NewTableName, string currentdb)
		{
            // Copies a delimited text file into a new Access table. The reader infers column types
            // and mkTXTFileFields builds the schema. Each row the reader returns, a column-name to
            // value dictionary, becomes one stored row until GetRow gives null. Returns null on
            // any failure.
            HObOTextFileReader txtfilereader;
			IWorkspaceFactory wsfactory;
			IWorkspace ws;
			IFeatureWorkspace thefws;
            ArrayList fieldentries;
			IFields thefields;
			ITable thetable;
			IRow newrow;
            ListDictionary onerow;
            string onekey;
            string onevalue;


			HObODebug thedebug;
			try
			{
				txtfilereader = new HObOFileReader.HObOTextFileReader(TXTFilename, Separator);
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				ws  = wsfactory.OpenFromFile(currentdb,0);
				thefws = (IFeatureWorkspace)ws;
				fieldentries = txtfilereader.FieldTypes();
				thefields = mkTXTFileFields(fieldentries);
				thetable = thefws.CreateTable(NewTableName, thefields, null, null, "");
                //read a line at a time and add it to the new table
                onerow = txtfilereader.GetRow();
                while (onerow != null)
			    {
                    newrow = thetable.CreateRow();
                    foreach (DictionaryEntry onen in onerow){
                        onekey = onen.Key.ToString();            
                        onevalue = onen.Value.ToString();
                        // Every value is passed as text and left to the geodatabase to convert to
                        // the field's type. A failure on any row ends the copy with null, and rows
                        // already stored stay in the table.
                        newrow.set_Value(newrow.Fields.FindField(onekey),onevalue);                       
                    }
                    newrow.Store();
                    onerow = txtfilereader.GetRow();
			    }
				return(thetable);
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
				return(null);
			}
		}



        /// <summary>
        /// Turns the reader's inferred column types into a geodatabase field set, starting with an
        /// object ID field named OID. Dates, doubles and integers map to the matching field types,
        /// and strings to text fields as wide as MaxFieldWidth.
        /// </summary>
        private IFields mkTXTFileFields(ArrayList fieldtypes)
		{
			IFieldsEdit oFields;   // Required:  must be an edit type as we add fields
            IFieldEdit oField;


			oFields = new FieldsClass();

            oField = new FieldClass();
			oField.Name = "OID";
			oField.Type = esriFieldType.esriFieldTypeOID;
			oFields.AddField(oField);
            foreach (HObOFieldType onet in fieldtypes)
            {
                switch (onet.FieldType)
                {
                    case FieldType.Unknown:
                        // A column with no value in any row gets a text field of length five;
                        // text columns (String) keep their widest value.
                        oField = new FieldClass();
                        oField.Name = onet.FieldName;
                        oField.Type = esriFieldType.esriFieldTypeString;
                        oField.Length = 5;
						oFields.AddField(oField);
                        break;
                    case FieldType.Date:
                        oField = new FieldClass();
                        oField.Name = onet.FieldName;
                        oField.Type = esriFieldType.esriFieldTypeDate;
                        oFields.AddField(oField);
                        break;
                    case FieldType.Double:
                        oField = new FieldClass();
                        oField.Name = onet.FieldName;
                        oField.Type = esriFieldType.esriFieldTypeDouble;
                        oFields.AddField(oField);
                        break;
                    case FieldType.Int:
                        oField = new FieldClass();
                        oField.Name = onet.FieldName;
                        oField.Type = esriFieldType.esriFieldTypeInteger;
                        oFields.AddField(oField);
                        break;
					case FieldType.String:
						oField = new FieldClass();
                        oField.Name = onet.FieldName;
                        oField.Type = esriFieldType.esriFieldTypeString;
						oField.Length = onet.MaxFieldWidth;
                        oFields.AddField(oField);
						break;
                    // A column whose type matches none of the cases gets no field at all.
                    default:
                    break;
                }
            }
			return(oFields);
		}


 

		/// <summary>
		/// Runs the geodatabase field checker over the given fields and returns true when it
		/// reports no errors. Otherwise it lists the name of each rejected field in a warning
		/// message box and returns false. Exceptions are not caught here.
		/// </summary>
		private bool CheckFields(IFields CheckFields)
		{
			IFieldChecker thechecker =  new FieldCheckerClass();
			IFields  validfields;
			IEnumFieldError efielderr; 
			string errstr;
			IFieldError onerr;

			thechecker.Validate(CheckFields,out efielderr,out validfields);
			if (efielderr == null)
			{
				return(true);
			}
			else
			{
				//Error string for each field bad field
				errstr = "Unable to import the following field names:\n\n";
				onerr = efielderr.Next();
				while (onerr != null)
				{
					// Each error carries the index of the rejected field, which is used to get its
					// name from the checked field set.
					errstr = errstr + CheckFields.get_Field(onerr.FieldIndex).Name + "\n";
					onerr = efielderr.Next();
				}
				errstr += "\nPlease rename these fields before importing.";
				System.Windows.Forms.MessageBox.Show(errstr, "Field Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return(false);
			}
		}

        /// <summary>
        /// Copies a dBASE file into the Access database as a new table named NewTableName and opens
        /// it. The source is addressed through the shapefile workspace of its folder and the target
        /// through the Access workspace of the database file. Fields are validated first; on field
        /// errors, each bad name and its error are logged and null is returned.
        /// </summary>
        private ITable ImportDBFTable(
			string DBFFilename,
			string NewTableName,
			string currentdb) 
		{
			//Imports the dbf file to the currentdb as the table NewTableName
			//creates the GDB table and imports the dbf file

			FileInfo thefileinfo;
			IWorkspaceFactory wsfactory;
			IFileNames filename;
			IWorkspaceName firstws;
			ITableName firsttabliname;
			IDatasetName firstdsname;
			IName firstname;
			ITable newtable;
            IFields inputfields;
			IFileNames newfilename;
			IWorkspaceName newws;
			ITableName newtablename;
			IDatasetName newdsname;
			IFieldChecker checker;  
			IFields outfields;
			IEnumFieldError errors;
			IFeatureDataConverter cvt;
			IQueryFilter qf;
			IEnumInvalidObject invalidoutput;
			IInvalidObjectInfo invalidinfo;
			IName newtableiname;
			ITable tabletoimp;
			HObODebug thedebug;
			string funcerr;
			IFieldError thefielderr;

			try
			{
				thefileinfo = new FileInfo(DBFFilename);
				wsfactory = new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass();
				filename = new FileNamesClass();
				filename.Add(thefileinfo.Name);
				firstws = wsfactory.GetWorkspaceName(thefileinfo.DirectoryName, filename);
				firsttabliname = new TableNameClass();
				firstdsname = (IDatasetName)firsttabliname;
				firstdsname.Name = thefileinfo.Name;
				firstdsname.WorkspaceName = firstws;
				firstname = (IName)firsttabliname;
				// The source table is opened only to read its fields for validation; the
				// conversion itself works from the dataset names.
				newtable = (ITable)firstname.Open();
				inputfields = newtable.Fields;
				thefileinfo = new FileInfo(currentdb);
				wsfactory = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass();
				newfilename = new FileNamesClass();
				newfilename.Add(thefileinfo.Name);
				newws= wsfactory.GetWorkspaceName(thefileinfo.DirectoryName, newfilename); 
				newws.PathName = currentdb; //for access
				newtablename = new TableNameClass();
				newdsname = (IDatasetName)newtablename;
				newdsname.Name = NewTableName;
				newdsname.WorkspaceName = newws;
				checker = new FieldCheckerClass();
				cvt = new FeatureDataConverterClass();
				qf = new QueryFilterClass();
				// outfields is the checker's version of the input fields and is what the
				// conversion is given to create.
				checker.Validate(inputfields,out errors,out outfields);
				if (errors == null)
				{
					// An empty query filter converts every row.
					invalidoutput = cvt.ConvertTable(
						firstdsname, 
						qf, 
						newdsname, 
						outfields, "", 10, 0); 
					//the 10 is the block size, hard coded in here
					invalidinfo = invalidoutput.Next();
					// The new table is opened and returned only when the converter reports no
					// invalid object; otherwise the result is null.
					if (invalidinfo==null)
					{
						newtableiname = (IName)newtablename;
						tabletoimp = (ITable)newtableiname.Open();
						return(tabletoimp);
					}
					return(null);
				}
				else
				{
					thedebug = new HObODebug();
					funcerr = "Field ERROR\nField name\tError\n";
					thefielderr = errors.Next();
					while (thefielderr != null)
					{
						funcerr = funcerr + inputfields.get_Field(thefielderr.FieldIndex).Name + "\t" + thefielderr.FieldError.ToString() + "\n";
						thefielderr = errors.Next(); 	
					}
					thedebug.WriteError(funcerr);
					return(null);
				}
			}
			catch(Exception ex)
			{
			    thedebug = new HObODebug();
			    thedebug.WriteError(ex.Message + "\n" + ex.StackTrace);
			    return null;
			}		
		}

		/// <summary>
		/// Gathers a copy of every feature shape of the class into one geometry bag, appended in
		/// cursor order, since Type.Missing for the before and after arguments means append.
		/// Exceptions are not caught here and reach the caller's handler.
		/// </summary>
		private IGeometryCollection getallgeoms(IFeatureClass fc)
		{
			IGeometryCollection tmpcoll;
			IFeatureCursor fcur;
			IFeature infeat;
			object missing;

			tmpcoll = new GeometryBagClass();
			fcur = fc.Search(null, false);
			infeat = fcur.NextFeature();
			missing = System.Type.Missing;
			while (infeat != null)
			{ 
				//add geoms to the collection
				tmpcoll.AddGeometry(infeat.ShapeCopy,ref missing, ref missing);
				infeat = fcur.NextFeature();
			}
			return(tmpcoll);
		}
	} //end class
}//end namespace
