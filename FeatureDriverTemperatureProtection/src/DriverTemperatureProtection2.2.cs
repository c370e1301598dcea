/*
 * Maps the driver temperature protection feature onto one device memory bank, which holds an
 * enabled-flag byte and a block of dim level, start dim, stop dim and shut-down values. Load
 * methods request bytes through ReadMemoryBank and, in the callback, append each field as a row to
 * its FeatureData table. Save methods unlock the bank, write to it, then lock it again.
 * AlternateTemperatureProtection overrides each of these members with another bank and layout.
 */
using System;
using System.Collections.Generic;

using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;

internal class DriverTemperatureProtection2 : BankedDeviceBase
{
    internal DriverTemperatureProtection2(ICommunicationManager manager)
        : base(manager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        // Lists the bank from mh(6), which is the bank that every other member of this class reads
        // or writes.
        return new List<UInt16>() { (ushort)ValueTable.mh(6) };
    }

    protected override void LoadEnabledFlag(NetworkLayout.NetworkNode node)
    {
        // Reads one byte at offset mh(7), and only a byte equal to mh(1) loads as enabled.
        ReadMemoryBank((ushort)ValueTable.mh(6), (byte)ValueTable.mh(7), (byte)ValueTable.mh(1), delegate(CommunicationMessage message)
        {
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(new object[] { message.Data[ValueTable.mh(0)] == ValueTable.mh(1) });
        }, node);
    }

    protected override void writeEnabled(Boolean enabled, NetworkLayout.NetworkNode node)
    {
        // Chooses the byte that LoadEnabledFlag treats as enabled, so the value read back matches
        // the value written.
        byte active = (byte)(enabled ? ValueTable.mh(1) : ValueTable.mh(0));
        UnlockMemoryBank((ushort)ValueTable.mh(6), node);
        WriteMemoryBank((ushort)ValueTable.mh(6), (byte)ValueTable.mh(7), new[] { active }, node);
        LockMemoryBank((ushort)ValueTable.mh(6), node);
    }

    protected override void LoadDimLevel(NetworkLayout.NetworkNode node)
    {
        // Reads the block at offset mh(4), the same offset that SaveTemperatureSettings writes to.
        // The four fields sit at indices mh(0), mh(3), mh(5) and mh(9), and the slots between them
        // are not loaded.
        ReadMemoryBank((ushort)ValueTable.mh(6), (byte)ValueTable.mh(4), (byte)ValueTable.mh(2), delegate(CommunicationMessage message)
        {
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ValueTable.mh(0)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ValueTable.mh(3)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ValueTable.mh(5)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ValueTable.mh(9)] });
        }, node);
    }

    protected override void SaveTemperatureSettings(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // The four settings go to the same indices that LoadDimLevel reads, and slots mh(1), mh(8)
        // and mh(4) are set to mh(0) explicitly. A missing dictionary key throws before the bank
        // is unlocked.
        byte[] data = new byte[ValueTable.mh(2)];
        data[ValueTable.mh(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueTable.mh(1)] = (byte)ValueTable.mh(0);
        data[ValueTable.mh(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueTable.mh(8)] = (byte)ValueTable.mh(0);
        data[ValueTable.mh(5)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueTable.mh(4)] = (byte)ValueTable.mh(0);
        data[ValueTable.mh(9)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];

        // Uses the same unlock, write and lock order as writeEnabled, all on bank mh(6).
        UnlockMemoryBank((ushort)ValueTable.mh(6), node);
        WriteMemoryBank((ushort)ValueTable.mh(6), (byte)ValueTable.mh(4), data, node);
        LockMemoryBank((ushort)ValueTable.mh(6), node);
    }
}
