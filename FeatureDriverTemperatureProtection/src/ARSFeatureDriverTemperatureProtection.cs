/*
 * Reads and writes a driver's temperature protection settings as bytes in a node memory bank, in a
 * standard layout and an extended layout. Reads call ReadMemoryBank with a reply handler, and the
 * handler turns chosen reply bytes into one-cell rows in the FeatureData table named for each
 * setting. Writes pack values into a byte buffer and call WriteMemoryBank between UnlockMemoryBank
 * and LockMemoryBank on the same bank. The extended class overrides each of the standard class's
 * overrides with its own constants and handlers.
 */
#region using directives

using System.Collections.Generic;

using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

#endregion

/// <summary>
/// Every layout constant comes from bo.mm. The settings block is read and written at
/// SettingsAddress with SettingsLength bytes, and the Index constants pick byte positions inside
/// that block.
/// </summary>
internal class DriverTemperatureProtectionStandard : MemoryBankFeatureBase
{
    private static readonly int FlagOff = bo.mm(0);
    private static readonly int FlagOn = bo.mm(1);
    private static readonly int SingleByteLength = bo.mm(1);
    private static readonly int FirstIndex = bo.mm(0);

    private static readonly int Bank = bo.mm(6);
    private static readonly int EnabledAddress = bo.mm(7);
    private static readonly int SettingsAddress = bo.mm(4);
    private static readonly int SettingsLength = bo.mm(2);

    private static readonly int DimLevelIndex = bo.mm(0);
    private static readonly int StartDimIndex = bo.mm(3);
    private static readonly int StopDimIndex = bo.mm(5);
    private static readonly int ShutDownIndex = bo.mm(9);
    private static readonly int ReservedIndexA = bo.mm(1);
    private static readonly int ReservedIndexB = bo.mm(8);
    private static readonly int ReservedIndexC = bo.mm(4);
    private static readonly int ReservedValue = bo.mm(0);

    internal DriverTemperatureProtectionStandard(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Returns the one bank this layout reads and writes for both the enabled flag and the settings
    /// block.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Bank };
    }

    /// <summary>
    /// Requests one byte at EnabledAddress and passes responseReadEnabled to handle the reply.
    /// </summary>
    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank, (byte)EnabledAddress, (byte)SingleByteLength, responseReadEnabled, node);
    }

    /// <summary>
    /// True maps to FlagOn and false to FlagOff, and that value is written as a single byte.
    /// </summary>
    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? FlagOn : FlagOff);
        byte[] buffer = new byte[SingleByteLength];
        buffer[FirstIndex] = data;

        // Unlocking, writing, then locking leaves the bank unlocked only around this one write.
        // The settings write follows the same order.
        UnlockMemoryBank((ushort)Bank, node);
        WriteMemoryBank((ushort)Bank, (byte)EnabledAddress, buffer, node);
        LockMemoryBank((ushort)Bank, node);
    }

    /// <summary>
    /// Despite its name, this reads the whole settings block. responseReadSettings then turns the
    /// reply into four rows: dim level, start dim, stop dim and shut down.
    /// </summary>
    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank, (byte)SettingsAddress, (byte)SettingsLength, responseReadSettings, node);
    }

    protected override void ReadSettingsBlock(NetworkNode node)
    {
    }

    /// <summary>
    /// All four setting keys must be in values, because the Dictionary indexer throws
    /// KeyNotFoundException for a missing key. Any position not assigned below keeps the zero a new
    /// byte array starts with.
    /// </summary>
    protected override void WriteSettingsBlock(Dictionary<string, byte> values, NetworkNode node)
    {
        byte[] data = new byte[SettingsLength];

        data[DimLevelIndex] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[ReservedIndexA] = (byte)ReservedValue;
        data[StartDimIndex] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[ReservedIndexB] = (byte)ReservedValue;
        data[StopDimIndex] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ReservedIndexC] = (byte)ReservedValue;
        data[ShutDownIndex] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)Bank, node);
        WriteMemoryBank((ushort)Bank, (byte)SettingsAddress, data, node);
        LockMemoryBank((ushort)Bank, node);
    }

    /// <summary>
    /// Puts value at FirstIndex of a row array sized SingleByteLength and appends that row to the
    /// Rows of the FeatureData entry for featureName. Each reply therefore adds rows rather than
    /// replacing earlier ones.
    /// </summary>
    private void addFeatureRow(string featureName, object value)
    {
        object[] row = new object[SingleByteLength];
        row[FirstIndex] = value;
        FeatureData[featureName].Rows.Add(row);
    }

    /// <summary>
    /// Only a reply byte equal to FlagOn counts as enabled; any other byte is stored as false.
    /// </summary>
    private void responseReadEnabled(CommunicationMessage message)
    {
        addFeatureRow(FeatureSet.DriverTemperatureProtection.Enabled, message.Data[FirstIndex] == FlagOn);
    }

    /// <summary>
    /// Indexes into the reply with the same constants WriteSettingsBlock uses for packing, since
    /// both work from SettingsAddress in the same bank.
    /// </summary>
    private void responseReadSettings(CommunicationMessage message)
    {
        addFeatureRow(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[DimLevelIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[StartDimIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[StopDimIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[ShutDownIndex]);
    }
}

/// <summary>
/// Declares its own copies of every layout constant and private handler, because private members of
/// the base class are not visible here. The standard class's methods keep using the standard
/// constants.
/// </summary>
internal class DriverTemperatureProtectionExtended : DriverTemperatureProtectionStandard
{
    private static readonly int FlagOff = bo.mm(0);
    private static readonly int FlagOn = bo.mm(1);
    private static readonly int SingleByteLength = bo.mm(1);
    private static readonly int FirstIndex = bo.mm(0);

    /// <summary>
    /// The settings block and enabled flag live in Bank, while the temperature limits are read from
    /// a separate TemperatureBank.
    /// </summary>
    private static readonly int Bank = bo.mm(10);
    private static readonly int EnabledAddress = bo.mm(11);
    private static readonly int SettingsAddress = bo.mm(5);
    private static readonly int SettingsLength = bo.mm(5);

    private static readonly int TemperatureBank = bo.mm(12);
    private static readonly int TemperatureAddress = bo.mm(13);
    private static readonly int TemperatureLength = bo.mm(8);

    private static readonly int DimLevelIndex = bo.mm(0);
    private static readonly int StartDimIndex = bo.mm(1);
    private static readonly int StopDimIndex = bo.mm(3);
    private static readonly int ShutDownIndex = bo.mm(8);

    private static readonly int TMaxStartIndex = bo.mm(0);
    private static readonly int TMaxStopIndex = bo.mm(1);
    private static readonly int TMaxShutdownIndex = bo.mm(3);

    public DriverTemperatureProtectionExtended(ICommunicationManager manager) : base(manager) { }

    /// <summary>
    /// Returns Bank, the bank that the flag and settings writes unlock and lock.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)Bank };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank, (byte)EnabledAddress, (byte)SingleByteLength, responseReadEnabled, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? FlagOn : FlagOff);
        byte[] buffer = new byte[SingleByteLength];
        buffer[FirstIndex] = data;

        UnlockMemoryBank((ushort)Bank, node);
        WriteMemoryBank((ushort)Bank, (byte)EnabledAddress, buffer, node);
        LockMemoryBank((ushort)Bank, node);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank, (byte)SettingsAddress, (byte)SettingsLength, responseReadSettings, node);
    }

    /// <summary>
    /// Unlike the standard class, this reads TemperatureLength bytes from the temperature bank. The
    /// reply goes to responseReadTemperature, which adds three limit rows.
    /// </summary>
    protected override void ReadSettingsBlock(NetworkNode node)
    {
        ReadMemoryBank((ushort)TemperatureBank, (byte)TemperatureAddress, (byte)TemperatureLength, responseReadTemperature, node);
    }

    /// <summary>
    /// Packs only the four settings and writes no reserved bytes explicitly, so every other
    /// position in the SettingsLength buffer stays zero. A key missing from values throws
    /// KeyNotFoundException.
    /// </summary>
    protected override void WriteSettingsBlock(Dictionary<string, byte> values, NetworkNode node)
    {
        byte[] data = new byte[SettingsLength];

        data[DimLevelIndex] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
        data[StartDimIndex] = values[FeatureSet.DriverTemperatureProtection.StartDim];
        data[StopDimIndex] = values[FeatureSet.DriverTemperatureProtection.StopDim];
        data[ShutDownIndex] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

        UnlockMemoryBank((ushort)Bank, node);
        WriteMemoryBank((ushort)Bank, (byte)SettingsAddress, data, node);
        LockMemoryBank((ushort)Bank, node);
    }

    private void addFeatureRow(string featureName, object value)
    {
        object[] row = new object[SingleByteLength];
        row[FirstIndex] = value;
        FeatureData[featureName].Rows.Add(row);
    }

    private void responseReadEnabled(CommunicationMessage message)
    {
        // Works like the standard handler, but compares against this class's FlagOn.
        addFeatureRow(FeatureSet.DriverTemperatureProtection.Enabled, message.Data[FirstIndex] == FlagOn);
    }

    private void responseReadSettings(CommunicationMessage message)
    {
        addFeatureRow(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[DimLevelIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[StartDimIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[StopDimIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[ShutDownIndex]);
    }

    /// <summary>
    /// Stores TMaxStart, TMaxStop and TMaxShutdown from their index positions in the temperature
    /// reply. Nothing in this class writes the temperature bank, so these values are only ever
    /// read.
    /// </summary>
    private void responseReadTemperature(CommunicationMessage message)
    {
        addFeatureRow(FeatureSet.DriverTemperatureProtection.TMaxStart, message.Data[TMaxStartIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.TMaxStop, message.Data[TMaxStopIndex]);
        addFeatureRow(FeatureSet.DriverTemperatureProtection.TMaxShutdown, message.Data[TMaxShutdownIndex]);
    }
}
