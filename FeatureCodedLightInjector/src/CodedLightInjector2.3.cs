/*
 * Reads and writes the settings of one memory bank on a network node through the inherited
 * MemoryBankAccessor calls, and keeps a record of every byte written so a checksum can be built
 * from them. Each Read method calls ReadMemoryBank with a callback, and the matching
 * ResultReceived handler turns the reply's Data into one row of the FeatureData table for that
 * setting. Each Write method first stores its bytes in _calculateCrc under its own key, then
 * unlocks the bank, writes and locks it again. ComputeCrcAndWrite joins the stored bytes in key
 * order, computes a one-byte CRC and writes it the same way. ResetCrcTable empties the record;
 * because Dictionary.Add throws on a key already present, writing the same setting twice without a
 * reset throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayerInterface;

using NetworkLayout;

using Utility;

/// <summary>
/// Maps each coded light setting to an offset inside the single bank ConstantProvider.pk(15), which
/// every read, write and lock call in this class addresses.
/// </summary>
internal class CodedLightInjector2 : MemoryBankAccessor
{
    /// <summary>
    /// The communication manager goes to the base class, which owns the unlock, write, lock and
    /// read calls used here.
    /// </summary>
    public CodedLightInjector2(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Starts with an empty record, so a CRC computed before any write covers zero bytes.
        this._calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Returns a new list on each call, holding only the one bank number that every other method
    /// here uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantProvider.pk(15) };
    }

    #region Read sequence

    /// <inheritdoc/>
    protected override void ReadEnabledBank(NetworkNode node)
    {
        // Asks for bank pk(15) at pk(10) with pk(0) as the third argument, and hands the reply to
        // EnabledResultReceived; the Read methods differ only in these two values and the
        // callback.
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(10), (byte)ConstantProvider.pk(0), this.EnabledResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadAbsRelBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(16), (byte)ConstantProvider.pk(0), this.AbsRelResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadDataLengthBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(17), (byte)ConstantProvider.pk(0), this.DataLengthResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadCodedLightDataBank(NetworkNode node)
    {
        // Unlike most reads, this one passes pk(3) as the third argument, and its reply is kept
        // whole as a hex string rather than as one byte.
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(18), (byte)ConstantProvider.pk(3), this.CodedLightDataResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadUseCrcBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(6), (byte)ConstantProvider.pk(0), this.UseCrcResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadCrcPreloadBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(3), (byte)ConstantProvider.pk(0), this.CrcPreloadResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadImiBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(7), (byte)ConstantProvider.pk(0), this.ImiResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadIpiBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(8), (byte)ConstantProvider.pk(0), this.IpiResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadUseRandomDataBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(9), (byte)ConstantProvider.pk(0), this.UseRandomDataResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadSymbolRateBank(NetworkNode node)
    {
        // Passes pk(1) as the third argument; SymbolRateResultReceived then reads two bytes of the
        // reply, not one.
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(11), (byte)ConstantProvider.pk(1), this.SymbolRateResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadModulationDepthBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(19), (byte)ConstantProvider.pk(0), this.ModulationDepthResultReceived, node);
    }

    /// <inheritdoc/>
    protected override void ReadCrcBank(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(20), (byte)ConstantProvider.pk(0), this.CrcResultReceived, node);
    }

    #endregion

    #region Write sequence

    /// <inheritdoc/>
    protected override void WriteUseRandomDataBank(bool enabled, NetworkNode node)
    {
        // The flag becomes one of two byte values, pk(0) for true and pk(2) for false; the same
        // mapping is used by WriteEnabledBank and WriteIpiBank.
        byte value = (byte)(enabled ? ConstantProvider.pk(0) : ConstantProvider.pk(2));

        // Recorded before the device write, so the CRC reflects the value sent in this round, not
        // what the node holds; the key pk(9) is also the offset written below.
        this._calculateCrc.Add((byte)ConstantProvider.pk(9), new List<byte> { value });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        // The buffer's length is pk(0) and only index pk(2) is filled; any other entries stay zero
        // when sent.
        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = value;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(9), buffer, node);

        // Locking after every single write leaves the bank locked between calls, so each write has
        // to unlock it again.
        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantProvider.pk(0) : ConstantProvider.pk(2));

        this._calculateCrc.Add((byte)ConstantProvider.pk(10), new List<byte> { value });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = value;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(10), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteIpiBank(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantProvider.pk(0) : ConstantProvider.pk(2));

        this._calculateCrc.Add((byte)ConstantProvider.pk(6), new List<byte> { value });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = value;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(6), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteCodedLightDataBank(byte data, NetworkNode node)
    {
        // The record key pk(16) and the write offset pk(16) match, as in every write method, so
        // ComputeCrcAndWrite orders bytes by bank offset.
        this._calculateCrc.Add((byte)ConstantProvider.pk(16), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(16), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteCrcBank(byte data, NetworkNode node)
    {
        this._calculateCrc.Add((byte)ConstantProvider.pk(17), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(17), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteCrcPreloadBank(byte[] data, NetworkNode node)
    {
        // Stores a copy of the whole array, so all its bytes go into the CRC in their given order,
        // and writes the array as is instead of a one-value buffer.
        this._calculateCrc.Add((byte)ConstantProvider.pk(18), data.ToList());
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(18), data, node);
        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteSymbolRateBank(byte data, NetworkNode node)
    {
        this._calculateCrc.Add((byte)ConstantProvider.pk(3), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(3), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteModulationDepthBank(byte data, NetworkNode node)
    {
        this._calculateCrc.Add((byte)ConstantProvider.pk(7), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(7), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteAbsRelBank(byte data, NetworkNode node)
    {
        this._calculateCrc.Add((byte)ConstantProvider.pk(8), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(8), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteCrcInputBank(byte[] data, NetworkNode node)
    {
        // Reverses the caller's array in place, so both the recorded CRC bytes and the written
        // bytes use the reversed order, and the caller sees its array changed; for example {0x01,
        // 0x02, 0x03} is recorded and written as {0x03, 0x02, 0x01}.
        Array.Reverse(data);

        this._calculateCrc.Add((byte)ConstantProvider.pk(11), data.ToList());
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(11), data, node);
        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    /// <inheritdoc/>
    protected override void WriteDataLengthBank(byte data, NetworkNode node)
    {
        this._calculateCrc.Add((byte)ConstantProvider.pk(19), new List<byte> { data });
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = data;
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(19), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    #endregion

    #region Calculation Crc

    /// <inheritdoc/>
    protected override void ResetCrcTable()
    {
        // Replaces the dictionary instead of clearing it, which frees every key so each Write
        // method can run once more before the next ComputeCrcAndWrite.
        this._calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <inheritdoc/>
    protected override void ComputeCrcAndWrite(NetworkNode node)
    {
        // The CRC input is every recorded byte joined by ascending key; for example entries keyed
        // 5 with {0xAA} and 2 with {0x01, 0x02} give {0x01, 0x02, 0xAA}, whatever order the writes
        // came in.
        List<byte> array = new List<byte>();
        foreach (KeyValuePair<byte, List<byte>> kvp in this._calculateCrc.OrderBy(entry => entry.Key))
        {
            array.AddRange(kvp.Value.ToArray());
        }

        // The whole joined array goes to the Calculation helper in one call, and its one-byte
        // result is the only value written below; an empty record still gives a call with zero
        // bytes.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(array.ToArray());

        // The CRC itself is not added to _calculateCrc, so calling this again without new writes
        // recomputes the same value.
        this.UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);

        byte[] buffer = new byte[ConstantProvider.pk(0)];
        buffer[ConstantProvider.pk(2)] = crc;
        // Written at offset pk(20), the same offset ReadCrcBank reads from, so a read after this
        // call returns the byte just computed.
        this.WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(20), buffer, node);

        this.LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    #endregion

    #region Results

    private void UseCrcResultReceived(CommunicationMessage message)
    {
        // Each handler builds a row array of length pk(0) and fills only index pk(2); other
        // columns are added as null.
        object[] values = new object[ConstantProvider.pk(0)];
        // The stored value is a bool: true when the reply byte at index pk(2) is greater than
        // pk(2), false otherwise.
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)] > (uint)ConstantProvider.pk(2);
        base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(values);
    }

    private void CrcPreloadResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        // Only the byte at index pk(2) is kept, even though the CRC preload is written as a whole
        // array.
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(values);
    }

    private void ImiResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(values);
    }

    private void IpiResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(values);
    }

    private void UseRandomDataResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)] > (uint)ConstantProvider.pk(2);
        base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(values);
    }

    private void EnabledResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)] > (uint)ConstantProvider.pk(2);
        base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(values);
    }

    private void SymbolRateResultReceived(CommunicationMessage message)
    {
        // One reply byte is ORed with another shifted left by pk(9) bits, and the cast keeps the
        // low 16 bits of the result, which is stored as a ushort.
        ushort result = (ushort)(message.Data[ConstantProvider.pk(0)]
                               | (message.Data[ConstantProvider.pk(2)] << ConstantProvider.pk(9)));

        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = result;
        base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(values);
    }

    private void ModulationDepthResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(values);
    }

    private void AbsRelResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(values);
    }

    private void DataLengthResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(values);
    }

    private void CodedLightDataResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        // Keeps the whole reply, not one byte, as the hex string Conversion builds from
        // message.Data.
        values[ConstantProvider.pk(2)] = Conversion.ParseByteArrayToHexString(message.Data);
        base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(values);
    }

    private void CrcResultReceived(CommunicationMessage message)
    {
        object[] values = new object[ConstantProvider.pk(0)];
        // Stores the raw byte, so it can be checked against the value ComputeCrcAndWrite wrote.
        values[ConstantProvider.pk(2)] = message.Data[ConstantProvider.pk(2)];
        base.FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(values);
    }

    #endregion
}
