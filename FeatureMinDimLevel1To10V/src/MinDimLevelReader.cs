/*
 * Handles the minimum dim level as a scaled value in another memory bank. SetMinDimLevel checks
 * the range, multiplies by a factor and queues a two-byte write. Reads divide the returned byte by
 * the same factor before adding a row. Subclasses can keep the read path and the write step while
 * replacing the range check.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MinDimLevelReader : MinDimLevelScript
{
    public MinDimLevelReader(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantLookup.oe(8)
        }
        ;
    }
    
    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantLookup.oe(9) || minDimLevel > ConstantLookup.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "MinimumDimLevelOneToTen", "2 - 10"));
        }
        // Math.Round sends midpoints to the nearest even integer, so the value written is the
        // scaled level rounded that way.
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.ut(0));
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => OnMinDimLevelChanged(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(8), (byte)ConstantLookup.oe(10), (byte)ConstantLookup.oe(0),
            HandleMinDimLevelResponse, node);
    }
    

    protected override void OnMinDimLevelChanged(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0 to 65535; BitConverter returns the
        // two bytes in the machine's byte order.
        var setFactoryDataBytes = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        UnlockMemoryBank((ushort)ConstantLookup.oe(8), node);
        WriteMemoryBank((ushort)ConstantLookup.oe(8), (byte)ConstantLookup.oe(10), setFactoryDataBytes, node);
        LockMemoryBank((ushort)ConstantLookup.oe(8), node);
    }
    
    private void HandleMinDimLevelResponse(CommunicationMessage message)
    {
        var volt = message.Data[ConstantLookup.oe(2)];
        // Undoes the scaling from SetMinDimLevel and rounds back to a whole level.
        int minDimLevel = (int)Math.Round((double)(volt / ConstantLookup.ut(0)));
        AddMinDimLevelRow(minDimLevel);
    }
}
