/*
 * Extends the V5 script with one feature index entry for the aux power supply. AllFeatureIndexes
 * lists the inherited entries before it, so this entry comes last.
 */
using System.Collections.Generic;
using CommLayer;

namespace FeatureOwp
{
    public class OwpScriptV6 : OwpScriptV5
    {
        public OwpScriptV6(ICommunicationManager commManager) : base(commManager)
        {
            // Only one slot of each array is set, and the index and feature id share that
            // position.
            var indexes = new int[IntegerConstants.pn(7)];
            indexes[IntegerConstants.pn(10)] = IntegerConstants.pn(41);
            var featureIds = new string[IntegerConstants.pn(7)];
            featureIds[IntegerConstants.pn(10)] = Utility.FeatureSet.AuxPowerSupply.FeatureId;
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
                // Each version reads only its own private list, so no entry is added twice.
                var features = new List<FeatureIndexEntry>(base.AllFeatureIndexes);
                features.AddRange(_additionalFeatureIndexes);
                return features;
            }
        }
    }
}
