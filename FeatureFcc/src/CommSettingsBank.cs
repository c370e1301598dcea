/*
 * Reads and writes the FCC test settings held as single bytes in a node's Fcc memory bank, and
 * writes a checksum over them. Each Read method requests one address from the primary address and
 * passes a callback. That callback stores the first returned byte in a local cache and raises the
 * matching base-class notification. Each Write method updates the same cache before writing the
 * byte to the node. ComputeCheckSum works only from this cache, so it should run after every
 * setting has been read or written; a setting not yet touched counts as zero.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class CommSettingsBank : Settings
{
    #region constructors

    public CommSettingsBank( ICommunicationManager commManager)
        : base( commManager)
    {
        // Holds the last byte read or written for each of the five settings, keyed by its bank
        // address. Every entry starts at 0x00. The Crc address is not a key, so the checksum never
        // covers its own byte.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
            {
                { (byte) FccTestUid.FccEnabledFlags, 0x00 },
                { (byte) FccTestUid.FccTestId, 0x00 },
                { (byte) FccTestUid.ZigbeeChannel, 0x00 },
                { (byte) FccTestUid.ZigbeeTxPower, 0x00 },
                { (byte) FccTestUid.LightLevel, 0x00 },
            };
    }

    #endregion

    #region methods

    public override List<ushort> UsedMemoryBanks()
    {
        // Only the Fcc bank is reported as used, and every read and write below targets it.
        return new List<ushort> { (ushort) MemoryBank.Fcc };
    }

    protected override void ReadFccEnableFlagFromNode( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.FccEnabledFlags,
            (byte) CommunicationMessage.Address.Primary, OnFccEnabledRead, node );
    }

    protected override void OnFccEnabledRead( CommunicationMessage message )
    {
        // Only exactly 0x01 counts as enabled, so a byte of 0x02 reports false. The raw byte is
        // still cached, so the checksum uses 0x02 rather than 0x00.
        bool enabled = message.Data[0] == 0x01;
        _writeValuesForCrcCalculation[(byte) FccTestUid.FccEnabledFlags] = message.Data[0];
        OnNewFccEnableFlagReceived( enabled );
    }

    protected override void WriteFccEnableFlagToNode(bool enabledFcc,  NetworkNode node )
    {
        byte valueToWrite = (byte) (enabledFcc ? 0x01 : 0x00);
        // The cache is updated before the write so that a following ComputeCheckSum matches what
        // was sent to the node.
        _writeValuesForCrcCalculation[(byte) FccTestUid.FccEnabledFlags] = valueToWrite;
        WriteFccMemoryBank( node, (byte) FccTestUid.FccEnabledFlags, valueToWrite );
    }

    protected override void ReadFccTestIdFromNode( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.FccTestId,
            (byte) CommunicationMessage.Address.Primary, OnFccTestIdRead, node );
    }

    protected override void OnFccTestIdRead( CommunicationMessage message )
    {
        // Only the first data byte is used, because each setting occupies one byte.
        _writeValuesForCrcCalculation[(byte) FccTestUid.FccTestId] = message.Data[0];
        OnNewFccTestIdReceived( message.Data[0] );
    }

    protected override void WriteFccTestId( byte fccTestId,  NetworkNode node )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.FccTestId] = fccTestId;
        WriteFccMemoryBank( node, (byte) FccTestUid.FccTestId, fccTestId );
    }

    protected override void ReadZigbeeChannel( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.ZigbeeChannel,
            (byte) CommunicationMessage.Address.Primary, OnZigbeeChannelRead, node );
    }

    protected override void OnZigbeeChannelRead( CommunicationMessage message )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.ZigbeeChannel] = message.Data[0];
        OnNewZigbeeChannelReceived( message.Data[0] );
    }

    protected override void WriteZigbeeChannel( byte zigbeeChannel,  NetworkNode node )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.ZigbeeChannel] = zigbeeChannel;
        WriteFccMemoryBank( node, (byte) FccTestUid.ZigbeeChannel, zigbeeChannel );
    }

    protected override void ReadTxPower( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.ZigbeeTxPower,
            (byte) CommunicationMessage.Address.Primary, OnTxPowerRead, node );
    }

    protected override void OnTxPowerRead( CommunicationMessage message )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.ZigbeeTxPower] = message.Data[0];
        OnNewZigbeeTxPowerReceived( message.Data[0] );
    }

    protected override void FccSetZigbeeTxPowerToNode( byte txPower,  NetworkNode node )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.ZigbeeTxPower] = txPower;
        WriteFccMemoryBank( node, (byte) FccTestUid.ZigbeeTxPower, txPower );
    }

    protected override void ReadLightLevel( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.LightLevel,
            (byte) CommunicationMessage.Address.Primary, OnLightLevelRead, node );
    }

    protected override void OnLightLevelRead( CommunicationMessage message )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.LightLevel] = message.Data[0];
        OnNewLightLevelReceived( message.Data[0] );
    }

    protected override void WriteLightLevel( byte lightLevel,  NetworkNode node )
    {
        _writeValuesForCrcCalculation[(byte) FccTestUid.LightLevel] = lightLevel;
        WriteFccMemoryBank( node, (byte) FccTestUid.LightLevel, lightLevel );
    }

    protected override void ReadCheckSum( NetworkNode node )
    {
        ReadMemoryBank( (ushort) MemoryBank.Fcc, (byte) FccTestUid.Crc, (byte) CommunicationMessage.Address.Primary,
            OnCheckSumRead, node );
    }

    protected override void OnCheckSumRead( CommunicationMessage message )
    {
        // The CRC byte read back is passed on but never cached, so it has no effect on
        // ComputeCheckSum.
        OnNewCrcForFccDataReceived( message.Data[0] );
    }

    protected override void ComputeCheckSum( NetworkNode node )
    {
        // The checksum runs over the five cached bytes in the dictionary's enumeration order. It
        // uses the local copy, not fresh node data, so node changes after the last read or write
        // are not reflected.
        byte crcValue = Utility.Calculation.CalculateCheckSum( _writeValuesForCrcCalculation.Values.ToArray() );
        WriteFccMemoryBank( node, (byte) FccTestUid.Crc, crcValue );
    }

    private void WriteFccMemoryBank( NetworkNode node, byte addressToWriteTo, byte valueToWrite )
    {
        // Each one-byte write gets its own unlock, write and lock sequence. Updating all five
        // settings and then the CRC therefore unlocks the bank six times.
        UnlockMemoryBank( (ushort) MemoryBank.Fcc, node );
        WriteMemoryBank( (ushort) MemoryBank.Fcc, addressToWriteTo, new[] { valueToWrite }, node );
        LockMemoryBank( (ushort) MemoryBank.Fcc, node );
    }

    #endregion
}
