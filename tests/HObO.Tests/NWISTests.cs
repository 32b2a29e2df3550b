/*
 * Exercises the NWIS download and saved-XML import end to end against a local NWISWebServer, then
 * reads the resulting Access tables back as sorted text rows for comparison. Serve points the
 * process-wide WebRequest.DefaultWebProxy at the server, so each test saves the previous proxy and
 * restores it in a finally block. Download fetches sites and then levels into temporary holding
 * structures, and only then copies them into the database tables. The tests vary the served data
 * file, the thread culture and the width of the study area, and check which sites and readings are
 * kept and how they are flagged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using ESRI.ArcGIS.Geodatabase;
using NWISWeb;
using Xunit;

namespace HObO.Tests
{
    /// <summary>
    /// Jobs 4 and 5: NWIS sites and levels downloaded from the stand-in of the web service (run
    /// here as the HTTP proxy, as the README starts it) or imported from saved XML.
    /// </summary>
    public class NWISTests
    {
        /// <summary>
        /// Folder of the default data file; the study-area shapefile and the sample XML are looked
        /// up beside it.
        /// </summary>
        static readonly string Here = Path.GetDirectoryName(NWISWebServer.DefaultDataFile);
        /// <summary>Runs the download as the main window's Get NWIS web data does, with a new
        /// downloader each time (each takes over the trace file).</summary>
        static IFeatureClass Download(string db, bool levels = true)
        {
            HObOGetNWISData nwis = new HObOGetNWISData();
            HObODataBase hdb = new HObODataBase();
            // The temporary feature class and table only hold what GetSites and GetWL fetch; the
            // Update calls copy that into the database's own tables afterwards.
            IFeatureClass sites = hdb.MkTempNWISSiteFC(db);
            ITable wls = hdb.MkTempNWISWLTable(db);
            using (Dialogs d = new Dialogs())
            using (frmInfo info = new frmInfo())
            {
                Assert.True(nwis.GetSites(hdb.GetStudyArea(db), sites, info));
                // Each step returns false on failure, so the && chain stops at the first failing
                // step and the assertion fails without running the later updates. With levels
                // false, only sites are fetched and nothing reaches the database tables.
                if (levels)
                    Assert.True(nwis.GetWL(sites, wls, info) && hdb.UpdateNWISSites(db, sites, info) && hdb.UpdateNWISWLs(db, wls, info));
                // No dialog may have been closed during the run; the observation tests show an
                // error message landing in this list, so any message here fails the download.
                Assert.Empty(d.Closed);
            }
            return sites;
        }

        static NWISWebServer Serve(string dataFile)
        {
            // The proxy URL below is built from server.Port after Start, not from the 0 passed
            // here.
            NWISWebServer server = new NWISWebServer(dataFile, 0);
            server.Start();
            // Routes every WebRequest in the process, including those made by the code under test,
            // through the local server; callers must put the old proxy back.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
            return server;
        }

        /// <summary>Each row's fields, space-separated, sorted.</summary>
        static List<string> Rows(string db, string table, params string[] fields)
        {
            ITable t = TestDb.Workspace(db).OpenTable(table);
            List<string> rows = new List<string>();
            // A null filter matches every row. The false argument asks for a non-recycling cursor,
            // so each IRow stays valid while its values are read.
            ICursor c = t.Search(null, false);
            for (IRow r = c.NextRow(); r != null; r = c.NextRow())
                rows.Add(string.Join(" ", Array.ConvertAll(fields, f => r.get_Value(t.FindField(f)).ToString())));
            // The ordinal sort makes the list independent of storage order and culture, so it can
            // be compared with a fixed sorted array.
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }

        [Fact]
        public void DownloadKeepsAreaSitesWithLevelsAndFlagsChangedReadingsOnTheNextRun()
        {
            // The data file is copied into a fresh folder because this test rewrites it between
            // the two downloads.
            string data = Path.Combine(TestDb.Folder(), "nwis-data.txt");
            File.Copy(NWISWebServer.DefaultDataFile, data);
            string db = TestDb.New(Path.Combine(Here, "studyarea.shp"));
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (Serve(data))
                try
                {
                    Download(db);
                    string[] inside = { "350148106381501", "350412106431201", "350815106474001", "351012106352001" };
                    // Both the wells table and the raw site table end up with the same four IDs,
                    // the sites that lie inside the study area.
                    Assert.Equal(inside, Rows(db, "HObOWells", "WellID"));
                    Assert.Equal(inside, Rows(db, "HObONWISWSites", "SiteID"));
                    List<string> wl = Rows(db, "HObOWL", "UID", "PrimaryFlag");
                    // The 17 readings split into 13 NEW and 4 NST; two of the NST readings are
                    // named explicitly.
                    Assert.Equal(17, wl.Count);
                    Assert.Equal(13, wl.FindAll(r => r.EndsWith(" NEW")).Count);
                    Assert.Contains("350412106431201_20040121_0930 NST", wl);
                    Assert.Contains("351012106352001_19910115_1130 NST", wl);
                    Assert.Equal(4, wl.FindAll(r => r.EndsWith(" NST")).Count);
                    Assert.Equal(17, Rows(db, "HObONWISWWLs", "UID").Count);

                    // Changes one served reading at the 1100 time stamp from 619.22 to 620.00, so
                    // the second download sees a different value for a reading already stored.
                    File.WriteAllText(data, File.ReadAllText(data).Replace("1100\t619.22", "1100\t620.00"));
                    Download(db);
                    Assert.Equal(inside, Rows(db, "HObOWells", "WellID"));
                    wl = Rows(db, "HObOWL", "UID", "PrimaryFlag", "WaterLevelDep");
                    // After the second run there are 18 rows. The stored NEW row keeps 619.22, and
                    // one CHK row holds the new value, printed as 620. The raw level table stays
                    // at 17.
                    Assert.Equal(18, wl.Count);
                    Assert.Equal(new[] { "350412106431201_20100202_1100 CHK 620" }, wl.FindAll(r => r.Contains(" CHK ")));
                    Assert.Contains("350412106431201_20100202_1100 NEW 619.22", wl);
                    Assert.Equal(17, Rows(db, "HObONWISWWLs", "UID").Count);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
        }

        /// <summary>
        /// On a comma-decimal machine, with a site whose begin date is a year alone.
        /// </summary>
        [Fact]
        public void DownloadOnACommaDecimalMachineReadsAYearOnlyDate()
        {
            string data = Path.Combine(TestDb.Folder(), "nwis-data.txt");
            // Puts the year 1978 into the empty begin-date field that follows that elevation text,
            // so one site's begin date is a year alone; it is expected back as 19780101.
            File.WriteAllText(data, File.ReadAllText(NWISWebServer.DefaultDataFile)
                .Replace("4952.60\tNGVD29\t150\t\t", "4952.60\tNGVD29\t150\t\t1978"));
            string db = TestDb.New(Path.Combine(Here, "studyarea.shp"));
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // The culture is saved so it can be restored in the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (Serve(data))
                try
                {
                    // German culture uses a comma as its decimal separator, so any parsing that
                    // relies on the current culture would misread values such as 612.4.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    Download(db);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    WebRequest.DefaultWebProxy = proxy;
                }
            // Each row reads "SiteID WLBegin". The IDs are 15 characters long, so Substring(0, 16)
            // keeps the ID and the space, and the rest is parsed as a date and reformatted. This
            // runs after the culture has been restored.
            Assert.Equal(new[] { "350148106381501 19780101", "350412106431201 19950314", "350815106474001 20010320", "351012106352001 19820119" },
                Rows(db, "HObONWISWSites", "SiteID", "WLBegin").ConvertAll(r => r.Substring(0, 16) + DateTime.Parse(r.Substring(16)).ToString("yyyyMMdd")));
            List<string> wl = Rows(db, "HObOWL", "UID", "WaterLevelDep");
            Assert.Equal(17, wl.Count);
            Assert.Contains("350412106431201_19950314_1015 612.4", wl);
        }

        /// <summary>Two degrees wide, 0.3 tall: asked for in tiles, each answer closed (Mono keeps two connections per host).</summary>
        [Fact]
        public void WideShortStudyAreaIsAskedForInTiles()
        {
            // A west edge of -108.3 makes the box 2.0 degrees wide (-108.3 to -106.3) and 0.3 tall
            // (34.95 to 35.25).
            string db = TestDb.New(TestDb.StudyArea(TestDb.Folder(), -108.3));
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (NWISWebServer server = Serve(NWISWebServer.DefaultDataFile))
                try
                {
                    // Only sites are fetched, and five of them fall inside the wider area.
                    Assert.Equal(5, Download(db, false).FeatureCount(null));
                    // More than four requests show that the area was split into tiles instead of
                    // being asked for in one request.
                    Assert.True(server.Requests.Length > 4, server.Requests.Length + " requests");
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
        }

        [Fact]
        public void SavedXmlImportKeepsAreaSitesAndTheirLevels()
        {
            string db = TestDb.New(Path.Combine(Here, "studyarea.shp"));
            // A date given as a year alone is read as the first of January.
            string xml = Path.Combine(Path.GetDirectoryName(db), "nwis.xml");
            // The rewritten copy goes into the database's folder, leaving the sample file
            // untouched.
            File.WriteAllText(xml, File.ReadAllText(Path.Combine(Here, "sample-nwis.xml")).Replace("<WLBegin>1992-05-12<", "<WLBegin>1992<"));
            HObODataBase hdb = new HObODataBase();
            IFeatureClass sites = hdb.MkTempNWISSiteFC(db);
            ITable wls = hdb.MkTempNWISWLTable(db);
            using (Dialogs d = new Dialogs())
            using (frmInfo info = new frmInfo())
            {
                // The import takes the study area and fills the same temporary structures that
                // Download does, so the same two Update calls then copy the results in.
                Assert.True(new HObOGetNWISData().ImportNWISWebXML(xml, hdb.GetStudyArea(db), sites, wls, info));
                Assert.True(hdb.UpdateNWISSites(db, sites, info) && hdb.UpdateNWISWLs(db, wls, info));
                Assert.Empty(d.Closed);
            }
            // Only the two sites inside the area become wells, both flagged NEW.
            Assert.Equal(new[] { "350020106355001 NEW", "350930106412001 NEW" }, Rows(db, "HObOWells", "WellID", "WellFlag"));
            Assert.Equal(new DateTime(1992, 1, 1), DateTime.Parse(TestDb.Values(db, "HObONWISWSites", "WLBegin", "SiteID = '350930106412001'")[0]));
            // All five readings of those two sites are kept, three flagged NEW and two NST, and
            // each UID is built as the site ID, the date and the time.
            Assert.Equal(new[] { "350020106355001_19980811_1400 NEW 8.75", "350020106355001_20110809_1330 NST 10.2",
                "350930106412001_19920512_1030 NEW 25.4", "350930106412001_20030520_0915 NST 27.1", "350930106412001_20150505_1100 NEW 29.85" },
                Rows(db, "HObOWL", "UID", "PrimaryFlag", "WaterLevelDep"));
        }
    }
}
