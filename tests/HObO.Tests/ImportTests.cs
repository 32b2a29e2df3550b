/*
 * Drives the site and water-level import form as a user does and checks the rows written to the
 * wells, readings and comment tables. Input files are dBase or delimited text, written beside the
 * database. Each call also reads back what the import added to the shared log. The tests cover
 * adding new sites and readings, updating only checked fields of wells that carry a given flag,
 * and replacing those wells from a new or a stored definition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ImportField;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using Xunit;

namespace HObO.Tests
{
    /// <summary>
    /// The log the import tests hand to frmImportSite, as the main window hands its own; every
    /// HObOLog of the process writes to %TEMP%/HObOLog.txt through one writer held open for good.
    /// </summary>
    static class TestLog
    {
        public static readonly HObOLog Log = new HObOLog();
        public static readonly string File = Path.GetTempPath() + "HObOLog.txt";

        /// <summary>
        /// FileShare.ReadWrite is needed because the shared writer keeps the file open for writing;
        /// seeking to an earlier length returns only what was logged after that point.
        /// </summary>
        public static string Since(long start)
        {
            using (FileStream f = new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                f.Seek(start, SeekOrigin.Begin);
                return new StreamReader(f).ReadToEnd();
            }
        }
    }

    public class ImportTests
    {
        /// <summary>
        /// Pairs a mapping-control field name with a file column, read two at a time by Import;
        /// ctlSitePrj takes a projection name rather than a column of the site file.
        /// </summary>
        static readonly string[] SiteMap = { "ctlSiteWellID", "Site", "ctlSiteXVal", "Lon", "ctlSiteYVal", "Lat", "ctlSitePrj", "NAD 1983 Latitude/Longitude",
            "ctlSiteComNm", "Name", "ctlSiteLSD", "Alt", "ctlSiteFlag", "Flag", "ctlSiteComm", "Note" };
        static readonly string[] WLMap = { "ctlWLWellID", "Well", "ctlWLDateTime", "Measured", "ctlWLDep", "Depth", "ctlWLAlt", "Alt", "ctlWLComm", "Remark" };
        /// <summary>
        /// The tab-separated header used for every text readings file, with the same column names
        /// as WLMap.
        /// </summary>
        const string WLHead = "Well\tMeasured\tDepth\tAlt\tRemark";

        /// <summary>
        /// Imports through frmImportSite as a user does: a new definition (map pairs a mapping
        /// control with a file column; a .txt water-level file is read with tab checked), or the
        /// stored one when map is empty, then Import. Returns what was logged.
        /// </summary>
        static string Import(string db, string name, string mode, string flag, string site, string wl, params string[] map)
        {
            // The log's length before the import marks where this import's lines begin.
            long start = new FileInfo(TestLog.File).Length;
            // The Dialogs closer takes the Success box the import ends with, so the test does not
            // hang on it.
            using (Dialogs d = new Dialogs())
            using (frmImportSite form = new frmImportSite(db, TestLog.Log))
            {
                form.Show();
                FormParts.Get<ComboBox>(form, "cboImportProp").Text = name;
                // With no map, checkKey loads the stored definition named in the combo box;
                // otherwise newkey marks a new definition.
                if (map.Length == 0) FormParts.Call(form, "checkKey");
                else FormParts.Set(form, "newkey", true);
                FormParts.Get<RadioButton>(form, mode).Checked = true;
                // A flag limits the update or replace to wells with that flag; FindString picks
                // its entry in the flag list.
                if (flag != null)
                {
                    FormParts.Get<RadioButton>(form, "rdoUpdateFlagged").Checked = true;
                    ComboBox flags = FormParts.Get<ComboBox>(form, "cboUpdateFlagged");
                    flags.SelectedIndex = flags.FindString(flag);
                }
                if (map.Length > 0)
                {
                    FormParts.Get<TextBox>(form, "txtStInfile").Text = site;
                    // The dbf markers are set to Y or N by file extension, and a text site file
                    // gets a comma separator.
                    FormParts.Set(form, "stisdbf", site.EndsWith(".dbf") ? "Y" : "N");
                    if (!site.EndsWith(".dbf")) FormParts.Get<TextBox>(form, "txtSiteSeparator").Text = ",";
                    Assert.True(form.PopulateSiteFields());
                    FormParts.Get<TextBox>(form, "txtWLInFile").Text = wl;
                    FormParts.Set(form, "wlisdbf", wl.EndsWith(".dbf") ? "Y" : "N");
                    // dBase readings have their fields read from the file; a text readings file
                    // gets the tab box checked instead, with the separator box disabled.
                    FormParts.Get<TextBox>(form, "txtWLSeparator").Enabled = !wl.EndsWith(".dbf");
                    if (wl.EndsWith(".dbf")) Assert.True(form.PopulateWLFields());
                    else FormParts.Get<CheckBox>(form, "chkWLUseTab").Checked = true;
                }
                // Each mapped control is checked and given its column, and the assert confirms
                // that the control kept the value.
                for (int i = 0; i < map.Length; i += 2)
                {
                    Fieldcontrol ctl = FormParts.Get<Fieldcontrol>(form, map[i]);
                    ctl.Checked = true;
                    ctl.FieldValue = map[i + 1];
                    Assert.Equal(map[i + 1], ctl.FieldValue);
                }
                // Exactly one modal box titled Success must appear; any error box would also land
                // in the list and fail the test.
                FormParts.Click(form, "cmdImport_Click");
                Assert.Equal(new List<string> { "Success" }, d.Closed);
            }
            return TestLog.Since(start);
        }

        static string[] Concat(params string[][] parts)
        {
            List<string> all = new List<string>();
            foreach (string[] p in parts) all.AddRange(p);
            return all.ToArray();
        }

        /// <summary>
        /// Input files are written in the database's folder so the form can be pointed at them by
        /// full path.
        /// </summary>
        static string Write(string db, string name, params string[] lines)
        {
            string path = Path.Combine(Path.GetDirectoryName(db), name);
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Values in each row follow the given field order; the writer is disposed so the file is
        /// closed before the import reads it.
        /// </summary>
        static string Dbf(string db, string name, DbfField[] fields, params object[][] rows)
        {
            string path = Path.Combine(Path.GetDirectoryName(db), name);
            using (DbfWriter w = new DbfWriter(path, fields, null))
            {
                foreach (object[] row in rows)
                {
                    w.Fields.SetValues(row);
                    w.Write();
                }
            }
            return path;
        }

        /// <summary>
        /// These checks are shared by both first imports. C3, with latitude 36.0 and the note
        /// outside, is not added, and neither is its reading. B2 keeps its UNU flag, while A1's
        /// empty flag becomes NEW. Only A1 has a note, so it gets one well comment. A1's two
        /// readings and B2's one make three NEW readings.
        /// </summary>
        static void SitesAndReadingsArrived(string db, string log)
        {
            Assert.Equal(new List<string> { "A1", "B2" }, TestDb.Values(db, "HObOWells", "WellID", ""));
            Assert.Equal(new List<string> { "NEW", "UNU" }, TestDb.Values(db, "HObOWells", "WellFlag", ""));
            Assert.Equal(new List<string> { "first well" }, TestDb.Values(db, "HObOWellComments", "Comment", "ID = 'A1'"));
            Assert.Equal(new List<string> { "NEW", "NEW", "NEW" }, TestDb.Values(db, "HObOWL", "PrimaryFlag", ""));
            Assert.Contains("Well site A1 added.", log);
            Assert.Contains("Well site B2 added.", log);
            Assert.DoesNotContain("C3", log);
        }

        [Fact]
        public void DBaseSitesAndReadingsInsideTheStudyAreaArrive()
        {
            string db = TestDb.New();
            string site = Dbf(db, "sites.dbf", new DbfField[] { new DbfCharacterField("Site", 10), new DbfCharacterField("Name", 10), new DbfNumericDoubleField("Lat"), new DbfNumericDoubleField("Lon"),
                new DbfNumericDoubleField("Alt"), new DbfCharacterField("Flag", 3), new DbfCharacterField("Note", 20) },
                new object[] { "A1", "Alpha", 35.1, -106.5, 5100.5, "", "first well" }, new object[] { "B2", "Beta", 35.0, -106.6, 5200.5, "UNU", "" },
                new object[] { "C3", "Gamma", 36.0, -106.5, 5300.5, "", "outside" });
            string wl = Dbf(db, "levels.dbf", new DbfField[] { new DbfCharacterField("Well", 10), new DbfDateField("Measured"), new DbfNumericDoubleField("Depth"),
                new DbfNumericDoubleField("Alt"), new DbfCharacterField("Remark", 20) },
                new object[] { "A1", new DateTime(2001, 3, 1), 10.5, 5090.0, "pump on" }, new object[] { "B2", new DateTime(2001, 4, 1), 20.5, 5180.0, "" },
                new object[] { "A1", new DateTime(2002, 3, 1), 11.5, 5089.0, "" }, new object[] { "C3", new DateTime(2001, 3, 1), 12.5, 5288.0, "outside" });
            // A new-only import with the full site and readings maps.
            string log = Import(db, "Dbase", "rdoImpNewOnly", null, site, wl, Concat(SiteMap, WLMap));

            SitesAndReadingsArrived(db, log);
            // A UID joins the well ID, the day as yyyyMMdd and the time as HHmm; a dBase date
            // field holds no time, so the time part is 0000. The UIDs follow the order of the kept
            // file rows.
            Assert.Equal(new List<string> { "A1_20010301_0000", "B2_20010401_0000", "A1_20020301_0000" }, TestDb.Values(db, "HObOWL", "UID", ""));
            // Only the non-empty remark becomes a reading comment, keyed by the reading's UID.
            Assert.Equal(new List<string> { "pump on" }, TestDb.Values(db, "HObOWLComments", "Comment", "ID = 'A1_20010301_0000'"));
            Assert.Contains("WL record A1_20020301_0000 added.", log);
        }

        [Fact]
        public void TextImportAddsThenUpdatesFlaggedWellsThenReplacesThem()
        {
            string db = TestDb.New();
            string site = Write(db, "sites.csv", "Site,Name,Lat,Lon,Alt,Flag,Note",
                "A1,Alpha,35.1,-106.5,5100.5,,first well", "B2,Beta,35.0,-106.6,5200.5,UNU,", "C3,Gamma,36.0,-106.5,5300.5,,outside");
            string wl = Write(db, "levels.txt", WLHead, "A1\t2001-03-01 10:30\t10.5\t5090.0\tpump on",
                "A1\t2002-03-01 10:30\t11.5\t5089.0\t", "B2\t2001-04-01 08:00\t20.5\t5180.0\t", "C3\t2001-03-01 10:30\t12.5\t5288.0\toutside");
            string log = Import(db, "Text", "rdoImpNewOnly", null, site, wl, Concat(SiteMap, WLMap));
            SitesAndReadingsArrived(db, log);
            // In the text file, A1's two readings come before B2's, and the times 1030 and 0800
            // are taken from the file.
            Assert.Equal(new List<string> { "A1_20010301_1030", "A1_20020301_1030", "B2_20010401_0800" }, TestDb.Values(db, "HObOWL", "UID", ""));
            Assert.Equal(new List<string> { "pump on" }, TestDb.Values(db, "HObOWLComments", "Comment", "ID = 'A1_20010301_1030'"));
            Assert.Contains("WL record B2_20010401_0800 added.", log);

            // Update the wells flagged NEW: only A1, and only the checked fields.
            site = Write(db, "sites.csv", "Site,Name,Lat,Lon,Alt,Flag,Note", "A1,Alpha2,35.1,-106.5,5101,,", "B2,Beta2,35.0,-106.6,5201,,");
            wl = Write(db, "levels.txt", WLHead, "A1\t2001-03-01 10:30\t10.75\t5090.0\tpump off", "B2\t2001-04-01 08:00\t21.5\t5180.0\tx");
            // Only IDs, name, time, depth and remark are mapped. Altitudes stay at 5100.5 and
            // 5200.5, and B2, flagged UNU, keeps Beta and its depth of 20.5.
            log = Import(db, "Update", "rdoImpUpdate", "NEW", site, wl, "ctlSiteWellID", "Site", "ctlSiteComNm", "Name",
                "ctlWLWellID", "Well", "ctlWLDateTime", "Measured", "ctlWLDep", "Depth", "ctlWLComm", "Remark");
            Assert.Equal(new List<string> { "Alpha2", "Beta" }, TestDb.Values(db, "HObOWells", "CommonName", ""));
            Assert.Equal(new List<string> { "5100.5", "5200.5" }, TestDb.Values(db, "HObOWells", "LSAltitude", ""));
            // Depths follow UID order; only the A1 reading matched by well and time changes, from
            // 10.5 to 10.75.
            Assert.Equal(new List<string> { "10.75", "11.5", "20.5" }, TestDb.Values(db, "HObOWL", "WaterLevelDep", ""));
            // The earlier comment, pump on, is replaced rather than added to.
            Assert.Equal(new List<string> { "pump off" }, TestDb.Values(db, "HObOWLComments", "Comment", "ID = 'A1_20010301_1030'"));
            Assert.Contains("Site A1 updated field CommonName from Alpha to Alpha2.", log);
            Assert.Contains("WL A1_20010301_1030 updated field WaterLevelDep from 10.5 to 10.75.", log);

            // Replace the wells flagged NEW with a new definition, then again with the stored one:
            // A1 and its readings come from the file, B2 stays as it was.
            site = Write(db, "sites.csv", "Site,Name,Lat,Lon,Alt,Flag,Note", "A1,Alpha3,35.1,-106.5,5102,,new note", "B2,Beta3,35.0,-106.6,5202,,");
            // The first pass saves a new definition under Replace, and the second, with an empty
            // map, reuses it. The second A1 depth differs between passes, 8.5 then 7.5, so each
            // pass is seen to take its data from the file.
            foreach (string depth in new[] { "8.5", "7.5" })
            {
                wl = Write(db, "levels.txt", WLHead, "A1\t2001-03-01 10:30\t9.5\t5090.0\t", "A1\t2003-03-01 10:30\t" + depth + "\t5090.0\t",
                    "B2\t2001-04-01 08:00\t22.5\t5180.0\t");
                log = Import(db, "Replace", "rdoImpReplace", "NEW", site, wl, depth == "7.5" ? new string[0] : Concat(SiteMap, WLMap));
                // A1 is deleted and added again, so it and its readings now come after B2 in row
                // order.
                Assert.Equal(new List<string> { "B2", "A1" }, TestDb.Values(db, "HObOWells", "WellID", ""));
                // B2 keeps Beta despite Beta3 in the file, because it is flagged UNU.
                Assert.Equal(new List<string> { "Beta", "Alpha3" }, TestDb.Values(db, "HObOWells", "CommonName", ""));
                Assert.Equal(new List<string> { "new note" }, TestDb.Values(db, "HObOWellComments", "Comment", "ID = 'A1'"));
                Assert.Equal(new List<string> { "B2_20010401_0800", "A1_20010301_1030", "A1_20030301_1030" }, TestDb.Values(db, "HObOWL", "UID", ""));
                // B2's 20.5 is from the first import; A1's readings are now exactly the file's,
                // 9.5 and the depth of the current pass.
                Assert.Equal(new List<string> { "20.5", "9.5", depth }, TestDb.Values(db, "HObOWL", "WaterLevelDep", ""));
                // The file row has no remark, and the old comment went with the deleted reading.
                Assert.Empty(TestDb.Values(db, "HObOWLComments", "Comment", "ID = 'A1_20010301_1030'"));
                Assert.Contains("Well site A1 deleted.", log);
            }
        }
    }
}
