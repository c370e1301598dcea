/*
 * Extends the V4 script with one feature index entry for driver temperature protection. The
 * constructor builds the entry once, and AllFeatureIndexes appends it after every inherited entry,
 * so the list is one longer than V4's.
 */
using System.Collections.Generic;
using CommLayer;

namespace FeatureOwp
{
    public class OwpScriptV5 : OwpScriptV4
    {
        public OwpScriptV5(ICommunicationManager commManager) : base(commManager)
        {
            var indexes = new int[IntegerConstants.pn(7)];
            indexes[IntegerConstants.pn(10)] = IntegerConstants.pn(40);
            var featureIds = new string[IntegerConstants.pn(7)];
            featureIds[IntegerConstants.pn(10)] = Utility.FeatureSet.DriverTemperatureProtection.FeatureId;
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
                // A new list is built on each call, so adding or removing items in the result
                // leaves the stored lists unchanged.
                var features = new List<FeatureIndexEntry>(base.AllFeatureIndexes);
                features.AddRange(_additionalFeatureIndexes);
                return features;
            }
        }
    }
}
