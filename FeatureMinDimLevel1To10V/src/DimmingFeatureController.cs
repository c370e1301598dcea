/*
 * Queues reads and writes of two per-node settings, a minimum dim level and an enabled flag,
 * through the base class's action queue. Each public entry point clears its FeatureData entry,
 * then hands QueueAction a lambda that calls the matching bank routine. Reads go through
 * ReadMemoryBank with a callback that decodes the reply and passes the value to fe. Minimum dim
 * level writes sit between unlocking and relocking one memory bank, while the enabled flag is sent
 * through WriteCommandEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using NetworkLayout;
using Utility.FeatureSet;
using FeatureGenerics;
using CommLayerInterface;


class DimmingFeatureController : FeatureDeviceBase
{
    public DimmingFeatureController(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)ConstantPool.oe(11) });
    }

    internal void ReadEnabledState(NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
        // The bank read is wrapped in a lambda and handed to QueueAction with the Enabled key and
        // the node, rather than called here.
        QueueAction(() => ReadEnabledBank(node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantPool.oe(4), node);
    }

    internal void WriteEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabledBank(enabled, node), MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantPool.oe(3), node);
    }

    internal override void SetMinDimLevelState(int minDimLevel, NetworkNode node)
    {
        // Out-of-range values throw before the entry is cleared or anything is queued, so a
        // rejected call leaves FeatureData unchanged.
        if (minDimLevel < ConstantPool.oe(2) || minDimLevel > ConstantPool.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(15969), StringTable.ob(15997)));
        }

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevel, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantPool.oe(3), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.oe(11), (byte)ConstantPool.oe(1), (byte)ConstantPool.oe(0), OnMinDimLevelRead, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // New arrays are zero-filled, so every byte except the one set below is written as zero.
        byte[] writeData = new byte[ConstantPool.oe(0)];
        writeData[ConstantPool.oe(2)] = (byte)minDimLevel;

        // The write sits between unlocking and relocking the same bank that ReadMinDimLevel reads
        // from.
        UnlockMemoryBank((ushort)ConstantPool.oe(11), node);
        WriteMemoryBank((ushort)ConstantPool.oe(11), (byte)ConstantPool.oe(1), writeData, node);
        LockMemoryBank((ushort)ConstantPool.oe(11), node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.oe(12), (byte)ConstantPool.oe(13), (byte)ConstantPool.oe(0), OnEnabledRead, node);
    }

    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] writeData = new byte[ConstantPool.oe(4)];

        writeData[ConstantPool.oe(2)] = (byte)ConstantPool.oe(3);
        writeData[ConstantPool.oe(0)] = Convert.ToByte(enabled);
        // Reversal runs after both bytes are set, so each lands at the mirrored index: in a buffer
        // of length n, index i moves to n-1-i.
        Array.Reverse(writeData);
        WriteCommandEntry((ushort)ConstantPool.oe(14), (byte)ConstantPool.oe(4), writeData, node, ConstantPool.oe(0) != 0);
    }

    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of Data[0] upward, so a single bit
        // of the reply becomes the bool passed to fe.
        fe(new BitArray(message.Data)[ConstantPool.oe(3)]);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // Only one byte of the reply is used, giving a value from 0 to 255.
        int result = message.Data[ConstantPool.oe(2)];
        fe(result);
    }
}
