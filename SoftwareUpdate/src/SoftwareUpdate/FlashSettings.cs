/*
 * Describes a firmware update as an XmlSerializer object tree holding version and creation data,
 * update information, validation rules and the flash parts to write. Constructors create non-null
 * child objects, and the attributes set the element names, attribute names and list layout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SoftwareUpdate
{
    public class FlashSettings
    {
        public FlashSettings()
        {
            Version = 0;
            CreationDate = string.Empty;
            UpdateInformation = new UpdateInformation();
            Validation = new FlashSettingsValidation();
            FlashParts = new List<FlashPart>();
        }

        public byte Version { get; set; }

        public string CreationDate { get; set; }

        public UpdateInformation UpdateInformation { get; set; }

        public FlashSettingsValidation Validation { get; set; }

        /// <summary>
        /// Each part is written as its own FlashPartList element directly under the parent, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("FlashPartList")]
        public List<FlashPart> FlashParts { get; set; }
    }

    public class UpdateInformation
    {
        public string DeviceName { get; set; }

        public byte VersionMajor { get; set; }

        public byte VersionMinor { get; set; }

        public byte VersionPatch { get; set; }

        public ushort Revision { get; set; }

        /// <summary>
        /// Each byte becomes a separate UniqueFlashID element; this list, like Password, is not
        /// created by a constructor and stays null until set.
        /// </summary>
        [XmlElement("UniqueFlashID")]
        public List<byte> UniqueFlashId { get; set; }
    }

    public class FlashSettingsValidation
    {
        public FlashSettingsValidation()
        {
            Access = new ValidationAccess();
            FirmwareSupportedVersions = new List<SupportedVersion>();
            FamilySubTypes = new ValidationTypes();
            FamilyTypes = new ValidationTypes();
        }

        /// <summary>
        /// Serialized as a ManufacturerCode element holding one Code element per byte.
        /// </summary>
        [XmlArrayItem("Code", IsNullable = false)]
        public byte[] ManufacturerCode { get; set; }

        public byte DriverType { get; set; }

        public ValidationTypes FamilyTypes { get; set; }

        public ValidationTypes FamilySubTypes { get; set; }

        [XmlElement("FirmwareSupportedVersion")]
        public List<SupportedVersion> FirmwareSupportedVersions { get; set; }

        public ValidationAccess Access { get; set; }
    }

    public class ValidationTypes
    {
        public bool DontCare { get; set; }

        public byte Value { get; set; }
    }

    public class SupportedVersion
    {
        /// <summary>
        /// Major and minor are written as attributes of each FirmwareSupportedVersion element.
        /// </summary>
        [XmlAttribute("major")]
        public byte Major { get; set; }

        [XmlAttribute("minor")]
        public byte Minor { get; set; }
    }

    public class ValidationAccess
    {
        [XmlElement("Password")]
        public List<byte> Password { get; set; }

        public byte AccessLevel { get; set; }
    }
}
