using System.Collections.Generic;
using System.Xml.Serialization;
using FeatureGenerics.DataHandler;

namespace FeatureGenerics.FileHandler
{
    /// <summary>
    /// Root of a saved configuration file: tool identity, device, write protection and the list of
    /// feature tables.
    /// </summary>
    public class SaveData
    {
        [XmlAttribute(AttributeName = "ToolType")]
        public string ToolType { get; set; } = "OEM";

        [XmlAttribute(AttributeName = "ToolVersion")]
        public string ToolVersion { get; set; } = "OEM";

        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();

        public OemWriteProtection OemWriteProtection { get; set; } = new OemWriteProtection();

        public List<FeatureData> Features { get; set; } = new List<FeatureData>();

        /// <summary>
        /// On save this always writes the current SAVE_DATA_VERSION; on load the file's value lands
        /// in Version, so callers compare Version against SAVE_DATA_VERSION to detect older files.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            get
            {
                return SAVE_DATA_VERSION;
            }
            set
            {
                Version = value;
            }
        }

        [XmlIgnore]
        public int Version { get; set; }

        [XmlIgnore]
        public static readonly int SAVE_DATA_VERSION = 11;
    }
}
