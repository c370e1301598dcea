/*
 * Applies the same temperature-protection operations to a node whose settings sit in bank 0x9012,
 * plus a TMax settings block read from bank 0x9014. It derives from DriverTemperatureProtection2
 * but overrides every read and write with its own offsets and lengths. Callbacks add rows to the
 * FeatureData tables keyed by FeatureSet names. Writes unlock bank 0x9012, write, then lock it
 * again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using Utility.Statics;

internal class DriverTemperatureProtectionExtended : DriverTemperatureProtection2
{
    public DriverTemperatureProtectionExtended(ICommunicationManager manager) : base(manager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 0x9012 };
    }

    protected override void ReadEnabledStatus(NetworkNode node)
    {
        ReadMemoryBank(0x9012, 0x0015, 0x01, OnEnabledStatusRead, node);
    }

    protected override void WriteEnabledStatus(bool enabled, NetworkNode node)
    {
        var on = enabled;
        var shiftValue = (byte)(on ? 0x01 : 0x00);

        UnlockMemoryBank(0x9012, node);
        WriteMemoryBank(0x9012, 0x15, new byte[] { shiftValue }, node);
        LockMemoryBank(0x9012, node);
    }

    /// <summary>
    /// The base class's callback of the same name is private, so this copy is the one
    /// ReadEnabledStatus here passes; only 0x01 means enabled.
    /// </summary>
    private void OnEnabledStatusRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0x00] == 0x01);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        // Five bytes from offset 0x05, so message index n is bank offset 0x05+n.
        ReadMemoryBank(0x9012, 0x0005, 0x05, OnDimLevelRead, node);
    }

    /// <summary>
    /// Unlike the base layout, StartDim directly follows DimLevel; index 2 (offset 0x07) is
    /// skipped.
    /// </summary>
    private void OnDimLevelRead(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0x00]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[0x01]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[0x03]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[0x04]);
    }

    protected override void ReadSettingsBlock(NetworkNode node)
    {
        // Four bytes from offset 0x0D of bank 0x9014, a different bank from the one the other
        // methods use.
        ReadMemoryBank(0x9014, 0x000D, 0x04, OnSettingsBlockRead, node);
    }

    private void OnSettingsBlockRead(CommunicationMessage message)
    {
        // TMaxStart is index 0, TMaxStop index 1 and TMaxShutdown index 3; index 2 is not stored.
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(message.Data[0x00]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(message.Data[0x03]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(message.Data[0x01]);
    }

    /// <summary>
    /// Only the four dim values are written; the TMax values have no write path here, and all four
    /// keys must be present.
    /// </summary>
    protected override void BuildSettingsBlock(Dictionary<string, byte> values, NetworkNode node)
    {
        // create data bytes
        var data = new byte[0x05];
        data[0x00] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[0x01] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[0x03] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[0x04] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank(0x9012, node);
        WriteMemoryBank(0x9012, 0x05, data, node);
        LockMemoryBank(0x9012, node);
    }
}
