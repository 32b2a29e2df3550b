/*
 * Parses tab-delimited water-level lines into records and builds observation summaries from an
 * Access personal geodatabase through ArcObjects. HObOHOBs finds a definition row in
 * HObOObservationDef by its Description, which supplies a FlagID and a comma-separated
 * PrimaryFlags list. The FlagID names the periods table "HObO" + FlagID + "Pds". For each period,
 * HObOWL rows matching the flags and the date range are dissolved by WellID, filled in from the
 * HObOWells features, and appended to one CSV file that is deleted once before the loop. Failures
 * are written through HObODebug and reported as a false return or an empty lookup.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Specialized;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using HObOFileReader;

namespace HObO {
    /// <summary>
    /// Holds one parsed water-level line; HasData is false for empty lines, lines starting with
    /// '#', and lines starting with "ag" or "5s", and every other field then keeps its default.
    /// </summary>
    class HObOWLRecord {
        private bool hasdata;
        private string agencycode;
        private double decdate;
        private DateTime wldate;
        private double dbs;
        private string sitenumber;
        private string wluid = "";
        /// <summary>
        /// Stays '\0' when the status column is empty.
        /// </summary>
        private char wlstat;
        private double wse;

        /// <summary>
        /// Expects at least seven tab-separated columns: agency, site, date, time, depth below
        /// surface, water-surface elevation and status; wellalt is the elevation used to derive
        /// whichever of depth or elevation is missing.
        /// </summary>
        internal HObOWLRecord(string inln, double wellalt) {
            if (inln == null || inln.Length == 0) {	// exit
                hasdata = false;
                return;
            }
            if (inln[0].Equals('#')) {
                hasdata = false;
                return;
            }
            if (inln.Substring(0, 2).Equals("ag") || inln.Substring(0, 2).Equals("5s")) {
                hasdata = false;
                return;
            }
            hasdata = true;
            string[] arr;
            int sigdigs;
            arr = inln.Split('\t');
            // sigdigs ends up as the decimal count of the last non-empty value, so a given
            // elevation overrides the depth's count: depth "12.35" alone gives 2, and adding
            // elevation "4987.6" makes it 1.
            sigdigs = 0;
            agencycode = arr[0];
            sitenumber = arr[1];
            decdate = mkddate(arr[2], arr[3]);
            wldate = mkdate(arr[2], arr[3]);
            if (arr[4].Length > 0) {
                dbs = Convert.ToDouble(arr[4], System.Globalization.CultureInfo.InvariantCulture);
                sigdigs = getsigdigits(arr[4]);
            }
            if (arr[5].Length > 0) {
                wse = Convert.ToDouble(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                sigdigs = getsigdigits(arr[5]);
            }
            if (arr[6].Length > 0)
                wlstat = arr[6][0];
            // Builds site_yyyyMMdd_HHmm, e.g. site "W12" at 2005-03-07 14:05 gives
            // "W12_20050307_1405".
            wluid = sitenumber + "_" + wldate.Year.ToString() + wldate.Month.ToString("00") + wldate.Day.ToString("00") + "_" + wldate.Hour.ToString("00") + wldate.Minute.ToString("00");
            //
            // calculate WSE or DTB, if needed
            //
            if (wse == 0 && dbs == 0) {
                wse = dbs;
                return;
            }
            // A non-zero depth takes precedence: elevation is recomputed from it even when one was
            // supplied, unless it already equals wellalt; wellalt 5000 and depth "12.35" give
            // 4987.65.
            if (dbs != 0 && wse != wellalt) {
                wse = wellalt - dbs;
                wse = Math.Round(wse, sigdigs);
                return;
            }
            // Only the elevation was given, so depth is derived: wellalt 5000 and elevation
            // "4987.6" give depth 12.4 rounded to one decimal.
            if (wse != wellalt && dbs == 0) {
                dbs = wellalt - wse;
                dbs = Math.Round(dbs, sigdigs);
                return;
            }
        }

        /// <summary>
        /// Counts the characters after the first '.', so "12.350" gives 3 and "12" gives 0; used as
        /// the rounding precision for derived values.
        /// </summary>
        private int getsigdigits(string inval) {
            if (inval.Length == 0)
                return 0;
            if (inval.IndexOf(".") == -1)
                return 0;
            return inval.Length - (inval.IndexOf(".") + 1);
        }

        /// <summary>
        /// Reads the date by fixed positions as yyyy-mm-dd and the time as hhmm; a missing month or
        /// day defaults to 1, a short time to 00:00, and a date under four characters returns
        /// DateTime.MinValue.
        /// </summary>
        private DateTime mkdate(string dateval, string timeval) {
            if (dateval.Length < 4)
                return DateTime.MinValue;
            int year = Convert.ToInt32(dateval.Substring(0, 4));
            int month = 1;
            int day = 1;
            if (dateval.Length >= 7)
                month = Convert.ToInt32(dateval.Substring(5, 2));
            if (dateval.Length >= 10)
                day = Convert.ToInt32(dateval.Substring(8, 2));
            int hour = 0;
            int minute = 0;
            if (timeval.Length >= 4) {
                hour = Convert.ToInt32(timeval.Substring(0, 2));
                minute = Convert.ToInt32(timeval.Substring(2, 2));
            }
            DateTime wldate = new DateTime(year, month, day, hour, minute, 0);
            return wldate;
        }

        /// <summary>
        /// Converts the same date and time to a decimal year: 2005-07-01 12:00 is day 182 plus 0.5,
        /// so 2005 + 181.5/365 ≈ 2005.4973; leap years divide by 366, and a date under four
        /// characters gives 0.
        /// </summary>
        private double mkddate(string dateval, string timeval) {
            if (dateval.Length < 4)
                return 0;
            int year = Convert.ToInt32(dateval.Substring(0, 4));
            int month = 1;
            int day = 1;
            if (dateval.Length >= 7)
                month = Convert.ToInt32(dateval.Substring(5, 2));
            if (dateval.Length >= 10)
                day = Convert.ToInt32(dateval.Substring(8, 2));
            int hour = 0;
            int minute = 0;
            if (timeval.Length >= 4) {
                hour = Convert.ToInt32(timeval.Substring(0, 2));
                minute = Convert.ToInt32(timeval.Substring(2, 2));
            }
            double ddate;
            DateTime wldate = new DateTime(year, month, day, hour, minute, 0);
            ddate = (double)wldate.DayOfYear;
            ddate = ddate + (((double)hour + ((double)minute / 60)) / 24);
            if (DateTime.IsLeapYear(wldate.Year))
                return ((double)year + ((ddate - 1) / 366));
            return ((double)year + ((ddate - 1) / 365));

        }
        internal bool HasData {
            get { return hasdata; }
        }
        internal string AgencyCode {
            get { return agencycode; }
        }
        internal string SiteNumber {
            get { return sitenumber; }
        }
        internal string WLUID {
            get { return wluid; }
        }
        internal double DecDate {
            get { return decdate; }
        }
        internal DateTime WLDate {
            get { return wldate; }
        }
        internal double DBS {
            get { return dbs; }
        }
        internal double WSE {
            get { return wse; }
        }
        internal char WLStat {
            get { return wlstat; }
        }
    }
    /// <summary>
    /// Reads observation definitions and periods from the geodatabase, fills form controls from
    /// them, and writes the summary CSV.
    /// </summary>
    public class HObOHOBs {
        /// <summary>
        /// Returns true when no definition row has checkKey as its Description; since an empty path
        /// or any read error yields an empty lookup, those cases also return true.
        /// </summary>
        public bool IsNewKey(string currentdb, string checkKey) {
            ListDictionary lut = mkrevlutdict(currentdb, "HObOObservationDef");
            if (lut.Contains(checkKey))
                return false;
            return true;
        }
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. "O'Neil"
        /// becomes "O''Neil"; null becomes an empty string.
        /// </summary>
        private static string SqlQuote(string value) {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }
        /// <summary>
        /// Builds a Description to FlagID lookup; an empty or null path gives an empty lookup
        /// without opening anything.
        /// </summary>
        private ListDictionary mkrevlutdict(string dbfilename, string lutname) {
            ListDictionary lut;
            if (dbfilename == null || dbfilename.Length == 0)
                return new ListDictionary();			// return empty list
            lut = new ListDictionary();
            IWorkspaceFactory workspacefactory;
            IWorkspace workspace;
            IFeatureWorkspace featureworkspace;
            ITable table;
            ICursor cursor;
            IRow row;
            try {
                workspacefactory = new AccessWorkspaceFactoryClass();
                workspace = workspacefactory.OpenFromFile(dbfilename, 0);
                featureworkspace = (IFeatureWorkspace)workspace;
                table = featureworkspace.OpenTable(lutname);
                cursor = table.Search(null, false);
                row = cursor.NextRow();
                while (row != null) {
                    // ListDictionary.Add throws on a repeated key, so duplicate Descriptions fall
                    // into the catch and the whole lookup comes back empty.
                    lut.Add(row.get_Value(table.FindField("Description")).ToString(), row.get_Value(table.FindField("FlagID")).ToString());
                    row = cursor.NextRow();
                }
                return lut;
            } catch (System.Exception e) {
                HObODebug err = new HObODebug();
                err.WriteError(e.Message + "\n" + e.StackTrace);
                return new ListDictionary();	// return empty list
            }
        }
        /// <summary>
        /// Builds the opposite FlagID to Description lookup, kept in cursor order because
        /// ListDictionary enumerates in insertion order; a duplicate FlagID or any read error
        /// returns an empty lookup.
        /// </summary>
        private ListDictionary mklutdict(string dbfilename, string lutname) {
            ListDictionary lut;
            lut = new ListDictionary();
            IWorkspaceFactory workspacefactory;
            IWorkspace workspace;
            IFeatureWorkspace featureworkspace;
            ITable table;
            ICursor cursor;
            IRow row;
            try {
                workspacefactory = new AccessWorkspaceFactoryClass();
                workspace = workspacefactory.OpenFromFile(dbfilename, 0);
                featureworkspace = (IFeatureWorkspace)workspace;
                table = featureworkspace.OpenTable(lutname);
                cursor = table.Search(null, false);
                row = cursor.NextRow();
                while (row != null) {
                    lut.Add(row.get_Value(table.FindField("FlagID")).ToString(), row.get_Value(table.FindField("Description")).ToString());
                    row = cursor.NextRow();
                }
                return lut;
            } catch (System.Exception e) {
                HObODebug err = new HObODebug();
                err.WriteError(e.Message + "\n" + e.StackTrace);
                return new ListDictionary(); // return empty list
            }
        }
        /// <summary>
        /// Replaces the combo items with the definition Descriptions and leaves nothing selected;
        /// because mklutdict swallows its own errors, an unreadable table still returns true with
        /// an empty list.
        /// </summary>
        public bool PopulateDiscript(string dbfilename, ComboBox cbolist) {
            ListDictionary lut;
            try {
                lut = mklutdict(dbfilename, "HObOObservationDef");
                cbolist.Items.Clear();
                foreach (DictionaryEntry entry in lut)
                    cbolist.Items.Add(entry.Value);
                cbolist.SelectedIndex = -1;
                return true;
            } catch (System.Exception e) {
                HObODebug err = new HObODebug();
                err.WriteError(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Loads the definition whose Description matches into the output path box, the flag
        /// checklist and the periods text; it has no try/catch, so geodatabase errors reach the
        /// caller, and it returns false when no definition matches.
        /// </summary>
        public bool UpdateControls(string currentdb, string currentdiscript, CheckedListBox chklbPrimaryflags, RichTextBox rtbObservationPeriods, TextBox txtOutFileName) {
            //
            // read to tables to make certain they are created
            //
            IWorkspaceFactory workspacefactory = new AccessWorkspaceFactoryClass();
            IWorkspace workspace = workspacefactory.OpenFromFile(currentdb, 0);
            IFeatureWorkspace featureworkspace = (IFeatureWorkspace)workspace;
            ITable table = featureworkspace.OpenTable("HObOObservationDef");
            IQueryFilter queryfilter = new QueryFilterClass();
            // Access SQL form with bracketed field names; the value is quote-escaped so
            // descriptions containing apostrophes still match.
            string wherestr = "[Description] = '" + SqlQuote(currentdiscript) + "'";
            queryfilter.WhereClause = wherestr;
            ICursor cursor = table.Search(queryfilter, false);
            IRow row = cursor.NextRow();
            if (row != null) {
                txtOutFileName.Text = row.get_Value(row.Fields.FindField("OutputLoc")).ToString();
                //
                // unchecked flag list
                //
                int idx;
                // Clears every check first so flags from a previously shown definition do not stay
                // checked.
                for (idx = 0; idx < chklbPrimaryflags.Items.Count; idx++) {
                    chklbPrimaryflags.SetItemChecked(idx, false);
                }
                //
                // check current values
                //
                string thisval;
                thisval = row.get_Value(row.Fields.FindField("PrimaryFlags")).ToString();
                if (thisval.Length > 0) {
                    string[] arr = thisval.Split(',');
                    foreach (string slct in arr) {
                        for (idx = 0; idx < chklbPrimaryflags.Items.Count; idx++) {
                            // List items are matched on their first three characters, so each
                            // item's text must begin with the flag code as stored in PrimaryFlags.
                            if (chklbPrimaryflags.Items[idx].ToString().Substring(0, 3) == slct) {
                                chklbPrimaryflags.SetItemChecked(idx, true);
                                break;
                            }
                        }
                    }
                }
                // The periods table is named from the FlagID, e.g. FlagID "7" opens "HObO7Pds".
                ITable observeperiods = featureworkspace.OpenTable("HObO" + row.get_Value(row.Fields.FindField("FlagID")).ToString() + "Pds");
                ICursor oclist = observeperiods.Search(null, false);
                IRow opcurr = oclist.NextRow();
                string resstr;
                resstr = "";
                while (opcurr != null) {
                    // Each period becomes one text line "ObsTag,FromDate,ToDate".
                    resstr += opcurr.get_Value(opcurr.Fields.FindField("ObsTag")).ToString() + "," + opcurr.get_Value(opcurr.Fields.FindField("FromDate")).ToString() + "," + opcurr.get_Value(opcurr.Fields.FindField("ToDate")).ToString() + "\n";
                    opcurr = oclist.NextRow();
                }
                rtbObservationPeriods.Text = resstr;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs the definition, its periods table, HObOWL and HObOWells to exist in currentdb; it
        /// returns false with the output untouched when no definition matches, and otherwise
        /// returns true even if no period selected any rows.
        /// </summary>
        public bool MakeObservations(string currentdb, string observationDiscription, string outfilename) {
            HObODataBase hdb;
            //
            // make observations from well list and obs definitions
            //
            IWorkspaceFactory workspacefactory;
            IWorkspace workspace;
            IFeatureWorkspace featureworkspace;
            ITable table;
            IQueryFilter queryfilter;
            ICursor cursor;
            IRow row;
            try {
                hdb = new HObODataBase();
                workspacefactory = new AccessWorkspaceFactoryClass();
                workspace = workspacefactory.OpenFromFile(currentdb, 0);
                featureworkspace = (IFeatureWorkspace)workspace;
                //
                // get definition
                //
                string selfield;
                string pflags;
                table = featureworkspace.OpenTable("HObOObservationDef");
                queryfilter = new QueryFilterClass();
                string wherestr;
                wherestr = "[Description] = '" + SqlQuote(observationDiscription) + "'";
                queryfilter.WhereClause = wherestr;
                cursor = table.Search(queryfilter, false);
                row = cursor.NextRow();
                if (row == null)
                    return false;
                selfield = row.get_Value(row.Fields.FindField("FlagID")).ToString();
                pflags = row.get_Value(row.Fields.FindField("PrimaryFlags")).ToString();
                IBasicGeoprocessor gp = new BasicGeoprocessorClass();
                System.IO.FileInfo fi = new System.IO.FileInfo(outfilename);
                // The output is removed before the period loop because exportTable appends and
                // writes the header only for a new file.
                if (fi.Exists == true) fi.Delete();

                //
                // retrieve default table and fields, build geodatabase tables
                //
                ITable obsperiods;
                ICursor pdlist;
                obsperiods = featureworkspace.OpenTable("HObO" + selfield + "Pds");
                pdlist = obsperiods.Search(null, false);
                int fromfld, tofld;
                fromfld = obsperiods.FindField("FromDate");
                tofld = obsperiods.FindField("ToDate");
                int obstagfld;
                obstagfld = obsperiods.FindField("ObsTag");
                ITable wltable;
                IStandaloneTable whobos;
                // The selection interface on a standalone table wrapping HObOWL lets each period
                // be selected in two steps and passed to Dissolve.
                ITableSelection wssel;
                wltable = featureworkspace.OpenTable("HObOWL");
                whobos = new StandaloneTableClass();
                whobos.Table = wltable;
                wssel = whobos as ITableSelection;
                IFeatureClass wells;
                wells = featureworkspace.OpenFeatureClass("HObOWells");
                System.IO.FileInfo fi2;
                fi2 = new System.IO.FileInfo(currentdb);
                IDatasetName finalwell;
                finalwell = new TableNameClass();
                // Each dissolve needs its own output table name, which is why a new name is also
                // taken at the top of every period.
                finalwell.Name = hdb.TmpName();
                IWorkspaceName finalws;
                finalws = new WorkspaceNameClass();
                finalws.WorkspaceFactoryProgID = "esriDataSourcesGDB.AccessWorkspaceFactory";
                finalws.PathName = currentdb;
                finalwell.WorkspaceName = finalws;
                string fromdate, todate;
                string finalbit;
                string finalsite;
                string fields;
                fromdate = "";
                todate = "";
                finalbit = "";
                finalsite = "";
                // Statistic specs passed to Dissolve; the columns it produces are the Cnt_, Min_,
                // Ave_, Max_ and SD_ names that exportTable reads back.
                fields = "Minimum.WellID, Count.WellID, ";
                fields += "Minimum.WaterLevelDep, Average.WaterLevelDep, Maximum.WaterLevelDep, StdDev.WaterLevelDep, ";
                fields += "Minimum.WaterLevelAlt, Average.WaterLevelAlt, Maximum.WaterLevelAlt, StdDev.WaterLevelAlt, ";
                fields += "Minimum.ObsWeight, Average.ObsWeight, Maximum.ObsWeight, StdDev.ObsWeight, Minimum.PrimaryFlag";
                row = pdlist.NextRow();
                while (row != null) {
                    finalwell.Name = hdb.TmpName();
                    fromdate = row.get_Value(fromfld).ToString();
                    todate = row.get_Value(tofld).ToString();
                    // A period from "1/1/2000" to "1/1/2001" becomes "[DateTime] >= #1/1/2000# AND
                    // [DateTime] < #1/1/2001#"; with only one bound set, only that condition is
                    // used.
                    if (fromdate.Length > 0)
                        fromdate = "[DateTime] >= #" + fromdate + "#";
                    if (todate.Length > 0)
                        todate = "[DateTime] < #" + todate + "#";
                    if (fromdate.Length > 0 && todate.Length > 0)
                        finalbit = fromdate + " AND " + todate;
                    else
                        finalbit = fromdate + todate;
                    queryfilter = new QueryFilterClass();
                    queryfilter.WhereClause = MakePrimaryFlagString(pflags);
                    // The flag filter starts a new selection and the date filter is then
                    // intersected with it, so rows must satisfy both.
                    wssel.SelectRows(queryfilter, esriSelectionResultEnum.esriSelectionResultNew, false);
                    queryfilter = new QueryFilterClass();
                    queryfilter.WhereClause = finalbit;
                    wssel.SelectRows(queryfilter, esriSelectionResultEnum.esriSelectionResultAnd, false);
                    // Periods that select no rows add nothing to the output.
                    if (wssel.SelectionSet.Count > 0) {
                        ITable wl;
                        // Groups the selected rows by WellID into the named table, one row per
                        // well with the requested statistics.
                        wl = gp.Dissolve((ITable)wssel, true, "WellID", fields, finalwell);
                        IFieldEdit fld;
                        fld = new FieldClass();
                        fld.Name = "ObsName";
                        fld.Type = esriFieldType.esriFieldTypeString;
                        // These seven fields are added so each dissolved row can carry the well's
                        // location, screen depths and period details before export.
                        fld.Length = 26;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "ObsStart";
                        fld.Type = esriFieldType.esriFieldTypeDate;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "ObsEnd";
                        fld.Type = esriFieldType.esriFieldTypeDate;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "TopOfPerf";
                        fld.Type = esriFieldType.esriFieldTypeDouble;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "BottomOfPerf";
                        fld.Type = esriFieldType.esriFieldTypeDouble;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "XLocation";
                        fld.Type = esriFieldType.esriFieldTypeDouble;
                        wl.AddField(fld);
                        fld = new FieldClass();
                        fld.Name = "YLocation";
                        fld.Type = esriFieldType.esriFieldTypeDouble;
                        wl.AddField(fld);
                        ICursor curs;
                        IRow curr;
                        curs = wl.Search(null, false);
                        curr = curs.NextRow();
                        // For each dissolved well row, finds the matching HObOWells feature; wells
                        // with no feature keep the added fields unset but are still exported.
                        while (curr != null) {
                            queryfilter = new QueryFilterClass();
                            queryfilter.WhereClause = "[WellID] = '" + SqlQuote(curr.get_Value(curr.Fields.FindField("WellID")).ToString()) + "'";
                            // Observation name is WellID and period tag joined by '_', e.g. "W12"
                            // and "P1" give "W12_P1".
                            finalsite = curr.get_Value(curr.Fields.FindField("WellID")).ToString() + "_" + row.get_Value(obstagfld).ToString();
                            IFeatureCursor stwells;
                            IFeature stwell;
                            stwells = wells.Search(queryfilter, false);
                            stwell = stwells.NextFeature();
                            if (stwell != null) {
                                IPoint wellxy;
                                // The cast assumes HObOWells holds point features; X and Y come
                                // from a copy of the feature's shape.
                                wellxy = (IPoint)stwell.ShapeCopy;
                                curr.set_Value(curr.Fields.FindField("XLocation"), wellxy.X);
                                curr.set_Value(curr.Fields.FindField("YLocation"), wellxy.Y);
                                curr.set_Value(curr.Fields.FindField("TopOfPerf"), stwell.get_Value(stwell.Fields.FindField("TopOfPerf")));
                                curr.set_Value(curr.Fields.FindField("BottomOfPerf"), stwell.get_Value(stwell.Fields.FindField("BottomOfPerf")));
                                curr.set_Value(curr.Fields.FindField("ObsStart"), row.get_Value(fromfld));
                                curr.set_Value(curr.Fields.FindField("ObsEnd"), row.get_Value(tofld));
                                curr.set_Value(curr.Fields.FindField("ObsName"), finalsite);
                                // Store writes the filled-in values back to the dissolved table
                                // before it is exported.
                                curr.Store();
                            }
                            curr = curs.NextRow();
                        }
                        // This appends the period's rows to the same output file; a failed export
                        // fails the whole run.
                        if (!exportTable(wl, outfilename))
                            return false;
                    }
                    row = pdlist.NextRow();
                }
                return true;
            } catch (System.Exception e) {
                HObODebug err = new HObODebug();
                err.WriteError(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Appends every row of the table to outfile as comma-separated values in the fixed column
        /// order below; returns false after logging if anything fails, closing the writer first.
        /// </summary>
        private bool exportTable(ITable ottable, string outfile) {
            System.IO.StreamWriter sw = null;
            try {
                string flds;
                // The header and the column order both come from this list, so every name must
                // exist in the exported table.
                flds = "WellID,ObsName,XLocation,YLocation,TopOfPerf,BottomOfPerf,ObsStart,ObsEnd,Cnt_WellID,";
                flds += "Min_WaterLevelDep,Ave_WaterLevelDep,Max_WaterLevelDep,SD_WaterLevelDep,";
                flds += "Min_WaterLevelAlt,Ave_WaterLevelAlt,Max_WaterLevelAlt,SD_WaterLevelAlt,";
                flds += "Min_ObsWeight,Ave_ObsWeight,Max_ObsWeight,SD_ObsWeight,";
                flds += "Min_PrimaryFlag";
                string[] arr;
                arr = flds.Split(',');
                System.IO.FileInfo fi;
                fi = new System.IO.FileInfo(outfile);
                bool fileexists;
                fileexists = fi.Exists;
                // Opened in append mode, so successive periods accumulate in one file and the
                // header is written only when the file did not exist beforehand.
                sw = new System.IO.StreamWriter(outfile, true);
                if (!fileexists) {
                    sw.WriteLine(flds);
                }
                ICursor cursor;
                string theline;
                IRow row;
                cursor = ottable.Search(null, false);
                row = cursor.NextRow();
                while (row != null) {
                    theline = "";
                    foreach (string thisfld in arr) {
                        // String fields are wrapped in double quotes and other types are written
                        // with their default ToString form.
                        if (row.Fields.get_Field(row.Fields.FindField(thisfld)).Type == esriFieldType.esriFieldTypeString) {
                            theline += "\"" + row.get_Value(row.Fields.FindField(thisfld)).ToString() + "\",";
                        }
                        else {
                            theline += row.get_Value(row.Fields.FindField(thisfld)).ToString() + ",";
                        }
                    }
                    // Drops the trailing comma left by the field loop.
                    theline = theline.Substring(0, theline.Length - 1);
                    sw.WriteLine(theline);
                    row = cursor.NextRow();
                }
                sw.Close();
                return true;
            } catch (System.Exception e) {
                if (sw != null)
                    sw.Close();
                HObODebug err = new HObODebug();
                err.WriteError(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Turns "A01,B02" into "[PrimaryFlag] = 'A01' OR [PrimaryFlag] = 'B02'"; an empty list
        /// returns an empty clause.
        /// </summary>
        private string MakePrimaryFlagString(string flagvals) {
            if (flagvals.Length == 0)
                return "";
            String[] arr;
            arr = flagvals.Split(',');
            string finalstr;
            finalstr = "[PrimaryFlag] = '" + SqlQuote(arr[0]) + "'";
            // GetUpperBound(0) is the last index, so the loop adds an OR term for each flag after
            // the first.
            if (arr.GetUpperBound(0) > 0) {
                for (int i = 1; i <= arr.GetUpperBound(0); i++) {
                    finalstr += " OR [PrimaryFlag] = '" + SqlQuote(arr[i]) + "'";
                }
            }
            return finalstr;
        }
    }
}
