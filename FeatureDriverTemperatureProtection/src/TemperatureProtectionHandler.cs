/*
 * Reads and writes the driver temperature-protection settings of a node in the single memory bank
 * given by MemoryMap.Get(6). Enabled state and the four dim settings are read by passing parse
 * callbacks to ReadMemoryBank, and those callbacks add the returned bytes as rows to FeatureData.
 * Writes first build a payload, then send it between unlocking and locking the bank. The alternate
 * handler overrides these same hooks to use other banks.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class TemperatureProtectionHandler : FeatureBankHandler
{
    internal TemperatureProtectionHandler(ICommunicationManager manager)
        : base(manager)
    { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryMap.Get(6) };
    }

    override protected void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Get(6), (byte)MemoryMap.Get(7), (byte)MemoryMap.Get(1), ParseActivationData, node);
    }
    override protected void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? MemoryMap.Get(1) : MemoryMap.Get(0));

        UnlockMemoryBank((ushort)MemoryMap.Get(6), node);
        byte[] payload = new byte[MemoryMap.Get(1)];
        payload[MemoryMap.Get(0)] = data;
        WriteMemoryBank((ushort)MemoryMap.Get(6), (byte)MemoryMap.Get(7), payload, node);
        LockMemoryBank((ushort)MemoryMap.Get(6), node);
    }

    override protected void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Get(6), (byte)MemoryMap.Get(4), (byte)MemoryMap.Get(2), ParseDimData, node);
    }

    /// <summary>
    /// Left empty, so with this handler the TMax rows are never filled; the alternate handler
    /// overrides it to read them from a second bank.
    /// </summary>
    override protected void ReadIdleBank(NetworkNode node)
    {
    }

    override protected void WriteDriverTempSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The four settings go to the slots from MemoryMap.Get(0), (3), (5) and (9), and three
        // other slots are set to MemoryMap.Get(0). ParseDimData reads back those same four slots,
        // so the two index lists must stay in step.
        byte[] data = new byte[MemoryMap.Get(2)];
        data[MemoryMap.Get(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[MemoryMap.Get(1)] = (byte)MemoryMap.Get(0);
        data[MemoryMap.Get(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[MemoryMap.Get(8)] = (byte)MemoryMap.Get(0);
        data[MemoryMap.Get(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[MemoryMap.Get(4)] = (byte)MemoryMap.Get(0);
        data[MemoryMap.Get(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        // The whole payload is built before this call, so a key missing from values throws before
        // the bank is unlocked.
        UnlockMemoryBank((ushort)MemoryMap.Get(6), node);
        WriteMemoryBank((ushort)MemoryMap.Get(6), (byte)MemoryMap.Get(4), data, node);
        LockMemoryBank((ushort)MemoryMap.Get(6), node);
    }

    private void ParseActivationData(CommunicationMessage message)
    {
        // Stores true only when the first returned byte equals the value WriteEnabledState writes
        // for enabled.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[MemoryMap.Get(0)] == MemoryMap.Get(1));
    }

    private void ParseDimData(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[MemoryMap.Get(0)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[MemoryMap.Get(3)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[MemoryMap.Get(5)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[MemoryMap.Get(9)]);
    }
}
