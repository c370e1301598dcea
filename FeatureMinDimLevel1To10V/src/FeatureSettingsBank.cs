/*
 * Queues reads and writes of two settings on a network node: an enabled flag and a minimum dim
 * level. Each Queue method clears that setting's FeatureData entry and hands QueueAction a lambda,
 * so the device access runs only when the queued action executes. Reads go through ReadMemoryBank
 * with a parse callback that passes the decoded value to gk. The level is written into a memory
 * bank between an unlock and a lock, while the flag goes out through WriteCommandEntry.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility.FeatureSet;

internal class FeatureSettingsBank : FeatureBase
{
    public FeatureSettingsBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)DeviceConstants.qd(22) };

    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)DeviceConstants.qd(13), node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => SendEnabledState(enabled, node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)DeviceConstants.qd(10), node);
    }

    internal override void QueueMinDimLevelWrite(int minDimLevel, NetworkNode node)
    {
        // Bounds are inclusive, and an out-of-range value throws before FeatureData is cleared, so
        // the stored entry is left untouched.
        if (minDimLevel < DeviceConstants.qd(9) || minDimLevel > DeviceConstants.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLookup.qa(30789), ResourceStringLookup.qa(30833)));
        }

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => SendMinDimLevel(minDimLevel, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)DeviceConstants.qd(10), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(11), (byte)DeviceConstants.qd(7), ParseMinDimLevelMessage, node);
    }

    protected override void SendMinDimLevel(int minDimLevel, NetworkNode node)
    {
        var levelData = new byte[DeviceConstants.qd(7)];
        // The cast keeps only the low eight bits of the level, and every other element of the
        // buffer stays zero.
        levelData[DeviceConstants.qd(9)] = (byte)minDimLevel;

        // The write has to sit between unlocking and relocking the bank, so these three calls must
        // stay in this order.
        UnlockMemoryBank((ushort)DeviceConstants.qd(22), node);
        WriteMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(11), levelData, node);
        LockMemoryBank((ushort)DeviceConstants.qd(22), node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceConstants.qd(23), (byte)DeviceConstants.qd(8), (byte)DeviceConstants.qd(7), ParseEnabledMessage, node);
    }
    protected virtual void SendEnabledState(bool enabled, NetworkNode node)
    {
        var enableData = new byte[DeviceConstants.qd(13)];
        enableData[DeviceConstants.qd(9)] = (byte)DeviceConstants.qd(10);
        enableData[DeviceConstants.qd(7)] = Convert.ToByte(enabled);
        // Reversing swaps the element order, so the flag and the other set byte are sent in the
        // mirrored positions of the indices used above.
        Array.Reverse(enableData);

        WriteCommandEntry((ushort)DeviceConstants.qd(24), (byte)DeviceConstants.qd(13), enableData, node, DeviceConstants.qd(7) != 0);
    }
    protected virtual void ParseEnabledMessage(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte upward, so the
        // index picks a single bit of the returned data as the flag.
        gk(new BitArray(message.Data)[DeviceConstants.qd(10)]);
    }
    private void ParseMinDimLevelMessage(CommunicationMessage message)
    {
        int minDimLevel = message.Data[DeviceConstants.qd(9)];
        gk(minDimLevel);
    }
}
