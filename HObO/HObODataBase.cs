/*
 * Reads and writes a water-level database stored as an ArcGIS personal geodatabase: wells in
 * HObOWells, readings in HObOWL, and flag, source and status lookups. Most methods take the file
 * path and open the workspace themselves, so no state carries between calls. ListDictionary maps
 * from mklutdict and mklutcolordict turn stored codes into descriptions and colours for the chart,
 * grids and lists, and mkrevlutdict maps chosen descriptions back to codes. CreateNewDB must run
 * before POPULATE_LUT and PopulateProjectionInfo seed rows. MkTempNWISWLTable and MkTempNWISSiteFC
 * make TMP tables in the layout that UpdateNWISWLs and UpdateNWISSites merge, and CleanUpDB
 * deletes them.
 */
namespace HObO
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.DataSourcesFile;
    using ESRI.ArcGIS.DataSourcesGDB;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geodatabase;
    using ESRI.ArcGIS.Geometry;
    using Steema.TeeChart.Styles;
    using Steema.TeeChart;
    using TenTec.Windows.iGridLib;

    /// <summary>
    /// Keeps no fields, so one instance can serve any number of databases. Most methods catch
    /// exceptions, log them through HObODebug.WriteError and return false, null or an empty value.
    /// IsValidHObODB, GetStudyArea, IsThisPolygon and the field-layout builders have no handler.
    /// CleanUpDB, CanEditDatabase and the row-copy helpers catch only COMException, so other errors
    /// pass out of them to the caller.
    /// </summary>
    public class HObODataBase
    {
        /// <summary>
        /// Nothing to set up, because every method is given the database path or the open table it
        /// works on.
        /// </summary>
        public HObODataBase()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null input returns null, which concatenates into the where
        /// clause as nothing.
        /// </summary>
        private static string QuoteValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Only the single quote is changed. For example, a WellID of 12'3 becomes 12''3, which
            // the quoted literal in the where clause reads back as the original 12'3.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the chart with one black line through every reading of the site, plus one point
        /// series for each primary flag that has readings. The returned list holds the full reading
        /// table first and then one table per charted flag, in the same order as the series.
        /// </summary>
        public ArrayList UpdateChart(string dbfilename, TChart chart, SiteObject sitobj, bool shortname)
        {
            // Created outside the try, so the catch can still return the tables gathered before a
            // failure instead of losing them.
            ArrayList list = new ArrayList();
            try
            {
                // This unfiltered table also becomes the first element of the returned list, so
                // callers can rely on index 0 being every reading for the site.
                DataTable wLData = this.UpdateWLData(dbfilename, sitobj);
                // TeeChart binds to this view and reads columns by the names given in DataMember.
                // The names set below must therefore match the column names that mkwldatatable
                // creates.
                DataView dataSource = new DataView(wLData);
                // Clearing first means the chart holds only the series built by this call. The
                // black line is added before any flag series, so it is always series 0.
                chart.Series.RemoveAllSeries();
                list.Add(wLData);
                Steema.TeeChart.Styles.Line series = new Steema.TeeChart.Styles.Line();
                series.DataSource = dataSource;
                series.XValues.DataMember = "DateTime";
                // Makes the x values act as dates, so the axis shows reading times instead of raw
                // numbers.
                series.XValues.DateTime = true;
                series.YValues.DataMember = "WaterLevelAlt";
                series.Color = Color.Black;
                // Short titles use the fixed word Line and the bare flag codes. Long titles use
                // Water-Level Altitude and the lookup descriptions.
                if (shortname)
                {
                    series.Title = "Line";
                }
                else
                {
                    series.Title = "Water-Level Altitude";
                }
                chart.Series.Add(series);
                // Both lookups are keyed by FlagID, so the colour found for a flag always matches
                // its description. The order of the flag series follows the row order of the
                // lookup table.
                ListDictionary dict = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                ListDictionary colordict = this.mklutcolordict(dbfilename, "HObOPrimaryLUT");
                // Each pass reads the site again through the flag overload of UpdateWLData. That
                // overload opens the database and reads both lookups itself, so a lookup with five
                // flags means six reads of the readings table, each with its own lookup reads.
                foreach (DictionaryEntry entry in dict)
                {
                    // A flag with no readings for this site gets no series and no list entry, so
                    // the list can be shorter than the lookup table.
                    wLData = this.UpdateWLData(dbfilename, sitobj, entry.Key.ToString());
                    if (wLData.Rows.Count > 0)
                    {
                        list.Add(wLData);
                        dataSource = new DataView(wLData);
                        // Each flag gets a points series over the same date and altitude columns.
                        // Because the black line passes through every reading, each flagged
                        // reading sits on that line at its own date.
                        Points points = new Points();
                        points.DataSource = dataSource;
                        points.XValues.DataMember = "DateTime";
                        points.XValues.DateTime = true;
                        points.YValues.DataMember = "WaterLevelAlt";
                        // This cast throws if a flag in the description lookup has no colour
                        // entry. The catch below then returns only the tables gathered so far.
                        points.Color = (Color)colordict[entry.Key];
                        if (shortname)
                        {
                            // A short title shows the stored code, for example NEW. A long title
                            // shows its description, for example New unflagged data. with the
                            // seeded lookup.
                            points.Title = entry.Key.ToString();
                        }
                        else
                        {
                            points.Title = entry.Value.ToString();
                        }
                        chart.Series.Add(points);
                    }
                }
                // Resets any zoom left over from the previous well so the new data is shown at
                // full extent.
                chart.Zoom.Undo();
                // Forces a repaint now that the whole series set has been replaced.
                chart.Refresh();
                return list;
            }
            catch (Exception exception)
            {
                // The error is logged rather than rethrown. The list returned then holds only the
                // tables gathered before the error, with no other sign of the failure.
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return list;
            }
        }

        /// <summary>
        /// Fills the grid with the site's readings, sorted by UID. The lookup codes are replaced by
        /// their descriptions, and each row is painted in the colour of its primary flag.
        /// </summary>
        public bool UpdateTable(string dbfilename, iGrid grid, SiteObject sitobj, bool showwellid, bool showsource, bool showsourcedt)
        {
            // The grid column index is the position in this list, and the cell loop below writes
            // to that same index, so the list order fixes the grid layout.
            string fieldlist = "UID,WellID,DateTime,WaterLevelDep,WaterLevelAlt,DataSource,SourceDateTime,PrimaryFlag,SecondaryFlag";
            // Splitting the comma list gives nine names at indexes 0 to 8. UID is index 0 and
            // PrimaryFlag is index 7, so those are the grid column positions too.
            string[] fieldnames = fieldlist.Split(new char[] { ',' });
            try
            {
                // Rows are cleared before columns. The whole layout is rebuilt on each call, so
                // earlier column widths and visibility are replaced each time.
                grid.Rows.Clear();
                grid.Cols.Clear();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                // This is the same filter the first UpdateWLData overload uses. The grid and the
                // chart's black line therefore list the same readings for a site.
                IQueryFilter filter = sitobj.GetQueryFilter();
                ITableSort sort = new TableSort();
                // UID is a 30-character text field, so the sort is by text, not by number. For
                // example, UIDs 10 and 9 come out as 10 and then 9.
                sort.Fields = "UID";
                sort.QueryFilter = filter;
                sort.Table = table;
                // Sort takes an optional progress tracker, and null runs it without one. The
                // sorted rows are then read through the Rows cursor.
                sort.Sort(null);
                ICursor rows = sort.Rows;
                // The first row is fetched before the columns are built. For a site with no
                // readings it is null, and the grid ends with all its columns but no rows.
                IRow row = rows.NextRow();
                ListDictionary cols = new ListDictionary();
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    // Key and caption are both the field name. This is what lets the name lookups
                    // below, such as grid.Cols["PrimaryFlag"], find their columns.
                    iGCol col = grid.Cols.Add(fieldnames[i], fieldnames[i]);
                    // Primary flag is the only editable column; it gets a drop-down of flag
                    // descriptions below.
                    if (fieldnames[i] != "PrimaryFlag")
                    {
                        col.CellStyle.ReadOnly = iGBool.True;
                    }
                    // This field-index map is filled but not read in this method.
                    cols.Add(fieldnames[i], table.FindField(fieldnames[i]));
                }
                // Three lookups are read here, each opening the database again: source
                // descriptions, primary descriptions and primary colours. All three are keyed by
                // the stored code.
                ListDictionary sourcelut = this.mklutdict(dbfilename, "HObOSourceLUT");
                ListDictionary primarylut = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                ListDictionary primarycolors = this.mklutcolordict(dbfilename, "HObOPrimaryLUT");
                Color rowcolor = Color.Black;
                // The drop-down holds the descriptions in lookup order. The PrimaryFlag cells are
                // filled below with that same description text, so each cell's value matches one
                // of its own choices.
                iGDropDownList flaglist = new iGDropDownList();
                foreach (DictionaryEntry entry in primarylut)
                {
                    flaglist.Items.Add(entry.Value);
                }
                // Only the PrimaryFlag column becomes a drop-down. The other columns stay plain
                // text cells, made read-only above.
                grid.Cols["PrimaryFlag"].CellStyle.Type = iGCellType.DropDownList;
                grid.Cols["PrimaryFlag"].CellStyle.DropDownControl = flaglist;
                while (row != null)
                {
                    // One grid row is added per database row, so the grid order equals the UID
                    // text sort order.
                    iGRow gridrow = grid.Rows.Add();
                    for (int j = 0; j < fieldnames.Length; j++)
                    {
                        string key;
                        // Every split name is non-null, so this test always passes. DataSource and
                        // PrimaryFlag take the lookup branches, and every other name falls through
                        // to the raw copy below.
                        if ((key = fieldnames[j]) != null)
                        {
                            if (!(key == "DataSource"))
                            {
                                if (key == "PrimaryFlag")
                                {
                                    // A stored code with no matching lookup row gives a null
                                    // description, and the cell is left empty.
                                    gridrow.Cells[j].Value = primarylut[row.get_Value(table.FindField(fieldnames[j])).ToString()];
                                    // The colour is kept in a variable outside the row loop and
                                    // applied to every cell afterwards. This is why PrimaryFlag
                                    // must stay in the column list for each row to get its own
                                    // colour. A code with no lookup row is drawn in black.
                                    object color = primarycolors[row.get_Value(table.FindField(fieldnames[j])).ToString()];
                                    rowcolor = (color == null) ? Color.Black : (Color)color;
                                    continue;
                                }
                            }
                            else
                            {
                                // A code missing from the source lookup gives null from the
                                // ListDictionary indexer, so the cell stays empty.
                                gridrow.Cells[j].Value = sourcelut[row.get_Value(table.FindField(fieldnames[j])).ToString()];
                                continue;
                            }
                        }
                        // Other fields keep the value object the row returns, such as a date or a
                        // double, so the grid shows it in that type's own text form.
                        gridrow.Cells[j].Value = row.get_Value(table.FindField(fieldnames[j]));
                    }
                    for (int k = 0; k < fieldnames.Length; k++)
                    {
                        gridrow.Cells[k].ForeColor = rowcolor;
                    }
                    // The cursor advances at the end of the body, so the while test ends the loop
                    // as soon as the cursor returns null.
                    row = rows.NextRow();
                }
                // Widths are sized before the columns are hidden, so hidden columns keep their
                // fitted width when they are shown again.
                grid.Cols.AutoWidth();
                // The three flags only hide the well, source and source-date columns. Their data
                // is still loaded into the grid either way.
                grid.Cols["WellID"].Visible = showwellid;
                grid.Cols["DataSource"].Visible = showsource;
                grid.Cols["SourceDateTime"].Visible = showsourcedt;
                // UID stays in column 0 even though it is hidden, so each grid row still carries
                // the key of its reading.
                grid.Cols["UID"].Visible = false;
                return true;
            }
            catch (Exception exception)
            {
                // Rows added before the error stay in the grid, so a false result can leave a
                // partly filled table on screen.
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Fills the checked list with the selected wells, all checked, ordered by common name
        /// starting from the 1-based position sortcommonfrom. For example, a value of 5 sorts "Well
        /// 012A" by "012A".
        /// </summary>
        public bool SelSetChanged(ISelectionSet selset, CheckedListBox clb, bool usecommonname, int sortcommonfrom)
        {
            try
            {
                // The list is emptied before the search, so a failure in the search or while
                // building keys leaves it empty rather than showing the previous selection.
                clb.Items.Clear();
                // An empty selection leaves the first row null. FindField then throws, and the
                // method logs the error and returns false.
                selset.Search(null, false, out ICursor cursor);
                IRow row = cursor.NextRow();
                // Field positions are taken from the first row and reused for every row. This
                // works because all rows come from the same selection set and share its fields.
                int fieldindex = row.Fields.FindField("WellID");
                int nameindex = row.Fields.FindField("CommonName");
                string key = "";
                // SortedList keeps its entries in key order, so the list box shows wells in order
                // of their name text, not in selection order.
                SortedList list = new SortedList();
                while (row != null)
                {
                    SiteObject site = new SiteObject(row.get_Value(fieldindex).ToString(), row.get_Value(nameindex).ToString(), !usecommonname);
                    // The cursor moves on before the key is added, so neither key path below can
                    // keep the loop on the same row.
                    row = cursor.NextRow();
                    try
                    {
                        // A start position past the end of the name throws
                        // ArgumentOutOfRangeException. That exception is an ArgumentException, so
                        // it takes the same fallback as a duplicate key.
                        list.Add(site.CommonName.Substring(sortcommonfrom - 1), site);
                    }
                    catch (ArgumentException)
                    {
                        try
                        {
                            // The fallback key is the full name after 20 spaces, so it sorts ahead
                            // of the normal keys. If this key also collides, the well is left out
                            // of the list.
                            key = "                    " + site.CommonName;
                            list.Add(key, site);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
                foreach (DictionaryEntry entry in list)
                {
                    // Each SiteObject is added in the checked state, so a new selection starts
                    // with every listed well ticked.
                    clb.Items.Add(entry.Value, true);
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns every reading for the site as a read-only table, sorted by UID, with source and
        /// primary flag codes replaced by their descriptions. Returns null on any failure.
        /// </summary>
        public DataTable UpdateWLData(string dbfilename, SiteObject sitobj)
        {
            string fieldlist = "UID,WellID,DateTime,WaterLevelDep,WaterLevelAlt,DataSource,SourceDateTime,PrimaryFlag,SecondaryFlag";
            string[] fieldnames = fieldlist.Split(new char[] { ',' });
            try
            {
                DataRow row;
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                // The site's own filter picks the readings, so the rule built by
                // SiteObject.GetQueryFilter decides what both the chart line and the grid show.
                IQueryFilter filter = sitobj.GetQueryFilter();
                ITableSort sort = new TableSort();
                // This is the same UID text sort as UpdateTable, so the DataTable rows come out in
                // the same order as the grid rows.
                sort.Fields = "UID";
                sort.QueryFilter = filter;
                sort.Table = table;
                sort.Sort(null);
                ICursor rows = sort.Rows;
                IRow wlrow = rows.NextRow();
                // The table starts empty and read-only, with the nine typed columns. A site with
                // no readings gets this table back with zero rows, not null.
                DataTable wldata = this.mkwldatatable();
                // Both lookups are read once per call, before the row loop, and reused for every
                // reading. Each one opens the database again.
                ListDictionary sourcelut = this.mklutdict(dbfilename, "HObOSourceLUT");
                ListDictionary primarylut = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                while (wlrow != null)
                {
                    // NewRow gives a detached row with the table's columns. The row joins the
                    // table only when Rows.Add is called below.
                    row = wldata.NewRow();
                    // The cell index i assumes this field list has the same order as the columns
                    // built by mkwldatatable.
                    for (int i = 0; i < fieldnames.Length; i++)
                    {
                        string key;
                        // As in UpdateTable, this test always passes for these names. Only
                        // DataSource and PrimaryFlag are translated; the other seven fields are
                        // copied as read.
                        if ((key = fieldnames[i]) != null)
                        {
                            if (!(key == "DataSource"))
                            {
                                if (key == "PrimaryFlag")
                                {
                                    row[i] = primarylut[wlrow.get_Value(table.FindField(fieldnames[i])).ToString()];
                                    continue;
                                }
                            }
                            else
                            {
                                // Stores the source description instead of the code. For example,
                                // a stored NWISW becomes NWISWeb data with the rows that
                                // POPULATE_LUT seeds.
                                row[i] = sourcelut[wlrow.get_Value(table.FindField(fieldnames[i])).ToString()];
                                continue;
                            }
                        }
                        // A null database field arrives as DBNull. The columns accept it because
                        // AllowDBNull is left at its default of true.
                        row[i] = wlrow.get_Value(table.FindField(fieldnames[i]));
                    }
                    // Adding the row works even though the columns are read-only, because the
                    // values were set on a detached row.
                    wldata.Rows.Add(row);
                    wlrow = rows.NextRow();
                }
                return wldata;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                // A failure returns null rather than an empty table, so a caller can tell a read
                // error from a site with no readings.
                return null;
            }
        }

        /// <summary>
        /// Same as the overload above, but limited to readings of this well whose stored
        /// PrimaryFlag code equals primeflag.
        /// </summary>
        public DataTable UpdateWLData(string dbfilename, SiteObject sitobj, string primeflag)
        {
            string fieldlist = "UID,WellID,DateTime,WaterLevelDep,WaterLevelAlt,DataSource,SourceDateTime,PrimaryFlag,SecondaryFlag";
            string[] fieldnames = fieldlist.Split(new char[] { ',' });
            try
            {
                DataRow row;
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                // For WellID 123 and flag NEW the clause reads WellID = '123' and PrimaryFlag =
                // 'NEW'. The test is on the stored code, not its description.
                IQueryFilter filter = new QueryFilter();
                // The site filter is replaced here by a plain WellID test, so any other condition
                // from the site's own filter does not apply.
                filter.WhereClause = "WellID = '" + QuoteValue(sitobj.WellID) + "' and PrimaryFlag = '" + QuoteValue(primeflag) + "'";
                ITableSort sort = new TableSort();
                sort.Fields = "UID";
                sort.QueryFilter = filter;
                sort.Table = table;
                sort.Sort(null);
                // Rows arrive in UID text order, so each flag's table keeps the same relative
                // order as the full table returned by the other overload.
                ICursor rows = sort.Rows;
                IRow wlrow = rows.NextRow();
                DataTable wldata = this.mkwldatatable();
                ListDictionary sourcelut = this.mklutdict(dbfilename, "HObOSourceLUT");
                ListDictionary primarylut = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                while (wlrow != null)
                {
                    row = wldata.NewRow();
                    for (int i = 0; i < fieldnames.Length; i++)
                    {
                        string key;
                        if ((key = fieldnames[i]) != null)
                        {
                            if (!(key == "DataSource"))
                            {
                                if (key == "PrimaryFlag")
                                {
                                    // All rows here share one stored code, so this cell holds the
                                    // same description in every row of the table.
                                    row[i] = primarylut[wlrow.get_Value(table.FindField(fieldnames[i])).ToString()];
                                    continue;
                                }
                            }
                            else
                            {
                                row[i] = sourcelut[wlrow.get_Value(table.FindField(fieldnames[i])).ToString()];
                                continue;
                            }
                        }
                        row[i] = wlrow.get_Value(table.FindField(fieldnames[i]));
                    }
                    wldata.Rows.Add(row);
                    wlrow = rows.NextRow();
                }
                // When no reading has the flag, the table comes back with zero rows, and
                // UpdateChart skips that flag.
                return wldata;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds the empty, read-only reading table. Column order must match the field list in
        /// UpdateWLData, because those methods fill cells by position.
        /// </summary>
        private DataTable mkwldatatable()
        {
            string fieldlist = "UID,WellID,DateTime,WaterLevelDep,WaterLevelAlt,DataSource,SourceDateTime,PrimaryFlag,SecondaryFlag";
            string[] fieldnames = fieldlist.Split(new char[] { ',' });
            // The name Water-Levels is only the table's label. The columns are reached by name or
            // by position.
            DataTable table = new DataTable("Water-Levels");
            // dataType is not reset on each pass, so a name not in the switch would take the type
            // chosen for the column before it.
            Type dataType = typeof(string);
            for (int i = 0; i < fieldnames.Length; i++)
            {
                switch (fieldnames[i])
                {
                    case "UID":
                    case "WellID":
                    case "DataSource":
                    case "PrimaryFlag":
                    case "SecondaryFlag":
                        // Text columns. DataSource and PrimaryFlag hold lookup descriptions after
                        // translation, SecondaryFlag holds the stored comma list, and UID is text
                        // to match its 30-character database field.
                        dataType = typeof(string);
                        break;

                    case "DateTime":
                    case "SourceDateTime":
                        // Both are date fields in HObOWL, so their values fit these DateTime
                        // columns directly.
                        dataType = typeof(DateTime);
                        break;

                    case "WaterLevelDep":
                    case "WaterLevelAlt":
                        // Depth and altitude are double fields in HObOWL. The chart plots
                        // WaterLevelAlt from this column.
                        dataType = typeof(double);
                        break;

                    default:
                        break;
                }
                // Columns.Add creates and attaches the column in one step and returns it, so it
                // can be marked read-only.
                DataColumn column = table.Columns.Add(fieldnames[i], dataType);
                // Columns are read-only so grid or chart bindings cannot edit the copies; changes
                // go through the update methods instead.
                column.ReadOnly = true;
            }
            return table;
        }

        /// <summary>
        /// Stores the map document path in HObOProp under FlagID MXD. The existing row is updated,
        /// or a new one is created, so at most one is added per call.
        /// </summary>
        public bool SetMXD(string dbfilename, string mxdfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                // The path is stored like a lookup row: FlagID holds the key MXD, and Description
                // holds the path.
                ITable table = featureworkspace.OpenTable("HObOProp");
                IQueryFilter filter = new QueryFilter();
                filter.WhereClause = "FlagID = 'MXD'";
                // Recycling is off, so the row returned is its own object and can be edited and
                // stored.
                ICursor cursor = table.Search(filter, false);
                IRow row = cursor.NextRow();
                // Only the first MXD row is changed. Any further rows with the same key stay as
                // they are.
                if (row != null)
                {
                    row.set_Value(table.FindField("Description"), mxdfilename);
                    row.Store();
                }
                else
                {
                    // CreateRow assigns the OID. The new row is written only by the Store call
                    // that follows.
                    row = table.CreateRow();
                    row.set_Value(table.FindField("FlagID"), "MXD");
                    row.set_Value(table.FindField("Description"), mxdfilename);
                    row.Store();
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Sets WellFlag on the first well that matches the site filter. Returns true even when no
        /// well matches, and false only for an empty path, a null site, or an error.
        /// </summary>
        public bool UpdateWellFlagValue(string dbfilename, SiteObject sitobj, string newwellflag)
        {
            try
            {
                // A null dbfilename throws here and is caught, so it also gives false, the same as
                // an empty path.
                if ((dbfilename.Length != 0) && (sitobj != null))
                {
                    IWorkspaceFactory factory = new AccessWorkspaceFactory();
                    IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                    IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                    // Wells are point features, so this method uses the feature-class interfaces
                    // rather than a plain table.
                    IFeatureClass featureclass = featureworkspace.OpenFeatureClass("HObOWells");
                    IQueryFilter filter = sitobj.GetQueryFilter();
                    IFeatureCursor cursor = featureclass.Search(filter, false);
                    // Only the first matching well is changed. If the filter matches more wells,
                    // the rest keep their flag.
                    IFeature feature = cursor.NextFeature();
                    if (feature != null)
                    {
                        // The new code is written as given, with no check against HObOWellsLUT.
                        // WellFlag holds three characters.
                        feature.set_Value(feature.Fields.FindField("WellFlag"), newwellflag);
                        feature.Store();
                    }
                    factory = null;
                    workspace = null;
                    featureworkspace = null;
                    featureclass = null;
                    filter = null;
                    cursor = null;
                    feature = null;
                    // The references are cleared and a collection forced so the COM cursor and
                    // workspace are released before the next call opens the file again.
                    GC.Collect();
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Changes the flag only when the well currently has oldwellflag. A non-matching well is
        /// left as is, and the method still returns true.
        /// </summary>
        public bool UpdateWellFlagValue(string dbfilename, SiteObject sitobj, string newwellflag, string oldwellflag)
        {
            try
            {
                if ((dbfilename.Length == 0) || (sitobj == null))
                {
                    return false;
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFeatureClass featureclass = featureworkspace.OpenFeatureClass("HObOWells");
                IQueryFilter filter = new QueryFilter();
                // For well 123 moving from NEW to UNU, the clause is WellID = '123' And WellFlag =
                // 'NEW'. A well that already holds another flag matches nothing and is left alone.
                filter.WhereClause = "WellID = '" + QuoteValue(sitobj.WellID) + "' And WellFlag = '" + QuoteValue(oldwellflag) + "'";
                IFeatureCursor cursor = featureclass.Search(filter, false);
                IFeature feature = cursor.NextFeature();
                if (feature != null)
                {
                    // Only the first well that passes both tests is changed.
                    feature.set_Value(feature.Fields.FindField("WellFlag"), newwellflag);
                    feature.Store();
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Writes the perforation depths and land-surface altitude only when their boxes are not
        /// empty, so a blank box keeps the stored value. The well flag is always written, and the
        /// comments are always replaced.
        /// </summary>
        public bool UpdateWellDataValue(string dbfilename, string wellid, TextBox txtlsalt, TextBox txttop, TextBox txtbop, TextBox txtdatasource, TextBox txtdatadate, ComboBox wellstatus, RichTextBox wellcomment)
        {
            try
            {
                // A null value for either string throws and is caught, giving false as for an
                // empty one.
                if ((dbfilename.Length != 0) && (wellid.Length != 0))
                {
                    IWorkspaceFactory factory = new AccessWorkspaceFactory();
                    IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                    IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                    IFeatureClass featureclass = featureworkspace.OpenFeatureClass("HObOWells");
                    IQueryFilter filter = new QueryFilter();
                    // The well is found by WellID alone, not through a SiteObject filter. For well
                    // 123 the clause is WellID = '123'.
                    filter.WhereClause = "WellID = '" + QuoteValue(wellid) + "'";
                    IFeatureCursor cursor = featureclass.Search(filter, false);
                    IFeature feature = cursor.NextFeature();
                    if (feature != null)
                    {
                        if (txttop.Text.Length > 0)
                        {
                            // The text goes into a double field; text that does not convert makes
                            // Store or set_Value throw, and the method then returns false.
                            feature.set_Value(feature.Fields.FindField("TopOfPerf"), txttop.Text);
                        }
                        if (txtbop.Text.Length > 0)
                        {
                            feature.set_Value(feature.Fields.FindField("BottomOfPerf"), txtbop.Text);
                        }
                        if (txtlsalt.Text.Length > 0)
                        {
                            feature.set_Value(feature.Fields.FindField("LSAltitude"), txtlsalt.Text);
                        }
                        // A status not found in the wells lookup writes an empty flag.
                        feature.set_Value(feature.Fields.FindField("WellFlag"), this.GetWellString(dbfilename, wellstatus));
                        // One Store writes the perforation depths, the altitude and the flag
                        // together.
                        feature.Store();
                    }
                    ITable commenttable = featureworkspace.OpenTable("HObOWellComments");
                    // The comments are rewritten even when no well row matched the ID.
                    this.UpdateComments(commenttable, wellid, wellcomment.Text);
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Replaces the comment lines stored for the reading with this UID.
        /// </summary>
        public bool UpdateWLComment(string currentdb, string wluid, string comment)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(currentdb, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                // HObOWLComments keys its comment lines by the reading's UID. The well comments
                // use the same layout, keyed by WellID instead.
                ITable commenttable = featureworkspace.OpenTable("HObOWLComments");
                // Returns the result of UpdateComments, so a failure inside it also shows as false
                // here.
                return this.UpdateComments(commenttable, wluid, comment);
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Loads a reading's stored comment into the box from HObOWLComments, looked up by UID. The
        /// result is that of populatecomments, or false when the table cannot be opened.
        /// </summary>
        public bool PopulateWLComment(string currentdb, string wluid, RichTextBox txtbx)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(currentdb, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable commenttable = featureworkspace.OpenTable("HObOWLComments");
                return this.populatecomments(commenttable, wluid, txtbx);
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Replaces all comment rows for id. The old rows are deleted first, so an empty or blank
        /// comment leaves none. Each text line is wrapped to chunks of about 80 characters, and the
        /// chunks are stored with Line numbers 0, 1, 2 and so on.
        /// </summary>
        public bool UpdateComments(ITable comtable, string id, string comment)
        {
            try
            {
                // The comment table is passed in already open, so this method serves both
                // HObOWLComments and HObOWellComments.
                QueryFilter filter = new QueryFilter();
                filter.WhereClause = "ID = '" + QuoteValue(id) + "'";
                // A non-recycling cursor returns a separate row object each time, so each row can
                // be deleted while the search goes on.
                ICursor cursor = comtable.Search(filter, false);
                IRow row = cursor.NextRow();
                while (row != null)
                {
                    // The deletes happen before the blank check, so saving an empty comment is how
                    // a comment gets cleared.
                    row.Delete();
                    row = cursor.NextRow();
                }
                // A null comment throws here, after the old rows are already gone. The method then
                // returns false with the comment cleared.
                if (comment.Trim().Length == 0)
                {
                    return true;
                }
                // Splitting on the newline alone leaves any carriage return at the end of a line,
                // inside the stored text.
                string[] lines = comment.Split(new char[] { '\n' });
                int fieldindex = comtable.FindField("ID");
                int lineindex = comtable.FindField("Line");
                int commentindex = comtable.FindField("Comment");
                // There is one counter for the whole comment, not one per text line, so Line
                // values never repeat for the same id.
                int linenumber = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    // A blank line between paragraphs wraps to one empty chunk, which is stored as
                    // its own row with an empty Comment.
                    ArrayList list = this.splitCommentUp(lines[i]);
                    foreach (object chunk in list)
                    {
                        row = comtable.CreateRow();
                        // Every chunk row carries the id, so all the rows of one comment can be
                        // found and deleted together on the next save.
                        row.set_Value(fieldindex, id);
                        // Line is an integer field; the string is converted on store. Numbering
                        // runs across all text lines, so reading back sorted by Line gives the
                        // original order.
                        row.set_Value(lineindex, linenumber.ToString());
                        linenumber++;
                        row.set_Value(commentindex, chunk.ToString());
                        row.Store();
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Wraps one line of text into chunks for the 80-character Comment field. Words are kept
        /// whole, and chunks are joined back with single spaces.
        /// </summary>
        private ArrayList splitCommentUp(string commentString)
        {
            ArrayList list = new ArrayList();
            // UpdateComments has already split on newlines, so this branch does not run for its
            // input. It only handles direct input that still contains them.
            if (commentString.IndexOf("\n") >= 0)
            {
                string[] lines = commentString.Split(new char[] { '\n' });
                // Any newline left inside the string is turned into a space before wrapping.
                commentString = string.Join(" ", lines);
            }
            // A line of 80 characters or fewer becomes a single chunk, so text exactly as long as
            // the Comment field still fits.
            if (commentString.Length <= 80)
            {
                list.Add(commentString);
                list.TrimToSize();
                return list;
            }
            // Splitting on single spaces keeps runs of spaces as empty words, and joining with
            // single spaces restores those runs.
            string[] words = commentString.Split(new char[] { ' ' });
            // startIndex is the first word of the current chunk, and i is the number of words in
            // it.
            int startIndex = 0;
            int i = 1;
            while (startIndex < words.Length)
            {
                // Grows the chunk one word at a time while the joined text is under 80 characters.
                // For example, words of 30, 30 and 30 letters join to 61 characters with two words
                // and 92 with three, so the loop stops at i = 3.
                while ((string.Join(" ", words, startIndex, i).Length < 80) && ((startIndex + i) < words.Length))
                {
                    i++;
                }
                // Steps back one word when the last word pushed the chunk to 80 or more, so the
                // 30-30-30 case stores 61 characters, then 30.
                if ((string.Join(" ", words, startIndex, i).Length >= 80) && (i > 1))
                {
                    // When a chunk is a single word, that word is kept even if it is longer than
                    // 80, so the loop always moves forward.
                    i--;
                }
                // Takes i words from startIndex, joined by single spaces. The space at the break
                // between chunks is dropped here and added back by populatecomments.
                list.Add(string.Join(" ", words, startIndex, i));
                // Moves past the words just stored. i is at least 1, so startIndex always grows
                // and the loop ends.
                startIndex += i;
                i = 1;
            }
            list.TrimToSize();
            return list;
        }

        /// <summary>
        /// Fills the combo with primary flag descriptions and selects the one stored on the reading
        /// with this UID. An empty UID falls back to the unselected list.
        /// </summary>
        public bool UpdatePrimList(string dbfilename, string wlUID, ComboBox cbolist)
        {
            try
            {
                // A null UID throws here and is caught, returning false without touching the
                // combo.
                if (wlUID.Length == 0)
                {
                    return this.UpdatePrimList(dbfilename, cbolist);
                }
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                IQueryFilter filter = new QueryFilter();
                // UID is a text field, so the value is quoted. For example, UID 42 gives UID =
                // '42'.
                filter.WhereClause = "UID = '" + QuoteValue(wlUID) + "'";
                ICursor cursor = table.Search(filter, false);
                IRow row = cursor.NextRow();
                // A UID with no reading leaves row null, which throws here, and the method returns
                // false.
                string primaryflag = row.get_Value(row.Fields.FindField("PrimaryFlag")).ToString();
                // The combo is cleared only after the stored flag has been read, so a missing UID
                // leaves the previous items in place.
                cbolist.Items.Clear();
                int selected = -1;
                int index = 0;
                // index counts entries in the same order the items are added. For lookup rows NEW,
                // NST and CHK and a stored NST, the selection is item 1.
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (entry.Key.ToString() == primaryflag)
                    {
                        selected = index;
                    }
                    index++;
                    cbolist.Items.Add(entry.Value);
                }
                // The index stays -1 when the stored code is not in the lookup, which leaves the
                // combo with no selection.
                cbolist.SelectedIndex = selected;
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Lists all primary flag descriptions and selects the first. Setting index 0 throws on an
        /// empty lookup, and the method then returns false.
        /// </summary>
        public bool UpdatePrimList(string dbfilename, ComboBox cbolist)
        {
            try
            {
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                cbolist.Items.Clear();
                foreach (DictionaryEntry entry in dictionary)
                {
                    // Only descriptions are listed, in lookup order. GetPrimString later maps the
                    // chosen text back to its code.
                    cbolist.Items.Add(entry.Value);
                }
                cbolist.SelectedIndex = 0;
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Same as above for well-status descriptions.
        /// </summary>
        public bool UpdateWellList(string dbfilename, ComboBox cbolist)
        {
            try
            {
                // Well-status descriptions come from HObOWellsLUT in table order. GetWellString
                // turns the choice back into a FlagID.
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOWellsLUT");
                cbolist.Items.Clear();
                foreach (DictionaryEntry entry in dictionary)
                {
                    cbolist.Items.Add(entry.Value);
                }
                // Index 0 is the first lookup row, which is NEW in a database seeded by
                // POPULATE_LUT. An empty lookup makes this throw, and the method returns false.
                cbolist.SelectedIndex = 0;
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Maps the description shown in the combo back to its FlagID. Returns an empty string when
        /// the text is not a known description.
        /// </summary>
        public string GetPrimString(string dbfilename, ComboBox cbolist)
        {
            try
            {
                // A duplicate description makes mkrevlutdict return an empty map. Every text then
                // gives an empty string.
                ListDictionary dictionary = this.mkrevlutdict(dbfilename, "HObOPrimaryLUT");
                // ListDictionary compares keys with Equals, so the match is exact and
                // case-sensitive. For example, New site. and new site. are different keys.
                if (dictionary.Contains(cbolist.Text))
                {
                    return dictionary[cbolist.Text].ToString();
                }
                return "";
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// Maps the status description shown in the combo to its FlagID from HObOWellsLUT. Unknown
        /// text or a failed lookup gives an empty string, which UpdateWellDataValue then stores as
        /// the flag.
        /// </summary>
        public string GetWellString(string dbfilename, ComboBox cbolist)
        {
            try
            {
                ListDictionary dictionary = this.mkrevlutdict(dbfilename, "HObOWellsLUT");
                if (dictionary.Contains(cbolist.Text))
                {
                    return dictionary[cbolist.Text].ToString();
                }
                return "";
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// Joins the FlagIDs of the checked descriptions with commas, for example "AB,CD". Checked
        /// items with no lookup match are skipped.
        /// </summary>
        public string GetSecondString(string dbfilename, CheckedListBox lstbox)
        {
            try
            {
                string flags = "";
                // The reverse map of the secondary lookup, Description to FlagID. Each checked
                // item's text is matched against it.
                ListDictionary dictionary = this.mkrevlutdict(dbfilename, "HObOSecondaryLUT");
                for (int i = 0; i < lstbox.CheckedItems.Count; i++)
                {
                    // The first code found starts the string without a comma. For checked items
                    // that map to AB, nothing and CD, the trace gives AB, then AB,CD.
                    if (flags.Length == 0)
                    {
                        if (dictionary.Contains(lstbox.CheckedItems[i].ToString()))
                        {
                            flags = dictionary[lstbox.CheckedItems[i].ToString()].ToString();
                        }
                    }
                    else if (dictionary.Contains(lstbox.CheckedItems[i].ToString()))
                    {
                        flags = flags + "," + dictionary[lstbox.CheckedItems[i].ToString()].ToString();
                    }
                }
                return flags;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// Sets both flags on the reading with this UID. A missing UID makes row null, which
        /// throws, and the method returns false.
        /// </summary>
        public bool UpdateWLFlags(string dbfilename, string wlUID, string primFlag, string secondFlags)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                IQueryFilter filter = new QueryFilter();
                // Finds the reading by its text UID. Only the first row returned is changed.
                filter.WhereClause = "UID = '" + QuoteValue(wlUID) + "'";
                ICursor cursor = table.Search(filter, false);
                IRow row = cursor.NextRow();
                // Both codes are written as given, with no lookup check. PrimaryFlag holds three
                // characters and SecondaryFlag sixty.
                row.set_Value(row.Fields.FindField("SecondaryFlag"), secondFlags);
                row.set_Value(row.Fields.FindField("PrimaryFlag"), primFlag);
                // A single Store writes both flag changes.
                row.Store();
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Sets both flags on every reading the filter matches. A filter that matches nothing still
        /// returns true.
        /// </summary>
        public bool UpdateWLFlags(string dbfilename, string primFlag, string secondFlags, IQueryFilter wlqueryfilter)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                // A null filter lets the search return every row, so passing null would reflag
                // every reading in HObOWL.
                ICursor cursor = table.Search(wlqueryfilter, false);
                IRow row = cursor.NextRow();
                while (row != null)
                {
                    row.set_Value(row.Fields.FindField("SecondaryFlag"), secondFlags);
                    // Both flags are replaced on each row, so an empty secondFlags clears the
                    // secondary codes of every matched reading.
                    row.set_Value(row.Fields.FindField("PrimaryFlag"), primFlag);
                    // Each row is stored as soon as it is changed, so an error partway leaves the
                    // earlier rows already updated.
                    row.Store();
                    row = cursor.NextRow();
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Takes the primary flag as its description. An unknown description gives a null lookup
        /// and throws before anything is written.
        /// </summary>
        public bool UpdateWLFlags(string dbfilename, string wlUID, string primFlagDiscrip)
        {
            try
            {
                ListDictionary dictionary = this.mkrevlutdict(dbfilename, "HObOPrimaryLUT");
                // With the seeded lookup, the description New unflagged data. gives the code NEW.
                string primflag = dictionary[primFlagDiscrip].ToString();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                IQueryFilter filter = new QueryFilter();
                filter.WhereClause = "UID = '" + QuoteValue(wlUID) + "'";
                ICursor cursor = table.Search(filter, false);
                IRow row = cursor.NextRow();
                // Only the primary flag changes. SecondaryFlag keeps its stored value.
                row.set_Value(row.Fields.FindField("PrimaryFlag"), primflag);
                row.Store();
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Lists all secondary flag descriptions and checks those whose codes appear in the
        /// reading's comma-separated SecondaryFlag value.
        /// </summary>
        public bool UpdateSecondList(string dbfilename, string wlUID, CheckedListBox lstbox)
        {
            try
            {
                if (wlUID.Length == 0)
                {
                    return this.UpdateSecondList(dbfilename, lstbox);
                }
                // The forward map, FlagID to Description, so each list item can be tested by its
                // code.
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOSecondaryLUT");
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWL");
                IQueryFilter filter = new QueryFilter();
                filter.WhereClause = "UID = '" + QuoteValue(wlUID) + "'";
                ICursor cursor = table.Search(filter, false);
                IRow row = cursor.NextRow();
                // A null SecondaryFlag comes back as DBNull, whose text is empty, so it behaves
                // like an empty stored list.
                string secondflags = row.get_Value(row.Fields.FindField("SecondaryFlag")).ToString();
                // An empty stored value splits to one empty code, which matches no lookup entry.
                string[] codes = secondflags.Split(new char[] { ',' });
                // Only the keys of this map are read later. A stored AB,CD checks AB and CD, while
                // AB, CD gives the code " CD" with a leading space, so CD stays unchecked.
                ListDictionary checkedcodes = new ListDictionary();
                for (int i = 0; i < codes.Length; i++)
                {
                    // A code repeated in the stored value makes Add throw, and the method then
                    // returns false.
                    checkedcodes.Add(codes[i], "check");
                }
                lstbox.Items.Clear();
                foreach (DictionaryEntry entry in dictionary)
                {
                    // Items are descriptions in lookup order, ticked when their code was in the
                    // stored list. GetSecondString turns the ticked descriptions back into codes.
                    lstbox.Items.Add(entry.Value.ToString(), checkedcodes.Contains(entry.Key));
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Lists every secondary description unticked, in lookup order. UpdateSecondList falls back
        /// to this when the UID is empty.
        /// </summary>
        public bool UpdateSecondList(string dbfilename, CheckedListBox lstbox)
        {
            try
            {
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOSecondaryLUT");
                lstbox.Items.Clear();
                foreach (DictionaryEntry entry in dictionary)
                {
                    lstbox.Items.Add(entry.Value.ToString());
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Loads the well's attributes, status list, status selection and comments into the form
        /// controls.
        /// </summary>
        public bool UpdateWellData(string dbfilename, SiteObject sitobj, TextBox txtlsalt, TextBox txttop, TextBox txtbop, TextBox txtdatasource, TextBox txtdatadate, ComboBox wellstatus, RichTextBox comments)
        {
            try
            {
                // A null path throws and is caught. A null site returns false before the database
                // is opened.
                if ((dbfilename.Length == 0) || (sitobj == null))
                {
                    return false;
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFeatureClass featureclass = featureworkspace.OpenFeatureClass("HObOWells");
                // The source lookup turns the well's DataSource code into text. For example, NWISW
                // becomes NWISWeb data.
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOSourceLUT");
                IQueryFilter filter = sitobj.GetQueryFilter();
                IFeatureCursor cursor = featureclass.Search(filter, false);
                // Only the first well matching the site's filter is shown.
                IFeature feature = cursor.NextFeature();
                if (feature != null)
                {
                    // A null field is DBNull, whose text is empty, so the box is cleared rather
                    // than keeping the previous well's value.
                    txtlsalt.Text = feature.get_Value(featureclass.FindField("LSAltitude")).ToString();
                    txttop.Text = feature.get_Value(featureclass.FindField("TopOfPerf")).ToString();
                    txtbop.Text = feature.get_Value(featureclass.FindField("BottomOfPerf")).ToString();
                    // A DataSource code missing from the source lookup gives null here, and
                    // ToString throws.
                    txtdatasource.Text = dictionary[feature.get_Value(featureclass.FindField("DataSource")).ToString()].ToString();
                    txtdatadate.Text = feature.get_Value(featureclass.FindField("SourceDateTime")).ToString();
                }
                // The status list is rebuilt from HObOWellsLUT on each call, in table order,
                // holding the raw Description values.
                wellstatus.Items.Clear();
                ITable wellslut = featureworkspace.OpenTable("HObOWellsLUT");
                ICursor lutcursor = wellslut.Search(null, false);
                IRow row = lutcursor.NextRow();
                int fieldindex = wellslut.FindField("Description");
                while (row != null)
                {
                    wellstatus.Items.Add(row.get_Value(fieldindex));
                    row = lutcursor.NextRow();
                }
                // This reuses the site filter object by replacing its where clause. It also needs
                // the well found above: with no well, feature is null and this throws.
                filter.WhereClause = "FlagID = '" + QuoteValue(feature.get_Value(featureclass.FindField("WellFlag")).ToString()) + "'";
                // The reused filter now holds only the FlagID clause, so this search reads the
                // lookup row for the well's current flag.
                lutcursor = wellslut.Search(filter, false);
                row = lutcursor.NextRow();
                // When the flag has no lookup row, the combo has no selection, because clearing
                // its items above reset SelectedIndex to -1.
                if (row != null)
                {
                    // Selects by OID minus 1. This assumes the lookup's OIDs start at 1 with no
                    // gaps, in the same order as the rows listed above. A recreated table keeps
                    // that order, because Update_LUT_from_Grid writes the rows in grid order.
                    int index = (int)row.get_Value(wellslut.FindField("OID"));
                    // For example, OID 3, the third row listed above, becomes index 2. An index
                    // past the end of the list throws, and the comments below are then not loaded.
                    index--;
                    wellstatus.SelectedIndex = index;
                }
                ITable commenttable = featureworkspace.OpenTable("HObOWellComments");
                // Comments use the WellID as their key. A failure in populatecomments is logged
                // there, and this method still returns true.
                this.populatecomments(commenttable, sitobj.WellID, comments);
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Shows the stored comment chunks for id, ordered by Line and joined with spaces. The text
        /// ends with a trailing space when there is any content.
        /// </summary>
        private bool populatecomments(ITable commenttable, string id, RichTextBox txtbx)
        {
            try
            {
                // The box is cleared first, so an id with no stored rows, or a failure below,
                // leaves it empty.
                txtbx.Text = "";
                QueryFilter filter = new QueryFilter();
                filter.WhereClause = "ID = '" + QuoteValue(id) + "'";
                ITableSort sort = new TableSort();
                // Line is an integer field, so the order is numeric. Chunk 10 comes after 9, where
                // a text sort would place 10 after 1.
                sort.Fields = "ID,Line";
                sort.QueryFilter = filter;
                sort.Table = commenttable;
                sort.Sort(null);
                ICursor rows = sort.Rows;
                for (IRow row = rows.NextRow(); row != null; row = rows.NextRow())
                {
                    // Each chunk is followed by one space, which restores the space dropped at a
                    // wrap. Rows first line and second read back as "first line second " with a
                    // trailing space.
                    txtbx.Text = txtbx.Text + row.get_Value(row.Fields.FindField("Comment")).ToString() + " ";
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds a colour from the lookup's integer fields. It falls back to black when a value is
        /// not a boxed int, for example a DBNull, or when it is outside 0 to 255.
        /// </summary>
        private Color mkRGBColor(object redval, object greenval, object blueval)
        {
            try
            {
                // Each value is unboxed directly. Integer fields come back as a boxed int, while a
                // DBNull or a value of any other numeric type throws InvalidCastException and
                // lands in the catch.
                int red = (int) redval;
                int green = (int) greenval;
                int blue = (int) blueval;
                // FromArgb gives a fully opaque colour. It throws ArgumentException for any part
                // outside 0 to 255, for example 300.
                return Color.FromArgb(red, green, blue);
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return Color.Black;
            }
        }

        /// <summary>
        /// Maps FlagID to the colour from its Red, Green and Blue fields. A duplicate FlagID or a
        /// null colour field throws, and the method then returns an empty dictionary.
        /// </summary>
        private ListDictionary mklutcolordict(string dbfilename, string lutname)
        {
            try
            {
                ListDictionary dictionary = new ListDictionary();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable(lutname);
                // A null filter reads every lookup row, in table order.
                ICursor cursor = table.Search(null, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    // Unlike mkRGBColor, a bad colour value here is not replaced by black. A
                    // single such row throws and empties the whole dictionary.
                    int red = (int)row.get_Value(table.FindField("Red"));
                    int green = (int)row.get_Value(table.FindField("Green"));
                    int blue = (int)row.get_Value(table.FindField("Blue"));
                    Color color = Color.FromArgb(red, green, blue);
                    // Keyed by the FlagID text, the same key mklutdict uses, so one code indexes
                    // both maps.
                    dictionary.Add(row.get_Value(table.FindField("FlagID")).ToString(), color);
                }
                return dictionary;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return new ListDictionary();
            }
        }

        /// <summary>
        /// Maps Description to FlagID, the reverse of mklutdict. Two flags with the same
        /// description throw here, and the method then yields an empty dictionary.
        /// </summary>
        private ListDictionary mkrevlutdict(string dbfilename, string lutname)
        {
            try
            {
                ListDictionary dictionary = new ListDictionary();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable(lutname);
                ICursor cursor = table.Search(null, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    // Key and value are swapped from mklutdict. For the seeded well lookup, New
                    // site. maps to NEW.
                    dictionary.Add(row.get_Value(table.FindField("Description")).ToString(), row.get_Value(table.FindField("FlagID")).ToString());
                }
                return dictionary;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return new ListDictionary();
            }
        }

        /// <summary>
        /// Lists the wells lookup as "FlagID-Description", for example "NEW-New site.".
        /// </summary>
        public void PopulateWellsList(string currentdb, ComboBox cbox)
        {
            try
            {
                // The combo is cleared before opening, so an error leaves it empty or holding only
                // the rows read so far. The method returns nothing, so the log is the only record
                // of a failure.
                cbox.Items.Clear();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(currentdb, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOWellsLUT");
                ICursor cursor = table.Search(null, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    // Uses the raw table rows rather than mklutdict, so a duplicate FlagID is
                    // listed twice instead of emptying the whole result.
                    cbox.Items.Add(row.get_Value(table.FindField("FlagID")).ToString() + "-" + row.get_Value(table.FindField("Description")).ToString());
                }
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Maps FlagID to Description in table order. ListDictionary keeps insertion order, which
        /// is why lists and chart series follow the lookup's row order. On any error, including a
        /// duplicate FlagID, the result is empty.
        /// </summary>
        private ListDictionary mklutdict(string dbfilename, string lutname)
        {
            try
            {
                // The dictionary is built locally and returned only after every row has been read,
                // so a partial map is never returned.
                ListDictionary dictionary = new ListDictionary();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable(lutname);
                ICursor cursor = table.Search(null, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    dictionary.Add(row.get_Value(table.FindField("FlagID")).ToString(), row.get_Value(table.FindField("Description")).ToString());
                }
                return dictionary;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return new ListDictionary();
            }
        }

        /// <summary>
        /// Fills the ID combo in table order. It fills the common-name combo sorted by name from
        /// the 1-based position sortcommonfrom.
        /// </summary>
        public bool PopulateWellCombo(string dbfilename, ComboBox idcbx, ComboBox commoncbx, int sortcommonfrom)
        {
            try
            {
                // Both combos are emptied before the path check, so an empty path leaves them
                // empty and returns false.
                idcbx.Items.Clear();
                commoncbx.Items.Clear();
                if (dbfilename.Length == 0)
                {
                    return false;
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFeatureClass featureclass = featureworkspace.OpenFeatureClass("HObOWells");
                // A null filter reads every well in the feature class.
                IFeatureCursor cursor = featureclass.Search(null, false);
                IFeature feature = cursor.NextFeature();
                // Field positions come from the feature class once and serve every feature, since
                // all features share its fields.
                int idindex = featureclass.FindField("WellID");
                int nameindex = featureclass.FindField("CommonName");
                SortedList list = new SortedList();
                while (feature != null)
                {
                    // Two SiteObjects are built from the same values. They differ only in the
                    // third argument: true for the ID combo and false for the name combo.
                    SiteObject item = new SiteObject(feature.get_Value(idindex).ToString(), feature.get_Value(nameindex).ToString(), true);
                    // The ID combo is filled in cursor order, with no sorting.
                    idcbx.Items.Add(item);
                    SiteObject namesite = new SiteObject(feature.get_Value(idindex).ToString(), feature.get_Value(nameindex).ToString(), false);
                    try
                    {
                        // Same key rule as SelSetChanged. For sortcommonfrom 1 the whole name is
                        // the key; for 0, the negative start throws and the fallback runs.
                        list.Add(namesite.CommonName.Substring(sortcommonfrom - 1), namesite);
                    }
                    catch (ArgumentException)
                    {
                        // With sortcommonfrom 0, PadRight and Substring also get -1 here. Both
                        // adds throw, and the well is left out of the name combo.
                        try
                        {
                            // On a duplicate name the WellID is appended to the trimmed key to
                            // make it unique. For example, "Well 1" for site 123 becomes "Well
                            // 1123".
                            // A name shorter than the start position gives an empty key, so
                            // the well sorts by its WellID alone.
                            list.Add(namesite.CommonName.PadRight(sortcommonfrom - 1).Substring(sortcommonfrom - 1).Trim() + namesite.WellID, namesite);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                    feature = cursor.NextFeature();
                }
                // SortedList enumerates in key order, so the name combo is sorted by key text
                // while the ID combo keeps table order.
                foreach (DictionaryEntry entry in list)
                {
                    commoncbx.Items.Add(entry.Value);
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Merges downloaded readings. A UID missing from the raw archive table is copied there. In
        /// HObOWL, a new UID is added with flag NEW or NST, and a known UID gets a CHK row only
        /// when its depth and altitude match none of the readings stored under that UID.
        /// </summary>
        public bool UpdateNWISWLs(string dbfilename, ITable tmpwltable, frmInfo infoform)
        {
            try
            {
                // Counted up front only for the progress text. A null filter counts every
                // temporary row.
                int rowCount = tmpwltable.RowCount(null);
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                // HObONWISWWLs archives the downloaded rows in the download layout. HObOWL gets
                // the same readings under its own field names.
                ITable nwiswltable = featureworkspace.OpenTable("HObONWISWWLs");
                ITable wltable = featureworkspace.OpenTable("HObOWL");
                // UID links the temporary table, the archive and HObOWL. Its position is looked up
                // once in the temporary table.
                int fieldindex = tmpwltable.FindField("UID");
                ICursor cursor = tmpwltable.Search(null, false);
                IRow row = cursor.NextRow();
                // i counts processed rows from 1 for the progress message, for example 3 of 120.
                for (int i = 1; row != null; i++)
                {
                    IRow archiverow;
                    infoform.infotext("Updating water level data with NWIS data (" + i.ToString() + " of " + rowCount.ToString() + ")");
                    QueryFilter filter = new QueryFilter();
                    // The same UID clause serves both searches, the archive and HObOWL, because
                    // both tables key readings by UID.
                    filter.WhereClause = "UID = '" + QuoteValue(row.get_Value(fieldindex).ToString()) + "'";
                    ICursor cursor2 = nwiswltable.Search(filter, false);
                    IRow row2 = cursor2.NextRow();
                    if (row2 == null)
                    {
                        // Existing archive rows are never updated; only unseen UIDs are inserted.
                        archiverow = nwiswltable.CreateRow();
                        // All eight download fields are copied by name into the new archive row
                        // before it is stored.
                        this.copywlrows(row, archiverow);
                        archiverow.Store();
                    }
                    archiverow = null;
                    row2 = null;
                    cursor2 = null;
                    // The collection forces release of the previous COM cursor before the next
                    // search on the same file.
                    GC.Collect();
                    // Searches HObOWL with the same UID clause. Several rows can come back,
                    // because earlier merges can add CHK rows under the same UID.
                    cursor2 = wltable.Search(filter, false);
                    IRow wlrow = cursor2.NextRow();
                    if (wlrow == null)
                    {
                        wlrow = wltable.CreateRow();
                        // This is the first time the UID has been seen. copynewwls sets
                        // PrimaryFlag from WLStat and sets OBSWeight to 1.0.
                        this.copynewwls(row, wlrow);
                        wlrow.Store();
                    }
                    else
                    {
                        bool matched = false;
                        // The candidate row is created before comparing and then deleted if it
                        // matches. This lets areHObOWLsame read both rows through the same field
                        // names.
                        row2 = wltable.CreateRow();
                        this.copynewwls(row, row2, "CHK");
                        while (wlrow != null)
                        {
                            // Equality is exact Equals on the boxed values, so a null against a
                            // number, or two doubles that differ slightly, count as different.
                            if (this.areHObOWLsame(wlrow, row2))
                            {
                                matched = true;
                                break;
                            }
                            wlrow = cursor2.NextRow();
                        }
                        // Example: HObOWL holds depth 12.5 for a UID and the download has 12.7, so
                        // no row matches and a CHK row is stored. A later download with 12.7
                        // matches that CHK row and adds nothing.
                        if (matched)
                        {
                            row2.Delete();
                        }
                        else
                        {
                            row2.Store();
                        }
                    }
                    filter = null;
                    archiverow = null;
                    wlrow = null;
                    cursor2 = null;
                    row2 = null;
                    GC.Collect();
                    // Advancing here keeps the loop's counter i in step with the rows read.
                    row = cursor.NextRow();
                }
                return true;
            }
            catch (COMException exception)
            {
                // COMException is caught first and logged with a marker line; any other exception
                // goes to the next handler. Either way the merge stops at the failing row, and
                // earlier rows stay stored.
                new HObODebug().WriteError("** COMException\n" + exception.Message + "\n" + exception.StackTrace);
                return false;
            }
            catch (Exception exception2)
            {
                new HObODebug().WriteError(exception2.Message + "\n" + exception2.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Copies the eight download fields by name from a temporary row to an archive row. Only
        /// COMException is caught, so any other error reaches UpdateNWISWLs, which logs it and
        /// stops the merge.
        /// </summary>
        private bool copywlrows(IRow oldrow, IRow newrow)
        {
            try
            {
                // Field names shared by the temporary table and HObONWISWWLs; both come from
                // mkNWISWLFields.
                string fieldlist = "UID,WellID,DateTime,WLDepth,WLALT,WLStat,DataSource,SourceDateTime";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    newrow.set_Value(newrow.Fields.FindField(fieldnames[i]), oldrow.get_Value(oldrow.Fields.FindField(fieldnames[i])));
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Unused here.
        /// </summary>
        private bool areNWISWLsame(IRow oldrow, IRow newrow)
        {
            try
            {
                string fieldlist = "WLDepth,WLALT,WLStat";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    if (!newrow.get_Value(newrow.Fields.FindField(fieldnames[i])).Equals(oldrow.get_Value(oldrow.Fields.FindField(fieldnames[i]))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Compares only WaterLevelDep and WaterLevelAlt. Date, flags and source are ignored, so a
        /// download with equal depth and altitude counts as already present.
        /// </summary>
        private bool areHObOWLsame(IRow HObOrow, IRow newrow)
        {
            try
            {
                string fieldlist = "WaterLevelDep,WaterLevelAlt";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    // Two null fields compare equal, because DBNull has a single instance. Boxed
                    // doubles of 12.5 and 12.5 are also equal.
                    if (!newrow.get_Value(newrow.Fields.FindField(fieldnames[i])).Equals(HObOrow.get_Value(HObOrow.Fields.FindField(fieldnames[i]))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Maps the downloaded field names onto HObOWL names. A blank water-level status gives flag
        /// NEW, any status gives NST, and the weight defaults to 1.0.
        /// </summary>
        private bool copynewwls(IRow nwisrow, IRow hoborow)
        {
            try
            {
                // Each field is found by name on both rows, so the field order of the two tables
                // does not matter.
                hoborow.set_Value(hoborow.Fields.FindField("UID"), nwisrow.get_Value(nwisrow.Fields.FindField("UID")));
                hoborow.set_Value(hoborow.Fields.FindField("WellID"), nwisrow.get_Value(nwisrow.Fields.FindField("WellID")));
                hoborow.set_Value(hoborow.Fields.FindField("DateTime"), nwisrow.get_Value(nwisrow.Fields.FindField("DateTime")));
                // The download names WLDepth and WLALT map to WaterLevelDep and WaterLevelAlt in
                // HObOWL.
                hoborow.set_Value(hoborow.Fields.FindField("WaterLevelDep"), nwisrow.get_Value(nwisrow.Fields.FindField("WLDepth")));
                hoborow.set_Value(hoborow.Fields.FindField("WaterLevelAlt"), nwisrow.get_Value(nwisrow.Fields.FindField("WLALT")));
                hoborow.set_Value(hoborow.Fields.FindField("DataSource"), nwisrow.get_Value(nwisrow.Fields.FindField("DataSource")));
                hoborow.set_Value(hoborow.Fields.FindField("SourceDateTime"), nwisrow.get_Value(nwisrow.Fields.FindField("SourceDateTime")));
                // A null status arrives as DBNull, whose text is empty, so it gives NEW just like
                // a blank.
                string wlstat = nwisrow.get_Value(nwisrow.Fields.FindField("WLStat")).ToString();
                // For example, a status of a single space trims to empty and gives NEW, while any
                // letter gives NST.
                if (wlstat.Trim().Length == 0)
                {
                    hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), "NEW");
                }
                else
                {
                    hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), "NST");
                }
                // Readings created by this overload start with weight 1.0. SecondaryFlag is left
                // unset.
                hoborow.set_Value(hoborow.Fields.FindField("OBSWeight"), 1.0);
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Same mapping, but with the caller's flag and without setting OBSWeight.
        /// </summary>
        private bool copynewwls(IRow nwisrow, IRow hoborow, string newflag)
        {
            try
            {
                hoborow.set_Value(hoborow.Fields.FindField("UID"), nwisrow.get_Value(nwisrow.Fields.FindField("UID")));
                hoborow.set_Value(hoborow.Fields.FindField("WellID"), nwisrow.get_Value(nwisrow.Fields.FindField("WellID")));
                hoborow.set_Value(hoborow.Fields.FindField("DateTime"), nwisrow.get_Value(nwisrow.Fields.FindField("DateTime")));
                hoborow.set_Value(hoborow.Fields.FindField("WaterLevelDep"), nwisrow.get_Value(nwisrow.Fields.FindField("WLDepth")));
                hoborow.set_Value(hoborow.Fields.FindField("WaterLevelAlt"), nwisrow.get_Value(nwisrow.Fields.FindField("WLALT")));
                hoborow.set_Value(hoborow.Fields.FindField("DataSource"), nwisrow.get_Value(nwisrow.Fields.FindField("DataSource")));
                hoborow.set_Value(hoborow.Fields.FindField("SourceDateTime"), nwisrow.get_Value(nwisrow.Fields.FindField("SourceDateTime")));
                // The caller's code is written as given. UpdateNWISWLs passes CHK.
                hoborow.set_Value(hoborow.Fields.FindField("PrimaryFlag"), newflag);
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Merges downloaded sites. Each SiteID not yet in HObONWISWSites is copied there, and each
        /// one not yet present as a WellID is added to HObOWells with flag NEW. Existing rows are
        /// left unchanged.
        /// </summary>
        public bool UpdateNWISSites(string dbfilename, IFeatureClass tmpSiteFC, frmInfo infoform)
        {
            try
            {
                // The total for the progress text. A null filter counts all temporary sites.
                int sitecount = tmpSiteFC.FeatureCount(null);
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFeatureClass nwissiteclass = featureworkspace.OpenFeatureClass("HObONWISWSites");
                IFeatureClass wellclass = featureworkspace.OpenFeatureClass("HObOWells");
                // SiteID is read once per feature for both searches: the archive by SiteID and the
                // wells by WellID.
                int fieldindex = tmpSiteFC.FindField("SiteID");
                IFeatureCursor cursor = tmpSiteFC.Search(null, false);
                int i = 1;
                for (IFeature feature = cursor.NextFeature(); feature != null; feature = cursor.NextFeature())
                {
                    infoform.infotext("Updating site data with NWIS site " + i.ToString() + " of " + sitecount.ToString());
                    QueryFilter filter = new QueryFilter();
                    // For site 123 the clause is SiteID = '123'.
                    filter.WhereClause = "SiteID = '" + QuoteValue(feature.get_Value(fieldindex).ToString()) + "'";
                    IFeatureCursor cursor2 = nwissiteclass.Search(filter, false);
                    IFeature nwisfeature = cursor2.NextFeature();
                    if (nwisfeature == null)
                    {
                        nwisfeature = nwissiteclass.CreateFeature();
                        // Copies the shape and sixteen attributes into the archive feature before
                        // it is stored.
                        this.copysitefeatures(feature, nwisfeature);
                        nwisfeature.Store();
                    }
                    nwisfeature = null;
                    cursor2 = null;
                    nwisfeature = null;
                    GC.Collect();
                    filter = new QueryFilter();
                    // The download's SiteID becomes the well's WellID, so both lookups use the
                    // same value.
                    filter.WhereClause = "WellID = '" + QuoteValue(feature.get_Value(fieldindex).ToString()) + "'";
                    cursor2 = wellclass.Search(filter, false);
                    IFeature wellfeature = cursor2.NextFeature();
                    if (wellfeature == null)
                    {
                        wellfeature = wellclass.CreateFeature();
                        // A new well gets flag NEW plus the shape, WellID, CommonName, LSAltitude,
                        // DataSource and SourceDateTime. Its perforation depths start empty.
                        this.copynewsites(feature, wellfeature);
                        wellfeature.Store();
                    }
                    filter = null;
                    cursor2 = null;
                    nwisfeature = null;
                    wellfeature = null;
                    GC.Collect();
                    // i grows for each site read, whether or not anything was added.
                    i++;
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError("** COMException\n" + exception.Message + "\n" + exception.StackTrace);
                return false;
            }
            catch (Exception exception2)
            {
                new HObODebug().WriteError(exception2.Message + "\n" + exception2.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Unused here. The != test compares object references of boxed values, not the values
        /// themselves.
        /// </summary>
        private bool areNWISsitessame(IFeature origfeat, IFeature newfeat)
        {
            try
            {
                string fieldlist = "StationID,Lat,Long,DecLat,DecLong,LSAltitude,LSAltDatum,WellDepth,HoleDepth,WLCount,WLBegin,WLEnd";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    if (newfeat.get_Value(newfeat.Fields.FindField(fieldnames[i])) != origfeat.get_Value(origfeat.Fields.FindField(fieldnames[i])))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Copies the shape and all sixteen attributes of the site layout by name into the archive
        /// feature. The list matches mkNWISSiteFields apart from OID and Shape.
        /// </summary>
        private bool copysitefeatures(IFeature oldfeat, IFeature newfeat)
        {
            try
            {
                string fieldlist = "Agency,SiteID,StationID,Lat,Long,DecLat,DecLong,LSAltitude,LSAltDatum,WellDepth,HoleDepth,WLCount,WLBegin,WLEnd,DataSource,SourceDateTime";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                // ShapeCopy gives a separate geometry, so the new feature does not share the
                // source feature's geometry object.
                newfeat.Shape = oldfeat.ShapeCopy;
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    newfeat.set_Value(newfeat.Fields.FindField(fieldnames[i]), oldfeat.get_Value(oldfeat.Fields.FindField(fieldnames[i])));
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds a well from a download site. TopOfPerf and BottomOfPerf are not set, so a new
        /// well has no perforation depths until UpdateWellDataValue writes them.
        /// </summary>
        private bool copynewsites(IFeature nwisfeat, IFeature hobofeat)
        {
            try
            {
                // SiteID becomes WellID and StationID becomes CommonName.
                hobofeat.Shape = nwisfeat.ShapeCopy;
                hobofeat.set_Value(hobofeat.Fields.FindField("WellID"), nwisfeat.get_Value(nwisfeat.Fields.FindField("SiteID")));
                hobofeat.set_Value(hobofeat.Fields.FindField("CommonName"), nwisfeat.get_Value(nwisfeat.Fields.FindField("StationID")));
                hobofeat.set_Value(hobofeat.Fields.FindField("LSAltitude"), nwisfeat.get_Value(nwisfeat.Fields.FindField("LSAltitude")));
                hobofeat.set_Value(hobofeat.Fields.FindField("DataSource"), nwisfeat.get_Value(nwisfeat.Fields.FindField("DataSource")));
                hobofeat.set_Value(hobofeat.Fields.FindField("SourceDateTime"), nwisfeat.get_Value(nwisfeat.Fields.FindField("SourceDateTime")));
                // NEW is a code that POPULATE_LUT seeds in HObOWellsLUT, so a new well's flag has
                // a description and a colour.
                hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), "NEW");
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Same mapping as the overload above, but with the well flag chosen by the caller.
        /// </summary>
        private bool copynewsites(IFeature nwisfeat, IFeature hobofeat, string wellflag)
        {
            try
            {
                hobofeat.Shape = nwisfeat.ShapeCopy;
                hobofeat.set_Value(hobofeat.Fields.FindField("WellID"), nwisfeat.get_Value(nwisfeat.Fields.FindField("SiteID")));
                hobofeat.set_Value(hobofeat.Fields.FindField("CommonName"), nwisfeat.get_Value(nwisfeat.Fields.FindField("StationID")));
                hobofeat.set_Value(hobofeat.Fields.FindField("LSAltitude"), nwisfeat.get_Value(nwisfeat.Fields.FindField("LSAltitude")));
                hobofeat.set_Value(hobofeat.Fields.FindField("DataSource"), nwisfeat.get_Value(nwisfeat.Fields.FindField("DataSource")));
                hobofeat.set_Value(hobofeat.Fields.FindField("SourceDateTime"), nwisfeat.get_Value(nwisfeat.Fields.FindField("SourceDateTime")));
                hobofeat.set_Value(hobofeat.Fields.FindField("WellFlag"), wellflag);
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        private bool areHObOsitessame(IFeature origfeat, IFeature newfeat)
        {
            try
            {
                string fieldlist = "CommonName,LSAltitude,TopOfPerf,BottomOfPerf";
                string[] fieldnames = fieldlist.Split(new char[] { ',' });
                for (int i = 0; i < fieldnames.Length; i++)
                {
                    if (!newfeat.get_Value(newfeat.Fields.FindField(fieldnames[i])).Equals(origfeat.get_Value(origfeat.Fields.FindField(fieldnames[i]))))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Deletes every dataset whose name starts with TMP, which are the names TmpName generates,
        /// and then compacts the file when that is allowed.
        /// </summary>
        public bool CleanUpDB(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                // esriDTAny lists datasets of every kind, so both temporary tables and temporary
                // feature classes are found.
                IEnumDataset datasets = workspace.get_Datasets(esriDatasetType.esriDTAny);
                for (IDataset dataset = datasets.Next(); dataset != null; dataset = datasets.Next())
                {
                    // The case-sensitive prefix test at index 0 leaves names such as "MyTMP"
                    // untouched.
                    if (dataset.Name.IndexOf("TMP") == 0)
                    {
                        // Each TMP dataset is deleted as soon as the enumeration reaches it.
                        dataset.Delete();
                    }
                }
                IDatabaseCompact compact = (IDatabaseCompact) workspace;
                // When compaction is not possible, the method still returns true after the
                // deletes.
                if (compact.CanCompact())
                {
                    compact.Compact();
                }
                return true;
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Despite its name, this reports whether an edit session is already open on the workspace.
        /// Errors give false.
        /// </summary>
        public bool CanEditDatabase(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IWorkspaceEdit edit = (IWorkspaceEdit) workspace;
                // Reports the edit state of the workspace opened just above.
                return edit.IsBeingEdited();
            }
            catch (COMException exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// True only when all 13 named datasets are present. HObOdups, HObONWISWWLs and
        /// HObONWISWSites are not required, so databases without them still pass. Open errors are
        /// not caught here.
        /// </summary>
        public bool IsValidHObODB(string dbfilename)
        {
            IWorkspace workspace;
            IWorkspaceFactory factory = new AccessWorkspaceFactory();
            workspace = factory.OpenFromFile(dbfilename, 0);
            IEnumDatasetName names = workspace.get_DatasetNames(esriDatasetType.esriDTAny);
            int found = 0;
            // Dataset names are unique within one workspace, so the count reaches 13 only when
            // each listed name is present.
            for (IDatasetName name = names.Next(); name != null; name = names.Next())
            {
                // The match is exact and case-sensitive, so a table named hobowl would not count.
                switch (name.Name)
                {
                    case "HObOImportDef":
                    case "HObOObservationDef":
                    case "HObOPrimaryLUT":
                    case "HObOProjectionInfo":
                    case "HObOProp":
                    case "HObOSecondaryLUT":
                    case "HObOSourceLUT":
                    case "HObOStudyArea":
                    case "HObOWellComments":
                    case "HObOWells":
                    case "HObOWellsLUT":
                    case "HObOWL":
                    case "HObOWLComments":
                        found++;
                        break;
                }
            }
            if (found == 13)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the study-area polygons. There is no handler, so a bad path or a missing class
        /// throws to the caller.
        /// </summary>
        public IFeatureClass GetStudyArea(string dbfilename)
        {
            IWorkspaceFactory factory = new AccessWorkspaceFactory();
            IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
            IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
            return featureworkspace.OpenFeatureClass("HObOStudyArea");
        }

        /// <summary>
        /// Creates a new personal geodatabase with every HObO table and copies the polygons from
        /// the shapefile into the study area. Returns false when the file already exists.
        /// </summary>
        public bool CreateNewDB(string dbfilename, string shapefilename)
        {
            try
            {
                FileInfo info = new FileInfo(dbfilename);
                if (info.Exists)
                {
                    return false;
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IPropertySet propertySet = new PropertySet();
                propertySet.SetProperty("DATABASE", dbfilename);
                // Creates the empty personal geodatabase in the file's folder under the file's
                // name.
                factory.Create(info.DirectoryName, info.Name, propertySet, 0);
                // Once created, the file is opened by its path, as the other methods do.
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                // The well and download-site layouts both carry a point Shape field, so they are
                // created as feature classes. The Shape argument names that field.
                IFields fields = this.mkHObOWellFields();
                IFeatureClass featureclass = featureworkspace.CreateFeatureClass("HObOWells", fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
                fields = this.mkNWISSiteFields();
                featureclass = featureworkspace.CreateFeatureClass("HObONWISWSites", fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
                fields = this.mkHObOFlagLUTFields();
                // HObOProp gets the flag lookup fields, FlagID and Description, which is what
                // SetMXD writes. It does not get the fields from mkHObOPropFields. Its Description
                // holds a whole map document path, so it is 255 characters long.
                ((IFieldEdit)fields.get_Field(fields.FindField("Description"))).Length = 255;
                ITable table = featureworkspace.CreateTable("HObOProp", fields, null, null, "");
                // A fresh field set is needed because the previous one had Description widened to
                // 255 for HObOProp. HObOSecondaryLUT therefore keeps 80.
                fields = this.mkHObOFlagLUTFields();
                table = featureworkspace.CreateTable("HObOSecondaryLUT", fields, null, null, "");
                fields = this.mkHObOFlagLUTwColorFields();
                table = featureworkspace.CreateTable("HObOWellsLUT", fields, null, null, "");
                // HObOWellsLUT and HObOPrimaryLUT share one field set that includes the colour
                // fields.
                table = featureworkspace.CreateTable("HObOPrimaryLUT", fields, null, null, "");
                fields = this.mkHObOSourceLUTFields();
                table = featureworkspace.CreateTable("HObOSourceLUT", fields, null, null, "");
                fields = this.mkHObOWLFields();
                table = featureworkspace.CreateTable("HObOWL", fields, null, null, "");
                fields = this.mkHObOCommentFields();
                table = featureworkspace.CreateTable("HObOWLComments", fields, null, null, "");
                // Reading comments and well comments share one layout: ID, Line and Comment.
                table = featureworkspace.CreateTable("HObOWellComments", fields, null, null, "");
                fields = this.mkNWISWLFields();
                table = featureworkspace.CreateTable("HObONWISWWLs", fields, null, null, "");
                fields = this.mkImportDefFields();
                table = featureworkspace.CreateTable("HObOImportDef", fields, null, null, "");
                fields = this.mkObservDefFields();
                table = featureworkspace.CreateTable("HObOObservationDef", fields, null, null, "");
                fields = this.mkPrjInfoFields();
                table = featureworkspace.CreateTable("HObOProjectionInfo", fields, null, null, "");
                fields = this.mkDUPFields();
                table = featureworkspace.CreateTable("HObOdups", fields, null, null, "");
                fields = this.mkHObOStudyAreaFields();
                // The study area is created last, so the shapefile is copied into a new, empty
                // polygon class.
                featureclass = featureworkspace.CreateFeatureClass("HObOStudyArea", fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
                // The copy result is not checked; a failure is shown in a message box, but the new
                // database is still reported as created.
                this.copyshapes(featureclass, fields, shapefilename);
                return true;
            }
            catch (Exception exception)
            {
                // Errors are shown in a message box here instead of the log. A failure after the
                // file was created leaves the file behind, and a second call then returns false
                // because the file exists.
                MessageBox.Show(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Lists each primary flag as code-description, for example NEW-New unflagged data., in
        /// lookup order. An empty lookup leaves the list empty and still returns true.
        /// </summary>
        public bool Populate_PrimaryFlagChkList(string dbfilename, CheckedListBox listbx)
        {
            try
            {
                listbx.Items.Clear();
                ListDictionary dictionary = this.mklutdict(dbfilename, "HObOPrimaryLUT");
                foreach (DictionaryEntry entry in dictionary)
                {
                    listbx.Items.Add(entry.Key.ToString() + "-" + entry.Value.ToString());
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Fills the grid with a lookup table. The Wells and Primary tables also get a colour
        /// column, shown as the cell background.
        /// </summary>
        public bool Populate_LUTGrid(string dbfilename, HObOLUTableType lutype, iGrid lugrid)
        {
            try
            {
                lugrid.Rows.Clear();
                lugrid.Cols.Clear();
                // Columns 0 and 1 always hold the code and the description, and
                // Update_LUT_from_Grid reads the grid back by these positions.
                lugrid.Cols.Add("Key", "Flag");
                lugrid.Cols.Add("Value", "Description");
                bool filled = false;
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                switch (lutype)
                {
                    case HObOLUTableType.Wells:
                    {
                        // Column 2 carries the colour only as the cell's background; its value
                        // stays empty.
                        lugrid.Cols.Add("Color", "Color");
                        ITable table = featureworkspace.OpenTable("HObOWellsLUT");
                        ICursor cursor = table.Search(null, false);
                        for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                        {
                            iGRow gridrow = lugrid.Rows.Add();
                            gridrow.Cells[0].Value = row.get_Value(row.Fields.FindField("FlagID"));
                            gridrow.Cells[1].Value = row.get_Value(row.Fields.FindField("Description"));
                            // Because mkRGBColor is used, a null or bad colour field shows as
                            // black instead of stopping the fill.
                            gridrow.Cells[2].BackColor = this.mkRGBColor(row.get_Value(row.Fields.FindField("Red")), row.get_Value(row.Fields.FindField("Green")), row.get_Value(row.Fields.FindField("Blue")));
                        }
                        filled = true;
                        break;
                    }
                    case HObOLUTableType.Primary:
                    {
                        lugrid.Cols.Add("Color", "Color");
                        ITable table = featureworkspace.OpenTable("HObOPrimaryLUT");
                        ICursor cursor = table.Search(null, false);
                        for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                        {
                            iGRow gridrow = lugrid.Rows.Add();
                            gridrow.Cells[0].Value = row.get_Value(row.Fields.FindField("FlagID"));
                            gridrow.Cells[1].Value = row.get_Value(row.Fields.FindField("Description"));
                            gridrow.Cells[2].BackColor = this.mkRGBColor(row.get_Value(row.Fields.FindField("Red")), row.get_Value(row.Fields.FindField("Green")), row.get_Value(row.Fields.FindField("Blue")));
                        }
                        filled = true;
                        break;
                    }
                    case HObOLUTableType.Secondary:
                    {
                        // The secondary lookup gets no colour column in the grid.
                        ITable table = featureworkspace.OpenTable("HObOSecondaryLUT");
                        ICursor cursor = table.Search(null, false);
                        for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                        {
                            iGRow gridrow = lugrid.Rows.Add();
                            gridrow.Cells[0].Value = row.get_Value(row.Fields.FindField("FlagID"));
                            gridrow.Cells[1].Value = row.get_Value(row.Fields.FindField("Description"));
                        }
                        filled = true;
                        break;
                    }
                    default:
                        // Any other table type leaves just the two empty columns and returns
                        // false.
                        filled = false;
                        break;
                }
                // Widths are fitted after the rows are filled, so they follow the content.
                lugrid.Cols.AutoWidth();
                return filled;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Replaces a lookup table with the grid contents by deleting and recreating the table.
        /// OIDs are renumbered in grid order, which the OID-based selection in UpdateWellData
        /// relies on. Returns false, keeping the old table, if a row has an empty cell or a code
        /// or description too long for its field; and false if the table cannot be deleted.
        /// </summary>
        public bool Update_LUT_from_Grid(string dbfilename, HObOLUTableType lutype, iGrid lugrid)
        {
            try
            {
                bool done = false;
                // Every row is checked before anything changes. For example, a four-character code
                // such as ABCD fails, and the table is left as it was.
                for (int n = 0; n < lugrid.Rows.Count; n++)
                {
                    if ((lugrid.Cells[n, 0].Value == null) || (lugrid.Cells[n, 1].Value == null)
                        || (lugrid.Cells[n, 0].Value.ToString().Length > 3) || (lugrid.Cells[n, 1].Value.ToString().Length > 80))
                    {
                        return false;
                    }
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                switch (lutype)
                {
                    case HObOLUTableType.Wells:
                    {
                        ITable table = featureworkspace.OpenTable("HObOWellsLUT");
                        IDataset dataset = (IDataset) table;
                        // When CanDelete is false, the method returns before any change and keeps
                        // the current lookup.
                        if (dataset.CanDelete())
                        {
                            // From here on the old rows are gone. An error while recreating or
                            // filling the table is logged and gives false, leaving the table
                            // missing or partly filled.
                            dataset.Delete();
                            IFields fields = this.mkHObOFlagLUTwColorFields();
                            // Recreated with the colour layout, so the new OIDs follow grid row
                            // order.
                            table = featureworkspace.CreateTable("HObOWellsLUT", fields, null, null, "");
                            for (int i = 0; i < lugrid.Rows.Count; i++)
                            {
                                IRow row = table.CreateRow();
                                row.set_Value(table.FindField("FlagID"), lugrid.Cells[i, 0].Value.ToString());
                                row.set_Value(table.FindField("Description"), lugrid.Cells[i, 1].Value.ToString());
                                // The colour comes from the BackColor of column 2, where
                                // Populate_LUTGrid put it, split into its R, G and B bytes.
                                row.set_Value(table.FindField("Red"), (int)lugrid.Cells[i, 2].BackColor.R);
                                row.set_Value(table.FindField("Green"), (int)lugrid.Cells[i, 2].BackColor.G);
                                row.set_Value(table.FindField("Blue"), (int)lugrid.Cells[i, 2].BackColor.B);
                                row.Store();
                            }
                            done = true;
                            break;
                        }
                        return false;
                    }
                    case HObOLUTableType.Primary:
                    {
                        ITable table = featureworkspace.OpenTable("HObOPrimaryLUT");
                        IDataset dataset = (IDataset) table;
                        if (dataset.CanDelete())
                        {
                            dataset.Delete();
                            IFields fields = this.mkHObOFlagLUTwColorFields();
                            table = featureworkspace.CreateTable("HObOPrimaryLUT", fields, null, null, "");
                            for (int j = 0; j < lugrid.Rows.Count; j++)
                            {
                                IRow row = table.CreateRow();
                                row.set_Value(table.FindField("FlagID"), lugrid.Cells[j, 0].Value.ToString());
                                row.set_Value(table.FindField("Description"), lugrid.Cells[j, 1].Value.ToString());
                                row.set_Value(table.FindField("Red"), (int)lugrid.Cells[j, 2].BackColor.R);
                                row.set_Value(table.FindField("Green"), (int)lugrid.Cells[j, 2].BackColor.G);
                                row.set_Value(table.FindField("Blue"), (int)lugrid.Cells[j, 2].BackColor.B);
                                row.Store();
                            }
                            done = true;
                            break;
                        }
                        return false;
                    }
                    case HObOLUTableType.Secondary:
                    {
                        ITable table = featureworkspace.OpenTable("HObOSecondaryLUT");
                        IDataset dataset = (IDataset) table;
                        if (!dataset.CanDelete())
                        {
                            return false;
                        }
                        // Deleted only after the CanDelete test above has passed.
                        dataset.Delete();
                        // The Secondary table is recreated with the colour fields, which are left
                        // unset.
                        IFields fields = this.mkHObOFlagLUTwColorFields();
                        ITable newtable = featureworkspace.CreateTable("HObOSecondaryLUT", fields, null, null, "");
                        for (int k = 0; k < lugrid.Rows.Count; k++)
                        {
                            IRow row = newtable.CreateRow();
                            row.set_Value(newtable.FindField("FlagID"), lugrid.Cells[k, 0].Value.ToString());
                            row.set_Value(newtable.FindField("Description"), lugrid.Cells[k, 1].Value.ToString());
                            row.Store();
                        }
                        done = true;
                        break;
                    }
                    default:
                        done = false;
                        break;
                }
                return done;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Seeds the lookups of a new database with the base codes that the import code writes: NEW
        /// and NST for readings, NEW for wells.
        /// </summary>
        public bool POPULATE_LUT(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOSourceLUT");
                IRow row = table.CreateRow();
                // NWISW is five characters. That fits the source lookup's FlagID length of 5, but
                // not the three-character FlagID of the flag lookups.
                row.set_Value(table.FindField("FlagID"), "NWISW");
                row.set_Value(table.FindField("Description"), "NWISWeb data");
                // SourceWellID names the field that getsitesource searches in the source's site
                // table. For NWISW that is SiteID in HObONWISWSites.
                row.set_Value(table.FindField("SourceWellID"), "SiteID");
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("FlagID"), "NWISR");
                row.set_Value(table.FindField("Description"), "NWIS data retrieval.");
                row.set_Value(table.FindField("SourceWellID"), "SiteID");
                row.Store();
                table = featureworkspace.OpenTable("HObOPrimaryLUT");
                row = table.CreateRow();
                // NEW and NST are the codes copynewwls writes, so readings added by a merge have
                // descriptions and colours.
                row.set_Value(table.FindField("FlagID"), "NEW");
                row.set_Value(table.FindField("Description"), "New unflagged data.");
                row.set_Value(table.FindField("Red"), 0);
                row.set_Value(table.FindField("Green"), 0);
                row.set_Value(table.FindField("Blue"), 0);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("FlagID"), "NST");
                row.set_Value(table.FindField("Description"), "New unflagged data with a water-level status code set.");
                // Colour parts are stored as integers from 0 to 255, which mkRGBColor and
                // mklutcolordict turn back into a Color.
                row.set_Value(table.FindField("Red"), 200);
                row.set_Value(table.FindField("Green"), 100);
                row.set_Value(table.FindField("Blue"), 100);
                row.Store();
                table = featureworkspace.OpenTable("HObOWellsLUT");
                row = table.CreateRow();
                // NEW here is the flag that copynewsites gives to wells added by UpdateNWISSites.
                row.set_Value(table.FindField("FlagID"), "NEW");
                row.set_Value(table.FindField("Description"), "New site.");
                row.set_Value(table.FindField("Red"), 0);
                row.set_Value(table.FindField("Green"), 0);
                row.set_Value(table.FindField("Blue"), 0);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("FlagID"), "UNU");
                row.set_Value(table.FindField("Description"), "Unused site.");
                row.set_Value(table.FindField("Red"), 200);
                row.set_Value(table.FindField("Green"), 200);
                row.set_Value(table.FindField("Blue"), 200);
                row.Store();
                // Each call adds these rows again. A second call creates duplicate FlagIDs, after
                // which mklutdict and mklutcolordict return empty maps.
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Seeds the projection choices. The numbers are the standard EPSG codes for each system,
        /// with 0 for the kind that does not apply.
        /// </summary>
        public bool PopulateProjectionInfo(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable("HObOProjectionInfo");
                IRow row = table.CreateRow();
                // Six rows: UTM zone 11N and latitude/longitude for each of NAD 1983, WGS 1984 and
                // NAD 1927.
                row.set_Value(table.FindField("ESRIConstant"), "esriSRProjCS_NAD1983UTM_11N");
                row.set_Value(table.FindField("Description"), "NAD 1983 UTM Zone 11N");
                row.set_Value(table.FindField("ESRIProjectedValue"), 26911);
                row.set_Value(table.FindField("ESRIGeographicValue"), 0);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("ESRIConstant"), "esriSRGeoCS_NAD1983");
                row.set_Value(table.FindField("Description"), "NAD 1983 Latitude/Longitude");
                row.set_Value(table.FindField("ESRIProjectedValue"), 0);
                row.set_Value(table.FindField("ESRIGeographicValue"), 4269);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("ESRIConstant"), "esriSRProjCS_WGS1984UTM_11N");
                row.set_Value(table.FindField("Description"), "WGS 1984 UTM Zone 11N");
                row.set_Value(table.FindField("ESRIProjectedValue"), 32611);
                row.set_Value(table.FindField("ESRIGeographicValue"), 0);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("ESRIConstant"), "esriSRGeoCS_WGS1984");
                row.set_Value(table.FindField("Description"), "WGS 1984 Latitude/Longitude");
                row.set_Value(table.FindField("ESRIProjectedValue"), 0);
                row.set_Value(table.FindField("ESRIGeographicValue"), 4326);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("ESRIConstant"), "esriSRProjCS_NAD1927UTM_11N");
                row.set_Value(table.FindField("Description"), "NAD 1927 UTM Zone 11N");
                row.set_Value(table.FindField("ESRIProjectedValue"), 26711);
                row.set_Value(table.FindField("ESRIGeographicValue"), 0);
                row.Store();
                row = table.CreateRow();
                row.set_Value(table.FindField("ESRIConstant"), "esriSRGeoCS_NAD1927");
                row.set_Value(table.FindField("Description"), "NAD 1927 Latitude/Longitude");
                row.set_Value(table.FindField("ESRIProjectedValue"), 0);
                row.set_Value(table.FindField("ESRIGeographicValue"), 4267);
                row.Store();
                // As with POPULATE_LUT, calling again adds the six rows a second time.
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// True only when the file exists and opens as a polygon shapefile. Open errors are not
        /// caught.
        /// </summary>
        public bool IsThisPolygon(string shapefilename)
        {
            FileInfo info = new FileInfo(shapefilename);
            // A missing file returns false before any workspace is opened.
            if (!info.Exists)
            {
                return false;
            }
            IWorkspaceFactory factory = new ShapefileWorkspaceFactory();
            // The shapefile workspace is the file's folder. A folder the factory does not accept
            // returns false.
            if (!factory.IsWorkspace(info.DirectoryName))
            {
                return false;
            }
            IWorkspace workspace = factory.OpenFromFile(info.DirectoryName, 0);
            IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
            IFeatureClass featureclass = featureworkspace.OpenFeatureClass(info.Name);
            if (featureclass == null)
            {
                return false;
            }
            // Only a polygon type passes, which matches the polygon study area that copyshapes
            // fills from this file.
            if (featureclass.ShapeType == esriGeometryType.esriGeometryPolygon)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates an empty table in the download water-level layout under a new TMP name and
        /// returns it open. A name already in use makes CreateTable fail, and null is returned.
        /// </summary>
        public ITable MkTempNWISWLTable(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFields fields = this.mkNWISWLFields();
                return featureworkspace.CreateTable(this.TmpName(), fields, null, null, "");
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Same as above for download sites, as a point feature class in the site layout. Returns
        /// null on failure.
        /// </summary>
        public IFeatureClass MkTempNWISSiteFC(string dbfilename)
        {
            try
            {
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFields fields = this.mkNWISSiteFields();
                return featureworkspace.CreateFeatureClass(this.TmpName(), fields, null, null, esriFeatureType.esriFTSimple, "Shape", "");
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Copies only the geometry of each shapefile feature, with no attributes, into the study
        /// area.
        /// </summary>
        private bool copyshapes(IFeatureClass otfc, IFields otfields, string shapefilename)
        {
            try
            {
                SpatialReferenceEnvironment environment = new SpatialReferenceEnvironment();
                IGeographicCoordinateSystem system = ((ISpatialReferenceFactory) environment).CreateGeographicCoordinateSystem(4269);
                ISpatialReference reference = system;
                reference.SetDomain(-360.0, 360.0, 0.0, 180.0);
                FileInfo info = new FileInfo(shapefilename);
                IWorkspaceFactory factory = new ShapefileWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(info.DirectoryName, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                // The shapefile is opened by its folder and file name, as in IsThisPolygon.
                IFeatureClass shapeclass = featureworkspace.OpenFeatureClass(info.Name);
                // Features are fetched by IDs 0 to count-1, which matches shapefile numbering from
                // 0.
                for (int i = 0; i < shapeclass.FeatureCount(null); i++)
                {
                    IFeature feature = shapeclass.GetFeature(i);
                    // One new study-area feature is created for each shapefile feature.
                    IFeature newfeature = otfc.CreateFeature();
                    IGeometry shape = feature.ShapeCopy;
                    newfeature.Shape = shape;
                    // Each feature is stored in turn. An error partway leaves the earlier shapes
                    // in place and shows a message box.
                    newfeature.Store();
                }
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Builds "TMP" plus five random characters, each a letter A-Z or a digit 0-8. The "TMP"
        /// prefix is what CleanUpDB deletes.
        /// </summary>
        public string TmpName()
        {
            // A new Random is seeded from the clock, so two calls in quick succession can return
            // the same name.
            Random random = new Random();
            string[] parts = new string[6];
            parts[0] = "TMP";
            // Next(35) returns 0 to 34, so each of the five characters has 35 possible values.
            parts[1] = this.TmpChar(random.Next(35));
            parts[2] = this.TmpChar(random.Next(35));
            parts[3] = this.TmpChar(random.Next(35));
            parts[4] = this.TmpChar(random.Next(35));
            parts[5] = this.TmpChar(random.Next(35));
            // For draws of 2, 27, 0, 34 and 10, the result is TMPC1A8K.
            return string.Concat(parts);
        }

        /// <summary>
        /// Maps 0-25 to A-Z and 26-34 to the digits 0-8. For example, 2 gives "C" and 27 gives "1".
        /// </summary>
        private string TmpChar(int inum)
        {
            if (inum >= 26)
            {
                // Digits come from subtracting 26, so 26 gives 0 and 34 gives 8.
                inum -= 26;
                return inum.ToString();
            }
            // Adds the character code of A, which is 65. For 2 that gives 67, the letter C.
            inum += 'A';
            return ((char) inum).ToString();
        }

        /// <summary>
        /// Applies the multi-edit form. Well flags are set only where the current flag matches when
        /// that option is chosen. Reading flags are applied per well, restricted to the current
        /// primary flag when that option is chosen. Failures on single wells are logged inside the
        /// helpers and do not stop the loop.
        /// </summary>
        public bool UpdateMultiFlags(string currentdb, frmSetMultiFlags frmMulti)
        {
            try
            {
                // A cancelled form changes nothing and returns false.
                if (frmMulti.UserCanceled)
                {
                    return false;
                }
                if (frmMulti.WellFlagged)
                {
                    // With UseCurrentWellFlag set, the four-argument UpdateWellFlagValue changes
                    // only wells whose flag is CurrentWellFlag.
                    if (frmMulti.UseCurrentWellFlag)
                    {
                        foreach (SiteObject site in frmMulti.WellList)
                        {
                            this.UpdateWellFlagValue(currentdb, site, frmMulti.NewWellFlag, frmMulti.CurrentWellFlag);
                        }
                    }
                    else
                    {
                        // Otherwise each listed well gets NewWellFlag, whatever its current flag.
                        foreach (SiteObject site in frmMulti.WellList)
                        {
                            this.UpdateWellFlagValue(currentdb, site, frmMulti.NewWellFlag);
                        }
                    }
                }
                if (frmMulti.WLFlagged)
                {
                    // Stays empty unless the current-flag option is set, in which case every
                    // reading of each listed well is matched.
                    string wlflagclause = "";
                    if (frmMulti.UseCurrentWLFlag)
                    {
                        // Appended as an extra And clause after each well's WellID test.
                        wlflagclause = wlflagclause + " And PrimaryFlag = '" + QuoteValue(frmMulti.CurrentPrimaryFlag) + "'";
                    }
                    IQueryFilter filter = new QueryFilter();
                    foreach (SiteObject site in frmMulti.WellList)
                    {
                        // A new filter is built for each well. For well 123 with the option set,
                        // the clause is WellID = '123' And PrimaryFlag = 'NEW'.
                        filter = new QueryFilter();
                        filter.WhereClause = "WellID = '" + QuoteValue(site.WellID) + "'" + wlflagclause;
                        // Each call opens the database again, so the work grows with the number of
                        // listed wells.
                        this.UpdateWLFlags(currentdb, frmMulti.NewPrimaryFlag, frmMulti.NewSecondaryFlag, filter);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Shows every field of the named source table's rows for one well as text. The table must
        /// have a WellID field, or the search throws.
        /// </summary>
        public bool InitSourceTable(string dbfilename, string wellid, string tablename, iGrid datagrid)
        {
            try
            {
                if (dbfilename.Length == 0)
                {
                    return false;
                }
                // The grid is cleared only after the path check, so an empty path leaves the
                // previous contents in place.
                datagrid.Rows.Clear();
                datagrid.Cols.Clear();
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                ITable table = featureworkspace.OpenTable(tablename);
                // One column per field, in field order, so cell j of each row is field j.
                for (int i = 0; i < table.Fields.FieldCount; i++)
                {
                    string name = table.Fields.get_Field(i).Name;
                    datagrid.Cols.Add(name);
                }
                IQueryFilter filter = new QueryFilter();
                // Rows are picked by WellID text. For well 123 the clause is WellID = '123'.
                filter.WhereClause = "WellID = '" + QuoteValue(wellid) + "'";
                ICursor cursor = table.Search(filter, false);
                for (IRow row = cursor.NextRow(); row != null; row = cursor.NextRow())
                {
                    iGRow gridrow = datagrid.Rows.Add();
                    for (int j = 0; j < row.Fields.FieldCount; j++)
                    {
                        // Values are shown as text. A null field shows empty, because the text of
                        // DBNull is empty.
                        gridrow.Cells[j].Value = row.get_Value(j).ToString();
                    }
                }
                datagrid.Cols.AutoWidth();
                datagrid.Refresh();
                return true;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns the name and value of each field of the well's raw source record, one per line.
        /// The table name comes from the well's DataSource code; for example, NWISW gives
        /// HObONWISWSites. The ID field name comes from the SourceWellID column of the source
        /// lookup.
        /// </summary>
        public string getsitesource(string dbfilename, SiteObject sitobj)
        {
            try
            {
                // A null path throws and is caught, returning an empty string as for an empty
                // path.
                if ((dbfilename.Length == 0) || (sitobj == null))
                {
                    return "";
                }
                IWorkspaceFactory factory = new AccessWorkspaceFactory();
                IWorkspace workspace = factory.OpenFromFile(dbfilename, 0);
                IFeatureWorkspace featureworkspace = (IFeatureWorkspace) workspace;
                IFeatureClass wellclass = featureworkspace.OpenFeatureClass("HObOWells");
                IQueryFilter filter = sitobj.GetQueryFilter();
                IFeatureCursor cursor = wellclass.Search(filter, false);
                // When no well matches, feature is null and reading DataSource throws, so the
                // result is an empty string.
                IFeature feature = cursor.NextFeature();
                string datasource = feature.get_Value(feature.Fields.FindField("DataSource")).ToString();
                ITable sourcelut = featureworkspace.OpenTable("HObOSourceLUT");
                filter = new QueryFilter();
                // Looks up the source code in the source lookup to find which field holds the
                // well's ID in the source's site table.
                filter.WhereClause = "FlagID = '" + QuoteValue(datasource) + "'";
                ICursor cursor2 = sourcelut.Search(filter, false);
                IRow row = cursor2.NextRow();
                string idfield = row.get_Value(row.Fields.FindField("SourceWellID")).ToString();
                filter = new QueryFilter();
                // The field name is used unquoted from the lookup, so it must be a valid field
                // name in that table.
                filter.WhereClause = idfield + " = '" + QuoteValue(sitobj.WellID) + "'";
                // The class name joins HObO, the code and Sites. For NWISW that is HObONWISWSites,
                // which CreateNewDB creates.
                IFeatureClass sourceclass = featureworkspace.OpenFeatureClass("HObO" + datasource + "Sites");
                IFeatureCursor cursor3 = sourceclass.Search(filter, false);
                // Only the first matching source record is listed.
                feature = cursor3.NextFeature();
                string sourcetext = "";
                for (int i = 0; i < feature.Fields.FieldCount; i++)
                {
                    // Each field adds two lines, the name and then the value. A SiteID of 123 adds
                    // SiteID and 123 on separate lines.
                    sourcetext = sourcetext + feature.Fields.get_Field(i).Name + "\n" + feature.get_Value(i).ToString() + "\n";
                }
                return sourcetext;
            }
            catch (Exception exception)
            {
                new HObODebug().WriteError(exception.Message + "\n" + exception.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// Point sites in NAD 1983 geographic coordinates with a single spatial index grid; the
        /// same layout is used for the temporary download class.
        /// </summary>
        private IFields mkNWISSiteFields()
        {
            IFieldEdit edit;
            // FieldsClass keeps the definitions in the order they are added, which becomes the
            // field order of the created class.
            IFieldsEdit edit2 = new FieldsClass();
            SpatialReferenceEnvironment environment = new SpatialReferenceEnvironment();
            // Uses the same factory code as mkHObOWellFields and mkHObOStudyAreaFields, so
            // download sites, wells and the study area share one geographic reference.
            IGeographicCoordinateSystem system = ((ISpatialReferenceFactory) environment).CreateGeographicCoordinateSystem(4269);
            ISpatialReference reference = system;
            reference.SetDomain(-360.0, 360.0, 0.0, 180.0);
            IGeometryDefEdit geometrydef = new GeometryDef();
            // Point geometry, as for wells, so copynewsites can copy the shape across unchanged.
            geometrydef.GeometryType = esriGeometryType.esriGeometryPoint;
            // One spatial index grid, whose size is set on level 0 below.
            geometrydef.GridCount = 1;
            geometrydef.HasM = false;
            geometrydef.HasZ = false;
            geometrydef.set_GridSize(0, 1000.0);
            geometrydef.SpatialReference = reference;
            edit = new FieldClass();
            // The OID field comes first; CreateRow and CreateFeature fill it.
            edit.Name = "OID";
            edit.Type = esriFieldType.esriFieldTypeOID;
            edit2.AddField(edit);
            edit = new FieldClass();
            // Named Shape to match the shape field name passed to CreateFeatureClass.
            edit.Name = "Shape";
            edit.Type = esriFieldType.esriFieldTypeGeometry;
            edit.GeometryDef = geometrydef;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "Agency";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 5;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "SiteID";
            edit.Type = esriFieldType.esriFieldTypeString;
            // Fifteen characters, the same as WellID in HObOWells, so a SiteID copied into WellID
            // fits.
            edit.Length = 15;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "StationID";
            edit.Type = esriFieldType.esriFieldTypeString;
            // Fifty characters, the same as CommonName, which copynewsites fills from StationID.
            edit.Length = 50;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "Lat";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 10;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "Long";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 11;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "DecLat";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "DecLong";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            // A double, like LSAltitude in HObOWells, into which copynewsites copies it.
            edit.Name = "LSAltitude";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "LSAltDatum";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 10;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WellDepth";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "HoleDepth";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WLCount";
            edit.Type = esriFieldType.esriFieldTypeInteger;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WLBegin";
            edit.Type = esriFieldType.esriFieldTypeDate;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WLEnd";
            edit.Type = esriFieldType.esriFieldTypeDate;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "DataSource";
            edit.Type = esriFieldType.esriFieldTypeString;
            // Five characters, the FlagID length of the source lookup, so a code such as NWISW
            // fits.
            edit.Length = 5;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "SourceDateTime";
            edit.Type = esriFieldType.esriFieldTypeDate;
            edit2.AddField(edit);
            return edit2;
        }

        /// <summary>
        /// Not used by CreateNewDB, which builds HObOImportDef from mkImportDefFields.
        /// </summary>
        private IFields mkWLImportDefFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "FlagID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WellIDField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "DateTimeField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLDepthField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLALTField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ObsWeightField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "PFlagField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SFlagField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "CommentField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SourceLoc";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 160;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Comments";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 160;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout of HObOObservationDef, one of the 13 tables that IsValidHObODB requires. Leaving
        /// it out of CreateNewDB would make new databases fail that check.
        /// </summary>
        private IFields mkObservDefFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "FlagID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "PrimaryFlags";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 40;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "OutputLoc";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 160;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout of HObOImportDef, which IsValidHObODB also requires. Each string length here
        /// limits the text a row can hold.
        /// </summary>
        private IFields mkImportDefFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "FlagID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ImportType";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STIsDBF";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // STIsDBF and the separator fields each hold a single character.
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STFieldSeparator";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STXField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STYField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STESRIProjectionConstant";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 60;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STWellIDField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STCommonNmField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STLSAltField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STTOPField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STBOPField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STFlagField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STCommentField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "STSourceLoc";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // 160 characters, the widest text in this layout, shared with WLSourceLoc and
            // Comments.
            edit2.Length = 160;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLIsDBF";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLFieldSeperator";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLSFlagSeperator";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLWellIDField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLDateTimeField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLDepthField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLALTField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLPFlagField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLSFlagField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLCommentField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "OBSWeightField";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 20;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLSourceLoc";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 160;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Comments";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 160;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout of HObOdups. OldOID and NewOID are integer fields, the same numeric kind as an
        /// OID.
        /// </summary>
        private IFields mkDUPFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "TableName";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 14;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "OldOID";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "NewOID";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Fields";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 60;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 30;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout for HObONWISWWLs and the temporary water-level tables. copywlrows and copynewwls
        /// find these fields by name, so renaming one breaks the copy.
        /// </summary>
        private IFields mkNWISWLFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "UID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // 30 characters, the same UID length as in HObOWL, so a copied UID fits.
            edit2.Length = 30;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WellID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 15;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "DateTime";
            edit2.Type = esriFieldType.esriFieldTypeDate;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLDepth";
            edit2.Type = esriFieldType.esriFieldTypeDouble;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLALT";
            edit2.Type = esriFieldType.esriFieldTypeDouble;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WLStat";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // One character; copynewwls only tests whether it is blank.
            edit2.Length = 1;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "DataSource";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SourceDateTime";
            edit2.Type = esriFieldType.esriFieldTypeDate;
            edit.AddField(edit2);
            return edit;
        }

        private IFields mkHObOStudyAreaFields()
        {
            IFieldEdit edit;
            IFieldsEdit edit2 = new FieldsClass();
            SpatialReferenceEnvironment environment = new SpatialReferenceEnvironment();
            IGeographicCoordinateSystem system = ((ISpatialReferenceFactory) environment).CreateGeographicCoordinateSystem(4269);
            ISpatialReference reference = system;
            reference.SetDomain(-360.0, 360.0, 0.0, 180.0);
            IGeometryDefEdit geometrydef = new GeometryDef();
            // Polygon geometry, matching the polygon test that IsThisPolygon applies to the
            // shapefile copyshapes reads.
            geometrydef.GeometryType = esriGeometryType.esriGeometryPolygon;
            geometrydef.GridCount = 1;
            geometrydef.HasM = false;
            geometrydef.HasZ = false;
            geometrydef.set_GridSize(0, 1000.0);
            geometrydef.SpatialReference = reference;
            edit = new FieldClass();
            edit.Name = "OID";
            edit.Type = esriFieldType.esriFieldTypeOID;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "Shape";
            edit.Type = esriFieldType.esriFieldTypeGeometry;
            edit.GeometryDef = geometrydef;
            edit2.AddField(edit);
            return edit2;
        }

        /// <summary>
        /// Not used by CreateNewDB; HObOProp is built from mkHObOFlagLUTFields.
        /// </summary>
        private IFields mkHObOPropFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Property";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 10;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Value";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout of HObOWL, the readings table. UpdateWLData and UpdateTable read nine of its
        /// fields by name, and OBSWeight is written only by the two-argument copynewwls.
        /// </summary>
        private IFields mkHObOWLFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "UID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Text of up to 30 characters, so UID sorts and matches as text, and where clauses
            // quote it.
            edit2.Length = 30;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WellID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 15;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "DateTime";
            // A date field; the DataTable column made by mkwldatatable is DateTime to match.
            edit2.Type = esriFieldType.esriFieldTypeDate;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WaterLevelDep";
            edit2.Type = esriFieldType.esriFieldTypeDouble;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "WaterLevelAlt";
            edit2.Type = esriFieldType.esriFieldTypeDouble;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "DataSource";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SourceDateTime";
            edit2.Type = esriFieldType.esriFieldTypeDate;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "PrimaryFlag";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Three characters, matching the FlagID length of the flag lookups, so codes such as
            // NEW and CHK fit.
            edit2.Length = 3;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SecondaryFlag";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Holds comma-joined secondary codes, such as "AB,CD"; longer joins do not fit in 60
            // characters.
            edit2.Length = 60;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "OBSWeight";
            edit2.Type = esriFieldType.esriFieldTypeDouble;
            edit.AddField(edit2);
            return edit;
        }

        private IFields mkHObOFlagLUTwColorFields()
        {
            // Starts from a fresh copy of the base lookup fields; the cast relies on that object
            // also being an IFieldsEdit.
            IFieldsEdit edit = (IFieldsEdit) this.mkHObOFlagLUTFields();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "Red";
            // Integer fields come back as boxed ints, which is what mkRGBColor and mklutcolordict
            // unbox.
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Green";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Blue";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Base lookup layout: OID, a three-character FlagID and an 80-character Description. A new
        /// object is built on each call.
        /// </summary>
        private IFields mkHObOFlagLUTFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "FlagID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Flag codes are limited to three characters; longer grid entries will not fit on
            // store.
            edit2.Length = 3;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // 80 characters, the same limit that Update_LUT_from_Grid checks before it rebuilds a
            // lookup.
            edit2.Length = 80;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Layout filled by PopulateProjectionInfo. ESRIConstant keeps the enumeration name as
        /// text, and the two integer fields keep the codes.
        /// </summary>
        private IFields mkPrjInfoFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ESRIConstant";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ESRIProjectedValue";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ESRIGeographicValue";
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Source lookup layout. Its FlagID is five characters, longer than the three of the flag
        /// lookups, so NWISW and NWISR fit.
        /// </summary>
        private IFields mkHObOSourceLUTFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "FlagID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 5;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Description";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 80;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "SourceWellID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Holds the name of the ID field in a source's site table, which getsitesource puts
            // directly into a where clause.
            edit2.Length = 20;
            edit.AddField(edit2);
            return edit;
        }

        /// <summary>
        /// Shared by HObOWLComments and HObOWellComments. ID is 30 characters, enough for a
        /// 30-character reading UID or a 15-character WellID.
        /// </summary>
        private IFields mkHObOCommentFields()
        {
            IFieldsEdit edit = new FieldsClass();
            IFieldEdit edit2 = new FieldClass();
            edit2.Name = "OID";
            edit2.Type = esriFieldType.esriFieldTypeOID;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "ID";
            edit2.Type = esriFieldType.esriFieldTypeString;
            edit2.Length = 30;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Line";
            // An integer, so the ID,Line sort in populatecomments is numeric.
            edit2.Type = esriFieldType.esriFieldTypeInteger;
            edit.AddField(edit2);
            edit2 = new FieldClass();
            edit2.Name = "Comment";
            edit2.Type = esriFieldType.esriFieldTypeString;
            // Matches the roughly 80-character chunks made by splitCommentUp; a single word longer
            // than that will not fit.
            edit2.Length = 80;
            edit.AddField(edit2);
            return edit;
        }

        private IFields mkHObOWellFields()
        {
            IFieldEdit edit;
            IFieldsEdit edit2 = new FieldsClass();
            SpatialReferenceEnvironment environment = new SpatialReferenceEnvironment();
            IGeographicCoordinateSystem system = ((ISpatialReferenceFactory) environment).CreateGeographicCoordinateSystem(4269);
            ISpatialReference reference = system;
            reference.SetDomain(-360.0, 360.0, 0.0, 180.0);
            IGeometryDefEdit geometrydef = new GeometryDef();
            // Wells are points in the same geographic reference as the download sites.
            geometrydef.GeometryType = esriGeometryType.esriGeometryPoint;
            geometrydef.GridCount = 1;
            geometrydef.HasM = false;
            geometrydef.HasZ = false;
            geometrydef.set_GridSize(0, 1000.0);
            geometrydef.SpatialReference = reference;
            edit = new FieldClass();
            edit.Name = "OID";
            edit.Type = esriFieldType.esriFieldTypeOID;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "Shape";
            edit.Type = esriFieldType.esriFieldTypeGeometry;
            edit.GeometryDef = geometrydef;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WellID";
            edit.Type = esriFieldType.esriFieldTypeString;
            // Fifteen characters, the length of the SiteID it is filled from.
            edit.Length = 15;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "CommonName";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 50;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "LSAltitude";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "TopOfPerf";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "BottomOfPerf";
            edit.Type = esriFieldType.esriFieldTypeDouble;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "DataSource";
            edit.Type = esriFieldType.esriFieldTypeString;
            edit.Length = 5;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "SourceDateTime";
            edit.Type = esriFieldType.esriFieldTypeDate;
            edit2.AddField(edit);
            edit = new FieldClass();
            edit.Name = "WellFlag";
            edit.Type = esriFieldType.esriFieldTypeString;
            // Three characters, the FlagID length of HObOWellsLUT.
            edit.Length = 3;
            edit2.AddField(edit);
            return edit2;
        }
    }
}
