/*
 * Reads and writes two settings on a node, an enabled flag and a minimum dim level, through the
 * queue that FeatureBase provides. Each public request or apply method clears the stored
 * FeatureData entry for its setting and queues a lambda tagged with that entry, a read or write
 * status and the node. The queued Read and Write methods then use memory banks or a command entry,
 * and the On*Message handlers pass the decoded values to fv.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelEnabledFeature : FeatureBase
{
    public MinDimLevelEnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports the one bank, pd(12), that the min dim level read and write use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ConstantLookup.pd(12) };
    }

    internal void RequestEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() =>
        {
            ReadEnabled(node);
        }, FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Read, node);
    }

    internal void ApplyEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() =>
        {
            WriteEnabled(enabled, node);
        }, FeatureSet.MinDimLevelOneToTenVolt.Enabled, ReadWriteStatus.Write, node);
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Both bounds are inclusive, and a value outside them throws before anything is cleared or
        // queued.
        if (minDimLevel < ConstantLookup.pd(2) || minDimLevel > ConstantLookup.pd(7))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, minDimLevel, "Min Dim Level (1-10V)"));
        }

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() =>
        {
            WriteMinDimLevel(minDimLevel, node);
        }, FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.pd(12), (byte)ConstantLookup.pd(4), (byte)ConstantLookup.pd(0), OnMinDimLevelMessage, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        byte[] minLevel = new byte[ConstantLookup.pd(0)];
        // Only the byte at index pd(2) carries the level, and every other byte of the buffer stays
        // zero.
        minLevel[ConstantLookup.pd(2)] = (byte)minDimLevel;

        // The write is bracketed by an unlock and a lock of the same bank, in that order.
        UnlockMemoryBank((ushort)ConstantLookup.pd(12), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(12), (byte)ConstantLookup.pd(4), minLevel, node);
        LockMemoryBank((ushort)ConstantLookup.pd(12), node);
    }

    protected virtual void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.pd(13), (byte)ConstantLookup.pd(14), (byte)ConstantLookup.pd(0), OnEnabledMessage, node);
    }

    protected virtual void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte[] controlState = new byte[ConstantLookup.pd(5)];

        // Puts a fixed value at one index and the flag as 1 or 0 at another, then reverses the
        // whole buffer, so both bytes are sent from mirrored positions.
        controlState[ConstantLookup.pd(2)] = (byte)ConstantLookup.pd(3);
        controlState[ConstantLookup.pd(0)] = Convert.ToByte(enabled);
        Array.Reverse(controlState);

        WriteCommandEntry((ushort)ConstantLookup.pd(15), (byte)ConstantLookup.pd(5), controlState, node, ConstantLookup.pd(0) != 0);
    }

    protected virtual void OnEnabledMessage(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first byte upward, so index
        // pd(3) is counted that way across the reply.
        BitArray controlState = new BitArray(message.Data);
        fv(controlState[ConstantLookup.pd(3)]);
    }

    private void OnMinDimLevelMessage(CommunicationMessage message)
    {
        // Takes a single byte of the reply as the level and passes it to fv unscaled.
        int data = message.Data[ConstantLookup.pd(2)];
        fv(data);
    }
}
