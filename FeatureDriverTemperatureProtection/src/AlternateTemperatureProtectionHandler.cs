/*
 * Handles the same temperature-protection feature as its base class with the same read and write
 * flow, but on other memory banks and slots, all looked up through MemoryMap.Get. Each read passes
 * a callback to ReadMemoryBank, and the callback adds the returned bytes as rows to FeatureData
 * entries, so the slot a setting is written to must match the slot it is read from. Each write
 * builds a byte payload and sends it between unlocking and locking the same bank. Unlike its base,
 * it also reads a second bank for the three TMax values.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class AlternateTemperatureProtectionHandler : TemperatureProtectionHandler
{
    public AlternateTemperatureProtectionHandler(ICommunicationManager manager)
        : base(manager)
    { }

    /// <summary>
    /// Returns a one-element list holding the bank from MemoryMap.Get(10), in place of the base
    /// class's bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryMap.Get(10) };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Get(10), (byte)MemoryMap.Get(11), (byte)MemoryMap.Get(1), ReadActivationData, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // The byte for true is the value ReadActivationData compares against, so any other stored
        // value reads back as disabled.
        byte data = (byte)(enabled ? MemoryMap.Get(1) : MemoryMap.Get(0));

        // Unlock, write and lock all name the same bank, with the write between them, so changing
        // the bank in one call means changing it in all three.
        UnlockMemoryBank((ushort)MemoryMap.Get(10), node);
        byte[] payload = new byte[MemoryMap.Get(1)];
        payload[MemoryMap.Get(0)] = data;
        WriteMemoryBank((ushort)MemoryMap.Get(10), (byte)MemoryMap.Get(11), payload, node);
        LockMemoryBank((ushort)MemoryMap.Get(10), node);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Get(10), (byte)MemoryMap.Get(5), (byte)MemoryMap.Get(5), ReadDimData, node);
    }

    protected override void ReadIdleBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Get(12), (byte)MemoryMap.Get(13), (byte)MemoryMap.Get(8), ReadDeltaT, node);
    }

    protected override void WriteDriverTempSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Each setting goes into the slot ReadDimData reads it from, so an index changed here must
        // change there too. If a key is missing from values, the lookup throws
        // KeyNotFoundException before the bank is unlocked.
        byte[] data = new byte[MemoryMap.Get(5)];
        data[MemoryMap.Get(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[MemoryMap.Get(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[MemoryMap.Get(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[MemoryMap.Get(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)MemoryMap.Get(10), node);
        WriteMemoryBank((ushort)MemoryMap.Get(10), (byte)MemoryMap.Get(5), data, node);
        LockMemoryBank((ushort)MemoryMap.Get(10), node);
    }

    private void ReadActivationData(CommunicationMessage message)
    {
        // Stores true only when the first returned byte equals the value WriteEnabledState writes
        // for enabled.
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(message.Data[MemoryMap.Get(0)] == MemoryMap.Get(1));
    }

    private void ReadDimData(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(message.Data[MemoryMap.Get(0)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(message.Data[MemoryMap.Get(1)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(message.Data[MemoryMap.Get(3)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(message.Data[MemoryMap.Get(8)]);
    }

    /// <summary>
    /// Callback for ReadIdleBank, which fills the three TMax rows from the bank at
    /// MemoryMap.Get(12); this handler only reads these values and never writes them.
    /// </summary>
    private void ReadDeltaT(CommunicationMessage message)
    {
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(message.Data[MemoryMap.Get(0)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(message.Data[MemoryMap.Get(1)]);
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(message.Data[MemoryMap.Get(3)]);
    }
}
