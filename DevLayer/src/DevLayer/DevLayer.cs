/*
 * Models a product list that XmlSerializer reads and writes. The root Products element carries a
 * FileVersion attribute, and one Product element per device sits directly under it with no wrapper
 * element. A device can be looked up by its exact product name and factory firmware version.
 */
namespace DevLayer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    [XmlRoot(ElementName = "Products")]
    public class SupportedDevicesCollection
    {
        public SupportedDevicesCollection()
        {
            // Starts with an empty list, so a lookup on a new instance returns null instead of
            // throwing.
            Items = new List<SupportedDevice>();
        }

        [XmlAttribute(AttributeName = "FileVersion")]
        public string Version
        {
            get; set;
        }

        [XmlElement(ElementName = "Product")]
        public List<SupportedDevice> Items
        {
            get; set;
        }

        public SupportedDevice GetSupportedDevice(string productName, string factoryFirmwareVersion)
        {
            // Both strings must match exactly and case-sensitively. The first match in list order
            // wins, and null is returned when nothing matches.
            return Items.FirstOrDefault(product => product.Name == productName &&
                                           product.Version == factoryFirmwareVersion);
        }
    }

    [Serializable]
    [XmlRoot(ElementName = "Product")]
    public class SupportedDevice
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public SupportedDevice()
        {
        }

        public SupportedDevice(string productShortName, string productName, string version)
        {
            ShortName = productShortName;
            Name = productName;
            Version = version;
        }

        /// <summary>
        /// The short name is written as the Name attribute of Product, while Name below becomes the
        /// ProductName element.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string ShortName
        {
            get; set;
        }

        [XmlElement("ProductName")]
        public string Name
        {
            get; set;
        }

        [XmlElement("FactoryFirmwareVersion")]
        public string Version
        {
            get; set;
        }
    }
}
