/*
 * Reads and writes a driver's temperature-protection settings in memory bank 0x0106 of a network
 * node. Read methods request a byte range and hand a callback that adds one row per value to the
 * FeatureData table named by a FeatureSet key. Each write is bracketed by UnlockMemoryBank and
 * LockMemoryBank on the same bank. This variant has no separate settings block, so no TMax values
 * are read.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using Utility.Statics;

internal class DriverTemperatureProtection2 : DriverTemperatureProtection_v010_Base
{
    internal DriverTemperatureProtection2(ICommunicationManager manager) : base(manager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Only bank 0x0106 is listed, which matches every read and write in this class.
        return new List<ushort> { 0x0106 };
    }

    protected override void ReadEnabledStatus(NetworkNode node)
    {
        // One byte at offset 0x11, the same offset WriteEnabledStatus writes.
        ReadMemoryBank(0x0106, 0x0011, 0x01, OnEnabledStatusRead, node);
    }

    protected override void WriteEnabledStatus(bool enabled, NetworkNode node)
    {
        var on = enabled;
        var shiftValue = (byte)(on ? 0x01 : 0x00);

        UnlockMemoryBank(0x0106, node);
        WriteMemoryBank(0x0106, 0x11, new byte[] { shiftValue }, node);
        LockMemoryBank(0x0106, node);
    }

    private void OnEnabledStatusRead(CommunicationMessage message)
    {
        // Only 0x01 counts as enabled; any other byte value adds false.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0x00] == 0x01);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        // Seven bytes starting at offset 0x02, so message index n is bank offset 0x02+n, e.g.
        // index 3 is offset 0x05.
        ReadMemoryBank(0x0106, 0x0002, 0x07, OnDimLevelRead, node);
    }

    private void OnDimLevelRead(CommunicationMessage message)
    {
        // Indexes 1, 2 and 4 are read but not stored.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0x00]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[0x03]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[0x05]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[0x06]);
    }

    protected override void ReadSettingsBlock(NetworkNode node)
    {
        // Do nothing
    }

    /// <summary>
    /// Every one of the four keys must be in values, or the dictionary lookup throws before
    /// anything is written.
    /// </summary>
    protected override void BuildSettingsBlock(Dictionary<string, byte> values, NetworkNode node)
    {
        // create data bytes
        var data = new byte[0x07];
        data[0x00] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[0x01] = 0x00;
        data[0x03] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[0x04] = 0x00;
        data[0x05] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[0x02] = 0x00;
        data[0x06] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank(0x0106, node);
        WriteMemoryBank(0x0106, 0x02, data, node);
        LockMemoryBank(0x0106, node);
    }
}
