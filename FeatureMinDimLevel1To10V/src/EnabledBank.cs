/*
 * Drives a node's minimum-dim-level feature through three device locations: an enabled flag read
 * from one memory bank, the same flag written as a command entry, and the level kept in another
 * memory bank. Each entry call clears the matching FeatureData entry and then queues a deferred
 * action. Replies come back through callbacks that decode the value and pass it to UpdateResults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;

class EnabledBank : BankFeatureBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EnabledBank"/> class.
    /// </summary>
    public EnabledBank(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists only the level's bank; the bank read for the enabled flag and the command entry
    /// written for it are not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.qd(22) };
    }

    internal void ReadEnabledState(NetworkNode node)
    {
        // Clearing first drops any earlier flag result before the queued read reports a new one.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => ReadEnabledFlag(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Read, node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabledFlag(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Write, node);
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // The range is checked when the call is made, so an out-of-range level throws here and
        // nothing is cleared or queued.
        if (minDimLevel < ConstantProvider.qd(9) || minDimLevel > ConstantProvider.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.qa(13870), StringTable.qa(13858)));
        }

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimBank(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }

    protected override void LoadExtestedMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.qd(22), (byte)ConstantProvider.qd(11),
            (byte)ConstantProvider.qd(7), UpdateMinDimLevel, node);
    }

    protected override void WriteMinDimBank(int minDimLevel, NetworkNode node)
    {
        // Only one byte of this buffer is set; every other byte is written to the bank as zero.
        byte[] data = new byte[ConstantProvider.qd(7)];
        data[ConstantProvider.qd(9)] = (byte)minDimLevel;

        // The write sits between an unlock and a lock of the same bank, so these three calls must
        // stay in this order.
        UnlockMemoryBank((ushort)ConstantProvider.qd(22), node);

        WriteMemoryBank((ushort)ConstantProvider.qd(22), (byte)ConstantProvider.qd(11), data, node);

        LockMemoryBank((ushort)ConstantProvider.qd(22), node);
    }

    protected virtual void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.qd(23), (byte)ConstantProvider.qd(8),
            (byte)ConstantProvider.qd(7), HandleEnabledFlagMessage, node);

    }

    protected virtual void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.qd(13)];
        data[ConstantProvider.qd(9)] = (byte)ConstantProvider.qd(10);
        data[ConstantProvider.qd(7)] = Convert.ToByte(enabled);

        // Reversing the whole buffer moves the marker and the flag to mirrored positions before it
        // is sent.
        Array.Reverse(data);

        WriteCommandEntry((ushort)ConstantProvider.qd(24), (byte)ConstantProvider.qd(13), data, node, ConstantProvider.qd(7) != 0);
    }

    protected virtual void HandleEnabledFlagMessage(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte onward, so the
        // index can select a bit in any byte of the reply.
        BitArray minDimLevelSupported = new BitArray(message.Data);

        UpdateResults(minDimLevelSupported[ConstantProvider.qd(10)]);
    }

    private void UpdateMinDimLevel(CommunicationMessage message)
    {
        // The byte is passed on unscaled, whereas MinDimLevelBank divides its stored value by a
        // factor.
        int minDimLevel = message.Data[ConstantProvider.qd(9)];
        UpdateResults(minDimLevel);
    }
}
