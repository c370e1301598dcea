/*
 * Reads and writes a node's temperature protection settings in memory bank BankConstants.Value(6),
 * and serves as the base that TemperatureProtectionCurrent overrides to target another bank. Reads
 * pass ReadMemoryBank a callback that adds one-cell rows to the FeatureData table for each
 * setting. Writes unlock the bank, write, and lock it again. In this layout the settings block
 * interleaves the four values with zero bytes, and there is no TMax read.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TemperatureProtectionLegacy : MemoryBankDeviceBase
{
    #region Constructor
    internal TemperatureProtectionLegacy(ICommunicationManager manager)
        : base(manager)
    { }
    #endregion

    public override List<ushort> UsedMemoryBanks()
    {
        // The only bank this variant touches, for both reads and writes.
        return new List<ushort> { (ushort)BankConstants.Value(6) };
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads BankConstants.Value(1) bytes from offset BankConstants.Value(7), the same place
        // InstanceControlEnabled writes.
        ReadMemoryBank((ushort)BankConstants.Value(6), (byte)BankConstants.Value(7), (byte)BankConstants.Value(1), OnEnabledRead, node);
    }

    protected override void InstanceControlEnabled(bool enabled, NetworkNode node)
    {
        var setVal = (byte)(enabled ? BankConstants.Value(1) : BankConstants.Value(0));

        //UnLock
        UnlockMemoryBank((ushort)BankConstants.Value(6), node);
        //Write
        var data = new byte[BankConstants.Value(1)];
        data[BankConstants.Value(0)] = setVal;
        WriteMemoryBank((ushort)BankConstants.Value(6), (byte)BankConstants.Value(7), data, node);
        //Lock
        LockMemoryBank((ushort)BankConstants.Value(6), node);
    }

    protected override void ReadProtectionLevels(NetworkNode node)
    {
        // Reads BankConstants.Value(2) bytes from offset BankConstants.Value(4), the same span
        // WriteProtectionValues writes, so each setting reads back from the position it was
        // written to.
        ReadMemoryBank((ushort)BankConstants.Value(6), (byte)BankConstants.Value(4), (byte)BankConstants.Value(2), OnProtectionLevelsRead, node);
    }

    /// <summary>
    /// Left empty: this variant adds no rows to the TMax tables.
    /// </summary>
    protected override void ReadNothing(NetworkNode node)
    {
    }

    protected override void WriteProtectionValues(Dictionary<string, byte> values, NetworkNode node)
    {
        //Build up array of settings values to be written
        var vals = new byte[BankConstants.Value(2)];
        vals[BankConstants.Value(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        // The positions between settings are written as BankConstants.Value(0), not kept, so
        // whatever the device held there is overwritten; the settings themselves go to indexes
        // Value(0), (3), (5) and (9), matching OnProtectionLevelsRead.
        vals[BankConstants.Value(1)] = (byte)BankConstants.Value(0);
        vals[BankConstants.Value(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        vals[BankConstants.Value(8)] = (byte)BankConstants.Value(0);
        vals[BankConstants.Value(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        vals[BankConstants.Value(4)] = (byte)BankConstants.Value(0);
        vals[BankConstants.Value(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        //Unlock
        UnlockMemoryBank((ushort)BankConstants.Value(6), node);
        //Write
        WriteMemoryBank((ushort)BankConstants.Value(6), (byte)BankConstants.Value(4), vals, node);
        //Lock
        LockMemoryBank((ushort)BankConstants.Value(6), node);
    }

    private void OnEnabledRead(CommunicationMessage msg)
    {
        var row = new object[BankConstants.Value(1)];
        // Only BankConstants.Value(1) decodes as enabled, matching the value
        // InstanceControlEnabled writes for true.
        row[BankConstants.Value(0)] = msg.Data[BankConstants.Value(0)] == BankConstants.Value(1);
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void OnProtectionLevelsRead(CommunicationMessage msg)
    {
        // Each call adds one row per setting rather than replacing rows from earlier reads.
        var dimLevel = new object[BankConstants.Value(1)];
        dimLevel[BankConstants.Value(0)] = msg.Data[BankConstants.Value(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevel);

        var startDim = new object[BankConstants.Value(1)];
        startDim[BankConstants.Value(0)] = msg.Data[BankConstants.Value(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDim);

        var stopDim = new object[BankConstants.Value(1)];
        stopDim[BankConstants.Value(0)] = msg.Data[BankConstants.Value(5)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDim);

        var shutDown = new object[BankConstants.Value(1)];
        shutDown[BankConstants.Value(0)] = msg.Data[BankConstants.Value(9)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDown);
    }
}
