/*
 * Flattens a tree of feature items into a three-row CSV file of item names, units and values.
 * Nested items are walked recursively into instance builders that Export resets at each call. Only
 * items without children become columns, and only the top-level parent's name is used as a column
 * prefix.
 */
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace WorkflowDataHandler
{
    public class SerializedFeatureItemDataCsvExporter : ISerializedFeatureItemDataExporter
    {
        private const string FILE_EXTENSION = ".csv";
        private const char SEPARATOR = ',';

        /// <summary>
        /// One builder per output row; every cell is appended with a trailing separator, so each
        /// row ends in a comma.
        /// </summary>
        private StringBuilder _nameHeader;
        private StringBuilder _unitHeader;
        private StringBuilder _data;

        public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath)
        {
            _nameHeader = new StringBuilder(string.Empty);
            string file;
            _unitHeader = new StringBuilder(string.Empty);
            
            _data = new StringBuilder(string.Empty);
            // The extension is always appended: "out" becomes "out.csv" and "out.csv" becomes
            // "out.csv.csv".
            file = string.Format("{0}{1}", exportFilePath, FILE_EXTENSION);

            ParseAndAddRaw(string.Empty, serializedFeatureItemDatas);

            // Overwrites any existing file; Encoding.UTF8 makes the writer emit a byte-order mark.
            using (StreamWriter streamWriter = new StreamWriter(file, false, UTF8Encoding.UTF8))
            {
                streamWriter.WriteLine(_nameHeader.ToString());
                streamWriter.WriteLine(_unitHeader.ToString());
                streamWriter.WriteLine(_data.ToString());
                streamWriter.Close();
            }
        }

        // NotImplemented because it is just created for the sake of meet the interface requirement
        public XmlNodeList Export(List<SerializedFeatureItemData> serializedFeatureItemDatas)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Items with no child values become one column each; items with children are descended
        /// into instead of producing a column.
        /// </summary>
        private void ParseAndAddRaw(string prefix, List<SerializedFeatureItemData> serializedFeatureItemDatas)
        {
            foreach (var serializedFeatureItemData in serializedFeatureItemDatas)
            {
                var count = serializedFeatureItemData.ItemValues.Count;

                if (count == 0)
                {
                    string unit = string.Empty;
                    if (!string.IsNullOrEmpty(serializedFeatureItemData.ItemUnit))
                    {
                        unit = serializedFeatureItemData.ItemUnit;
                    }

                    // A top-level leaf such as Power gives the header "Power".
                    if (string.IsNullOrEmpty(prefix))
                    {
                        _nameHeader.Append(serializedFeatureItemData.ItemName + SEPARATOR);
                    }
                    else
                    {
                        _nameHeader.Append(prefix + ": " + serializedFeatureItemData.ItemName + SEPARATOR);
                    }

                    _unitHeader.Append(unit + SEPARATOR);
                    // Values holding a comma, quote or line break are quoted, so the columns that
                    // follow stay aligned.
                    _data.Append(EscapeCsvValue(serializedFeatureItemData.ItemValue) + SEPARATOR);
                }
                else
                {
                    if (string.IsNullOrEmpty(prefix))
                    {
                        ParseAndAddRaw(serializedFeatureItemData.ItemName, serializedFeatureItemData.ItemValues);
                    }
                    else
                    {
                        // The first parent's name is passed down unchanged, so a leaf Min inside
                        // Level inside Dim is headed "Dim: Min".
                        ParseAndAddRaw(prefix, serializedFeatureItemData.ItemValues);
                    }
                }
            }
        }

        /// <summary>
        /// Null becomes an empty cell. Text with a comma, quote or line break is wrapped in quotes
        /// with inner quotes doubled, so a,b becomes "a,b" and say "hi" becomes "say ""hi""".
        /// </summary>
        private static string EscapeCsvValue(object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            if (text.IndexOfAny(new[] { SEPARATOR, '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
