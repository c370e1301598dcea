/*
 * Reads and writes a node's minimum dim level and an on/off flag for that feature by queuing
 * deferred memory-bank and command operations through the base MinDimLevelScript. Each public
 * entry point clears the matching FeatureData entry, then queues a lambda tagged with a feature
 * key and a read or write status. When the queue runs the lambda, it calls the bank read or write.
 * Read responses come back through callbacks that decode the bytes and add rows with AddEnabledRow
 * or AddMinDimLevelRow.
 */
using NetworkLayout;
using Utility;
using System;
using CommLayerInterface;
using System.Collections;
using FeatureGenerics;
using System.Collections.Generic;

internal class EnableFeatureController : MinDimLevelScript
{
    public EnableFeatureController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
   
    /// <summary>
    /// Reports one memory bank, the one the minimum-level read and write use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantLookup.oe(11)
        }
        ;
    }

    /* To get if feature is enabled
    */
    internal void QueueEnabledRead(NetworkNode node)
    {
        // Clears earlier results under this feature key before queuing, so rows added by the
        // coming read are not mixed with older ones.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        // The lambda defers ReadEnabledBank until the queue runs it; the reply then reaches
        // HandleEnabledResponse.
        QueueAction(() => ReadEnabledBank(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Read, node);
    }

    /* To write if feature is enabled
     */
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabledBank(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Write, node);
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Validation runs at call time, so an out-of-range value throws to the caller and nothing
        // is cleared or queued.
        if (minDimLevel >= ConstantLookup.oe(2) && minDimLevel <= ConstantLookup.oe(6))
        {
            FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
            QueueAction(() => OnMinDimLevelChanged(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "MinimumDimLevelOneToTenToVoltEnable", "2 - 10"));
        }
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(11), (byte)ConstantLookup.oe(1), (byte)ConstantLookup.oe(0), HandleMinDimLevelResponse, node);
        return;
    }

    protected override void OnMinDimLevelChanged(int minDimLevel, NetworkNode node)
    {
        // Builds a zero-filled buffer and sets only one byte to the level, cut to its low 8 bits
        // by the byte cast; every other byte is written as zero.
        var setValueBytes = new byte[ConstantLookup.oe(0)];
        setValueBytes[ConstantLookup.oe(2)] = (byte)minDimLevel;
        // The write is wrapped in an unlock and then a lock of the same bank.
        UnlockMemoryBank((ushort)ConstantLookup.oe(11), node);
        WriteMemoryBank((ushort)ConstantLookup.oe(11), (byte)ConstantLookup.oe(1), setValueBytes, node);
        LockMemoryBank((ushort)ConstantLookup.oe(11), node);
        return;
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(12), (byte)ConstantLookup.oe(13), (byte)ConstantLookup.oe(0), HandleEnabledResponse, node);
        return;
    }

    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        // Puts the flag (1 or 0 from Convert.ToByte) and a fixed byte into a zero-filled buffer,
        // then reverses the whole buffer, so each value ends up at the mirrored index before it is
        // sent.
        var setValueBytes = new byte[ConstantLookup.oe(4)];
        setValueBytes[ConstantLookup.oe(2)] = (byte)ConstantLookup.oe(3);
        setValueBytes[ConstantLookup.oe(0)] = Convert.ToByte(enabled);
        Array.Reverse(setValueBytes);
        WriteCommandEntry((ushort)ConstantLookup.oe(14), (byte)ConstantLookup.oe(4), setValueBytes, node, ConstantLookup.oe(0) != 0);
        return;
    }

    protected virtual void HandleEnabledResponse(CommunicationMessage message)
    {
        // BitArray numbers bits least-significant first, so bit n is bit n mod 8 of byte n / 8 of
        // the response.
        var enabled = new BitArray(message.Data)[ConstantLookup.oe(3)];
        AddEnabledRow(enabled);
        return;
    }

    private void HandleMinDimLevelResponse(CommunicationMessage message)
    {
        // Takes a single byte of the reply as the level and stores it unscaled.
        var volt = message.Data[ConstantLookup.oe(2)];
        AddMinDimLevelRow(volt);
    }
}
