/*
 * Extends the V3 script with one feature index entry for step dimming and keeps the inherited
 * enabled data length. Each call to AllFeatureIndexes yields the V3 entries followed by this one.
 */
using System.Collections.Generic;
using CommLayer;

namespace FeatureOwp
{
    public class OwpScriptV4 : OwpScriptV3
    {
        public OwpScriptV4(ICommunicationManager commManager) : base(commManager)
        {
            // Same layout as the V3 entry: the index and the feature id sit at the same position
            // in their arrays.
            var indexes = new int[IntegerConstants.pn(7)];
            indexes[IntegerConstants.pn(10)] = IntegerConstants.pn(39);
            var featureIds = new string[IntegerConstants.pn(7)];
            featureIds[IntegerConstants.pn(10)] = Utility.FeatureSet.StepDimming.FeatureId;
            _additionalFeatureIndexes = new List<FeatureIndexEntry>
            {
                new FeatureIndexEntry(indexes, featureIds)
            };
        }
        private readonly List<FeatureIndexEntry> _additionalFeatureIndexes;
        internal override List<FeatureIndexEntry> AllFeatureIndexes
        {
            get
            {
                // A fresh list on each call keeps callers from changing the stored entries list.
                var features = new List<FeatureIndexEntry>(base.AllFeatureIndexes);
                features.AddRange(_additionalFeatureIndexes);
                return features;
            }
        }
    }
}
