using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ConversionWrapper;

namespace FileHandler.MemoryMap
{
    /// <summary>
    /// Memory bank layout read from an XML memory bank file, e.g.
    /// <code>
    /// &lt;MemoryMap&gt;
    ///   &lt;BigEndian&gt;true&lt;/BigEndian&gt;
    ///   &lt;DataContainer&gt;
    ///     &lt;Name&gt;Bank1&lt;/Name&gt;&lt;DC&gt;256&lt;/DC&gt;
    ///     &lt;Item&gt;&lt;Identifier&gt;Level&lt;/Identifier&gt;&lt;Addr&gt;3&lt;/Addr&gt;&lt;Size&gt;2&lt;/Size&gt;&lt;Count&gt;1&lt;/Count&gt;&lt;/Item&gt;
    ///   &lt;/DataContainer&gt;
    /// &lt;/MemoryMap&gt;
    /// </code>
    /// A file that does not match this layout throws InvalidOperationException.
    /// </summary>
    [XmlRoot("MemoryMap")]
    public class MemoryMapper
    {
        private Dictionary<string, DataContainer> _dataContainers = new Dictionary<string, DataContainer>();

        /// <summary>
        /// True when multi-byte values are stored most significant byte first on the device.
        /// </summary>
        public bool BigEndian { get; set; }

        /// <summary>
        /// The containers in file order.
        /// </summary>
        [XmlElement("DataContainer")]
        public List<DataContainer> DataContainers { get; set; } = new List<DataContainer>();

        /// <summary>
        /// Reads the layout from the XML text of a memory bank file.
        /// </summary>
        public void Initialize(string fileContent)
        {
            MemoryMapper map;
            using (StringReader reader = new StringReader(fileContent))
            {
                map = (MemoryMapper)new XmlSerializer(typeof(MemoryMapper)).Deserialize(reader);
            }

            BigEndian = map.BigEndian;
            DataContainers = map.DataContainers;
            _dataContainers = new Dictionary<string, DataContainer>();
            foreach (DataContainer container in DataContainers)
            {
                // Items are keyed by address, so two fields of one container may share an
                // identifier but not an address.
                foreach (DataContainerItem item in container.Items)
                {
                    item.DC = container.DC;
                    item.DCName = container.Name;
                    container.DCItems.Add(item.Addr, item);
                }
                _dataContainers.Add(container.Name, container);
            }
        }

        /// <summary>
        /// Reads the layout from a memory bank file; an encrypted file is decrypted first.
        /// </summary>
        public void Initialize(string filePath, bool isEncrypted)
        {
            string content = File.ReadAllText(filePath);
            Initialize(isEncrypted ? ConversionDllWrapper.Convert(content, false) : content);
        }

        /// <summary>
        /// The containers keyed by name.
        /// </summary>
        public Dictionary<string, DataContainer> GetDataContainers()
        {
            return _dataContainers;
        }

        public bool ItemExists(string dc, string fieldName)
        {
            return GetItem(dc, fieldName) != null;
        }

        /// <summary>
        /// The first field of the named container with the given identifier, or null.
        /// </summary>
        public DataContainerItem GetItem(string dc, string fieldName)
        {
            DataContainer container;
            if (!_dataContainers.TryGetValue(dc, out container))
            {
                return null;
            }
            return container.DCItems.Values.FirstOrDefault(item => item.Identifier == fieldName);
        }

        /// <summary>
        /// The field that starts at the given address of the container with the given memory
        /// bank number, or null.
        /// </summary>
        public DataContainerItem GetItem(int dc, int addr)
        {
            foreach (DataContainer container in DataContainers.Where(c => c.DC == dc))
            {
                DataContainerItem item;
                if (container.DCItems.TryGetValue(addr, out item))
                {
                    return item;
                }
            }
            return null;
        }
    }
}
