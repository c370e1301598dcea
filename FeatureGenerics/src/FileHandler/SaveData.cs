/*
 * Represents a whole saved file: tool type and version attributes, device info, write protection,
 * a list of features and a file version. The copy constructor deep-copies each part through that
 * part's own copy constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FeatureGenerics.DataHandler;

namespace FeatureGenerics.FileHandler
{
    public class SaveData
    {
        public SaveData() { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="saveData">SaveData to copy</param>
        public SaveData(SaveData saveData)
        {
            ToolType = saveData.ToolType;
            ToolVersion = saveData.ToolVersion;
            DeviceInfo = new DeviceInfo(saveData.DeviceInfo);
            OemWriteProtection = new OemWriteProtection(saveData.OemWriteProtection);
            Features = saveData.Features.Select(f => new FeatureData(f)).ToList();
            // Version is copied directly, so the copy keeps the loaded number rather than the
            // current one.
            Version = saveData.Version;
        }

        [XmlAttribute(AttributeName = "ToolType")]
        public string ToolType { get; set; } = "OEM";

        [XmlAttribute(AttributeName = "ToolVersion")]
        public string ToolVersion { get; set; } = "OEM";

        public DeviceInfo DeviceInfo { get; set; } = new DeviceInfo();

        public OemWriteProtection OemWriteProtection { get; set; } = new OemWriteProtection();

        public List<FeatureData> Features { get; set; } = new List<FeatureData>();

        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            // Always writes the current format number, 11, whatever Version holds.
            get
            {
                return SAVE_DATA_VERSION;
            }
            set
            {
                // After loading, Version holds the number read from the file, while FileVersion
                // still reports 11.
                Version = value;
            }
        }

        [XmlIgnore]
        public int Version { get; set; }

        [XmlIgnore]
        public static readonly int SAVE_DATA_VERSION = 11;
    }
}
