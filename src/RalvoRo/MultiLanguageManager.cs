/*
 * Loads id-to-text pairs once, when the singleton is first used, from a UTF-8 comma-separated file
 * in streaming assets, and answers lookups from that dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace RalvoRo.MultiLanguage
{
    /// <summary>
    /// 多语言文本，读自 StreamingAssets/Configs/Language/MultiLanguage.csv（首行为标题：ID,Text）
    /// </summary>
    public class MultiLanguageManager : Singleton<MultiLanguageManager>
    {
        private static readonly string languagePath = "Configs/Language/MultiLanguage.csv";

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public MultiLanguageManager()
        {
            CsvData data = CSVReader.ReadDataFromCsv(Path.Combine(Application.streamingAssetsPath, languagePath), Encoding.UTF8, ",");
            // A null result is logged and leaves the dictionary empty, so every lookup then gives
            // an empty string.
            if (data == null)
            {
                U3DUtil.LogAppError("MultiLanguageManager language file is null or file not exits. ");
                return;
            }
            CsvRow[] rows = data.Rows;
            // Starts at 1 to pass the header; a row for which GetColumn fails on either column is
            // skipped, and for a repeated id the first row wins.
            for (int i = 1; i < rows.Length; i++)
            {
                string id, text;
                if (rows[i].GetColumn(0, out id) && rows[i].GetColumn(1, out text) && !texts.ContainsKey(id))
                {
                    texts.Add(id, text);
                }
            }
        }

        /// <summary>
        /// 文本id对应的文本，找不到时为空
        /// </summary>
        public string GetStringByID(string id)
        {
            string text;
            texts.TryGetValue(id, out text);
            return text ?? string.Empty;
        }
    }
}
