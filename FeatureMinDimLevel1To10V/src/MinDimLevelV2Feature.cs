/*
 * Stores a minimum dim level in the lighting control bank at one tenth of the caller's value.
 * SetMinDimLevel checks the range, divides by ten, rounds and queues the write. A read takes one
 * byte and multiplies it by ten before passing it to SetFeatureValue, so values round-trip only to
 * the nearest ten.
 */
using CommLayer;
using FeatureGenerics;
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using System.Data;

/// <summary>
/// The MinDimLevel feature for controllers.
/// </summary>
internal class MinDimLevelV2Feature : BankedFeatureBase
{
    /// <inheritdoc/>
    public MinDimLevelV2Feature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBank.LigthingControlBank };
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < (int) ByteValueLimits.MinValue || minDimLevel > (int) ByteValueLimits.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(minDimLevel), $"[{(int) ByteValueLimits.MinValue}, {(int) OneToTenVoltLimits.MaxDimLevel}]"));
        }
        // For example, 47 becomes 4.7 and rounds to 5, which is then stored.
        var data = (int) Math.Round(minDimLevel * .1);
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(data, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.LigthingControlBank, (byte)LightControlBankLocations.ValueLocation, 1, OnMinDimLevelReceived, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Converting to ushort and using BitConverter produces two bytes in the platform's byte
        // order, both written from ValueLocation.
        var data = Convert.ToUInt16(minDimLevel);
        var dimData = BitConverter.GetBytes(data);
        // The bank is unlocked before the write and locked again after it, in that order.
        UnlockMemoryBank((ushort)MemoryBank.LigthingControlBank, node);
        WriteMemoryBank((ushort)MemoryBank.LigthingControlBank, (byte)LightControlBankLocations.ValueLocation, dimData, node);
        LockMemoryBank((ushort)MemoryBank.LigthingControlBank, node);
    }

    private void OnMinDimLevelReceived(CommunicationMessage message)
    {
        // Only the first byte at ValueLocation is read. A stored 5 gives 5 / 0.1, which rounds to
        // 50.
        int dimLevel = message.Data[0];
        dimLevel = (int) Math.Round(dimLevel / .1);
        SetFeatureValue(dimLevel);
    }

}
