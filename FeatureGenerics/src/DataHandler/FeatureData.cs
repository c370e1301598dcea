/*
 * Holds one feature's id, version, optional extension and a name-keyed dictionary of item data,
 * which XML sees as parallel key and value arrays. The key setter only stores its array, while the
 * value setter stores its array and calls BuildDictionary to pair them by index, so keys must be
 * assigned before values. The copy constructor deep-copies every entry through FeatureItemData's
 * copy constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace FeatureGenerics.DataHandler
{
    public class FeatureData
    {
        /// <summary>
        /// Default Constructor for serialization
        /// </summary>
        public FeatureData()
        {
            ItemData = new Dictionary<string, FeatureItemData>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="featureData">FeatureData to copy</param>
        public FeatureData(FeatureData featureData)
            : this(featureData.FeatureId, featureData.FeatureIdExtension, featureData.FeatureVersion)
        {
            foreach (var item in featureData.ItemData)
            {
                // Each item gets its own copy, so edits on the copy's tables do not reach the
                // source.
                ItemData.Add(string.Copy(item.Key), new FeatureItemData(item.Value));
            }
        }

        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
            :this()
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
        }

        [XmlElement(ElementName = "FeatureName")]
        public string FeatureId { get; set; }
        public int FeatureVersion { get; set; }
        public int? FeatureIdExtension { get; set; }
        public string[] ItemKeys
        {
            get { return ItemData.Keys.ToArray(); }
            set
            {
                _itemKeys = value;
            }
        }
        public FeatureItemData[] ItemValues
        {
            get { return ItemData.Values.ToArray(); }
            set
            {
                _itemValues = value;
                BuildDictionary();
            }
        }

        [XmlIgnore]
        public Dictionary<string, FeatureItemData> ItemData { get; set; }

        private string[] _itemKeys;
        private FeatureItemData[] _itemValues;

        public void BuildDictionary()
        {
            ItemData.Clear();

            // The key array sets the count: keys {"a","b"} with values {v0,v1} give a→v0 and b→v1,
            // and a repeated key makes Dictionary.Add throw.
            for (int i = 0, j = 0; i < _itemKeys.Length; i++)
            {
                ItemData.Add(_itemKeys[i], _itemValues[j]);
                j++;
            }
        }
    }
}
