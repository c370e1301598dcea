/*
 * Reads and writes the coded light injector settings kept in one memory bank of a network node,
 * and keeps an 8-bit CRC over the values it writes. Each Read method sends an asynchronous bank
 * read. Its callback adds one row to the matching FeatureData table, turning flag bytes into
 * bools, two bytes into a ushort and the data block into a hex string. Each Process method records
 * its value in _calculateCrc under its target offset, then unlocks the bank, writes and locks it.
 * WriteCalculatedCrc joins the recorded values in offset order into one CRC byte, so ClearCrcTable
 * starts each write round.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

/// <summary>
/// Read and write methods are paired by bank offset, not by name; for example ProcessIpiBank writes
/// the offset ReadUseCrcBank reads, and ProcessUseCrcBank writes the offset ReadSymbolRateBank
/// reads.
/// </summary>
internal class CodedLightInjectorReader : MemoryBankDevice
{
  /// <summary>
  /// _calculateCrc maps a bank offset to the bytes written there since the last clear;
  /// WriteCalculatedCrc relies on the key being that offset to order the CRC input.
  /// </summary>
  public CodedLightInjectorReader(CommLayer.ICommunicationManager commManager) : base(commManager) => this._calculateCrc = new System.Collections.Generic.Dictionary<byte, System.Collections.Generic.List<byte>>();

  public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
  {
    // Every read, write, unlock and lock in this class uses this one bank number.
    return new System.Collections.Generic.List<ushort>() { (ushort) ProtocolValues.pk(15) };
  }

  /// <summary>
  /// Recording comes before any device traffic. Dictionary.Add throws ArgumentException on a key
  /// already present, so a second call for the same offset before ClearCrcTable fails before
  /// anything is sent to the node.
  /// </summary>
  protected override void ProcessUseRandomDataBank(bool enabled, NetworkLayout.NetworkNode node)
  {
    // The flag becomes one of two byte constants; the read callbacks treat any byte above the
    // false constant as true, so a write followed by a read returns the same bool.
    byte num = (byte) (enabled ? ProtocolValues.pk(0) : ProtocolValues.pk(2));
    this._calculateCrc.Add((byte) ProtocolValues.pk(9), new System.Collections.Generic.List<byte>()
    {
      num
    });
    // Each writer puts its write between an unlock and a lock on the same bank, so every call ends
    // with a lock request after the write.
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    // The buffer is sized and indexed with the same constants the read callbacks use, so the
    // written byte sits at the index they read it back from.
    byte[] data = new byte[ProtocolValues.pk(0)];
    data[ProtocolValues.pk(2)] = num;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(9), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  protected override void ReadEnabledBank(NetworkLayout.NetworkNode node)
  {
    // Returns once the request is sent; the Enabled row appears only when OnEnabledRead runs with
    // the reply.
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(10), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnEnabledRead), node);
  }

  /// <summary>
  /// Same steps as ProcessUseRandomDataBank, at the offset ReadEnabledBank reads.
  /// </summary>
  protected override void ProcessEnabledBank(bool enabled, NetworkLayout.NetworkNode node)
  {
    byte num = (byte) (enabled ? ProtocolValues.pk(0) : ProtocolValues.pk(2));
    this._calculateCrc.Add((byte) ProtocolValues.pk(10), new System.Collections.Generic.List<byte>()
    {
      num
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] data = new byte[ProtocolValues.pk(0)];
    data[ProtocolValues.pk(2)] = num;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(10), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads the offset that ProcessCodedLightDataBank writes, and stores the raw byte through
  /// OnAbsRelRead.
  /// </summary>
  protected override void ReadAbsRelBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(16), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnAbsRelRead), node);
  }

  /// <summary>
  /// The byte is stored unchanged in both the CRC table and the bank, with no range check.
  /// </summary>
  protected override void ProcessCodedLightDataBank(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(16), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(16), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads the offset that ProcessDataLengthValue writes.
  /// </summary>
  protected override void ReadDataLengthBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(17), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnDataLengthRead), node);
  }

  protected override void ProcessDataLengthValue(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(17), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(17), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  protected override void ReadCodedLightDataBank(NetworkLayout.NetworkNode node)
  {
    // Unlike the single-byte reads, this asks for a longer length, and the whole reply becomes one
    // hex string in OnCodedLightDataRead.
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(18), (byte) ProtocolValues.pk(3), new Action<CommLayerInterface.CommunicationMessage>(this.OnCodedLightDataRead), node);
  }

  /// <summary>
  /// The caller's array is written as given, with no length check here, so its length decides how
  /// many bytes reach the node and the CRC. The List constructor copies the bytes, so later changes
  /// to data do not alter the CRC input.
  /// </summary>
  protected override void ProcessCodedLightDataValue(byte[] data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(18), new System.Collections.Generic.List<byte>((IEnumerable<byte>) data));
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(18), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads the offset that ProcessIpiBank writes, and turns the byte into a bool in OnUseCrcRead.
  /// </summary>
  protected override void ReadUseCrcBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(6), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnUseCrcRead), node);
  }

  /// <summary>
  /// Writes a flag byte at the offset ReadUseCrcBank reads.
  /// </summary>
  protected override void ProcessIpiBank(bool enabled, NetworkLayout.NetworkNode node)
  {
    byte num = (byte) (enabled ? ProtocolValues.pk(0) : ProtocolValues.pk(2));
    this._calculateCrc.Add((byte) ProtocolValues.pk(6), new System.Collections.Generic.List<byte>()
    {
      num
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] data = new byte[ProtocolValues.pk(0)];
    data[ProtocolValues.pk(2)] = num;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(6), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads the offset that ProcessSymbolRateBank writes.
  /// </summary>
  protected override void ReadCrcPreloadBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(3), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnCrcPreloadValueRead), node);
  }

  /// <summary>
  /// Writes one raw byte at the offset ReadCrcPreloadBank reads.
  /// </summary>
  protected override void ProcessSymbolRateBank(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(3), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(3), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Paired with ProcessImiBank through the same offset.
  /// </summary>
  protected override void ReadImiBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(7), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnImiRead), node);
  }

  protected override void ProcessImiBank(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(7), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(7), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Paired with ProcessIpiValue through the same offset.
  /// </summary>
  protected override void ReadIpiBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(8), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnIpiRead), node);
  }

  protected override void ProcessIpiValue(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(8), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(8), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Paired with ProcessUseRandomDataBank through the same offset.
  /// </summary>
  protected override void ReadUseRandomDataBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(9), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnUseRandomDataRead), node);
  }

  /// <summary>
  /// Requests a longer multi-byte value at the offset ProcessUseCrcBank writes; OnSymbolRateRead
  /// rebuilds it into a ushort.
  /// </summary>
  protected override void ReadSymbolRateBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(11), (byte) ProtocolValues.pk(1), new Action<CommLayerInterface.CommunicationMessage>(this.OnSymbolRateRead), node);
  }

  protected override void ProcessUseCrcBank(byte[] data, NetworkLayout.NetworkNode node)
  {
    // Array.Reverse works in place on the caller's array, before both the CRC entry and the write.
    // The node, the CRC input and the caller therefore all end up with the reversed order.
    System.Array.Reverse((Array) data);
    this._calculateCrc.Add((byte) ProtocolValues.pk(11), new System.Collections.Generic.List<byte>((IEnumerable<byte>) data));
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(11), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads the offset that ProcessDataLengthBank writes.
  /// </summary>
  protected override void ReadModulationDepthBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(19), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnModulationDepthRead), node);
  }

  /// <summary>
  /// Writes one raw byte at the offset ReadModulationDepthBank reads.
  /// </summary>
  protected override void ProcessDataLengthBank(byte data, NetworkLayout.NetworkNode node)
  {
    this._calculateCrc.Add((byte) ProtocolValues.pk(19), new System.Collections.Generic.List<byte>()
    {
      data
    });
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] bankData = new byte[ProtocolValues.pk(0)];
    bankData[ProtocolValues.pk(2)] = data;
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(19), bankData, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  /// <summary>
  /// Reads back the CRC byte that WriteCalculatedCrc stores.
  /// </summary>
  protected override void ReadCrcBank(NetworkLayout.NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(20), (byte) ProtocolValues.pk(0), new Action<CommLayerInterface.CommunicationMessage>(this.OnCrcRead), node);
  }

  protected override void ClearCrcTable()
  {
    // Replacing the dictionary drops every recorded value, so the next CRC covers only later
    // writes, and each offset may be recorded once again without Add throwing.
    this._calculateCrc = new System.Collections.Generic.Dictionary<byte, System.Collections.Generic.List<byte>>();
  }

  protected override void WriteCalculatedCrc(NetworkLayout.NetworkNode node)
  {
    System.Collections.Generic.List<byte> source1 = new System.Collections.Generic.List<byte>();
    // Ordering by key joins the values in bank offset order, so the CRC does not depend on the
    // order in which the Process methods ran. Example: if offset 5 held {A} and offset 2 held {B,
    // C}, the input is B, C, A.
    foreach (KeyValuePair<byte, System.Collections.Generic.List<byte>> keyValuePair in (IEnumerable<KeyValuePair<byte, System.Collections.Generic.List<byte>>>) this._calculateCrc.OrderBy<KeyValuePair<byte, System.Collections.Generic.List<byte>>, byte>((Func<KeyValuePair<byte, System.Collections.Generic.List<byte>>, byte>) (message => message.Key)))
      source1.AddRange((IEnumerable<byte>) keyValuePair.Value.ToArray());
    // Only bytes recorded in this table enter the CRC. Nothing is read back from the node, so
    // values not written since the last clear are left out, and an empty table gives the CRC of an
    // empty array.
    byte num = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(source1.ToArray());
    this.UnlockMemoryBank((ushort) ProtocolValues.pk(15), node);
    byte[] data = new byte[ProtocolValues.pk(0)];
    data[ProtocolValues.pk(2)] = num;
    // The CRC byte itself is not added to the table, so a later WriteCalculatedCrc does not
    // include it.
    this.WriteMemoryBank((ushort) ProtocolValues.pk(15), (byte) ProtocolValues.pk(20), data, node);
    this.LockMemoryBank((ushort) ProtocolValues.pk(15), node);
  }

  private void OnUseCrcRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    // Any byte above the constant written for false reads as true, so values other than the two
    // written constants still map to a bool.
    objArray[ProtocolValues.pk(2)] = (object) (message.Data[ProtocolValues.pk(2)] > (uint) ProtocolValues.pk(2));
    rows.Add(objArray);
  }

  private void OnCrcPreloadValueRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    // The raw byte is stored as the row's value, with no conversion.
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnImiRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnIpiRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnUseRandomDataRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) (message.Data[ProtocolValues.pk(2)] > (uint) ProtocolValues.pk(2));
    rows.Add(objArray);
  }

  private void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) (message.Data[ProtocolValues.pk(2)] > (uint) ProtocolValues.pk(2));
    rows.Add(objArray);
  }

  private void OnSymbolRateRead(CommLayerInterface.CommunicationMessage message)
  {
    // The byte at index pk(2) is shifted left by pk(9) bits and ORed with the byte at index pk(0).
    // The ushort cast keeps the low 16 bits, and the reply needs at least as many bytes as the
    // larger index needs.
    ushort num = (ushort) (message.Data[ProtocolValues.pk(0)] | message.Data[ProtocolValues.pk(2)] << ProtocolValues.pk(9));
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) num;
    rows.Add(objArray);
  }

  private void OnModulationDepthRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnAbsRelRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnDataLengthRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }

  private void OnCodedLightDataRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    // The whole reply, whatever its length, becomes one hex string in a single row.
    objArray[ProtocolValues.pk(2)] = (object) Utility.Conversion.ParseByteArrayToHexString(message.Data);
    rows.Add(objArray);
  }

  private void OnCrcRead(CommLayerInterface.CommunicationMessage message)
  {
    DataRowCollection rows = this.FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows;
    object[] objArray = new object[ProtocolValues.pk(0)];
    // The stored CRC byte is shown raw and is not checked against a value computed from the table.
    objArray[ProtocolValues.pk(2)] = (object) message.Data[ProtocolValues.pk(2)];
    rows.Add(objArray);
  }
}
