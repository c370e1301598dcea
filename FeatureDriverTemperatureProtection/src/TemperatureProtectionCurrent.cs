/*
 * Reads and writes a node's temperature protection settings through memory bank
 * BankConstants.Value(10), keeping the legacy class's structure but using its own bank, offsets
 * and byte positions. Each read hands ReadMemoryBank a private callback, and that callback turns
 * bytes of the reply into one-cell rows added to the FeatureData table for each setting. Every
 * write unlocks the bank, writes, then locks it again. ReadNothing, which is empty in the base
 * class, reads a second bank here, BankConstants.Value(12), for the TMax values.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TemperatureProtectionCurrent : TemperatureProtectionLegacy
{
    #region Constructor
    public TemperatureProtectionCurrent(ICommunicationManager manager)
        : base(manager)
    { }
    #endregion

    /// <summary>
    /// Replaces the legacy bank with the single bank this variant unlocks and writes; the bank read
    /// by ReadNothing is not listed.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)BankConstants.Value(10) };
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads BankConstants.Value(1) bytes from offset BankConstants.Value(11); this class's own
        // private OnEnabledRead decodes the reply, not the legacy one.
        ReadMemoryBank((ushort)BankConstants.Value(10), (byte)BankConstants.Value(11), (byte)BankConstants.Value(1), OnEnabledRead, node);
    }

    protected override void InstanceControlEnabled(bool enabled, NetworkNode node)
    {
        // Encodes the flag the way OnEnabledRead decodes it: BankConstants.Value(1) for on,
        // BankConstants.Value(0) for off.
        var setVal = (byte)(enabled ? BankConstants.Value(1) : BankConstants.Value(0));

        //UnLock
        UnlockMemoryBank((ushort)BankConstants.Value(10), node);
        //Write
        var data = new byte[BankConstants.Value(1)];
        data[BankConstants.Value(0)] = setVal;
        WriteMemoryBank((ushort)BankConstants.Value(10), (byte)BankConstants.Value(11), data, node);
        //Lock
        LockMemoryBank((ushort)BankConstants.Value(10), node);
    }

    protected override void ReadProtectionLevels(NetworkNode node)
    {
        // Reads one block from offset BankConstants.Value(5), and OnProtectionLevelsRead splits it
        // into the dimming and shutdown settings.
        ReadMemoryBank((ushort)BankConstants.Value(10), (byte)BankConstants.Value(5), (byte)BankConstants.Value(5), OnProtectionLevelsRead, node);
    }

    protected override void ReadNothing(NetworkNode node)
    {
        // In this variant this reads BankConstants.Value(8) bytes at offset
        // BankConstants.Value(13) of a separate bank, BankConstants.Value(12), and OnTMaxRead
        // stores three TMax values from them; nothing in this class writes that bank.
        ReadMemoryBank((ushort)BankConstants.Value(12), (byte)BankConstants.Value(13), (byte)BankConstants.Value(8), OnTMaxRead, node);
    }

    protected override void WriteProtectionValues(Dictionary<string, byte> values, NetworkNode node)
    {
        //Build up array of settings values to be written
        var vals = new byte[BankConstants.Value(5)];
        // Each setting goes to the index OnProtectionLevelsRead reads it from, so a written value
        // reads back under the same name; unassigned positions stay zero in the new array, and a
        // key missing from values throws KeyNotFoundException.
        vals[BankConstants.Value(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        vals[BankConstants.Value(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        vals[BankConstants.Value(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        vals[BankConstants.Value(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        //Unlock
        UnlockMemoryBank((ushort)BankConstants.Value(10), node);

        //Write
        WriteMemoryBank((ushort)BankConstants.Value(10), (byte)BankConstants.Value(5), vals, node);

        //Lock
        LockMemoryBank((ushort)BankConstants.Value(10), node);
    }

    private void OnEnabledRead(CommunicationMessage msg)
    {
        var row = new object[BankConstants.Value(1)];
        // Any byte other than BankConstants.Value(1) counts as disabled, so an unexpected value
        // reads as false.
        row[BankConstants.Value(0)] = msg.Data[BankConstants.Value(0)] == BankConstants.Value(1);
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void OnProtectionLevelsRead(CommunicationMessage msg)
    {
        var dimLevel = new object[BankConstants.Value(1)];
        // DimLevel, StartDim, StopDim and ShutDown come from reply indexes BankConstants.Value(0),
        // (1), (3) and (8), the same positions WriteProtectionValues fills; each call adds new
        // rows, not replacing earlier ones.
        dimLevel[BankConstants.Value(0)] = msg.Data[BankConstants.Value(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevel);

        var startDim = new object[BankConstants.Value(1)];
        startDim[BankConstants.Value(0)] = msg.Data[BankConstants.Value(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDim);

        var stopDim = new object[BankConstants.Value(1)];
        stopDim[BankConstants.Value(0)] = msg.Data[BankConstants.Value(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDim);

        var shutDown = new object[BankConstants.Value(1)];
        shutDown[BankConstants.Value(0)] = msg.Data[BankConstants.Value(8)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDown);
    }

    private void OnTMaxRead(CommunicationMessage msg)
    {
        var tMaxStart = new object[BankConstants.Value(1)];
        // TMaxStart, TMaxStop and TMaxShutdown come from indexes BankConstants.Value(0), (1) and
        // (3) of the reply; the other bytes read are ignored.
        tMaxStart[BankConstants.Value(0)] = msg.Data[BankConstants.Value(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(tMaxStart);

        var tMaxStop = new object[BankConstants.Value(1)];
        tMaxStop[BankConstants.Value(0)] = msg.Data[BankConstants.Value(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(tMaxStop);

        var tMaxShutdown = new object[BankConstants.Value(1)];
        tMaxShutdown[BankConstants.Value(0)] = msg.Data[BankConstants.Value(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(tMaxShutdown);
    }
}
