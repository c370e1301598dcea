/*
 * Handles a second layout of the same feature, keeping the settings in the bank given by
 * ValueTable.mm(10) at other offsets. It overrides every overridable member of
 * TemperatureProtectionReaderV1 shown here. The base class's handlers are private, so this class
 * supplies its own OnEnabledSettingRead and OnDimmingSettingsRead, and its overrides pass those to
 * the base read calls. It also reads three values from a separate bank, ValueTable.mm(12), into
 * TMaxStart, TMaxStop and TMaxShutdown.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class TemperatureProtectionReaderV2 : TemperatureProtectionReaderV1
{
	public TemperatureProtectionReaderV2(CommLayer.ICommunicationManager manager) : base(manager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        // Replaces the base list outright, so the bank ValueTable.mm(6) is no longer reported.
        return new List<ushort>() { (ushort)ValueTable.mm(10) };
    }

    protected override void ReadEnabledSetting(NetworkNode node)
    {
        // Binds to this class's private OnEnabledSettingRead, because the base class's private
        // handler cannot be reached from here.
        ReadMemoryBank((ushort)ValueTable.mm(10), (byte)ValueTable.mm(11), (byte)ValueTable.mm(1), OnEnabledSettingRead, node);
    }

    protected override void WriteSettings(bool enabled, NetworkNode node)
    {
        // Uses the same encoding as the base class, matching the comparison in this class's
        // OnEnabledSettingRead.
        byte enableValue = (byte)(enabled ? ValueTable.mm(1) : ValueTable.mm(0));

        // Same unlock, write, lock order as the base class, here on bank ValueTable.mm(10).
        UnlockMemoryBank((ushort)ValueTable.mm(10), node);
        {
            byte[] data = new byte[ValueTable.mm(1)];
            data[ValueTable.mm(0)] = enableValue;

            WriteMemoryBank((ushort)ValueTable.mm(10), (byte)ValueTable.mm(11), data, node);
        }
        LockMemoryBank((ushort)ValueTable.mm(10), node);
    }

    protected override void ReadDimmingSettings(NetworkNode node)
    {
        // Reads ValueTable.mm(5) bytes from offset ValueTable.mm(5), the same offset and length
        // WriteDimmingSettings uses.
        ReadMemoryBank((ushort)ValueTable.mm(10), (byte)ValueTable.mm(5), (byte)ValueTable.mm(5), OnDimmingSettingsRead, node);
    }

    protected override void ReadDimmingValues(NetworkNode node)
    {
        // Reads ValueTable.mm(8) bytes from offset ValueTable.mm(13) of bank ValueTable.mm(12).
        // Nothing in this class writes that bank.
        ReadMemoryBank((ushort)ValueTable.mm(12), (byte)ValueTable.mm(13), (byte)ValueTable.mm(8), OnDimmingValuesRead, node);
    }

    protected override void WriteDimmingSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // Unlike the base class, only the four value positions are assigned; any other position
        // keeps the zero that new byte[] provides. The indices match those OnDimmingSettingsRead
        // reads, and a missing key throws KeyNotFoundException before the bank is unlocked.
        byte[] data = new byte[ValueTable.mm(5)];
        data[ValueTable.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueTable.mm(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueTable.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueTable.mm(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ValueTable.mm(10), node);
        {
            WriteMemoryBank((ushort)ValueTable.mm(10), (byte)ValueTable.mm(5), data, node);
        }
        LockMemoryBank((ushort)ValueTable.mm(10), node);
    }

    private void OnEnabledSettingRead(CommunicationMessage message)
    {
        object[] row = new object[ValueTable.mm(1)];
        // Any byte other than ValueTable.mm(1) gives false.
        row[ValueTable.mm(0)] = message.Data[ValueTable.mm(0)] == ValueTable.mm(1);
        FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows.Add(row);
    }

    private void OnDimmingSettingsRead(CommunicationMessage message)
    {
        // Takes the four values from reply positions ValueTable.mm(0), mm(1), mm(3) and mm(8),
        // adding each as a one-element row.
        object[] dimLevelRow = new object[ValueTable.mm(1)];
        dimLevelRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        object[] startDimRow = new object[ValueTable.mm(1)];
        startDimRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        object[] stopDimRow = new object[ValueTable.mm(1)];
        stopDimRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        object[] shutDownRow = new object[ValueTable.mm(1)];
        shutDownRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(8)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }

    private void OnDimmingValuesRead(CommunicationMessage message)
    {
        // Maps reply positions ValueTable.mm(0), mm(1) and mm(3) to TMaxStart, TMaxStop and
        // TMaxShutdown, one row each.
        object[] startRow = new object[ValueTable.mm(1)];
        startRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStart].Rows.Add(startRow);

        object[] stopRow = new object[ValueTable.mm(1)];
        stopRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(1)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxStop].Rows.Add(stopRow);

        object[] shutdownRow = new object[ValueTable.mm(1)];
        shutdownRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.TMaxShutdown].Rows.Add(shutdownRow);
    }
}
