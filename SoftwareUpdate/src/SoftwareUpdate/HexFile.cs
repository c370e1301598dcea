/*
 * Holds one hex image as its format, file name and text lines; each Data element becomes one entry
 * of the Data list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SoftwareUpdate
{
    public class HexFile
    {
        public HexFileFileType FileType { get; set; }

        public string FileName { get; set; }

        [System.Xml.Serialization.XmlElement("Data")]
        public List<string> Data { get; set; }
    }
}
