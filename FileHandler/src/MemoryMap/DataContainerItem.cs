using System.Collections.Generic;
using System.Xml.Serialization;

namespace FileHandler.MemoryMap
{
    /// <summary>
    /// One field of a data container: Count elements of Size bytes each, starting at Addr.
    /// </summary>
    public class DataContainerItem
    {
        public string Identifier { get; set; }

        /// <summary>
        /// Display name of the field.
        /// </summary>
        public string AddresName { get; set; }

        public string Description { get; set; }

        public int Addr { get; set; }

        public int Size { get; set; }

        public int Count { get; set; }

        public string Type { get; set; }

        public AccessType Access { get; set; }

        public string Unit { get; set; }

        public double? Min { get; set; }

        public double? Max { get; set; }

        public double ConversionFactor { get; set; }

        public double ConversionOffset { get; set; }

        /// <summary>
        /// Named values the field can take; empty for free values.
        /// </summary>
        [XmlArrayItem("Value")]
        public List<ValueListItem> ValueList { get; set; } = new List<ValueListItem>();

        /// <summary>
        /// Memory bank number of the container holding the field.
        /// </summary>
        [XmlIgnore]
        public int DC { get; internal set; }

        /// <summary>
        /// Name of the container holding the field.
        /// </summary>
        [XmlIgnore]
        public string DCName { get; internal set; }
    }

    public class ValueListItem
    {
        public string SValue { get; set; }

        public string SText { get; set; }
    }

    public enum AccessType
    {
        ReadWrite,
        ReadOnly
    }
}
