using System.Collections.Generic;
using System.Xml.Serialization;

namespace FileHandler.MemoryMap
{
    /// <summary>
    /// One memory bank of a memory bank file with its fields.
    /// </summary>
    public class DataContainer
    {
        public string Name { get; set; }

        /// <summary>
        /// Shown instead of the name when not empty.
        /// </summary>
        public string Label { get; set; } = string.Empty;

        /// <summary>
        /// Memory bank number: the high byte is the memory bank, the low byte the sub memory bank.
        /// </summary>
        public int DC { get; set; }

        public string DCType { get; set; }

        public string DCDescription { get; set; }

        /// <summary>
        /// The fields as listed in the file.
        /// </summary>
        [XmlElement("Item")]
        public List<DataContainerItem> Items { get; set; } = new List<DataContainerItem>();

        /// <summary>
        /// The fields keyed by address, filled when the file is read.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int, DataContainerItem> DCItems { get; } = new Dictionary<int, DataContainerItem>();
    }
}
