/*
 * Reads a small CSV file, maps a data row onto a record by its header names, writes the data back
 * and reads it again. A second test feeds hand-built rows to check empty cells, the spellings
 * accepted for bools, and a field type the deserializer refuses. The Row helper builds a CsvRow
 * from literal cells, so the deserializer can be tested without a file.
 */
using System;
using System.IO;
using System.Text;
using RalvoRo;
using Xunit;

public class CsvTests
{
#pragma warning disable CS0649
    class Record
    {
        public int id;
        public string name;
        public bool enabled;
        /// <summary>
        /// Private, yet the test expects the "weight" column to fill it and reads it back through
        /// Weight.
        /// </summary>
        private float weight;

        public float Weight { get { return weight; } }
    }

    class DatedRecord
    {
        public DateTime when;
    }
#pragma warning restore CS0649

    static CsvRow Row(params string[] cells)
    {
        CsvRow row = new CsvRow();
        foreach (string cell in cells)
        {
            row.AddColumn(cell);
        }
        return row;
    }

    [Fact]
    public void ReadDeserializeAndWriteBack()
    {
        string path = Path.GetTempFileName();
        // The padded " 7 " and the blank line are there on purpose. The test expects three rows,
        // so the blank line is dropped, and the written copy expects "7" without the padding.
        File.WriteAllLines(path, new[] { "id,name,enabled,weight", " 7 ,Lamp,true,1.5", "", "8,Bulb,0,2" });
        CsvData data = CSVReader.ReadDataFromCsv(path, Encoding.UTF8, ",");

        // Rows[0] is the header, so Rows[1] is the first record, mapped by column name.
        Record record = CsvDeserializer.Deserialize<Record>(data.Rows[0], data.Rows[1]);
        Assert.Equal(3, data.Rows.Length);
        Assert.Equal(7, record.id);
        Assert.Equal("Lamp", record.name);
        Assert.True(record.enabled);
        Assert.Equal(1.5f, record.Weight);

        string copy = Path.GetTempFileName();
        Assert.True(CsvWriter.WriteDataToCsv(copy, data, Encoding.UTF8, ","));
        Assert.Equal(new[] { "id,name,enabled,weight", "7,Lamp,true,1.5", "8,Bulb,0,2" }, File.ReadAllLines(copy));
        // After the round trip, a second read must print the same text as the first.
        Assert.Equal(data.ToString(","), CSVReader.ReadDataFromCsv(copy, Encoding.UTF8, ",").ToString(","));
        File.Delete(path);
        File.Delete(copy);
        // The file has just been deleted, so a missing file must give null rather than throw.
        Assert.Null(CSVReader.ReadDataFromCsv(path, Encoding.UTF8, ","));
    }

    [Fact]
    public void DeserializerParsesEmptyCellsBoolsAndRefusesUnknownTypes()
    {
        CsvRow title = Row("id", "name", "enabled", "weight", "extra");
        // The "extra" column has no matching field and must be ignored. Empty cells must give
        // defaults, with name as "" rather than null.
        Record empty = CsvDeserializer.Deserialize<Record>(title, Row("", "", "", "", ""));
        Assert.Equal(0, empty.id);
        Assert.Equal("", empty.name);
        Assert.False(empty.enabled);
        Assert.Equal(0f, empty.Weight);

        Assert.True(CsvDeserializer.Deserialize<Record>(title, Row("1", "a", "TRUE", "0", "")).enabled);
        Assert.False(CsvDeserializer.Deserialize<Record>(title, Row("1", "a", "False", "0", "")).enabled);
        // "2" reads as true and "0" as false, so digits count as bools, while "yes" must throw
        // FormatException.
        Assert.True(CsvDeserializer.Deserialize<Record>(title, Row("1", "a", "2", "0", "")).enabled);
        Assert.False(CsvDeserializer.Deserialize<Record>(title, Row("1", "a", "0", "0", "")).enabled);
        Assert.Throws<FormatException>(() => CsvDeserializer.Deserialize<Record>(title, Row("1", "a", "yes", "0", "")));

        // DateTime has no parser, so a plain Exception naming the problem is expected.
        Exception unknown = Assert.Throws<Exception>(() => CsvDeserializer.Deserialize<DatedRecord>(Row("when"), Row("2026-12-14")));
        Assert.Contains("unknown record item type", unknown.Message);
    }
}
