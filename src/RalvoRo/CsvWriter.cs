/*
 * Writes CsvData to a file, one line per element of CsvData.ToString(seperator), replacing any
 * existing file; it returns false only for null data, and I/O errors propagate as exceptions.
 */
using System.IO;
using System.Text;

namespace RalvoRo
{
    public static class CsvWriter
    {
        public static bool WriteDataToCsv(string csvPath, CsvData csvData, Encoding encoding, string seperator)
        {
            if (csvData == null)
            {
                return false;
            }

            // initial
            if (File.Exists(csvPath))
            {
                File.Delete(csvPath);
            }

            string[] content = csvData.ToString(seperator);
            File.WriteAllLines(csvPath, content , encoding);
            return true;
        }

    }
}
