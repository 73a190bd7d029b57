/*
 * Holds one CSV line as an ordered, growable list of cell strings, with index-checked and
 * unchecked accessors and a join back to text.
 */
using System.Collections.Generic;

namespace RalvoRo
{
    public class CsvRow
    {
        private List<string> columns = new List<string>();

        /// <summary>
        /// Returns a fresh array copy on every access, so edits to it do not reach the row, and
        /// loops should cache it.
        /// </summary>
        public string[] Columns
        {
            get { return columns.ToArray(); }
        }

        public bool GetColumn(int index, out string content)
        {
            content = string.Empty;
            if (index < 0 || index >= columns.Count)
            {
                return false;
            }
            content = columns[index];
            return true;
        }

        public void AddColumn(string column)
        {
            columns.Add(column);
        }

        /// <summary>
        /// Unlike GetColumn, this does no bounds check: an index outside 0..Length-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetColumn(int index, string column)
        {
            columns[index] = column;
        }

        public int GetColumnIndex(string column)
        {
            return columns.IndexOf(column);
        }

        public bool ContainValue(string column)
        {
            return columns.Contains(column);
        }

        public int Length
        {
            get { return columns.Count; }
        }

        /// <summary>
        /// Puts the separator only between cells: ["a","b","c"] with "," gives "a,b,c", and an
        /// empty row gives "".
        /// </summary>
        public string ToString(string seperator)
        {
            string content = string.Empty;
            for (int i = 0; i < columns.Count; i++)
            {
                if (i != 0)
                {
                    content += seperator;
                }
                content += columns[i];
            }
            return content;
        }
    }
}
