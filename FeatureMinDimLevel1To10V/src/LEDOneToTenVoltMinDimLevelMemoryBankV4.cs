/*
 * Reads and writes a minimum dim level and an enabled flag in a network node's memory banks, with
 * each device access queued through QueueAction rather than run at once. MinDimLevelFeatureBase
 * scales the level by ParameterCodes.ut(0) and stores it as two bytes, while
 * MinDimLevelEnabledFeature stores it unscaled in one byte and also reads and writes the enabled
 * flag. Entry points check their input, clear the matching FeatureData entry, then queue the
 * write; read replies arrive through callbacks that pass the decoded value to fe.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using FeatureGenerics;

internal class MinDimLevelFeatureBase : NetworkFeatureBase
{
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ParameterCodes.oe(8) };
    }



    public MinDimLevelFeatureBase(ICommunicationManager commManager)
        : base(commManager)
    {
    }


    protected override void GetMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterCodes.oe(8), (byte)ParameterCodes.oe(10), (byte)ParameterCodes.oe(0), GetMinDimLevelData, node);
    }

    internal override void ApplyMinDimLevelFeature(int minDimLevel, NetworkNode node)
    {
        // Scaling happens before the range check; Math.Round defaults to banker's rounding, so a
        // product of 2.5 gives 2 and 3.5 gives 4.
        int minDimLevelData = (int)Math.Round(minDimLevel * ParameterCodes.ut(0));


        // An out-of-range input throws before FeatureData is cleared or anything is queued.
        if (minDimLevel < ParameterCodes.oe(9) ||
            minDimLevel > ParameterCodes.oe(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ob(31071), StringLookup.ob(31059)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterCodes.oe(3), node);

    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0 to 65535; GetBytes then returns two
        // bytes in host byte order.
        byte[] memBlock = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        // The write sits between an unlock and a lock of the same bank.
        UnlockMemoryBank((ushort)ParameterCodes.oe(8), node);
        WriteMemoryBank((ushort)ParameterCodes.oe(8), (byte)ParameterCodes.oe(10), memBlock, node);
        LockMemoryBank((ushort)ParameterCodes.oe(8), node);
    }

    private void GetMinDimLevelData(CommunicationMessage message)
    {
        // Only one reply byte is read, so the raw value is 0 to 255 before the scale factor is
        // divided out.
        int minDimLevelValue = message.Data[ParameterCodes.oe(2)];
        minDimLevelValue = (int)Math.Round(minDimLevelValue / ParameterCodes.ut(0));
        fe(minDimLevelValue);
    }
    

}

internal class MinDimLevelEnabledFeature : NetworkFeatureBase
{
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ParameterCodes.oe(11) };
    }

    public MinDimLevelEnabledFeature(ICommunicationManager commManager) : base(commManager)
    {
    }


    internal void ReadEnabledFeature(NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ParameterCodes.oe(4), node);
    }

    internal void WriteEnabledFeature(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
        QueueAction(() => WriteEnabledBank(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ParameterCodes.oe(3), node);

    }

    /// <summary>
    /// The lower bound here comes from ParameterCodes.oe(2) rather than oe(9), and the level is
    /// queued without scaling.
    /// </summary>
    internal override void SetMinDimLevelFeature(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ParameterCodes.oe(2) ||
            minDimLevel > ParameterCodes.oe(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ob(31012), StringLookup.ob(31032)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterCodes.oe(3), node);

    }


    protected override void GetMemoryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(1), (byte)ParameterCodes.oe(0), GetMinDimLevelData, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        byte[] memBlock = new byte[ParameterCodes.oe(0)];
        // The cast keeps only the low eight bits of the level; any other bytes of the new block
        // stay zero.
        memBlock[ParameterCodes.oe(2)] = (byte)minDimLevel;
        UnlockMemoryBank((ushort)ParameterCodes.oe(11), node);
        WriteMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(1), memBlock, node);
        LockMemoryBank((ushort)ParameterCodes.oe(11), node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterCodes.oe(12), (byte)ParameterCodes.oe(13), (byte)ParameterCodes.oe(0), HandleEnabledBankReply, node);
    }

    protected virtual void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] memBlock = new byte[ParameterCodes.oe(4)];
        memBlock[ParameterCodes.oe(2)] = (byte)ParameterCodes.oe(3);
        memBlock[ParameterCodes.oe(0)] = Convert.ToByte(enabled);
        // Reversing after both entries are set moves each value to the mirrored index before the
        // block is sent as a command entry.
        Array.Reverse(memBlock);
        WriteCommandEntry((ushort)ParameterCodes.oe(14), (byte)ParameterCodes.oe(4), memBlock, node, ParameterCodes.oe(0) != 0);
    }

    protected virtual void HandleEnabledBankReply(CommunicationMessage message)
    {
        // BitArray numbers bits least significant first within each byte, so index i refers to bit
        // i mod 8 of byte i / 8.
        BitArray response = new BitArray(message.Data);

        fe(response[ParameterCodes.oe(3)]);
    }

    private void GetMinDimLevelData(CommunicationMessage message)
    {
        int minDimLevelValue = message.Data[ParameterCodes.oe(2)];
        // Unlike the base class callback, the byte is passed on unscaled.
        fe(minDimLevelValue);
    }
    
}
