/*
 * Checks HObOTextFileReader on small delimited files written to temporary files. Header names lose
 * their quotes, each column gets a type and width from its data, and GetRow returns one row per
 * call as a name-keyed lookup until it returns null. A line with the wrong field count ends the
 * reading and raises dialogs.
 */
using System.Collections;
using System.IO;
using HObOFileReader;
using Xunit;

namespace HObO.Tests
{
    public class TextFileReaderTests
    {
        static string Write(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void TypesColumnsAndReadsRowsFromTheFirstDataLine()
        {
            // Expected column types: Depth is Double because of 2.5, Count is Int despite a blank,
            // Name is String with width 10 from "South well", and Blank is Unknown because every
            // value is empty.
            string path = Write("\"ID\",Depth,Count,Date,Name,Blank\n" +
                "A1,3,1,2001-05-01,North,\n" +
                "A2,2.5,,2001-06-01,South well,\n" +
                "A3,4,7,2001-07-01,X,\n");
            HObOTextFileReader reader = new HObOTextFileReader(path, ",");
            Assert.True(reader.HasField("ID"));
            Assert.False(reader.HasField("\"ID\""));
            ArrayList types = reader.FieldTypes();
            Assert.Equal(FieldType.String, ((HObOFieldType)types[0]).FieldType);
            Assert.Equal(FieldType.Double, ((HObOFieldType)types[1]).FieldType);
            Assert.Equal(FieldType.Int, ((HObOFieldType)types[2]).FieldType);
            Assert.Equal(FieldType.Date, ((HObOFieldType)types[3]).FieldType);
            Assert.Equal(FieldType.String, ((HObOFieldType)types[4]).FieldType);
            Assert.Equal(10, ((HObOFieldType)types[4]).MaxFieldWidth);
            Assert.Equal(FieldType.Unknown, ((HObOFieldType)types[5]).FieldType);
            // Each GetRow call moves one line on: A1's ID, then A2's Depth, then A3's Count, then
            // null.
            Assert.Equal("A1", reader.GetRow()["ID"]);
            Assert.Equal("2.5", reader.GetRow()["Depth"]);
            Assert.Equal("7", reader.GetRow()["Count"]);
            Assert.Null(reader.GetRow());
        }

        [Fact]
        public void MalformedLineEndsTheReading()
        {
            // The second data line has three fields against two headers, and the third puts "x" in
            // the Level column.
            string path = Write("ID\tLevel\nA1\t3\nA2\t4\textra\nA3\tx\n");
            using (Dialogs dialogs = new Dialogs())
            {
                HObOTextFileReader reader = new HObOTextFileReader(path, "\t");
                // Level is still typed Int although A3 holds x, since reading stops at the
                // malformed A2 line.
                Assert.Equal(FieldType.Int, ((HObOFieldType)reader.FieldTypes()[1]).FieldType);
                Assert.Equal("A1", reader.GetRow()["ID"]);
                Assert.Null(reader.GetRow());
                // Two dialogs are raised in all while reading this file.
                Assert.Equal(2, dialogs.Closed.Count);
            }
        }
    }
}
