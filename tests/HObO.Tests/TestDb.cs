/*
 * Builds throwaway Access databases for the tests, each in its own temporary folder, and seeds or
 * reads them through ArcObjects. New creates the database from a study-area shapefile, using
 * StudyArea (written with NetTopologySuite) when none is given, then fills lookups and projection
 * info in that order. Workspace opens the file afresh on each call. AddWell and AddReading write
 * both the working table and the matching raw NWIS table, so processing can find the source
 * record. Values returns one field per matched row for spot checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.Geometries;
using Xunit;

namespace HObO.Tests
{
    /// <summary>
    /// Databases for the tests: a study-area box from 106.8 to 106.3 degrees west and 34.95 to
    /// 35.25 north, made the way the main window makes a new database.
    /// </summary>
    static class TestDb
    {
        public static string Folder()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) gives each call its own folder, so
            // tests share no files.
            string folder = Path.Combine(Path.GetTempPath(), "hobo" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string StudyArea(string folder, double west = -106.8)
        {
            // The ring runs up the west edge, across the north, down the east edge and back,
            // repeating the first point to close it. The default west edge gives a box 0.5 by 0.3
            // degrees.
            Coordinate[] ring = { new Coordinate(west, 34.95), new Coordinate(west, 35.25),
                new Coordinate(-106.3, 35.25), new Coordinate(-106.3, 34.95), new Coordinate(west, 34.95) };
            string shp = Path.Combine(folder, "area.shp");
            // A single feature with one NAME attribute is enough for CreateNewDB to read the area.
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] {
                new NetTopologySuite.Features.Feature(new GeometryFactory().CreatePolygon(ring), new NetTopologySuite.Features.AttributesTable { { "NAME", "area" } }) }, shp);
            return shp;
        }

        /// <summary>
        /// A new database from the study-area shapefile given, else from the test box.
        /// </summary>
        public static string New(string shp = null)
        {
            string folder = Folder();
            string db = Path.Combine(folder, "test.mdb");
            HObODataBase hdb = new HObODataBase();
            // Each step returns a bool, and the assertion stops the test at the first step that
            // fails; the later steps need the database made by CreateNewDB.
            Assert.True(hdb.CreateNewDB(db, shp ?? StudyArea(folder)));
            Assert.True(hdb.POPULATE_LUT(db));
            Assert.True(hdb.PopulateProjectionInfo(db));
            return db;
        }

        public static IFeatureWorkspace Workspace(string db)
        {
            // A new workspace is opened on every call, with nothing cached between them.
            return (IFeatureWorkspace)new AccessWorkspaceFactory().OpenFromFile(db, 0);
        }

        /// <summary>
        /// One field of the rows the where clause matches, in table order.
        /// </summary>
        public static List<string> Values(string db, string table, string field, string where)
        {
            ITable t = Workspace(db).OpenTable(table);
            List<string> list = new List<string>();
            // The where clause is passed through as given; the non-recycling cursor keeps each row
            // valid while it is read.
            ICursor cur = t.Search(new QueryFilterClass { WhereClause = where }, false);
            for (IRow row = cur.NextRow(); row != null; row = cur.NextRow())
                list.Add(row.get_Value(t.FindField(field)).ToString());
            return list;
        }

        public static void AddWell(string db, string wellid, string name, double x, double y, string flag)
        {
            IFeatureClass wells = Workspace(db).OpenFeatureClass("HObOWells");
            IFeature well = wells.CreateFeature();
            IPoint point = new PointClass();
            point.PutCoords(x, y);
            well.Shape = point;
            well.set_Value(wells.FindField("WellID"), wellid);
            well.set_Value(wells.FindField("CommonName"), name);
            // Fixed land-surface altitude of 5000 with perforations from 100 to 150; AddReading
            // derives altitudes from the same 5000.
            well.set_Value(wells.FindField("LSAltitude"), 5000.0);
            well.set_Value(wells.FindField("TopOfPerf"), 100.0);
            well.set_Value(wells.FindField("BottomOfPerf"), 150.0);
            well.set_Value(wells.FindField("DataSource"), "NWISW");
            well.set_Value(wells.FindField("WellFlag"), flag);
            well.Store();
            // The raw NWIS record that the well's source names.
            IFeatureClass source = Workspace(db).OpenFeatureClass("HObONWISWSites");
            IFeature site = source.CreateFeature();
            site.Shape = point;
            site.set_Value(source.FindField("SiteID"), wellid);
            site.set_Value(source.FindField("StationID"), name);
            site.Store();
        }

        public static void AddReading(string db, string uid, string wellid, DateTime date, double depth, string flag)
        {
            ITable wl = Workspace(db).OpenTable("HObOWL");
            IRow row = wl.CreateRow();
            row.set_Value(wl.FindField("UID"), uid);
            row.set_Value(wl.FindField("WellID"), wellid);
            row.set_Value(wl.FindField("DateTime"), date);
            row.set_Value(wl.FindField("WaterLevelDep"), depth);
            // Altitude is the land surface minus the depth, as in depth 14 giving 4986.
            row.set_Value(wl.FindField("WaterLevelAlt"), 5000.0 - depth);
            row.set_Value(wl.FindField("DataSource"), "NWISW");
            row.set_Value(wl.FindField("PrimaryFlag"), flag);
            row.set_Value(wl.FindField("OBSWeight"), 1.0);
            row.Store();
            // The raw row shares the UID and WellID, which link it to the working reading.
            ITable source = Workspace(db).OpenTable("HObONWISWWLs");
            row = source.CreateRow();
            row.set_Value(source.FindField("UID"), uid);
            row.set_Value(source.FindField("WellID"), wellid);
            row.set_Value(source.FindField("WLDepth"), depth);
            row.Store();
        }
    }
}
