/*
 * Replaces the command-based fade write with direct memory bank writes, and stores level, polarity
 * and enable settings the same way. Every write method unlocks its bank, writes each field at its
 * offset, then locks the bank again, so all writes sit between an unlock and a lock. The read
 * methods each fetch one byte and hand it to a callback.
 */
using System;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;

class LineSwitchConfig : LineSwitchBase
{
	internal LineSwitchConfig( ICommunicationManager commManager )
		: base( commManager )
	{
	}

	protected override void WriteLevelConfig( int activeLevel, int inactiveLevel, int polarity, NetworkNode node )
	{
		UnlockMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, node );

		byte[] dataBytes;
		// Levels are cast to ushort and written as two big-endian bytes, so 300 becomes {0x01,
		// 0x2C}; the cast keeps only the low 16 bits.
		dataBytes = Conversion.ToBigEndianByteArray( ( ushort )activeLevel );
		WriteMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, Constants.LINESWITCH_ALVL_OFFSET0, dataBytes, node );

		dataBytes = Conversion.ToBigEndianByteArray( ( ushort )inactiveLevel );
		WriteMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, Constants.LINESWITCH_ILVL_OFFSET0, dataBytes, node );


		dataBytes = new byte[ ] { 0 };
		dataBytes[ 0 ] = ( byte )polarity;
		WriteMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, Constants.LINESWITCH_POLARITY_OFFSET0, dataBytes, node );

		LockMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, node );
	}

	protected override void SendFadeCommand( int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node )
	{
		UnlockMemoryBank( Constants.LINESWITCH_FADEVALUEBANK_16BIT, node );

		// Each fade time is written as a single byte, while the delay is written as a two-byte
		// big-endian value at its own write offset.
		byte[] dataBytes = new byte[] { 0 };
		dataBytes[0] = (byte)fadeOnTime;
		WriteMemoryBank(Constants.LINESWITCH_FADEVALUEBANK_16BIT, Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET0, dataBytes, node);

		dataBytes = Conversion.ToBigEndianByteArray(( ushort )switchOffDelayTime);
		WriteMemoryBank( Constants.LINESWITCH_FADEVALUEBANK_16BIT, Constants.LINESWITCH_RSTWR16_BIT_OFFSET0, dataBytes, node );

		dataBytes = new byte[] { 0 };
		dataBytes[0] = (byte)fadeOffTime;
		WriteMemoryBank(Constants.LINESWITCH_FADEVALUEBANK_16BIT, Constants.LINESWITCH_FADE_TIME16_BIT_OFFSET1, dataBytes, node);

		LockMemoryBank( Constants.LINESWITCH_FADEVALUEBANK_16BIT, node );
	}

	protected override void WriteLineSwitch( bool enabled, NetworkNode node )
	{
		UnlockMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, node );
		byte[] dataBytes = new byte[ ] { 0 };
		dataBytes[ 0 ] = ( byte )Conversion.ToByte( enabled );
		// This is the same enable byte of the level bank that the one-byte enable read below
		// fetches.
		WriteMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, Constants.LINESWITCH_LEVEL_ENABLE_BYTE, dataBytes, node );
		LockMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, node );
	}

	protected override void __n5af0acca57065538ce20fc86( NetworkNode node )
	{
		ReadMemoryBank( Constants.LINESWITCH_LEVELBANK_16BIT, Constants.LINESWITCH_LEVEL_ENABLE_BYTE, 1, OnLineSwitchRead, node );
	}

	protected override void ReadLevelConfig( NetworkNode node )
	{
		ReadMemoryBank( Constants.LINESWITCH_LINEMAPPING_BANK_16BIT, Constants.LINESWITCH_LINEMAPPING_BYTE, 1, OnLevelRead, node );
	}
	protected override void OnLineSwitchRead( CommunicationMessage message )
	{
		// Convert.ToBoolean gives true for any nonzero byte.
		RecordEnabled( Convert.ToBoolean( message.Data[ 0 ] ) );
	}
	protected void OnLevelRead( CommunicationMessage message )
	{
		ee( ( int )message.Data[ 0 ] );
	}
}
