/*
 * Extends the V6 script with one feature index entry for tunable white and overrides the enabled
 * data length again. AllFeatureIndexes returns every inherited entry, then this one last.
 */
using System.Collections.Generic;
using CommLayer;

namespace FeatureOwp
{
    public class OwpScriptV7 : OwpScriptV6
    {
        private const byte ENABLED_DATA_LENGTH = 9;
        public OwpScriptV7(ICommunicationManager commManager) : base(commManager)
        {
            var indexes = new int[IntegerConstants.pn(7)];
            indexes[IntegerConstants.pn(10)] = IntegerConstants.pn(42);
            var featureIds = new string[IntegerConstants.pn(7)];
            featureIds[IntegerConstants.pn(10)] = Utility.FeatureSet.TunableWhite.FeatureId;
            _additionalFeatureIndexes = new List<FeatureIndexEntry>()
            {
                new FeatureIndexEntry(indexes, featureIds)
            };
        }
        private readonly List<FeatureIndexEntry> _additionalFeatureIndexes;
        /// <summary>
        /// This replaces the length set in V3 for V7 and any class deriving from it.
        /// </summary>
        internal override byte EnabledDataLength => (byte)IntegerConstants.pn(43);
        internal override List<FeatureIndexEntry> AllFeatureIndexes
        {
            get
            {
                // The base getter already returns a new list, so appending here changes no stored
                // field.
                var features = new List<FeatureIndexEntry>(base.AllFeatureIndexes);
                features.AddRange(_additionalFeatureIndexes);
                return features;
            }
        }
    }
}
