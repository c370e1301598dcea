/*
 * Handles the same temperature-protection settings as TemperatureProtectionLayerA, but in a
 * different bank with its own offsets and a packed layout that has no zero padding. Every bank
 * operation is overridden, so none of the parent's bank id or offsets are used. The delegates bind
 * to this class's own private handlers, which decode the packed layout.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;
using Utility;

internal class TemperatureProtectionLayerB : TemperatureProtectionLayerA
{
    public TemperatureProtectionLayerB(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Replaces the parent's bank list instead of adding to it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueSource.cj(10) };
    }

    protected override void ReadDimLevelBank(NetworkLayout.NetworkNode node)
    {
        // Reads one byte at this bank's enable-flag offset and passes the reply to this class's
        // EnabledMessage.
        base.ReadMemoryBank((ushort)ValueSource.cj(10), (byte)ValueSource.cj(11), 1, new Action<CommunicationMessage>(EnabledMessage), node);
    }

    protected override void ApplySettingsToMemoryBank(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte data = (byte)(enabled ? 1 : 0);

        // Unlocks, writes and locks the bank in the same order as the parent class.
        base.UnlockMemoryBank((ushort)ValueSource.cj(10), node);
        base.WriteMemoryBank((ushort)ValueSource.cj(10), (byte)ValueSource.cj(11), new byte[] { data }, node);
        base.LockMemoryBank((ushort)ValueSource.cj(10), node);
    }

    protected override void ReadStatusBank(NetworkLayout.NetworkNode node)
    {
        // The start offset and length use the same helper value, and that length also sizes the
        // buffer built by WriteTemperatureSettings.
        base.ReadMemoryBank((ushort)ValueSource.cj(10), (byte)ValueSource.cj(5), (byte)ValueSource.cj(5), new Action<CommunicationMessage>(DimLevelMessage), node);
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        byte[] writeValues = new byte[ValueSource.cj(5)];

        // Settings are packed at index 0, index 1 and two helper-derived indices. Any remaining
        // slots stay zero from array creation, and a missing key throws before the bank is
        // unlocked.
        writeValues[0] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        writeValues[1] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        writeValues[ValueSource.cj(2)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        writeValues[ValueSource.cj(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        base.UnlockMemoryBank((ushort)ValueSource.cj(10), node);
        base.WriteMemoryBank((ushort)ValueSource.cj(10), (byte)ValueSource.cj(5), writeValues, node);
        base.LockMemoryBank((ushort)ValueSource.cj(10), node);
    }

    #region Dealing with messages
    private void EnabledMessage(CommunicationMessage message)
    {
        // Only 0x01 counts as enabled, and each reply adds a row rather than replacing one.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0] == 0x01);
    }

    private void DimLevelMessage(CommunicationMessage message)
    {
        // Index 0, index 1 and the two helper indices mirror the write layout, so the decoded
        // values match what was written.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[1]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[ValueSource.cj(2)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[ValueSource.cj(8)]);
    }
    #endregion
}
