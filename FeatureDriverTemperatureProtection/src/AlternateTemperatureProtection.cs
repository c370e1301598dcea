/*
 * Reads and writes the driver temperature protection settings in a different memory bank and byte
 * layout from DriverTemperatureProtection2, overriding each of its bank accessors. Loads pass a
 * callback to ReadMemoryBank, and the callback appends each decoded value as a row to the matching
 * FeatureData table. Saves place each WriteMemoryBank call between UnlockMemoryBank and
 * LockMemoryBank on the same bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

internal class AlternateTemperatureProtection : DriverTemperatureProtection2
{
    public AlternateTemperatureProtection(ICommunicationManager manager)
        : base(manager)
    {
    }

    /// <summary>
    /// Reports only the bank from ValueTable.mh(10), which replaces the bank the base class
    /// reports.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (ushort)ValueTable.mh(10) };
    }

    protected override void LoadEnabledFlag(NetworkLayout.NetworkNode node)
    {
        // Reads one byte at offset mh(11). The flag loads as true only when that byte equals
        // mh(1), so any other stored value reads as disabled.
        ReadMemoryBank((ushort)ValueTable.mh(10), (byte)ValueTable.mh(11), (byte)ValueTable.mh(1), delegate (CommunicationMessage message)
        {
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(new object[] { message.Data[ValueTable.mh(0)] == ValueTable.mh(1) });
        }, node);
    }

    protected override void writeEnabled(Boolean enabled, NetworkLayout.NetworkNode node)
    {
        // Writes the same byte that LoadEnabledFlag compares against, so a saved true reads back
        // as true.
        byte active = (byte)(enabled ? ValueTable.mh(1) : ValueTable.mh(0));
        UnlockMemoryBank((ushort)ValueTable.mh(10), node);
        WriteMemoryBank((ushort)ValueTable.mh(10), (byte)ValueTable.mh(11), new[] {active}, node);
        LockMemoryBank((ushort)ValueTable.mh(10), node);
    }

    protected override void LoadDimLevel(NetworkLayout.NetworkNode node)
    {
        // The offset and length match the block that SaveTemperatureSettings writes, so the fields
        // read at data indices mh(0), mh(1), mh(3) and mh(8) are the ones saved there.
        ReadMemoryBank((ushort)ValueTable.mh(10), (byte)ValueTable.mh(5), (byte)ValueTable.mh(5), delegate (CommunicationMessage message)
        {
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ValueTable.mh(0)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ValueTable.mh(1)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ValueTable.mh(3)] });
            FeatureData[Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ValueTable.mh(8)] });
        }, node);
    }

    protected override void SaveTemperatureSettings(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // Any slot of the block not assigned below keeps the zero that a new byte array starts
        // with. A missing key in the dictionary throws KeyNotFoundException here, before the bank
        // is unlocked.
        byte[] data = new byte[ValueTable.mh(5)];
        data[ValueTable.mh(0)] = values[Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueTable.mh(1)] = values[Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueTable.mh(3)] = values[Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueTable.mh(8)] = values[Utility.FeatureSet.DriverTemperatureProtection.ShutDown];

        // Unlock, write and lock run in this order, as in writeEnabled, and all three target the
        // same bank.
        UnlockMemoryBank((ushort)ValueTable.mh(10), node);
        WriteMemoryBank((ushort)ValueTable.mh(10), (byte)ValueTable.mh(5), data, node);
        LockMemoryBank((ushort)ValueTable.mh(10), node);
    }
}
