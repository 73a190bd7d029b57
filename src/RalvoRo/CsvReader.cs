/*
 * Loads a delimited text file into a CsvData of CsvRow objects, one row per non-empty line, with
 * every cell trimmed. A missing or unreadable file is logged and, like an empty file, yields null.
 */
using System.IO;
using System;
using System.Text;
using UnityEngine;

namespace RalvoRo
{
    public static class CSVReader
    {

        public static CsvData ReadDataFromCsv(string csvPath, Encoding encoding, string seperator)
        {

            var lines = ReadLines(csvPath, encoding);
            if (lines == null || lines.Length <= 0)
            {
                return null;
            }

            CsvData csvData = new CsvData();
            foreach (var line in lines)
            {
                if (string.IsNullOrEmpty(line))
                {
                    continue;
                }

                // prepare the data
                var columns = line.Split(seperator.ToCharArray());
                if (columns.Length <= 0)
                {
                    continue;
                }

                CsvRow row = new CsvRow();
                for (int i = 0; i < columns.Length; i++)
                {
                    row.AddColumn(columns[i].Trim());
                }
                csvData.AddRow(row);
            }

            return csvData;
        }

        /// <summary>
        /// 按行读取CSV文件
        /// </summary>
        /// <param name="csvPath"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        private static string[] ReadLines(string csvPath, Encoding encoding)
        {
            // Exceptions from reading, such as a locked file or a bad path, are logged and turned
            // into null rather than propagated.
            string[] lines;
            if (File.Exists(csvPath))
            {
                try
                {
                    lines = File.ReadAllLines(csvPath, encoding);
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat("[CsvReader] read csv file: {0}, exception: {1}", csvPath, e.Message);
                    lines = null;
                }
            }
            else
            {
                Debug.LogWarningFormat("[CsvReader] csv file does not exist: {0}.", csvPath);
                return null;
            }
            return lines;
        }
    }
}
