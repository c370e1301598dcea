/*
 * Stores the minimum dim level in a memory bank as a scaled raw value. ApplyMinDimLevel checks the
 * range, multiplies by a factor, rounds the result and queues SendMinDimLevel. SendMinDimLevel
 * writes the value as two bytes between unlocking and relocking the bank. A read parses one byte
 * of the reply and divides it by the same factor to recover the level.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility.FeatureSet;

internal class MinDimLevelMemoryBank : FeatureBase
{
    public MinDimLevelMemoryBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)DeviceConstants.qd(19) };

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < DeviceConstants.qd(20) || minDimLevel > DeviceConstants.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLookup.qa(30802), ResourceStringLookup.qa(30814)));
        }

        var minDimLevelData = (int)Math.Round(minDimLevel * DeviceConstants.wy(0));
        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => SendMinDimLevel(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)DeviceConstants.qd(10), node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)DeviceConstants.qd(19), (byte)DeviceConstants.qd(21), (byte)DeviceConstants.qd(7), ParseMinDimLevelMessage, node);
    }
    protected override void SendMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535, and
        // BitConverter emits the bytes in the machine's byte order.
        var rawLevelInBytes = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank((ushort)DeviceConstants.qd(19), node);
        WriteMemoryBank((ushort)DeviceConstants.qd(19), (byte)DeviceConstants.qd(21), rawLevelInBytes, node);
        LockMemoryBank((ushort)DeviceConstants.qd(19), node);
    }
    private void ParseMinDimLevelMessage(CommunicationMessage message)
    {
        int minDimLevel = message.Data[DeviceConstants.qd(9)];

        // Math.Round sends midpoints to the even integer, so reading back may not return exactly
        // the level that was applied.
        minDimLevel = (int)Math.Round(minDimLevel / DeviceConstants.wy(0));
        gk(minDimLevel);
    }
}
