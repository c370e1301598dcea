/*
 * Reads and writes a driver temperature protection feature through one memory bank of a
 * NetworkNode, the bank given by ValueTable.mm(6). Each read asks the base class for a byte range
 * and names a handler. The handler turns the reply bytes into single-value rows in FeatureData.
 * Each write builds a byte array in the same layout that handler parses, and sends it between an
 * unlock and a lock of that bank.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class TemperatureProtectionReaderV1 : MemoryBankFeatureBase
{
	internal TemperatureProtectionReaderV1(CommLayer.ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Lists only the one bank that every read and write in this class uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.mm(6) };
    }

    protected override void ReadEnabledSetting(NetworkNode node)
    {
        // Reads ValueTable.mm(1) bytes from offset ValueTable.mm(7) and passes the reply to
        // OnEnabledSettingRead.
        ReadMemoryBank((ushort)ValueTable.mm(6), (byte)ValueTable.mm(7), (byte)ValueTable.mm(1), OnEnabledSettingRead, node);
    }

    protected override void WriteSettings(bool enabled, NetworkNode node)
    {
        // Encodes the flag as ValueTable.mm(1) or ValueTable.mm(0). OnEnabledSettingRead compares
        // against the same ValueTable.mm(1), so a written true reads back as true.
        byte enableValue = (byte)(enabled ? ValueTable.mm(1) : ValueTable.mm(0));

        // The write call sits between UnlockMemoryBank and LockMemoryBank on the same bank, so the
        // bank is locked again after the write.
        UnlockMemoryBank((ushort)ValueTable.mm(6), node);
        {
            byte[] data = new byte[ValueTable.mm(1)];
            data[ValueTable.mm(0)] = enableValue;

            WriteMemoryBank((ushort)ValueTable.mm(6), (byte)ValueTable.mm(7), data, node);
        }
        LockMemoryBank((ushort)ValueTable.mm(6), node);
    }

    protected override void ReadDimmingSettings(NetworkNode node)
    {
        // Reads ValueTable.mm(2) bytes from offset ValueTable.mm(4), the same range and length
        // WriteDimmingSettings writes.
        ReadMemoryBank((ushort)ValueTable.mm(6), (byte)ValueTable.mm(4), (byte)ValueTable.mm(2), OnDimmingSettingsRead, node);
    }

    protected override void ReadDimmingValues(NetworkNode node)
    {

    }

    protected override void WriteDimmingSettings(Dictionary<string, byte> values, NetworkNode node)
    {
        // The four value positions match those OnDimmingSettingsRead takes from the reply, so a
        // change to one layout needs the same change in the other. The positions between the
        // values are set to ValueTable.mm(0). A missing key in values throws KeyNotFoundException
        // before the bank is unlocked.
        byte[] data = new byte[ValueTable.mm(2)];

        data[ValueTable.mm(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ValueTable.mm(1)] = (byte)ValueTable.mm(0);
        data[ValueTable.mm(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[ValueTable.mm(8)] = (byte)ValueTable.mm(0);
        data[ValueTable.mm(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ValueTable.mm(4)] = (byte)ValueTable.mm(0);
        data[ValueTable.mm(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)ValueTable.mm(6), node);
        {
            WriteMemoryBank((ushort)ValueTable.mm(6), (byte)ValueTable.mm(4), data, node);
        }
        LockMemoryBank((ushort)ValueTable.mm(6), node);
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
        // Each of the four values becomes a one-element row under the FeatureData entry of the
        // same name.
        object[] dimLevelRow = new object[ValueTable.mm(1)];
        dimLevelRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(0)];
        FeatureData[FeatureSet.DriverTemperatureProtection.DimLevel].Rows.Add(dimLevelRow);

        object[] startDimRow = new object[ValueTable.mm(1)];
        startDimRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(3)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StartDim].Rows.Add(startDimRow);

        object[] stopDimRow = new object[ValueTable.mm(1)];
        stopDimRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(5)];
        FeatureData[FeatureSet.DriverTemperatureProtection.StopDim].Rows.Add(stopDimRow);

        object[] shutDownRow = new object[ValueTable.mm(1)];
        shutDownRow[ValueTable.mm(0)] = message.Data[ValueTable.mm(9)];
        FeatureData[FeatureSet.DriverTemperatureProtection.ShutDown].Rows.Add(shutDownRow);
    }
}
