using System.Collections.Generic;
using System.Xml.Serialization;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Handler class for saving Dali settings in OEM
    /// </summary>
    public class DaliSettings
    {
        /// <summary>
        /// Works like SaveData.FileVersion: save always writes DaliSettingsVersion and load stores
        /// the file's value in Version.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            get
            {
                return DaliSettingsVersion;
            }
            set
            {
                Version = value;
            }
        }

        [XmlIgnore]
        public int Version { get; set; }

        /// <summary>
        /// Kept as text, so no range check is applied here.
        /// </summary>
        public string ShortAddress { get; set; }

        public Groups Groups { get; set; } = new Groups();

        [XmlIgnore]
        public static readonly int DaliSettingsVersion = 1;
    }

    /// <summary>
    /// Handler class for saving Dali groups in OEM
    /// </summary>
    public class Groups
    {
        public string Status { get; set; }

        /// <summary>
        /// Each entry is written as its own repeated Group element, with no wrapping list element.
        /// </summary>
        [XmlElement("Group")]
        public List<string> Group { get; set; } = new List<string>();
    }
}
