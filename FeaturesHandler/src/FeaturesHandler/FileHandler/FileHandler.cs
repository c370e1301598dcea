/*
 * Describes the XML shape of a project file, which XmlSerializer reads and writes. The root
 * element is "PF", and most members map to short element or attribute names. OrderSettings is
 * nested under "os".
 */
using System.Xml.Serialization;

using FeatureGenerics.FileHandler;

namespace FeaturesHandler.FileHandler
{
    [XmlRoot(ElementName = "PF")]
    public class ProjectFile
    {
        [XmlIgnore]
        public const int PROJECT_FILE_VERSION = 0 ;

        /// <summary>
        /// On save, the attribute is always written as PROJECT_FILE_VERSION. On load, the value
        /// read from the file goes into Version, so Version reports the loaded file's version while
        /// written files always carry the constant.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public int FileVersion
        {
            get => PROJECT_FILE_VERSION;
            set => Version = value;
        }
        
        [XmlIgnore]
        public int Version { get; set; }

        [XmlAttribute(AttributeName = "ToolName")]
        public ToolName ToolName { get; set; }

        [XmlAttribute(AttributeName = "ToolVersion")]
        public string ToolVersion { get; set; }

        [XmlElement(ElementName = "os")]
        public OrderSettings OrderSettings { get; set; }

        /// <summary>
        /// With no XmlElement attribute, XmlSerializer uses the property name "SaveData" as the
        /// element name.
        /// </summary>
        public SaveData SaveData { get; set; }

        [XmlElement(ElementName = "ac")]
        public int LanralinCurrent { get; set; }
    }

    public class OrderSettings
    {
        [XmlElement(ElementName = "d12nc")]
        public string Device12Nc { get; set; }

        [XmlElement(ElementName = "p")]
        public string Protocol { get; set; }
        
        /// <summary>
        /// Being uint, the quantity cannot be negative when deserialized; a negative value in the
        /// XML fails to parse.
        /// </summary>
        [XmlElement(ElementName = "q")]
        public uint Quantity { get; set; }

        [XmlElement(ElementName = "cf1")]
        public string CustomField1 { get; set; }

        [XmlElement(ElementName = "cf2")]
        public string CustomField2 { get; set; }
    }
}
