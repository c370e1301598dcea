/*
 * Extends the V2 script with one extra feature index entry, for coded mains, and replaces the
 * enabled data length. AllFeatureIndexes returns the inherited entries first, then this entry.
 */
using System.Collections.Generic;
using CommLayer;

namespace FeatureOwp
{
    public class OwpScriptV3 : OwpScriptV2
    {
        private const byte ENABLED_DATA_LENGTH = 8;
        public OwpScriptV3(ICommunicationManager commManager) : base(commManager)
        {
            // Both arrays have the same length and only one slot is filled, so the rest stay 0 in
            // indexes and null in featureIds.
            var indexes = new int[IntegerConstants.pn(7)];
            indexes[IntegerConstants.pn(10)] = IntegerConstants.pn(38);
            var featureIds = new string[IntegerConstants.pn(7)];
            featureIds[IntegerConstants.pn(10)] = Utility.FeatureSet.CodedMains.FeatureId;
            _additionalFeatureIndexes = new List<FeatureIndexEntry>
            {
                new FeatureIndexEntry(indexes, featureIds)
            };
        }
        private readonly List<FeatureIndexEntry> _additionalFeatureIndexes;
        internal override byte EnabledDataLength => (byte)IntegerConstants.pn(9);
        internal override List<FeatureIndexEntry> AllFeatureIndexes
        {
            get
            {
                // Copying first means appending this entry leaves the base list untouched.
                var features = new List<FeatureIndexEntry>(base.AllFeatureIndexes);
                features.AddRange(_additionalFeatureIndexes);
                return features;
            }
        }
    }
}
