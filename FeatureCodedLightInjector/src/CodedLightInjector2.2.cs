/*
 * Reads and writes the settings of one device that all live in a single memory bank. Each Read
 * method requests a span of that bank and passes the reply to a matching On...Read callback, which
 * appends a row to that feature's DataTable. Each Write method records its bytes in _calculateCrc
 * under the field's offset, then unlocks the bank, writes the field and locks it again.
 * CalculateCrcFromTable hashes every recorded field in offset order and stores the result at
 * offset pk(20). The table is only cleared by ResetCrcTable, so writing the same offset twice
 * between resets makes Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Every bank number, offset, read argument and encoded value below comes from ParameterTable.pk
/// rather than a literal.
/// </summary>
internal class CodedLightInjector2 : MemoryBankDevice {
    /// <summary>
    /// The CRC table starts empty; ResetCrcTable later swaps in a fresh dictionary the same way.
    /// </summary>
    public CodedLightInjector2(ICommunicationManager commManager) : base(commManager) {
        _calculateCrc = new Dictionary<byte, List<byte>>();
	}
	
    /// <summary>
    /// Returns the one bank, pk(15), that every read and write in this class addresses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ParameterTable.pk(15)
        };
    }
	
    /// <summary>
    /// The flag is encoded as pk(0) for true and pk(2) for false, then stored at offset pk(9).
    /// </summary>
    protected override void WriteUseRandomData(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ParameterTable.pk(0) : ParameterTable.pk(2));
        
        // The entry is added before the bank is unlocked, so a repeated offset throws here while
        // the device is still untouched.
        _calculateCrc.Add((byte)ParameterTable.pk(9), new List<byte> { value });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(9), new[] { value }, node);
        
        // Relocking only happens if WriteMemoryBank returns without throwing.
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(10), the offset WriteEnabled writes; OnEnabledRead turns the reply into a
    /// boolean.
    /// </summary>
    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(10), (byte)ParameterTable.pk(0), OnEnabledRead, node);
    }
    
    /// <summary>
    /// Uses the same pk(0)/pk(2) flag encoding as WriteUseRandomData, at offset pk(10).
    /// </summary>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ParameterTable.pk(0) : ParameterTable.pk(2));

        _calculateCrc.Add((byte)ParameterTable.pk(10), new List<byte> { value });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(10), new[] { value }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(16) and stores the reply byte unconverted through OnAbsRelRead.
    /// </summary>
    protected override void ReadAbsRel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(16), (byte)ParameterTable.pk(0), OnAbsRelRead, node);        
    }
    
    /// <summary>
    /// Any byte value is accepted and written at offset pk(16) without a range check.
    /// </summary>
    protected override void WriteCodedLightData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ParameterTable.pk(16), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(16), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(17), the offset WriteCrc writes.
    /// </summary>
    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(17), (byte)ParameterTable.pk(0), OnDataLengthRead, node);        
    }
    
    /// <summary>
    /// Writes one raw byte at offset pk(17).
    /// </summary>
    protected override void WriteCrc(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ParameterTable.pk(17), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(17), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Unlike the one-field reads, this one passes pk(3) instead of pk(0) as the third argument,
    /// and the whole reply is kept as a hex string.
    /// </summary>
    protected override void ReadCodedLightData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(18), (byte)ParameterTable.pk(3), OnCodedLightDataRead, node);  
    }
    
    protected override void WriteCrcPreloadValue(byte[] data, NetworkNode node)
    {
        // new List<byte>(data) copies the array, so the recorded CRC input stays the same if the
        // caller later changes it. An empty array records an entry that adds no bytes to the CRC.
        _calculateCrc.Add((byte)ParameterTable.pk(18), new List<byte>(data));

        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        // The caller's array is written as is, whatever its length, starting at offset pk(18).
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(18), data, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(6), the offset WriteIpi writes.
    /// </summary>
    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(6), (byte)ParameterTable.pk(0), OnUseCrcRead, node);        
    }
    
    protected override void WriteIpi(bool enabled, NetworkNode node)
    {        
        // Uses the same pk(0)/pk(2) flag encoding, stored at offset pk(6).
        byte value = (byte)(enabled ? ParameterTable.pk(0) : ParameterTable.pk(2));

        _calculateCrc.Add((byte)ParameterTable.pk(6), new List<byte> { value });

        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(6), new[] { value }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(3), the offset WriteSymbolRate writes.
    /// </summary>
    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(3), (byte)ParameterTable.pk(0), OnCrcPreloadValueRead, node);        
    }
    
    /// <summary>
    /// Writes one raw byte at offset pk(3).
    /// </summary>
    protected override void WriteSymbolRate(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ParameterTable.pk(3), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(3), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(7).
    /// </summary>
    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(7), (byte)ParameterTable.pk(0), OnImiRead, node);        
    }
    
    /// <summary>
    /// Writes one raw byte at offset pk(7).
    /// </summary>
    protected override void WriteModulationDepth(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ParameterTable.pk(7), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(7), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(8).
    /// </summary>
    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(8), (byte)ParameterTable.pk(0), OnIpiRead, node);        
    }
    
    /// <summary>
    /// Writes one raw byte at offset pk(8).
    /// </summary>
    protected override void WriteAbsRel(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ParameterTable.pk(8), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(8), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(9), the offset WriteUseRandomData writes.
    /// </summary>
    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(9), (byte)ParameterTable.pk(0), OnUseRandomDataRead, node);
    }
    
    /// <summary>
    /// Reads offset pk(11) with pk(1) as the third argument; OnSymbolRateRead builds a ushort from
    /// two bytes of the reply.
    /// </summary>
    protected override void ReadSymbolRate(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(11), (byte)ParameterTable.pk(1), OnSymbolRateRead, node);        
    }
    
    protected override void WriteUseCrc(byte[] data, NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array is left reversed after the call.
        // Both the CRC table and the device get the reversed byte order.
        Array.Reverse(data);

        _calculateCrc.Add((byte)ParameterTable.pk(11), new List<byte>(data));

        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(11), data, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(19).
    /// </summary>
    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(19), (byte)ParameterTable.pk(0), OnModulationDepthRead, node);        
    }
    
    /// <summary>
    /// Writes one raw byte at offset pk(19).
    /// </summary>
    protected override void WriteDataLength(byte data, NetworkNode node)
    {   
        _calculateCrc.Add((byte)ParameterTable.pk(19), new List<byte> { data });
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(19), new[] { data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }
    
    /// <summary>
    /// Reads offset pk(20), where CalculateCrcFromTable stores its result.
    /// </summary>
    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(20), (byte)ParameterTable.pk(0), OnCrcRead, node);        
    }
    
    /// <summary>
    /// Drops every recorded field, so the next CRC covers only writes made after this call. It is
    /// also the only way to write an offset again without Add throwing.
    /// </summary>
    protected override void ResetCrcTable()
    {
       _calculateCrc = new Dictionary<byte, List<byte>>();
    }
    
    protected override void CalculateCrcFromTable(NetworkNode node)
    {
        // With an empty table the CRC is computed over zero bytes.
        byte[] calculationBytesArray = new byte[] {};
        
        // Sorting by key makes the hashed order follow offsets rather than call order. For
        // example, entries added for keys 7 then 3 are hashed as key 3's bytes followed by key
        // 7's. The bytes inside a multi-byte entry keep their order.
        foreach (KeyValuePair<byte, List<byte>> entry in _calculateCrc.OrderBy(c => c.Key))
        {
            calculationBytesArray = calculationBytesArray.Concat(entry.Value.ToArray()).ToArray();
        }
        
        // The CRC function comes from Calculation; its one-byte result is written at offset
        // pk(20).
        byte data = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(calculationBytesArray);
        
        UnlockMemoryBank((ushort)ParameterTable.pk(15), node);
        
        // The CRC byte is never added to _calculateCrc, so a recalculation does not fold an
        // earlier CRC into the next one.
        WriteMemoryBank((ushort)ParameterTable.pk(15), (byte)ParameterTable.pk(20), new[] { (byte)data }, node);
        
        LockMemoryBank((ushort)ParameterTable.pk(15), node);
    }

    private void OnUseRandomDataRead(CommunicationMessage message)
    {
        // Each callback makes a new row from the feature's table schema and appends it, so
        // repeated reads add rows rather than replacing one.
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.UseRandomData].NewRow();
        
        int indexUseRandomDataColumn = ParameterTable.pk(2);
                
        // A reply byte at index pk(2) equal to or below pk(2), the value written for false, reads
        // as false; any larger byte reads as true.
        dataRow[indexUseRandomDataColumn] = message.Data[ParameterTable.pk(2)] > ParameterTable.pk(2);
        
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(dataRow);
    }
    
    private void OnEnabledRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.Enabled].NewRow();
        
        int indexEnabledColumn = ParameterTable.pk(2);
                
        // Uses the same threshold test as OnUseRandomDataRead.
        dataRow[indexEnabledColumn] = message.Data[ParameterTable.pk(2)] > ParameterTable.pk(2);
        
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(dataRow);
    }
    
    private void OnSymbolRateRead(CommunicationMessage message)
    {
        // The byte at index pk(0) is the low part. The byte at index pk(2) is shifted left by
        // pk(9) and OR-ed in, and the ushort cast drops any bits above 16.
        ushort symbolRate = (ushort)(message.Data[ParameterTable.pk(0)] | (message.Data[ParameterTable.pk(2)] << ParameterTable.pk(9)));
        
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.SymbolRate].NewRow();
        
        int indexSymbolRateColumn = ParameterTable.pk(2);
                
        dataRow[indexSymbolRateColumn] = symbolRate;
        
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(dataRow);
    }
    
    private void OnModulationDepthRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].NewRow();
        
        int indexModulationDepthColumn = ParameterTable.pk(2);
                
        // The reply byte is stored without conversion.
        dataRow[indexModulationDepthColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(dataRow);
    }
    
    private void OnAbsRelRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.AbsRel].NewRow();
        
        int indexAbsRelColumn = ParameterTable.pk(2);
                
        // The reply byte is stored without conversion.
        dataRow[indexAbsRelColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(dataRow);
    }
    
    private void OnDataLengthRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.DataLength].NewRow();
        
        int indexDataLengthColumn = ParameterTable.pk(2);
                
        // The reply byte is stored without conversion.
        dataRow[indexDataLengthColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(dataRow);
    }
    
    private void OnCodedLightDataRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.CodedLightData].NewRow();
        
        int indexCodedLightDataColumn = ParameterTable.pk(2);
                
        // The whole Data array is converted, not one indexed byte.
        dataRow[indexCodedLightDataColumn] = Conversion.ParseByteArrayToHexString(message.Data);
        
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(dataRow);
    }
    
    private void OnCrcRead(CommunicationMessage message)
    {   
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.Crc].NewRow();
        
        int indexCrcColumn = ParameterTable.pk(2);
                
        // Only the byte at index pk(2) is kept.
        dataRow[indexCrcColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(dataRow);        
    }
    
    private void OnCrcPreloadValueRead(CommunicationMessage message)
    {   
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].NewRow();
        
        int indexCrcPreloadValueColumn = ParameterTable.pk(2);
                
        // Only one byte of the reply is stored, at column pk(2).
        dataRow[indexCrcPreloadValueColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(dataRow);
    }
    
    private void OnImiRead(CommunicationMessage message)
    {   
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.Imi].NewRow();
        
        int indexImiColumn = ParameterTable.pk(2);
                
        // The reply byte is stored without conversion.
        dataRow[indexImiColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(dataRow);
    }
    
    private void OnIpiRead(CommunicationMessage message)
    {   
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.Ipi].NewRow();
        
        int indexIpiColumn = ParameterTable.pk(2);
                
        // The reply byte is stored without conversion.
        dataRow[indexIpiColumn] = message.Data[ParameterTable.pk(2)];
        
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(dataRow);
    }
    
    private void OnUseCrcRead(CommunicationMessage message)
    {
        DataRow dataRow = FeatureData[FeatureSet.CodedLightInjector.UseCrc].NewRow();
        
        int indexCrcColumn = ParameterTable.pk(2);
                
        // Uses the same greater-than-pk(2) test as the other flag callbacks.
        dataRow[indexCrcColumn] = message.Data[ParameterTable.pk(2)] > ParameterTable.pk(2);
        
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(dataRow);
    }
}
