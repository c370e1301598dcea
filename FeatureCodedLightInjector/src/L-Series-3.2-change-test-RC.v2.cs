/*
 * Reads and writes a node's coded light injector settings through one memory bank, and builds a
 * CRC over the settings it writes. Each Read method asks the base class for a slice of the bank
 * and passes a private handler that turns the reply into a row of the matching FeatureData table.
 * Each Set or Process method records the bytes it sends in _calculateCrc under their bank offset,
 * then unlocks the bank, writes and locks it again. WriteCrcToBank later joins those recorded
 * bytes in offset order into an 8-bit CRC and writes it to its own offset. ResetCalculatedCrc
 * starts a new collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;

internal class CodedLightInjectorHandler : MemoryBankHandlerBase
{
  /// <summary>
  /// Starts with an empty record of written bytes, so a CRC written before any setter runs is
  /// computed over an empty input.
  /// </summary>
  public CodedLightInjectorHandler(ICommunicationManager commManager) : base(commManager)
    {
      _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Reports ValueTable.pk(15), the only bank id every read and write in this class targets.
        // Field offsets and lengths come from other ValueTable.pk constants.
        return new List<ushort>
        {
            (ushort)ValueTable.pk(15)
        };
    }

    protected override void SetUseRandomData(bool enabled, NetworkNode node)
    {
      // True is written as ValueTable.pk(0) and false as ValueTable.pk(2). The boolean handlers
      // show a byte as true only when it is greater than ValueTable.pk(2), so the false value
      // reads back as false.
      byte value = (byte)(enabled ? ValueTable.pk(0) : ValueTable.pk(2));
      // Dictionary.Add throws if this offset is already recorded, so each setter can run only once
      // between ResetCalculatedCrc calls. Because the Add comes first, a repeated call fails
      // before anything is sent to the node.
      _calculateCrc.Add((byte)ValueTable.pk(9), new List<byte> { value });

      // Every write in this class sits between an unlock and a lock of the same bank, in that
      // order.
      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      // The value goes at index ValueTable.pk(2) of a fresh buffer; any other slots keep the zero
      // that new arrays start with.
      byte[] data = new byte[ValueTable.pk(0)];
      data[ValueTable.pk(2)] = value;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(9), data, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
      // Nothing is returned here: the handler passed in receives the reply and appends it as a row
      // to FeatureData, so callers find the result there.
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(10), (byte)ValueTable.pk(0), FeatureCodedLightInjector_EnabledReceived, node);
    }

    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
      byte value = (byte)(enabled ? ValueTable.pk(0) : ValueTable.pk(2));
      // Recorded under offset ValueTable.pk(10), the offset ReadEnabled reads, so a later
      // ReadEnabled reports this value.
      _calculateCrc.Add((byte)ValueTable.pk(10), new List<byte> { value });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] data = new byte[ValueTable.pk(0)];
      data[ValueTable.pk(2)] = value;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(10), data, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(16), (byte)ValueTable.pk(0), FeatureCodedLightInjector_AbsRelReceived, node);
    }

    protected override void ProcessCodedLightData(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(16), which is the offset ReadAbsRel reads.
      _calculateCrc.Add((byte)ValueTable.pk(16), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(16), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(17), (byte)ValueTable.pk(0), FeatureCodedLightInjector_DataLengthReceived, node);
    }

    protected override void ProcessCrc(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(17), which is the offset ReadDataLength reads.
      _calculateCrc.Add((byte)ValueTable.pk(17), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(17), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
      // Requests ValueTable.pk(3) bytes rather than the ValueTable.pk(0) most reads use, and its
      // handler turns the whole reply into a hex string.
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(18), (byte)ValueTable.pk(3), FeatureCodedLightInjector_CodedLightDataReceived, node);
    }

    protected override void ProcessCrcPreloadValue(byte[] data, NetworkNode node)
    {
      // new List<byte>(data) copies the array, so the CRC input keeps these values even if the
      // caller later changes data. Unlike the single-byte setters, the array is written as given,
      // with no wrapping buffer.
      _calculateCrc.Add((byte)ValueTable.pk(18), new List<byte>(data));

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(18), data, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(6), (byte)ValueTable.pk(0), FeatureCodedLightInjector_UseCrcReceived, node);
    }

    protected override void ProcessIpi(bool enabled, NetworkNode node)
    {
      byte value = (byte)(enabled ? ValueTable.pk(0) : ValueTable.pk(2));
      // Same boolean encoding as the other flag setters, recorded at offset ValueTable.pk(6),
      // which ReadUseCrc reads.
      _calculateCrc.Add((byte)ValueTable.pk(6), new List<byte> { value });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] data = new byte[ValueTable.pk(0)];
      data[ValueTable.pk(2)] = value;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(6), data, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(3), (byte)ValueTable.pk(0), FeatureCodedLightInjector_CrcPreloadValueReceived, node);
    }

    protected override void ProcessSymbolRate(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(3), which is the offset ReadCrcPreloadValue
      // reads.
      _calculateCrc.Add((byte)ValueTable.pk(3), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(3), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadImi(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(7), (byte)ValueTable.pk(0), FeatureCodedLightInjector_ImiReceived, node);
    }

    protected override void ProcessModulationDepth(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(7), the offset ReadImi reads.
      _calculateCrc.Add((byte)ValueTable.pk(7), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(7), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(8), (byte)ValueTable.pk(0), FeatureCodedLightInjector_IpiReceived, node);
    }

    protected override void ProcessAbsRel(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(8), the offset ReadIpi reads.
      _calculateCrc.Add((byte)ValueTable.pk(8), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(8), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(9), (byte)ValueTable.pk(0), FeatureCodedLightInjector_UseRandomDataReceived, node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
      // Reads ValueTable.pk(1) bytes from offset ValueTable.pk(11), where ProcessUseCrc writes its
      // reversed array. The handler rebuilds a ushort from two of those bytes.
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(11), (byte)ValueTable.pk(1), FeatureCodedLightInjector_SymbolRateReceived, node);
    }

    protected override void ProcessUseCrc(byte[] data, NetworkNode node)
    {
      // Array.Reverse works in place, so the caller's array is reversed too. For an input {a, b},
      // both the CRC record and the bank receive {b, a}.
      Array.Reverse(data);
      _calculateCrc.Add((byte)ValueTable.pk(11), new List<byte>(data));

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(11), data, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(19), (byte)ValueTable.pk(0), FeatureCodedLightInjector_ModulationDepthReceived, node);
    }

    protected override void ProcessDataLength(byte data, NetworkNode node)
    {
      // Stored and written at offset ValueTable.pk(19), the offset ReadModulationDepth reads.
      _calculateCrc.Add((byte)ValueTable.pk(19), new List<byte> { data });

      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] bankData = new byte[ValueTable.pk(0)];
      bankData[ValueTable.pk(2)] = data;
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(19), bankData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    protected override void ReadCrc(NetworkNode node)
    {
      base.ReadMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(20), (byte)ValueTable.pk(0), FeatureCodedLightInjector_CrcReceived, node);
    }

    protected override void ResetCalculatedCrc()
    {
      // Replacing the dictionary drops every recorded offset. Setters can then run again without
      // Add throwing, and the next CRC covers only writes made after this call.
      _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void WriteCrcToBank(NetworkNode node)
    {
      List<byte> data = new List<byte>();

      // OrderBy on the offset key puts the CRC input in bank offset order, not call order: if a
      // higher offset was set before a lower one, the lower offset's bytes still come first. Only
      // offsets written through this handler since the last reset are included; values already in
      // the bank but not set here are left out.
      foreach (var entry in _calculateCrc.OrderBy(i => i.Key))
      {
        data.AddRange(entry.Value.ToArray());
      }

      // The Calculation helper computes one byte over the joined bytes of all recorded offsets.
      byte calculatedCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(data.ToArray());

      // write the calculated CRC
      base.UnlockMemoryBank((ushort)ValueTable.pk(15), node);
      byte[] crcData = new byte[ValueTable.pk(0)];
      crcData[ValueTable.pk(2)] = calculatedCrc;
      // Written at offset ValueTable.pk(20), the offset ReadCrc reads, so ReadCrc returns this
      // calculated value.
      base.WriteMemoryBank((ushort)ValueTable.pk(15), (byte)ValueTable.pk(20), crcData, node);
      base.LockMemoryBank((ushort)ValueTable.pk(15), node);
    }

    #region Hidden Methods

    /// <summary>
    /// Handle the received coded light injector use CRC flag
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_UseCrcReceived(CommunicationMessage message)
    {
      // Each handler builds a row of ValueTable.pk(0) slots and fills only slot ValueTable.pk(2).
      object[] row = new object[ValueTable.pk(0)];
      // Stores a bool, not the raw byte: true only when the byte at index ValueTable.pk(2) is
      // greater than ValueTable.pk(2).
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)] > ValueTable.pk(2);
      base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector CRC preload value
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_CrcPreloadValueReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      // The raw byte is stored unchanged; the IMI, IPI, modulation depth, ABS_REL, data length and
      // CRC handlers follow the same pattern.
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector IMI
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_ImiReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector IPI
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_IpiReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector use random data
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_UseRandomDataReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      // Same threshold test as the use CRC handler, so a byte equal to ValueTable.pk(2) shows as
      // false.
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)] > ValueTable.pk(2);
      base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector enabled state
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_EnabledReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)] > ValueTable.pk(2);
      base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector symbol rate
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_SymbolRateReceived(CommunicationMessage message)
    {
      // Combines two reply bytes into one ushort: the byte at index ValueTable.pk(2) is shifted
      // left by ValueTable.pk(9) bits and ORed with the byte at index ValueTable.pk(0). The cast
      // keeps only the low 16 bits of the result.
      var symbolRate = (ushort)(message.Data[ValueTable.pk(0)] | (message.Data[ValueTable.pk(2)] << ValueTable.pk(9)));

      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = symbolRate;
      base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector Modulation Depth
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_ModulationDepthReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector ABS_REL
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_AbsRelReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(row);
    }
    /// <summary>
    /// Handle the received coded light injector data length
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_DataLengthReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector coded light data
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_CodedLightDataReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      // Unlike the other handlers, this converts every byte of the reply, not just one index, into
      // a single hex string.
      row[ValueTable.pk(2)] = Conversion.ParseByteArrayToHexString(message.Data);
      base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(row);
    }

    /// <summary>
    /// Handle the received coded light injector CRC
    /// </summary>
    /// <param name="message">body of the message</param>
    private void FeatureCodedLightInjector_CrcReceived(CommunicationMessage message)
    {
      object[] row = new object[ValueTable.pk(0)];
      // The stored byte is the CRC as read from the bank; it is not compared here with the value
      // WriteCrcToBank computes.
      row[ValueTable.pk(2)] = message.Data[ValueTable.pk(2)];
      base.FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(row);
    }

    #endregion
}
