/*
 * Reads and writes the driver temperature-protection settings in a device memory bank, as a
 * variant of TemperatureProtectionBase that replaces its bank number, offsets and lengths. Each
 * read gives ReadMemoryBank a callback, and the callback turns the reply message into new rows of
 * the shared FeatureData tables, keyed by feature-set names. Each write unlocks the bank, writes
 * to it and then locks it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class AlternateTemperatureProtection : TemperatureProtectionBase {
    public AlternateTemperatureProtection(ICommunicationManager manager) : base(manager) {
    }
    public override List<ushort> UsedMemoryBanks() {
        // Only one bank is reported, and it is the same bank that every read and write in this
        // class addresses.
        return new List<ushort> { (ushort)ValueResolver.cj(10) };
    }
    protected override void ReadEnabledState(NetworkNode node) {
        // The reply goes to OnEnabledStateRead, which decodes the flag byte.
        base.ReadMemoryBank((ushort)ValueResolver.cj(10),
                             (byte)ValueResolver.cj(11),
                             (byte)ValueResolver.cj(1),
                             new Action<CommunicationMessage>(OnEnabledStateRead), node);
    }
    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node) {
        // OnEnabledStateRead treats a byte as enabled only when it equals the value written here
        // for true, so any other stored byte reads back as disabled.
        byte value = enabled ? (byte)ValueResolver.cj(1) : (byte)ValueResolver.cj(0);
        // The unlock has to come before the write and the lock after it; WriteSettings repeats the
        // same sequence.
        base.UnlockMemoryBank((ushort)ValueResolver.cj(10), node);
        var data = new byte[ValueResolver.cj(1)];
        data[ValueResolver.cj(0)] = value;
        base.WriteMemoryBank((ushort)ValueResolver.cj(10), (byte)ValueResolver.cj(11), data, node);
        base.LockMemoryBank((ushort)ValueResolver.cj(10), node);
    }
    protected override void ReadDimLevel(NetworkNode node) {
        // Despite the method name, OnSettingsRead splits this reply into the dim level, start dim,
        // stop dim and shut-down values.
        base.ReadMemoryBank((ushort)ValueResolver.cj(10),
                             (byte)ValueResolver.cj(5),
                             (byte)ValueResolver.cj(5),
                             new Action<CommunicationMessage>(OnSettingsRead), node);
    }
    protected override void WriteSettings(Dictionary<string, byte> values, NetworkNode node) {
        // Each position in this buffer must match the offset OnSettingsRead reads from, so any
        // layout change has to be made in both methods.
        var data = new byte[ValueResolver.cj(5)];
        // If any of the four keys is missing from values, the dictionary indexer throws before
        // anything is sent to the node.
        data[ValueResolver.cj(0)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueResolver.cj(1)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueResolver.cj(2)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueResolver.cj(8)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.ShutDown];
        base.UnlockMemoryBank((ushort)ValueResolver.cj(10), node);
        base.WriteMemoryBank((ushort)ValueResolver.cj(10), (byte)ValueResolver.cj(5), data, node);
        base.LockMemoryBank((ushort)ValueResolver.cj(10), node);
    }
    private void OnEnabledStateRead(CommunicationMessage message) {
        // Rows are appended rather than replaced, so each read adds another row to the Enabled
        // table.
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(new object[] { message.Data[ValueResolver.cj(0)] == ValueResolver.cj(1) });
    }
    private void OnSettingsRead(CommunicationMessage message) {
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ValueResolver.cj(0)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ValueResolver.cj(1)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ValueResolver.cj(2)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ValueResolver.cj(8)] });
    }
}
