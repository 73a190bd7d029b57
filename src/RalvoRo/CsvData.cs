using System.Collections.Generic;

namespace RalvoRo
{
    public class CsvData
    {
        private List<CsvRow> rows = new List<CsvRow>();

        public CsvRow[] Rows
        {
            // Returns a new copy on every call, as CsvRow.Columns does.
            get { return rows.ToArray(); }
        }

        public void AddRow(CsvRow row)
        {
            rows.Add(row);
        }

        public string[] ToString(string seperator)
        {
            // One line a row.
            string[] lines = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                lines[i] = rows[i].ToString(seperator);
            }
            return lines;
        }
    }
}
