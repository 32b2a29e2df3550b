/*
 * Drives the main window as the host map application and a user do. For each test, the constructor
 * fills a database with three wells and five readings and opens it into a new map. Controls and
 * handlers are then reached by reflection. The tests cover the map layers, the checked list filled
 * from a map selection, showing and saving a well, the chart series, the readings grid and reading
 * flags, and setting flags on many wells at once. Dispose fails any test during which a modal box
 * appeared, so a test that expects one clears the list first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Steema.TeeChart;
using TenTec.Windows.iGridLib;
using Xunit;

namespace HObO.Tests
{
    /// <summary>
    /// The jobs of the main window, driven through its controls as the host and a user drive it.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Field initializers run in order, so the box closer is running before the database opens
        /// in the constructor.
        /// </summary>
        readonly Dialogs dialogs = new Dialogs();
        readonly string db = TestDb.New();
        /// <summary>
        /// The window adds its layers to this map.
        /// </summary>
        readonly IMap map = new Map();
        readonly frmHObO form;

        public MainWindowTests()
        {
            // W1 and W2 are flagged NEW and W3 UNU; the common names are what the checked list and
            // combo boxes show.
            TestDb.AddWell(db, "W1", "Well 012A", -106.5, 35.1, "NEW");
            TestDb.AddWell(db, "W2", "Well 003B", -106.6, 35.0, "NEW");
            TestDb.AddWell(db, "W3", "Well 100C", -106.4, 35.2, "UNU");
            // W1 has two NEW readings and one NST; W2 has one NEW reading and one CHK.
            TestDb.AddReading(db, "U1", "W1", new DateTime(2001, 3, 1), 10, "NEW");
            TestDb.AddReading(db, "U2", "W1", new DateTime(2001, 6, 1), 14, "NEW");
            TestDb.AddReading(db, "U3", "W1", new DateTime(2001, 9, 1), 30, "NST");
            TestDb.AddReading(db, "U4", "W2", new DateTime(2001, 4, 1), 20, "NEW");
            // CHK (a changed NWIS reading) has no row in the primary lookup table.
            TestDb.AddReading(db, "U5", "W2", new DateTime(2002, 4, 1), 21, "CHK");
            form = new frmHObO(map, "/maps/study.mxd");
            Assert.True(form.OpenDatabase(db));
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Assert.Empty(dialogs.Closed);
        }

        T Part<T>(string name)
        {
            return FormParts.Get<T>(form, name);
        }

        /// <summary>
        /// Selects the item whose WellID matches; the tests expect the form to show that well once
        /// it is selected.
        /// </summary>
        void PickWell(string wellid)
        {
            ComboBox ids = Part<ComboBox>("cboWellID");
            foreach (SiteObject site in ids.Items)
            {
                if (site.WellID == wellid) { ids.SelectedItem = site; }
            }
        }

        [Fact]
        public void OpeningPutsTheLayersOnTheHostMapAndKeepsTheDocumentPath()
        {
            // The study-area layer comes first and cannot be selected, then the wells layer with a
            // unique-value renderer of two values.
            Assert.Equal(2, map.LayerCount);
            Assert.Equal("HObOStudyArea", map.get_Layer(0).Name);
            Assert.False(((IFeatureLayer)map.get_Layer(0)).Selectable);
            IUniqueValueRenderer renderer = (IUniqueValueRenderer)((IGeoFeatureLayer)map.get_Layer(1)).Renderer;
            Assert.Equal(2, renderer.ValueCount);
            Assert.Equal("Unused site.", renderer.get_Label("UNU"));
            // The map document path is kept in the database; a path of more than a hundred
            // characters must come back unchanged after reopening.
            Assert.Equal("/maps/study.mxd", new HObOMap().GetMXDFile(db));
            string mxd = "/home/hydrology/projects/middle-rio-grande/groundwater-model/maps/" + new string('m', 40) + ".mxd";
            Assert.True(new frmHObO(new Map(), mxd).OpenDatabase(db));
            Assert.Equal(mxd, new HObOMap().GetMXDFile(db));

            // A file that is not a database fails to open with one error box, which is cleared so
            // that Dispose passes; the map keeps its two layers.
            string other = Path.Combine(Path.GetDirectoryName(db), "other.mdb");
            File.WriteAllText(other, "not a database");
            Assert.False(form.OpenDatabase(other));
            Assert.Single(dialogs.Closed);
            dialogs.Closed.Clear();
            Assert.Equal(2, map.LayerCount);
        }

        [Fact]
        public void WellsSelectedInTheHostFillTheCheckedList()
        {
            // With chkCommonName checked, the list shows common names rather than IDs.
            Part<CheckBox>("chkCommonName").Checked = true;
            Part<NumericUpDown>("numSortFrom").Value = 6;
            ((IFeatureSelection)map.get_Layer(1)).SelectFeatures(new QueryFilter { WhereClause = "WellFlag = 'NEW'" }, esriSelectionResultEnum.esriSelectionResultNew, false);
            // Called as a host would call it after a selection; the filter selects only the two
            // NEW wells.
            form.SelectionChanged();
            CheckedListBox wells = Part<CheckedListBox>("clbWells");
            Assert.Equal(new[] { "Well 003B", "Well 012A" }, new[] { wells.Items[0].ToString(), wells.Items[1].ToString() });
            // Wells that come from the selection arrive checked, while the ID and name combo boxes
            // still list all three wells, W3 last.
            Assert.Equal(2, wells.CheckedItems.Count);
            Assert.Equal(3, Part<ComboBox>("cboWellID").Items.Count);
            Assert.Equal("Well 100C", Part<ComboBox>("cboCommonName").Items[2].ToString());
        }

        [Fact]
        public void PickedWellIsShownAndItsEditsSaved()
        {
            PickWell("W1");
            Assert.Equal("5000", Part<TextBox>("txtAlt").Text);
            Assert.Equal("NWISWeb data", Part<TextBox>("txtSource").Text);
            Assert.Equal("New site.", Part<ComboBox>("cboStatus").Text);
            // The source record holds each field name on one line and its value on the next; the
            // source grid shows W1's three readings.
            Assert.Contains("SiteID\nW1\n", Part<RichTextBox>("rtbSourceRecord").Text);
            Assert.Equal(3, Part<iGrid>("gridSource").Rows.Count);
            Part<TextBox>("txtAlt").Text = "5100.5";
            // Index 1 of the status list saves as UNU, as the WellFlag check below shows.
            Part<ComboBox>("cboStatus").SelectedIndex = 1;
            // Three 30-letter words: 61 characters on the first comment line, 30 on the second.
            string word = new string('w', 30);
            Part<RichTextBox>("rtbComments").Text = "Dry in summer\n" + word + " " + word + " " + word;
            FormParts.Click(form, "btnSaveWell_Click");
            Assert.Equal("5100.5", TestDb.Values(db, "HObOWells", "LSAltitude", "WellID = 'W1'")[0]);
            Assert.Equal("UNU", TestDb.Values(db, "HObOWells", "WellFlag", "WellID = 'W1'")[0]);
            // The comment is stored as one row per piece, in order: the short first line whole,
            // then the long line broken at a space.
            Assert.Equal(new[] { "Dry in summer", word + " " + word, word }, TestDb.Values(db, "HObOWellComments", "Comment", "ID = 'W1'"));
        }

        [Fact]
        public void ChartHasALineAndOneSeriesPerFlagWithReadings()
        {
            PickWell("W1");
            TChart chart = Part<TChart>("chart");
            // Series 0 is a line through all three readings, followed by one series per primary
            // flag present: NEW with two points and NST with one. Titles are descriptions until
            // the short legend switches them to codes.
            Assert.Equal(3, chart.Series.Count);
            Assert.IsType<Steema.TeeChart.Styles.Line>(chart.Series[0]);
            Assert.Equal(3, chart.Series[0].Count);
            Assert.Equal("New unflagged data.", chart.Series[1].Title);
            Assert.Equal(2, chart.Series[1].Count);
            Assert.Equal(1, chart.Series[2].Count);
            Part<CheckBox>("chkShortLegend").Checked = true;
            Assert.Equal("NST", chart.Series[2].Title);
        }

        [Fact]
        public void ReadingsTableAndFlagsOfAReading()
        {
            iGrid grid = Part<iGrid>("grid");
            Part<CheckBox>("chkShowWellID").Checked = false;
            PickWell("W1");
            // Row 2 is the NST reading; its depth cell uses NST's lookup colour, and column 7
            // shows NST's description.
            Assert.Equal(3, grid.Rows.Count);
            Assert.False(grid.Cols["WellID"].Visible);
            Assert.False(grid.Cols["UID"].Visible);
            Assert.Equal(Color.FromArgb(200, 100, 100).ToArgb(), grid.Cells[2, 3].ForeColor.ToArgb());
            Assert.Equal("New unflagged data with a water-level status code set.", grid.Cells[2, 7].Value);

            // The secondary code is added to the table before ShowReading, so the secondary list
            // is expected to be read again whenever a reading is shown.
            ITable second = TestDb.Workspace(db).OpenTable("HObOSecondaryLUT");
            IRow code = second.CreateRow();
            code.set_Value(second.FindField("FlagID"), "DRY");
            code.set_Value(second.FindField("Description"), "Well was dry");
            code.Store();
            FormParts.Call(form, "ShowReading", "U1");
            ComboBox prim = Part<ComboBox>("cboPrim");
            Assert.Equal("New unflagged data.", prim.Text);
            // Index 1 of the primary list is NST, and item 0 of the secondary list is the new DRY
            // code.
            prim.SelectedIndex = 1;
            Part<CheckedListBox>("clbSecond").SetItemChecked(0, true);
            Part<RichTextBox>("rtbWLComment").Text = "Pump running";
            FormParts.Click(form, "btnSaveReading_Click");
            Assert.Equal("NST", TestDb.Values(db, "HObOWL", "PrimaryFlag", "UID = 'U1'")[0]);
            Assert.Equal("DRY", TestDb.Values(db, "HObOWL", "SecondaryFlag", "UID = 'U1'")[0]);
            FormParts.Call(form, "ShowReading", "U1");
            // The saved comment comes back with a trailing space.
            Assert.Equal("Pump running ", Part<RichTextBox>("rtbWLComment").Text);
            Assert.True(Part<CheckedListBox>("clbSecond").GetItemChecked(0));

            grid.Cells[1, 7].Value = "New unflagged data with a water-level status code set.";
            // The event args have no public constructor, so they are built by reflection for row
            // 1, column 7. The edit saves U2 as NST, which leaves W1 with no NEW reading, so the
            // chart drops to the line plus one flag series.
            object args = Activator.CreateInstance(typeof(iGAfterCommitEditEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 1, 7 }, null);
            FormParts.Call(form, "grid_AfterCommitEdit", grid, args);
            Assert.Equal("NST", TestDb.Values(db, "HObOWL", "PrimaryFlag", "UID = 'U2'")[0]);
            Assert.Equal(2, Part<TChart>("chart").Series.Count);

            // W2's second reading is flagged CHK, which has no lookup row, and it is drawn in
            // black.
            PickWell("W2");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal(Color.Black.ToArgb(), grid.Cells[1, 3].ForeColor.ToArgb());
        }

        [Fact]
        public void MultiFlagsChangeOnlyTheCheckedWells()
        {
            ((IFeatureSelection)map.get_Layer(1)).SelectFeatures(new QueryFilter(), esriSelectionResultEnum.esriSelectionResultNew, false);
            // An empty filter selects all three wells, so all of them reach the multi-flag form
            // checked.
            form.SelectionChanged();
            // The form starts from the main window's checked wells; all but W1 are then unchecked.
            frmSetMultiFlags multi = new frmSetMultiFlags(db, Part<CheckedListBox>("clbWells").CheckedItems);
            CheckedListBox wells = FormParts.Get<CheckedListBox>(multi, "chklstWells");
            for (int i = 0; i < wells.Items.Count; i++)
            {
                wells.SetItemChecked(i, ((SiteObject)wells.Items[i]).WellID == "W1");
            }
            // Index 1 of each list gives UNU for the well flag and NST for the readings, as the
            // asserts below show.
            FormParts.Get<CheckBox>(multi, "chkNewWellFlag").Checked = true;
            FormParts.Get<ComboBox>(multi, "cboNewWellFlag").SelectedIndex = 1;
            FormParts.Get<CheckBox>(multi, "chkNewWLs").Checked = true;
            FormParts.Get<ComboBox>(multi, "cboPrim").SelectedIndex = 1;
            FormParts.Click(multi, "cmdUpdate_Click");
            // UpdateMultiFlags takes the form and writes the choices made on it. W2 was unchecked,
            // so W2 and its reading U4 keep NEW.
            Assert.True(new HObODataBase().UpdateMultiFlags(db, multi));
            Assert.Equal("UNU", TestDb.Values(db, "HObOWells", "WellFlag", "WellID = 'W1'")[0]);
            Assert.Equal("NEW", TestDb.Values(db, "HObOWells", "WellFlag", "WellID = 'W2'")[0]);
            Assert.Equal("NST", TestDb.Values(db, "HObOWL", "PrimaryFlag", "UID = 'U1'")[0]);
            Assert.Equal("NEW", TestDb.Values(db, "HObOWL", "PrimaryFlag", "UID = 'U4'")[0]);
        }
    }
}
