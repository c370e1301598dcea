/*
 * Converts a min dim level between the 0-6 scale callers use and a raw value in memory bank 7 at
 * offset 0x5, scaled by 2.54. SetMinDimLevel checks the range, scales the value and queues a write
 * that unlocks, writes and relocks the bank. InternalGet reads the bank and scales the third data
 * byte back down before reporting it.
 */
using FeatureGenerics;
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using MinDimLevelOneToTenVolt = Utility.FeatureSet.MinDimLevelOneToTenVolt;

internal class MinDimLevelBankFeature : FeatureBase
{
    public MinDimLevelBankFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 7 };
    }

    /// <inheritdoc/>
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        if (minDimLevel < 0 || minDimLevel > 6)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MinDimLevelOneToTenVolt.MinDimLevel, "0-6"));

        // For example, 6 gives 15.24, which rounds to 15, and 3 gives 7.62, which rounds to 8.
        int minDimLevelData = (int)Math.Round(minDimLevel * 2.54);

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }

    /// <inheritdoc/>
    protected override void InternalGet(NetworkNode node)
    {
        ReadMemoryBank(7, 0x5, 0x0, (m) => InternalGet(m), node);
    }

    /// <inheritdoc/>
    protected override void WriteMinDimLevelBank(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // The scaled value is at most 15, so it fits a UInt16, which is written as two bytes in
        // the machine's byte order.
        var data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank(7, node);

        WriteMemoryBank(7, 0x5, data, node);

        LockMemoryBank(7, node);
    }

    /// <summary>
    /// Action that gets called after a read memory event
    /// </summary>
    /// <param name="message">The communication message</param>
    private void InternalGet(CommunicationMessage message)
    {
        int minDimLevel = message.Data[2];

        // This reverses the write scaling, so levels round-trip: 15 / 2.54 is 5.9, which rounds to
        // 6, and 8 / 2.54 is 3.15, which rounds to 3.
        minDimLevel = (int)Math.Round(minDimLevel / 2.54);

        FeatureDataReceived(minDimLevel);
    }
}
