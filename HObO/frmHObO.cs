using System;
using System.IO;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using TenTec.Windows.iGridLib;

namespace HObO
{
	/// <summary>
	/// HObO's main window. The host hands it its map and its map document path, and calls
	/// SelectionChanged whenever the selection of the wells layer changes.
	/// </summary>
	public partial class frmHObO : Form
	{
		private IMap map;
		private string mxdfile;
		private string currentdb = "";
		private ILayer studyLayer;
		private ILayer wellsLayer;
		private SiteObject currentsite;
		private string currentuid = "";
		// Made on first use and kept for the window's life: each opens a file in the temp folder
		// that a second instance cannot open.
		private HObOLog hlog;
		private HObOGetNWISData nwis;

		public frmHObO(IMap map, string mxdfile)
		{
			InitializeComponent();
			this.map = map;
			this.mxdfile = mxdfile;
			SetDatabaseEnabled(false);
		}

		/// <summary>
		/// Refills the checked well list from the wells layer's selection.
		/// </summary>
		public void SelectionChanged()
		{
			if (wellsLayer == null) { return; }
			ISelectionSet selset = ((IFeatureSelection)wellsLayer).SelectionSet;
			// SelSetChanged reports an empty selection as an error, so it is only cleared here.
			if (selset == null || selset.Count == 0)
			{
				clbWells.Items.Clear();
				return;
			}
			new HObODataBase().SelSetChanged(selset, clbWells, chkCommonName.Checked, (int)numSortFrom.Value);
		}

		/// <summary>
		/// Makes a database from a study-area polygon shapefile, seeds its lookups and opens it.
		/// </summary>
		public bool NewDatabase(string dbfilename, string shapefilename)
		{
			try
			{
				HObODataBase db = new HObODataBase();
				if (!db.IsThisPolygon(shapefilename))
				{
					MessageBox.Show(this, shapefilename + " is not a polygon shapefile.", "New database");
					return false;
				}
				if (!db.CreateNewDB(dbfilename, shapefilename))
				{
					MessageBox.Show(this, "Could not create " + dbfilename + " (a file of that name may exist).", "New database");
					return false;
				}
				db.POPULATE_LUT(dbfilename);
				db.PopulateProjectionInfo(dbfilename);
				return OpenDatabase(dbfilename);
			}
			catch (Exception e)
			{
				new HObODebug().WriteError(e.Message + "\n" + e.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Opens a HObO database: its study-area and wells layers go to the host's map, which
		/// loses this window's earlier layers, and the host's map document path is kept in it.
		/// </summary>
		public bool OpenDatabase(string dbfilename)
		{
			HObODataBase db = new HObODataBase();
			bool valid;
			try
			{
				valid = File.Exists(dbfilename) && db.IsValidHObODB(dbfilename);
			}
			catch (Exception)
			{
				valid = false;
			}
			if (!valid)
			{
				MessageBox.Show(this, dbfilename + " is not a HObO database.", "Open database");
				return false;
			}
			try
			{
				if (studyLayer != null) { map.DeleteLayer(studyLayer); }
				if (wellsLayer != null) { map.DeleteLayer(wellsLayer); }
				HObOMap hmap = new HObOMap();
				studyLayer = hmap.GetStudyArea(dbfilename);
				wellsLayer = hmap.GetWells(dbfilename);
				if (studyLayer != null) { map.AddLayer(studyLayer); }
				if (wellsLayer != null) { map.AddLayer(wellsLayer); }
				currentdb = dbfilename;
				db.SetMXD(dbfilename, mxdfile);
				lblDB.Text = "Database: " + dbfilename;
				lblMXD.Text = "Map document: " + hmap.GetMXDFile(dbfilename);
				ShowWell(null);
				clbWells.Items.Clear();
				db.PopulateWellCombo(currentdb, cboWellID, cboCommonName, (int)numSortFrom.Value);
				SetDatabaseEnabled(true);
				return true;
			}
			catch (Exception e)
			{
				new HObODebug().WriteError(e.Message + "\n" + e.StackTrace);
				return false;
			}
		}

		private void SetDatabaseEnabled(bool open)
		{
			btnCleanUp.Enabled = open;
			grpData.Enabled = open;
			grpWells.Enabled = open;
			grpReadings.Enabled = open;
		}

		/// <summary>
		/// Shows a well's attributes, readings and source record; null clears them.
		/// </summary>
		private void ShowWell(SiteObject site)
		{
			currentsite = site;
			ShowReading("");
			if (site == null)
			{
				foreach (Control c in new Control[] { txtAlt, txtTop, txtBop, txtSource, txtSourceDate, rtbComments, rtbSourceRecord }) { c.Text = ""; }
				cboStatus.Items.Clear();
				chart.Series.RemoveAllSeries();
				chart.Refresh();
				foreach (iGrid g in new iGrid[] { grid, gridSource }) { g.Rows.Clear(); g.Cols.Clear(); }
				return;
			}
			HObODataBase db = new HObODataBase();
			db.UpdateWellData(currentdb, site, txtAlt, txtTop, txtBop, txtSource, txtSourceDate, cboStatus, rtbComments);
			RedrawReadings();
			// The well's source code names its raw tables: HObO<code>Sites holds the record
			// getsitesource reads, HObO<code>WLs the readings InitSourceTable lists. A source with
			// no such table (NWIS data retrieval) has nothing to show.
			string key = new HObOGetExternalData().getkeyfromdisc(currentdb, txtSource.Text);
			rtbSourceRecord.Text = HasTable("HObO" + key + "Sites", null) ? db.getsitesource(currentdb, site) : "";
			gridSource.Rows.Clear();
			gridSource.Cols.Clear();
			if (HasTable("HObO" + key + "WLs", "WellID"))
			{
				db.InitSourceTable(currentdb, site.WellID, "HObO" + key + "WLs", gridSource);
			}
		}

		// True when the open database has the named table (with the named field, if one is given).
		private bool HasTable(string tablename, string fieldname)
		{
			try
			{
				IFeatureWorkspace fws = (IFeatureWorkspace)new AccessWorkspaceFactory().OpenFromFile(currentdb, 0);
				ITable table = fws.OpenTable(tablename);
				return table != null && (fieldname == null || table.FindField(fieldname) >= 0);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void RedrawReadings()
		{
			if (currentsite == null) { return; }
			HObODataBase db = new HObODataBase();
			db.UpdateChart(currentdb, chart, currentsite, chkShortLegend.Checked);
			db.UpdateTable(currentdb, grid, currentsite, chkShowWellID.Checked, chkShowSource.Checked, chkShowSourceDate.Checked);
		}

		/// <summary>
		/// Shows a reading's flags and comment; an empty UID clears them.
		/// </summary>
		private void ShowReading(string uid)
		{
			currentuid = uid;
			if (uid.Length == 0)
			{
				cboPrim.Items.Clear();
				clbSecond.Items.Clear();
				rtbWLComment.Text = "";
				return;
			}
			HObODataBase db = new HObODataBase();
			db.UpdatePrimList(currentdb, uid, cboPrim);
			db.UpdateSecondList(currentdb, uid, clbSecond);
			db.PopulateWLComment(currentdb, uid, rtbWLComment);
		}

		/// <summary>
		/// After imports and flag edits: the well combos, the list and the shown well again.
		/// </summary>
		private void RefreshWells()
		{
			new HObODataBase().PopulateWellCombo(currentdb, cboWellID, cboCommonName, (int)numSortFrom.Value);
			SelectionChanged();
			ShowWell(currentsite);
		}

		// The grid's columns have keys but no public index; the key's column is found among them.
		private int GridCol(string key)
		{
			for (int i = 0; i < grid.Cols.Count; i++)
			{
				if (grid.Cols[i] == grid.Cols[key]) { return i; }
			}
			return -1;
		}

		// Mono leaves every window disabled when a modal dialog ends by hiding itself (as
		// frmSetMultiFlags, frmImportSite and frmObservation do), so they are enabled again.
		private void ShowModal(Form dialog)
		{
			dialog.ShowDialog(this);
			foreach (Form f in Application.OpenForms) { f.Enabled = true; }
		}

		private HObOLog Log
		{
			get { return hlog ?? (hlog = new HObOLog()); }
		}

		private HObOGetNWISData Nwis
		{
			get { return nwis ?? (nwis = new HObOGetNWISData()); }
		}

		#region Database

		private void btnNew_Click(object sender, EventArgs e)
		{
			SaveFileDialog save = new SaveFileDialog();
			save.Title = "New HObO database";
			save.Filter = "Personal geodatabase (*.mdb)|*.mdb";
			if (save.ShowDialog(this) != DialogResult.OK) { return; }
			OpenFileDialog open = new OpenFileDialog();
			open.Title = "Study-area polygon shapefile";
			open.Filter = "Shapefile (*.shp)|*.shp";
			if (open.ShowDialog(this) != DialogResult.OK) { return; }
			NewDatabase(save.FileName, open.FileName);
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Title = "Open HObO database";
			open.Filter = "Personal geodatabase (*.mdb)|*.mdb|All files (*.*)|*.*";
			if (open.ShowDialog(this) == DialogResult.OK)
			{
				OpenDatabase(open.FileName);
			}
		}

		private void btnCleanUp_Click(object sender, EventArgs e)
		{
			if (new HObODataBase().CleanUpDB(currentdb))
			{
				MessageBox.Show(this, "Temporary tables dropped and database compacted.", "Clean up");
			}
		}

		#endregion

		#region Wells

		private void chkCommonName_CheckedChanged(object sender, EventArgs e)
		{
			SelectionChanged();
		}

		private void numSortFrom_ValueChanged(object sender, EventArgs e)
		{
			if (currentdb.Length == 0) { return; }
			SelectionChanged();
			new HObODataBase().PopulateWellCombo(currentdb, cboWellID, cboCommonName, (int)numSortFrom.Value);
		}

		private void clbWells_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (clbWells.SelectedItem != null) { ShowWell((SiteObject)clbWells.SelectedItem); }
		}

		private void cboWellID_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboWellID.SelectedItem != null) { ShowWell((SiteObject)cboWellID.SelectedItem); }
		}

		private void cboCommonName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cboCommonName.SelectedItem != null) { ShowWell((SiteObject)cboCommonName.SelectedItem); }
		}

		private void btnSaveWell_Click(object sender, EventArgs e)
		{
			if (currentsite == null) { return; }
			new HObODataBase().UpdateWellDataValue(currentdb, currentsite.WellID, txtAlt, txtTop, txtBop, txtSource, txtSourceDate, cboStatus, rtbComments);
		}

		#endregion

		#region Readings

		private void chkRedraw_CheckedChanged(object sender, EventArgs e)
		{
			RedrawReadings();
		}

		private void grid_CurRowChanged(object sender, EventArgs e)
		{
			try
			{
				ShowReading(grid.CurRow == null ? "" : Convert.ToString(grid.Cells[grid.CurRow.Index, GridCol("UID")].Value));
			}
			catch (Exception ex)
			{
				new HObODebug().WriteError(ex.Message + "\n" + ex.StackTrace);
			}
		}

		private void btnSaveReading_Click(object sender, EventArgs e)
		{
			if (currentuid.Length == 0) { return; }
			string uid = currentuid;
			HObODataBase db = new HObODataBase();
			db.UpdateWLFlags(currentdb, uid, db.GetPrimString(currentdb, cboPrim), db.GetSecondString(currentdb, clbSecond));
			db.UpdateWLComment(currentdb, uid, rtbWLComment.Text);
			RedrawReadings();
			// The rebuilt grid has no current row; the saved reading stays in the lists.
			ShowReading(uid);
		}

		private void grid_AfterCommitEdit(object sender, iGAfterCommitEditEventArgs e)
		{
			try
			{
				if (e.ColIndex != GridCol("PrimaryFlag")) { return; }
				string uid = Convert.ToString(grid.Cells[e.RowIndex, GridCol("UID")].Value);
				new HObODataBase().UpdateWLFlags(currentdb, uid, Convert.ToString(grid.Cells[e.RowIndex, e.ColIndex].Value));
				RedrawReadings();
				ShowReading(uid);
			}
			catch (Exception ex)
			{
				new HObODebug().WriteError(ex.Message + "\n" + ex.StackTrace);
			}
		}

		#endregion

		#region Data

		private void btnImport_Click(object sender, EventArgs e)
		{
			frmImportSite frm = new frmImportSite(currentdb, Log);
			ShowModal(frm);
			frm.Dispose();
			RefreshWells();
		}

		private void btnNWISWeb_Click(object sender, EventArgs e)
		{
			UpdateFromNWIS((tmpfc, tmptable, info) => Nwis.GetSites(new HObODataBase().GetStudyArea(currentdb), tmpfc, info) && Nwis.GetWL(tmpfc, tmptable, info));
		}

		private void btnNWISXml_Click(object sender, EventArgs e)
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Title = "Saved NWIS XML";
			open.Filter = "XML file (*.xml)|*.xml|All files (*.*)|*.*";
			if (open.ShowDialog(this) != DialogResult.OK) { return; }
			UpdateFromNWIS((tmpfc, tmptable, info) => Nwis.ImportNWISWebXML(open.FileName, new HObODataBase().GetStudyArea(currentdb), tmpfc, tmptable, info));
		}

		/// <summary>
		/// Fills temporary NWIS site and level tables with fetch, then updates the database's wells
		/// and readings from them, showing the progress in a frmInfo.
		/// </summary>
		private void UpdateFromNWIS(Func<IFeatureClass, ITable, frmInfo, bool> fetch)
		{
			frmInfo info = new frmInfo();
			info.Show(this);
			try
			{
				HObODataBase db = new HObODataBase();
				IFeatureClass tmpfc = db.MkTempNWISSiteFC(currentdb);
				// TmpName seeds its random name from the clock; the pause keeps the table's
				// name from repeating the feature class's.
				System.Threading.Thread.Sleep(50);
				ITable tmptable = db.MkTempNWISWLTable(currentdb);
				if (fetch(tmpfc, tmptable, info))
				{
					db.UpdateNWISSites(currentdb, tmpfc, info);
					db.UpdateNWISWLs(currentdb, tmptable, info);
				}
			}
			catch (Exception ex)
			{
				new HObODebug().WriteError(ex.Message + "\n" + ex.StackTrace);
			}
			info.Close();
			RefreshWells();
		}

		private void btnSetFlags_Click(object sender, EventArgs e)
		{
			if (clbWells.CheckedItems.Count == 0)
			{
				MessageBox.Show(this, "Check the wells to flag in the well list first.", "Set flags");
				return;
			}
			frmSetMultiFlags frm = new frmSetMultiFlags(currentdb, clbWells.CheckedItems);
			ShowModal(frm);
			// The form hides itself on Update and Cancel alike, so ShowDialog's result says
			// nothing; UpdateMultiFlags reads the form's UserCanceled and does nothing on a cancel.
			new HObODataBase().UpdateMultiFlags(currentdb, frm);
			frm.Dispose();
			RefreshWells();
		}

		private void btnObservations_Click(object sender, EventArgs e)
		{
			frmObservation frm = new frmObservation(currentdb);
			ShowModal(frm);
			frm.Dispose();
		}

		private void btnEditStatus_Click(object sender, EventArgs e)
		{
			EditKeysDialog(HObOLUTableType.Wells);
		}

		private void btnEditPrimary_Click(object sender, EventArgs e)
		{
			EditKeysDialog(HObOLUTableType.Primary);
		}

		private void btnEditSecondary_Click(object sender, EventArgs e)
		{
			EditKeysDialog(HObOLUTableType.Secondary);
		}

		private void EditKeysDialog(HObOLUTableType type)
		{
			EditKeys frm = new EditKeys(currentdb, type);
			ShowModal(frm);
			frm.Dispose();
			ShowWell(currentsite);
		}

		#endregion
	}
}
