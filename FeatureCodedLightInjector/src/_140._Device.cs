using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using Feature.Generics;
using NetworkLayout;
using Utility;

/// <summary>
///     CodedLightInjector device for communication
/// </summary>
internal class CodedLightInjector2 : FeatureDevice
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="CodedLightInjector2" /> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public CodedLightInjector2(ICommunicationManager commManager) : base(commManager)
    {
        // This holds the bytes of each register written in the current session, keyed by register
        // location. ComputeAndWriteCrc turns them into the stored checksum, and ResetCrcDictionary
        // starts a new session.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    ///     The memory bank holding the coded light injector settings
    /// </summary>
    private static ushort CodedLightMemoryBank => (ushort) ConstantPool.Get(15);

    /// <summary>
    ///     Location of the use crc setting
    /// </summary>
    private static byte UseCrcRegister => (byte) ConstantPool.Get(6);

    /// <summary>
    ///     Location of the imi setting
    /// </summary>
    private static byte ImiRegister => (byte) ConstantPool.Get(7);

    /// <summary>
    ///     Location of the ipi setting
    /// </summary>
    private static byte IpiRegister => (byte) ConstantPool.Get(8);

    /// <summary>
    ///     Location of the use random data setting
    /// </summary>
    private static byte UseRandomDataRegister => (byte) ConstantPool.Get(9);

    /// <summary>
    ///     Location of the enabled setting
    /// </summary>
    private static byte EnabledRegister => (byte) ConstantPool.Get(10);

    /// <summary>
    ///     Location of the symbol rate setting
    /// </summary>
    private static byte SymbolRateRegister => (byte) ConstantPool.Get(11);

    /// <summary>
    ///     Number of bytes of the symbol rate setting
    /// </summary>
    private static byte SymbolRateLength => (byte) ConstantPool.Get(1);

    /// <summary>
    ///     Location of the crc preload value
    /// </summary>
    private static byte CrcPreloadRegister => (byte) ConstantPool.Get(3);

    /// <summary>
    ///     Location of the abs/rel setting
    /// </summary>
    private static byte AbsRelRegister => (byte) ConstantPool.Get(16);

    /// <summary>
    ///     Location of the data length setting
    /// </summary>
    private static byte DataLengthRegister => (byte) ConstantPool.Get(17);

    /// <summary>
    ///     Location of the coded light data
    /// </summary>
    private static byte CodedLightDataRegister => (byte) ConstantPool.Get(18);

    /// <summary>
    ///     Number of bytes of the coded light data
    /// </summary>
    private static byte CodedLightDataLength => (byte) ConstantPool.Get(3);

    /// <summary>
    ///     Location of the modulation depth setting
    /// </summary>
    private static byte ModulationDepthRegister => (byte) ConstantPool.Get(19);

    /// <summary>
    ///     Location of the crc value
    /// </summary>
    private static byte CrcRegister => (byte) ConstantPool.Get(20);

    /// <summary>
    ///     The memory banks used by this device
    /// </summary>
    /// <returns>The used memory banks.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is reported as used by the device. Every read and write here targets it.
        return new List<ushort> { CodedLightMemoryBank };
    }

    /// <summary>
    ///     Writes the use random data setting
    /// </summary>
    /// <param name="enabled">True to use random data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyUseRandomData(bool enabled, NetworkNode node)
    {
        var value = (byte) (enabled ? 1 : 0);
        // Dictionary.Add throws ArgumentException if this register is already recorded. Each
        // setting can be applied only once between calls to ResetCrcDictionary. The bytes are
        // recorded before the device write, so they stay in the CRC input even if the write does
        // not go through.
        _calculateCrc.Add(UseRandomDataRegister, new List<byte> { value });
        // The bank is unlocked around each single write and locked again right after, so it never
        // stays unlocked between Apply calls.
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, UseRandomDataRegister, new[] { value }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the enabled setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        // One byte is read. The callback treats any nonzero value as enabled.
        ReadMemoryBank(CodedLightMemoryBank, EnabledRegister, 1, ReadEnabledCompleted, node);
    }

    /// <summary>
    ///     Writes the enabled setting
    /// </summary>
    /// <param name="enabled">True to enable the injector.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        var value = (byte) (enabled ? 1 : 0);
        // The value is recorded as 1 or 0, the same byte that is written, so the CRC matches the
        // stored contents.
        _calculateCrc.Add(EnabledRegister, new List<byte> { value });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, EnabledRegister, new[] { value }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the abs/rel setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadAbsRel(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, AbsRelRegister, 1, ReadAbsRelCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the abs/rel location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyCodedLightData(byte data, NetworkNode node)
    {
        // The single byte is recorded under the location it is written to, which is what the CRC
        // ordering sorts on.
        _calculateCrc.Add(AbsRelRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, AbsRelRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the data length setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, DataLengthRegister, 1, ReadDataLengthCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the data length location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyCrc(byte data, NetworkNode node)
    {
        // Like the other single-byte settings, a second call before a reset throws on the
        // duplicate key.
        _calculateCrc.Add(DataLengthRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, DataLengthRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the coded light data
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadCodedLightData(NetworkNode node)
    {
        // The read length comes from CodedLightDataLength, which may differ from the length of the
        // array last written.
        ReadMemoryBank(CodedLightMemoryBank, CodedLightDataRegister, CodedLightDataLength, ReadCodedLightDataCompleted, node);
    }

    /// <summary>
    ///     Writes the coded light data
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyCrcPreloadValue(byte[] data, NetworkNode node)
    {
        // All bytes of data are recorded in order under one location and contribute to the CRC in
        // the order given. The write length is data.Length, not CodedLightDataLength.
        _calculateCrc.Add(CodedLightDataRegister, new List<byte>(data));
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, CodedLightDataRegister, data, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the use crc setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, UseCrcRegister, 1, ReadUseCrcCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the use crc location
    /// </summary>
    /// <param name="enabled">True to enable.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyIpi(bool enabled, NetworkNode node)
    {
        var value = (byte) (enabled ? 1 : 0);
        // The bool is stored as 1 or 0. When read back, any nonzero byte counts as true.
        _calculateCrc.Add(UseCrcRegister, new List<byte> { value });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, UseCrcRegister, new[] { value }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the crc preload value
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, CrcPreloadRegister, 1, ReadCrcPreloadValueCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the crc preload location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplySymbolRate(byte data, NetworkNode node)
    {
        // Recorded before the write, like the other Apply methods, so the CRC input reflects the
        // request even when the write fails.
        _calculateCrc.Add(CrcPreloadRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, CrcPreloadRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the imi setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, ImiRegister, 1, ReadImiCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the imi location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyModulationDepth(byte data, NetworkNode node)
    {
        // A single byte is recorded and written unchanged, with no range check in this method.
        _calculateCrc.Add(ImiRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, ImiRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the ipi setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, IpiRegister, 1, ReadIpiCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the ipi location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyAbsRel(byte data, NetworkNode node)
    {
        // A duplicate key on this register throws before any network traffic happens.
        _calculateCrc.Add(IpiRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, IpiRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the use random data setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, UseRandomDataRegister, 1, ReadUseRandomDataCompleted, node);
    }

    /// <summary>
    ///     Reads the symbol rate setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadSymbolRate(NetworkNode node)
    {
        // SymbolRateLength bytes are read. The callback decodes only the first two, in big-endian
        // order.
        ReadMemoryBank(CodedLightMemoryBank, SymbolRateRegister, SymbolRateLength, ReadSymbolRateCompleted, node);
    }

    /// <summary>
    ///     Writes the symbol rate, byte order reversed
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyUseCrc(byte[] data, NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array is also reversed. The reversed bytes
        // are both recorded for the CRC and written, which keeps the checksum in line with what
        // sits in memory.
        System.Array.Reverse(data);
        // The list copies the reversed array, so a later change to data does not alter the CRC
        // input.
        _calculateCrc.Add(SymbolRateRegister, new List<byte>(data));
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, SymbolRateRegister, data, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the modulation depth setting
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank(CodedLightMemoryBank, ModulationDepthRegister, 1, ReadModulationDepthCompleted, node);
    }

    /// <summary>
    ///     Writes the value at the modulation depth location
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="node">The node.</param>
    protected override void ApplyDataLength(byte data, NetworkNode node)
    {
        // The CRC entry is keyed by the location written here, so the key decides where these
        // bytes fall in the CRC ordering.
        _calculateCrc.Add(ModulationDepthRegister, new List<byte> { data });
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, ModulationDepthRegister, new[] { data }, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Reads the crc value
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadCrc(NetworkNode node)
    {
        // The stored CRC is one byte, matching the 8-bit value written by ComputeAndWriteCrc.
        ReadMemoryBank(CodedLightMemoryBank, CrcRegister, 1, ReadCrcCompleted, node);
    }

    /// <summary>
    ///     Clears the data collected for the crc.
    /// </summary>
    protected override void ResetCrcDictionary()
    {
        // A fresh dictionary is used instead of clearing the old one, so any reference to the
        // previous instance keeps its old entries.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    ///     Calculates the crc over the written data and writes it.
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ComputeAndWriteCrc(NetworkNode node)
    {
        // The CRC input is every byte recorded since the last reset, ordered by register location
        // and not by the order of the Apply calls, so settings may be written in any order. For
        // example, entries {Imi: [5], Enabled: [1]} feed the bytes in ascending register order. If
        // nothing was applied since the reset, the CRC is taken over an empty sequence.
        var crc = _calculateCrc.OrderBy(a => a.Key).SelectMany(a => a.Value.ToArray()).ToList();
        var crcValue =
            Calculation.Calculate8BitPolynomialCrcWithInversedOutput(crc.ToArray());

        // The CRC is written like every other setting: unlock, write one byte at the CRC location,
        // then lock again.
        UnlockMemoryBank(CodedLightMemoryBank, node);
        WriteMemoryBank(CodedLightMemoryBank, CrcRegister, new[] {crcValue}, node);
        LockMemoryBank(CodedLightMemoryBank, node);
    }

    /// <summary>
    ///     Callback for when feature data uses crc read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadUseCrcCompleted(CommunicationMessage message)
    {
        // Any nonzero byte maps to true, not only 1.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    ///     Callback for when feature data crc preload value read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadCrcPreloadValueCompleted(CommunicationMessage message)
    {
        // The raw byte is added without conversion.
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data imi read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadImiCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data ipi read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadIpiCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data use random data read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadUseRandomDataCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    ///     Callback for when feature data enabled read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadEnabledCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(message.Data[0] > 0);
    }

    /// <summary>
    ///     Callback for when feature data symbol rate read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadSymbolRateCompleted(CommunicationMessage message)
    {
        // The first byte read is the high byte. For example, bytes 0x01, 0x2C give 0x012C = 300.
        // This expects at least two bytes in the message, and only the first two are used.
        var symbolrate = (ushort)((uint) message.Data[1] | (uint) message.Data[0] << 8);
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolrate);
    }

    /// <summary>
    ///     Callback for when feature data modulation depth read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadModulationDepthCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data abs/rel read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadAbsRelCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data length read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadDataLengthCompleted(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }

    /// <summary>
    ///     Callback for when feature data coded light data read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadCodedLightDataCompleted(CommunicationMessage message)
    {
        // The whole reply is stored as a hex string, not as raw bytes.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(Conversion.ParseByteArrayToHexString(message.Data));
    }

    /// <summary>
    ///     Callback for when feature data crc value read message
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReadCrcCompleted(CommunicationMessage message)
    {
        // The stored CRC is added as the raw byte read from the device.
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
}
