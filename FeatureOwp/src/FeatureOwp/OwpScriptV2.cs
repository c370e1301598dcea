using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureOwp
{
    /// <summary>
    /// Second OWP script: instead of one flag, a block of bits, one per protected feature, as
    /// AllFeatureIndexes pairs them.
    /// </summary>
    public class OwpScriptV2 : OwpScriptV1
    {
        // No file gives this location; it follows the enabled flag (see OwpScriptV1).
        private const byte ENABLED_FEATURES_ADDR = ENABLED_ADDR + 1;

        public OwpScriptV2(ICommunicationManager commManager) : base(commManager)
        {
            DataTable enabledFeatures = new DataTable(FeatureSet.Owp.EnabledFeatures);
            enabledFeatures.Columns.Add(FeatureSet.Owp.EnabledFeatures, typeof(List<string>));
            FeatureData.Add(FeatureSet.Owp.EnabledFeatures, enabledFeatures);
        }

        /// <summary>
        /// No file gives this version's block length; it is the minimum, one byte.
        /// </summary>
        internal virtual byte EnabledDataLength => 1;

        /// <summary>
        /// This version's own entries are in no file; later versions add theirs to this list.
        /// </summary>
        internal virtual List<FeatureIndexEntry> AllFeatureIndexes => new List<FeatureIndexEntry>();

        public void ReadEnabledFeatures(NetworkNode node, List<OwpFeature> features)
        {
            FeatureData[FeatureSet.Owp.EnabledFeatures].Clear();
            QueueAction(() => ReadMemoryBank(OWP_MB, ENABLED_FEATURES_ADDR, EnabledDataLength, HandleEnabledFeatures, node),
                FeatureSet.Owp.EnabledFeatures, ReadWriteStatus.Read, node);
        }

        public void WriteEnabledFeatures(List<OwpFeature> features, NetworkNode node)
        {
            var data = new byte[EnabledDataLength];
            foreach (var entry in AllFeatureIndexes)
            {
                for (int n = 0; n < entry.FeatureIds.Length; n++)
                {
                    if (entry.FeatureIds[n] != null && features.Any(f => f.Selected && f.FeatureId == entry.FeatureIds[n]))
                        data[entry.Indexes[n] / 8] |= (byte)(1 << (entry.Indexes[n] % 8));
                }
            }

            FeatureData[FeatureSet.Owp.EnabledFeatures].Clear();
            QueueAction(() =>
            {
                UnlockMemoryBank(OWP_MB, node);
                WriteMemoryBank(OWP_MB, ENABLED_FEATURES_ADDR, data, node);
                LockMemoryBank(OWP_MB, node);
            }, FeatureSet.Owp.EnabledFeatures, ReadWriteStatus.Write, node);
        }

        private void HandleEnabledFeatures(CommunicationMessage message)
        {
            var enabled = new List<string>();
            foreach (var entry in AllFeatureIndexes)
            {
                for (int n = 0; n < entry.FeatureIds.Length; n++)
                {
                    int bit = entry.Indexes[n];
                    if (entry.FeatureIds[n] != null && bit / 8 < message.Data.Length && (message.Data[bit / 8] & (1 << (bit % 8))) != 0)
                        enabled.Add(entry.FeatureIds[n]);
                }
            }

            FeatureData[FeatureSet.Owp.EnabledFeatures].Rows.Add(enabled);
        }
    }
}
