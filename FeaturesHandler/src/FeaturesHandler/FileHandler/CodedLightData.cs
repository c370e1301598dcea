using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace FeaturesHandler.FileHandler
{
    /// <summary>
    /// Class holds the tuned data.
    /// </summary>
   public class CodedLightData
   {
        /// <summary>
        /// This is the format version always written to files; the version read from a file is kept
        /// separately in FileVersion.
        /// </summary>
        const int VERSION = 1;

        /// <summary>
        /// The getter always gives the VERSION constant, so serializing always writes 1. The setter
        /// sends the value read from a file into FileVersion, which lets a loaded file's version be
        /// checked without changing what is saved.
        /// </summary>
        [XmlAttribute]
        public int Version { get { return VERSION; } set { this.FileVersion = value; } }

        /// <summary>
        /// FileVersion is not written itself; it is only filled in through the Version setter when
        /// a file is read.
        /// </summary>
        [XmlIgnore]
        public int FileVersion { get; set; }
        public GenericInfo GenericInfo { get; set; }
        public List<ConfigData> PwmConfig { get; set; }
    }

    /// <summary>
    /// Class holds the generic information.
    /// </summary>
    public class GenericInfo
    {
        /// <summary>
        /// The XML element name differs in case from the property, so renaming the property must
        /// keep this attribute or old files will not load.
        /// </summary>
        [XmlElement("CalibratedLEDCurrent")]
        public UInt16 CalibratedLedCurrent { get; set; }
        public UInt16 RefVoltage { get; set; }
    }
    /// <summary>
    /// Class holds the configurations.
    /// </summary>
    public class ConfigData
    {
        public byte DimLevel { get; set; }
        public UInt16 DutyCycleAvg { get; set; }
        /// <summary>
        /// Each ConfigData has one PwmOffsetFrom per source state, M1, Mh, Pz, Ph and P1, giving a
        /// five-by-five table of signed offsets at this DimLevel.
        /// </summary>
        public PwmOffsetFrom PwmOffsetFromM1 { get; set; }
        public PwmOffsetFrom PwmOffsetFromMh { get; set; }
        public PwmOffsetFrom PwmOffsetFromPz { get; set; }
        public PwmOffsetFrom PwmOffsetFromPh { get; set; }
        public PwmOffsetFrom PwmOffsetFromP1 { get; set; }
    }

    /// <summary>
    /// Class holds the values for pwm offset from various states.
    /// </summary>
    public class PwmOffsetFrom
    {
        /// <summary>
        /// These values are signed, so offsets can be negative; Int16 limits them to the range
        /// -32768 to 32767.
        /// </summary>
        public Int16 PwmOffsetToM1 { get; set; }
        public Int16 PwmOffsetToMh { get; set; }
        public Int16 PwmOffsetToPz { get; set; }
        public Int16 PwmOffsetToPh { get; set; }
        public Int16 PwmOffsetToP1 { get; set; }
    }

}
