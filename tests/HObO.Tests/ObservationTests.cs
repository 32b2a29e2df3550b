/*
 * Drives frmObservation through its private controls and its process-button handler, then checks
 * the saved observation name and the CSV the form writes. The first test seeds two wells and five
 * readings, selects only NEW readings and gives two yearly periods. It expects one output line for
 * each well and period that has readings, with count, min, mean, max and standard deviation. The
 * second test gives a period tag too long to save and expects one error dialog, no saved name and
 * no output file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace HObO.Tests
{
    public class ObservationTests
    {
        [Fact]
        public void DefinitionSavedByTheFormWritesOneLinePerWellAndPeriod()
        {
            string db = TestDb.New();
            // AddWell gives both wells a TopOfPerf of 100 and a BottomOfPerf of 150, which the
            // output checks below expect.
            TestDb.AddWell(db, "W1", "Well one", -106.5, 35.1, "NEW");
            TestDb.AddWell(db, "W2", "Well two", -106.6, 35.0, "NEW");
            TestDb.AddReading(db, "U1", "W1", new DateTime(2001, 3, 1), 10, "NEW");
            TestDb.AddReading(db, "U2", "W1", new DateTime(2001, 6, 1), 14, "NEW");
            // U3 is flagged NST, so it is left out once only the NEW flag is checked.
            TestDb.AddReading(db, "U3", "W1", new DateTime(2001, 9, 1), 30, "NST");
            TestDb.AddReading(db, "U4", "W2", new DateTime(2001, 4, 1), 20, "NEW");
            // U5 falls in 2004, outside both periods, so W2 has only U4 in period A.
            TestDb.AddReading(db, "U5", "W2", new DateTime(2004, 4, 1), 25, "NEW");
            string outfile = Path.Combine(Path.GetDirectoryName(db), "obs.csv");

            frmObservation form = new frmObservation(db);
            CheckedListBox flags = FormParts.Get<CheckedListBox>(form, "chklbPrimaryflags");
            // The first flag item begins with "NEW-", so checking item 0 selects the NEW readings
            // only.
            Assert.StartsWith("NEW-", flags.Items[0].ToString());
            flags.SetItemChecked(0, true);
            FormParts.Get<ComboBox>(form, "cboObservationName").Text = "Spring";
            // Each period line is tag, start, end; the output's ObsName joins well and tag, as in
            // W1_A.
            FormParts.Get<RichTextBox>(form, "rtbObservationPeriods").Text = "A,2001-01-01,2002-01-01\nB,2002-01-01,2003-01-01\n";
            FormParts.Get<TextBox>(form, "txtOutFileName").Text = outfile;
            // The private isnewflag is set so that the name is treated as a new definition.
            FormParts.Set(form, "isnewflag", true);
            FormParts.Click(form, "cmdProcess_Click");

            Assert.False(new HObOHOBs().IsNewKey(db, "Spring"));
            string[] lines = File.ReadAllLines(outfile);
            // A header plus W1_A and W2_A; period B (2002) has no readings, so it writes no line.
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("WellID,ObsName,XLocation,YLocation,TopOfPerf,BottomOfPerf,ObsStart,ObsEnd,Cnt_WellID,Min_WaterLevelDep,Ave_WaterLevelDep,Max_WaterLevelDep,SD_WaterLevelDep", lines[0]);
            string[] w1 = lines[1].Split(',');
            Assert.Equal("\"W1\"", w1[0]);
            Assert.Equal("\"W1_A\"", w1[1]);
            Assert.Equal(-106.5, double.Parse(w1[2]), 6);
            Assert.Equal(35.1, double.Parse(w1[3]), 6);
            Assert.Equal("100", w1[4]);
            Assert.Equal("150", w1[5]);
            // W1 in period A has depths 10 and 14: count 2, min 10, mean 12, max 14, and sample SD
            // sqrt(((10-12)^2 + (14-12)^2) / 1) = sqrt(8).
            Assert.Equal("2", w1[8]);
            Assert.Equal("10", w1[9]);
            Assert.Equal("12", w1[10]);
            Assert.Equal("14", w1[11]);
            Assert.Equal(Math.Sqrt(8), double.Parse(w1[12]), 6);
            Assert.StartsWith("\"W2\",\"W2_A\"", lines[2]);
        }

        [Fact]
        public void DefinitionWhosePeriodsCantBeSavedIsNotProcessed()
        {
            string db = TestDb.New();
            string outfile = Path.Combine(Path.GetDirectoryName(db), "obs.csv");
            frmObservation form = new frmObservation(db);
            FormParts.Get<CheckedListBox>(form, "chklbPrimaryflags").SetItemChecked(0, true);
            FormParts.Get<TextBox>(form, "txtOutFileName").Text = outfile;
            FormParts.Get<ComboBox>(form, "cboObservationName").Text = "Autumn";
            FormParts.Set(form, "isnewflag", true);
            // A tag longer than ten characters: the periods can't be saved (the error is shown).
            FormParts.Get<RichTextBox>(form, "rtbObservationPeriods").Text = "LongerThanTen,2001-01-01,2002-01-01\n";
            using (Dialogs d = new Dialogs())
            {
                FormParts.Click(form, "cmdProcess_Click");
                // Exactly one dialog, the error about the periods.
                Assert.Single(d.Closed);
            }
            // The name stays new and no file is written, so nothing was processed.
            Assert.True(new HObOHOBs().IsNewKey(db, "Autumn"));
            Assert.False(File.Exists(outfile));
        }
    }
}
