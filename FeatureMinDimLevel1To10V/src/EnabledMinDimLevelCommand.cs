/*
 * Reads and writes a node's minimum dim level, kept in one memory bank, and an enabled flag, which
 * is read from another bank and written through a command entry. Public methods validate input,
 * clear the cached FeatureData entry and queue a lambda. When that lambda runs, each read passes a
 * callback that decodes the reply and hands the value to gk. The level is stored as one unscaled
 * byte.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

#pragma warning disable 1591

internal class EnabledMinDimLevelCommand : FeatureCommandBase
{
    public EnabledMinDimLevelCommand(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantTable.qd(22)
        };
    }

    /* MIN DIM LEVEL */
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Validation happens before the cache is cleared or anything is queued, so a rejected
        // value leaves both untouched.
        if ((minDimLevel < ConstantTable.qd(9)) || (minDimLevel > ConstantTable.qd(17)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(25214), StringLookup.qa(25202)));
        }

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    protected override void RequestMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(11), (byte)ConstantTable.qd(7), OnMinDimLevelRead, node);
    }

    /// <summary>
    /// Only the low 8 bits of the level survive the byte cast, and the rest of the buffer stays
    /// zero.
    /// </summary>
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        var dataOut = new byte[ConstantTable.qd(7)];

        dataOut[ConstantTable.qd(9)] = (byte)minDimLevel;

        // The write is bracketed by an unlock and a lock on the same bank, issued in that order,
        // so the bank is left locked afterward.
        UnlockMemoryBank((ushort)ConstantTable.qd(22), node);
        WriteMemoryBank((ushort)ConstantTable.qd(22), (byte)ConstantTable.qd(11), dataOut, node);
        LockMemoryBank((ushort)ConstantTable.qd(22), node);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        int minDimLevel = message.Data[ConstantTable.qd(9)];

        gk(minDimLevel);
    }

    /* ENABLED */
    internal void QueueReadEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => ReadEnabled(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.qd(13), node);
    }

    internal void QueueWriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();

        QueueAction(() => WriteEnabled(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    virtual protected void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(23), (byte)ConstantTable.qd(8), (byte)ConstantTable.qd(7), OnEnabledRead, node);
    }

    virtual protected void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte[] dataOut = new byte[ConstantTable.qd(13)];

        // payload
        dataOut[ConstantTable.qd(9)] = (byte)ConstantTable.qd(10);
        // Convert.ToByte(bool) yields 1 or 0, and the whole buffer is then reversed, so each byte
        // ends up at the mirrored index.
        dataOut[ConstantTable.qd(7)] = Convert.ToByte(enabled);

        // reverse byte order
        Array.Reverse(dataOut);

        WriteCommandEntry((ushort)ConstantTable.qd(24), (byte)ConstantTable.qd(13), dataOut, node, ConstantTable.qd(7) != 0);
    }

    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // BitArray numbers bits from the least significant bit of the first reply byte, so the
        // index selects one flag bit.
        gk(new BitArray(message.Data)[ConstantTable.qd(10)]);
    }
}
