/*
 * Builds databases with the TestDb helper and checks the database class against them. The first
 * test creates a database from a study-area shapefile, fills its lookup and projection tables and
 * reads the study area back. The second round-trips the primary lookup table through a grid,
 * colours included, and checks that a bad edit is refused. The third checks that clean-up drops
 * only the temporary datasets.
 */
using System.Drawing;
using System.IO;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using TenTec.Windows.iGridLib;
using Xunit;

namespace HObO.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void NewDatabaseFromAStudyAreaShapefile()
        {
            string folder = TestDb.Folder();
            string shp = TestDb.StudyArea(folder);
            string db = Path.Combine(folder, "new.mdb");
            HObODataBase hdb = new HObODataBase();
            Assert.True(hdb.IsThisPolygon(shp));
            Assert.False(hdb.IsThisPolygon(Path.Combine(folder, "none.shp")));
            // The second call at the same path must return false, so CreateNewDB refuses a path
            // that already holds a database.
            Assert.True(hdb.CreateNewDB(db, shp));
            Assert.False(hdb.CreateNewDB(db, shp));
            Assert.True(hdb.POPULATE_LUT(db));
            Assert.True(hdb.PopulateProjectionInfo(db));
            // Validity is checked only after the lookup and projection tables have been filled.
            Assert.True(hdb.IsValidHObODB(db));

            IFeatureClass area = hdb.GetStudyArea(db);
            Assert.Equal(1, area.FeatureCount(null));
            IEnvelope extent = ((IGeoDataset)area).Extent;
            // Coordinates come back as doubles, so they are compared to six decimal places.
            Assert.Equal(-106.8, extent.LowerLeft.X, 6);
            Assert.Equal(35.25, extent.UpperRight.Y, 6);
            Assert.Equal(6, TestDb.Workspace(db).OpenTable("HObOProjectionInfo").RowCount(null));
            Assert.Equal(2, TestDb.Workspace(db).OpenTable("HObOWellsLUT").RowCount(null));

            // An empty personal geodatabase made straight through the workspace factory has none
            // of the program's tables, so it must not pass the validity check.
            string other = Path.Combine(folder, "other.mdb");
            IPropertySet props = new PropertySet();
            new AccessWorkspaceFactory().Create(folder, "other.mdb", props, 0);
            Assert.False(hdb.IsValidHObODB(other));
        }

        [Fact]
        public void LookupTableEditedInTheGridIsSavedWithItsColour()
        {
            string db = TestDb.New();
            HObODataBase hdb = new HObODataBase();
            iGrid grid = new iGrid();
            // Column 0 holds the code, column 1 the description, and column 2 shows the colour as
            // the cell's back colour; row 1 is expected to hold NST.
            Assert.True(hdb.Populate_LUTGrid(db, HObOLUTableType.Primary, grid));
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("NST", grid.Cells[1, 0].Value);
            Assert.Equal(Color.FromArgb(200, 100, 100).ToArgb(), grid.Cells[1, 2].BackColor.ToArgb());

            // The new row becomes the third of three after the save and reread, with its
            // description and colour intact.
            iGRow row = grid.Rows.Add();
            row.Cells[0].Value = "GOD";
            row.Cells[1].Value = "Good reading";
            row.Cells[2].BackColor = Color.FromArgb(10, 200, 30);
            Assert.True(hdb.Update_LUT_from_Grid(db, HObOLUTableType.Primary, grid));

            iGrid reread = new iGrid();
            Assert.True(hdb.Populate_LUTGrid(db, HObOLUTableType.Primary, reread));
            Assert.Equal(3, reread.Rows.Count);
            Assert.Equal("Good reading", reread.Cells[2, 1].Value);
            Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), reread.Cells[2, 2].BackColor.ToArgb());

            // A code too long or a cell left empty: nothing is saved, and the table stays whole.
            using (Dialogs d = new Dialogs())
            {
                // GOOD has four letters where the other codes have three.
                reread.Cells[2, 0].Value = "GOOD";
                Assert.False(hdb.Update_LUT_from_Grid(db, HObOLUTableType.Primary, reread));
                reread.Cells[2, 0].Value = "GOD";
                reread.Cells[1, 1].Value = null;
                Assert.False(hdb.Update_LUT_from_Grid(db, HObOLUTableType.Primary, reread));
                // A refused save opens no modal box.
                Assert.Empty(d.Closed);
            }
            // The reread comes from the database, so the GOOD code and the emptied cell left in
            // the grid are discarded.
            Assert.True(hdb.Populate_LUTGrid(db, HObOLUTableType.Primary, reread));
            Assert.Equal(3, reread.Rows.Count);
            Assert.Equal("GOD", reread.Cells[2, 0].Value);

            // Loading the secondary table into the same grid gives two columns, so the column
            // layout is rebuilt for each table type.
            Assert.True(hdb.Populate_LUTGrid(db, HObOLUTableType.Secondary, reread));
            Assert.Equal(2, reread.Cols.Count);
        }

        [Fact]
        public void CleanUpDropsTemporaryTablesOnly()
        {
            string db = TestDb.New();
            HObODataBase hdb = new HObODataBase();
            // Both temporary datasets are made before clean-up, and the feature class name is
            // expected to start with TMP.
            string tmpfc = ((IDataset)hdb.MkTempNWISSiteFC(db)).Name;
            string tmptable = ((IDataset)hdb.MkTempNWISWLTable(db)).Name;
            Assert.StartsWith("TMP", tmpfc);
            Assert.True(hdb.CleanUpDB(db));

            IWorkspace ws = new AccessWorkspaceFactory().OpenFromFile(db, 0);
            IEnumDatasetName names = ws.get_DatasetNames(esriDatasetType.esriDTAny);
            int count = 0;
            // Every remaining dataset name is walked; none may contain TMP, and 16 must remain.
            for (IDatasetName name = names.Next(); name != null; name = names.Next())
            {
                Assert.DoesNotContain("TMP", name.Name);
                count++;
            }
            Assert.Equal(16, count);
            Assert.True(hdb.IsValidHObODB(db));
        }
    }
}
