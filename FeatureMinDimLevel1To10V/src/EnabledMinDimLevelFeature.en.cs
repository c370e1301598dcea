/*
 * Reads and writes an enabled flag and a minimum dim level for a node. Each entry point clears the
 * matching FeatureData entry and then queues a deferred action through QueueAction. That action
 * issues the memory-bank read or the command write. The read callbacks decode the reply and pass
 * the value to fe. Every memory-bank write is bracketed by an unlock before it and a lock after it
 * on the same bank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class EnabledMinDimLevelFeature : FeatureBase
{
    public EnabledMinDimLevelFeature(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)ConstantProvider.oe(11) }; }

    internal void ReadEnabledBank(NetworkNode node)
    {
        // Clearing before queuing leaves the entry empty while the new read is pending, rather
        // than holding a value from an earlier call.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => ReadEnabledFlag(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantProvider.oe(4), node);
    }

    internal void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => WriteEnabledFlag(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantProvider.oe(3), node);
    }

    protected virtual void HandleEnabledMessage(CommunicationMessage message)
    {
        CommunicationMessage receivedMessage = message;
        // BitArray numbers bits from the least significant bit of the first byte, so index n
        // selects bit n%8 of byte n/8 of the reply.
        Boolean enabledData = new BitArray(receivedMessage.Data)[ConstantProvider.oe(3)];
        fe(enabledData);
    }

    protected override void ScriptReadSequenceParameterFunction(NetworkNode node) { ReadMemoryBank((ushort)ConstantProvider.oe(11), (byte)ConstantProvider.oe(1), (byte)ConstantProvider.oe(0), SystemPowerConfiguration_OnReadResponseReceived, node); }

    private void SystemPowerConfiguration_OnReadResponseReceived(CommunicationMessage message)
    {
        int minDimLevel = message.Data[ConstantProvider.oe(2)];

        fe(minDimLevel);
    }

    internal override void SetMinDimLevelValue(int minDimLevel, NetworkNode node)
    {
        // An out-of-range value throws before anything is cleared or queued, so FeatureData is
        // left as it was.
        if (minDimLevel < ConstantProvider.oe(2) || minDimLevel > ConstantProvider.oe(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(8588), StringTable.ob(8600)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // The lambda captures minDimLevel and node, so the queued write uses the values passed to
        // this call even though it runs later.
        QueueAction(() => WriteMinDimLevelBankValue(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantProvider.oe(3), node);
    }

    protected override void WriteMinDimLevelBankValue(int minDimLevel, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.oe(0)];

        data[ConstantProvider.oe(2)] = (byte)minDimLevel;

        // The unlock, write and lock run in this order on one bank, so the bank is unlocked only
        // around this single write.
        UnlockMemoryBank((ushort)ConstantProvider.oe(11), node);
        WriteMemoryBank((ushort)ConstantProvider.oe(11), (byte)ConstantProvider.oe(1), data, node);
        LockMemoryBank((ushort)ConstantProvider.oe(11), node);
    }

    protected virtual void ReadEnabledFlag(NetworkNode node) { ReadMemoryBank((ushort)ConstantProvider.oe(12), (byte)ConstantProvider.oe(13), (byte)ConstantProvider.oe(0), HandleEnabledMessage, node); }

    protected virtual void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.oe(4)];

        data[ConstantProvider.oe(2)] = (byte)ConstantProvider.oe(3);
        data[ConstantProvider.oe(0)] = Convert.ToByte(enabled);
        // Array.Reverse flips the whole array, so the flag and the entry set above land at
        // mirrored positions in the bytes sent.
        Array.Reverse(data);
        WriteCommandEntry((ushort)ConstantProvider.oe(14), (byte)ConstantProvider.oe(4), data, node, ConstantProvider.oe(0) != 0);
    }
}
