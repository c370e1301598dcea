/*
 * Default driver temperature-protection feature: it reports one memory bank and reads or writes
 * the enabled flag and four dim and shut-down settings there. Reads give ReadMemoryBank a callback
 * that decodes the reply message into new rows of the FeatureData tables. Writes place
 * WriteMemoryBank between UnlockMemoryBank and LockMemoryBank on the same bank.
 * AlternateTemperatureProtection derives from this class and overrides the bank-access methods
 * with its own layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class TemperatureProtectionBase : FeatureDriverBase {
    internal TemperatureProtectionBase(ICommunicationManager manager) : base(manager) {
    }
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)ValueResolver.cj(6) };
    }
    protected override void ReadEnabledState(NetworkNode node) {
        base.ReadMemoryBank((ushort)ValueResolver.cj(6),
                             (byte)ValueResolver.cj(7),
                             (byte)ValueResolver.cj(1),
                             new Action<CommunicationMessage>(OnEnabledStateRead), node);
    }
    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node) {
        // The flag is stored as one of two resolved byte values, and OnEnabledStateRead maps only
        // the true value back to enabled.
        byte value = enabled ? (byte)ValueResolver.cj(1) : (byte)ValueResolver.cj(0);
        base.UnlockMemoryBank((ushort)ValueResolver.cj(6), node);
        var data = new byte[ValueResolver.cj(1)];
        data[ValueResolver.cj(0)] = value;
        base.WriteMemoryBank((ushort)ValueResolver.cj(6), (byte)ValueResolver.cj(7), data, node);
        base.LockMemoryBank((ushort)ValueResolver.cj(6), node);
    }
    protected override void ReadDimLevel(NetworkNode node) {
        // The start offset and length here must cover every position that OnSettingsRead indexes
        // in the reply.
        base.ReadMemoryBank((ushort)ValueResolver.cj(6),
                             (byte)ValueResolver.cj(4),
                             (byte)ValueResolver.cj(3),
                             new Action<CommunicationMessage>(OnSettingsRead), node);
    }
    protected override void WriteSettings(Dictionary<string, byte> values, NetworkNode node) {
        // The four settings sit at separate positions, and the positions between them are filled
        // with the value used for a disabled flag. This lets the whole block go out in one write.
        var data = new byte[ValueResolver.cj(3)];
        // A missing key in values throws before the bank is unlocked, so a failed call leaves the
        // node untouched.
        data[ValueResolver.cj(0)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueResolver.cj(1)] = (byte)ValueResolver.cj(0);
        data[ValueResolver.cj(2)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueResolver.cj(8)] = (byte)ValueResolver.cj(0);
        data[ValueResolver.cj(5)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueResolver.cj(4)] = (byte)ValueResolver.cj(0);
        data[ValueResolver.cj(9)] = values[global::Utility.FeatureSet.DriverTemperatureProtection.ShutDown];
        // Unlock, write and lock must happen in this order, or the write is made to a locked bank.
        base.UnlockMemoryBank((ushort)ValueResolver.cj(6), node);
        base.WriteMemoryBank((ushort)ValueResolver.cj(6), (byte)ValueResolver.cj(4), data, node);
        base.LockMemoryBank((ushort)ValueResolver.cj(6), node);
    }
    private void OnEnabledStateRead(CommunicationMessage message) {
        DataRowCollection rows = base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.Enabled].Rows;
        object[] row = new object[ValueResolver.cj(1)];
        // The flag counts as enabled only when the reply byte equals the value written for true.
        row[ValueResolver.cj(0)] = message.Data[ValueResolver.cj(0)] == ValueResolver.cj(1);
        rows.Add(row);
    }
    private void OnSettingsRead(CommunicationMessage message) {
        // Each read appends one row per table, so repeated reads make the tables grow; the reply
        // indexes match the positions WriteSettings fills.
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(new object[] { message.Data[ValueResolver.cj(0)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(new object[] { message.Data[ValueResolver.cj(2)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(new object[] { message.Data[ValueResolver.cj(5)] });
        base.FeatureData[global::Utility.FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(new object[] { message.Data[ValueResolver.cj(9)] });
    }
}
