/*
 * Queues reads and writes of a node's enabled flag, a single user-memory byte where 0x01 reads as
 * true. Each call first empties the Enabled table, so only the queued result lands in it.
 */
using System;
using FeatureGenerics;
using NetworkLayout;
using CommLayerInterface;
using CommLayerInterface.DeviceLayer.Commands;
using Utility;

internal partial class EnabledFeature
{
    internal void ReadEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() =>
                        {
                            this.ReadEnabledData(node);
                        },
                  FeatureSet.FenraraIndoor.Enabled,
                  ReadWriteStatus.Read,
                  node);
    }

    internal void WriteEnabled(Boolean enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();

        QueueAction(() =>
                        {
                            // Writes 0x01 or 0x00 between an unlock and a lock of user memory.
                            this.SetEnabled(enabled, node);
                        },
                  FeatureSet.FenraraIndoor.Enabled,
                  ReadWriteStatus.Write,
                  node);
    }
}
