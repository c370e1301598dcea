/*
 * Supplies the base reader's energy-counter reads and a command-entry write, and decodes counter
 * payloads. Both reads go through ReadMemoryBank with fk or fl as the reply callback. Both reply
 * overrides copy the message data and reorder six of its bytes into a big-endian buffer. They
 * convert that buffer to a ulong and pass it to fj or fk.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class EnergyCountersReader : MeterDeviceBase
{
	public EnergyCountersReader(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// No banks are reported as used. Each call returns a new list, so callers can change it
	/// without touching other callers.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
    {
		return new List<ushort>();
	}

	protected override void ReadEnergyCounters(NetworkNode node)
	{
		ReadMemoryBank( ( ushort )ConstantPool.pp( 6 ),
			( byte )ConstantPool.pp( 7 ),
			( byte )ConstantPool.pp( 8 ),
			fk,
			node );
	}

	protected override void ReadUnitCounters(NetworkNode node)
	{
		ReadMemoryBank( ( ushort )ConstantPool.pp( 6 ),
			( byte )ConstantPool.pp( 3 ),
			( byte )ConstantPool.pp( 8 ),
			fl,
			node );
	}

	protected override void WriteEnergyCounters(NetworkNode node)
	{
		// The payload is all zeros except one position set from the pool. WriteCommandEntry then
		// gets it with its last argument set to true.
		byte[] assignment = new byte[ConstantPool.pp( 9 )];
		assignment[ConstantPool.pp( 10 )] = ( byte )ConstantPool.pp( 0 );

		WriteCommandEntry( ( ushort )ConstantPool.pp( 11 ),
			( byte )ConstantPool.pp( 3 ),
			assignment,
			node,
			true );
	}

	protected override void __n5af0acca57065538ce20fc86(CommunicationMessage message)
	{
		fj( DecodeEnergyCounter( ExtractPayload( message ) ) );
	}

	protected override void OnCounterBankReceived(CommunicationMessage message)
	{
		fk( DecodeEnergyCounter( ExtractPayload( message ) ) );
	}

	/// <summary>
	/// Six payload bytes are placed at chosen slots in a zeroed buffer, and the other slots stay
	/// zero. The buffer is big-endian, so little-endian hosts reverse it before BitConverter reads
	/// it. This gives the same ulong on either byte order. A payload shorter than the highest index
	/// read throws IndexOutOfRangeException.
	/// </summary>
	protected ulong DecodeEnergyCounter(byte[] energyCounters)
	{
		byte[] dataSwitched = new byte[ConstantPool.pp( 9 )];

		dataSwitched[ ConstantPool.pp( 5 ) ] = energyCounters[ConstantPool.pp( 0 )];
		dataSwitched[ ConstantPool.pp( 12 ) ] = energyCounters[ConstantPool.pp( 1 )];
		dataSwitched[ ConstantPool.pp( 3 ) ] = energyCounters[ConstantPool.pp( 5 )];
		dataSwitched[ ConstantPool.pp( 13 ) ] = energyCounters[ConstantPool.pp( 12 )];
		dataSwitched[ ConstantPool.pp( 8 ) ] = energyCounters[ConstantPool.pp( 3 )];
		dataSwitched[ ConstantPool.pp( 10 ) ] = energyCounters[ConstantPool.pp( 13 )];

		if ( BitConverter.IsLittleEndian ) Array.Reverse( dataSwitched );

		return BitConverter.ToUInt64(dataSwitched, ConstantPool.pp( 0 ) );
	}

	protected byte[] ExtractPayload(CommunicationMessage message)
	{
		// Copies message.Data element by element into a new array, so decoding works on its own
		// buffer. A null Data throws here.
		byte[] data = new byte[message.Data.Length];

		for ( int i = ConstantPool.pp( 0 ); i < message.Data.Length; i++ )
		{
			data[i] = message.Data[i];
		}

		return data;
	}
}
