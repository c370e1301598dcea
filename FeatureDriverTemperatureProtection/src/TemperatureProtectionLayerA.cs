/*
 * Reads and writes a driver's temperature-protection settings in one memory bank of a network
 * node. The bank holds an enable flag at one offset and a block with dim level, start-dim,
 * stop-dim and shutdown bytes at another. Reads go through the base class with a callback that
 * adds the reply bytes as rows to the matching FeatureData tables. Writes build the byte payload
 * and wrap it in unlock, write and lock calls on the same bank.
 */
using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;
using Utility;

internal class TemperatureProtectionLayerA : FeatureBankLayer
{
    internal TemperatureProtectionLayerA(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Lists the one bank id that every read and write in this class uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueSource.cj(6) };
    }

    protected override void ReadDimLevelBank(NetworkLayout.NetworkNode node)
    {
        // Reads one byte at the enable-flag offset and routes the reply to EnabledMessage.
        base.ReadMemoryBank((ushort)ValueSource.cj(6), (byte)ValueSource.cj(7), 1, new Action<CommunicationMessage>(EnabledMessage), node);
    }

    protected override void ApplySettingsToMemoryBank(bool enabled, NetworkLayout.NetworkNode node)
    {
        // True is stored as 1 and false as 0, which EnabledMessage maps back by comparing with
        // 0x01.
        byte data = (byte)(enabled ? 1 : 0);

        // The write sits between an unlock and a lock of the same bank on the same node, in that
        // order.
        base.UnlockMemoryBank((ushort)ValueSource.cj(6), node);
        base.WriteMemoryBank((ushort)ValueSource.cj(6), (byte)ValueSource.cj(7), new byte[] { data }, node);
        base.LockMemoryBank((ushort)ValueSource.cj(6), node);
    }

    protected override void ReadStatusBank(NetworkLayout.NetworkNode node)
    {
        // The start offset and length match the offset and buffer size used by
        // WriteTemperatureSettings, so reply indices line up with writeValues.
        base.ReadMemoryBank((ushort)ValueSource.cj(6), (byte)ValueSource.cj(4), (byte)ValueSource.cj(3), new Action<CommunicationMessage>(DimLevelMessage), node);
    }

    protected override void WriteTemperatureSettings(Dictionary<string, byte> values, NetworkLayout.NetworkNode node)
    {
        // Four setting bytes go at index 0 and three other helper-derived indices, and the other
        // slots are set to zero. A missing key in values throws KeyNotFoundException before
        // anything is sent.
        byte[] writeValues = new byte[ValueSource.cj(3)];

        writeValues[0] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        writeValues[1] = 0x00;
        writeValues[ValueSource.cj(2)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        writeValues[ValueSource.cj(8)] = 0x00;
        writeValues[ValueSource.cj(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        writeValues[ValueSource.cj(4)] = 0x00;
        writeValues[ValueSource.cj(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        base.UnlockMemoryBank((ushort)ValueSource.cj(6), node);
        base.WriteMemoryBank((ushort)ValueSource.cj(6), (byte)ValueSource.cj(4), writeValues, node);
        base.LockMemoryBank((ushort)ValueSource.cj(6), node);
    }

    #region Dealing with messages

    private void EnabledMessage(CommunicationMessage message)
    {
        // Only a byte equal to 0x01 reads as enabled; any other value becomes false. Each reply
        // adds a new row.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[0] == 0x01);
    }

    private void DimLevelMessage(CommunicationMessage message)
    {
        // Reads the same indices that WriteTemperatureSettings fills, so a write followed by a
        // read gives back the four values.
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[ValueSource.cj(2)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[ValueSource.cj(5)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[ValueSource.cj(9)]);
    }
    #endregion
}
