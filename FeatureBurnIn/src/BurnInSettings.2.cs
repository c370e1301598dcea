using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

/// <summary>
/// Feature to get/set the Burn In.
/// </summary>
internal class BurnInSettings : BurnInCommandBase
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="commManager">Communication Manager.</param>
	public BurnInSettings( ICommunicationManager commManager )
		: base( commManager )
	{

	}

	/// <summary>
	/// List of memory banks the Feature uses.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		// A new list is built on each call, so callers may change it without affecting the
		// feature.
		List<ushort> usedMemoryBanks = new List<ushort>();
		usedMemoryBanks.Add( ( ushort ) ConstantTable.Value( 9 ) );

		return usedMemoryBanks;
	}

	/// <summary>
	/// Reads the burn in enabled flag.
	/// </summary>
	/// <param name="node"> the node.</param>
	protected override void ReadEnabledFlag( NetworkNode node )
	{
		// This and ApplyActiveFlag share a method name with different overloads. The delegate
		// parameter type picks the overload that takes CommunicationMessage here.
		ReadMemoryBank( ( ushort ) ConstantTable.Value( 9 ),
		                ( byte ) ConstantTable.Value( 5 ),
		                ( byte ) ConstantTable.Value( 1 ),
		                ProcessGetCurrentCycleTimeGetData,
		                node );
	}

	/// <summary>
	/// Reads the burn in level byte.
	/// </summary>
	/// <param name="node"> the node.</param>
	protected override void ReadLevelByte( NetworkNode node )
	{
		ReadMemoryBank( ( ushort ) ConstantTable.Value( 9 ),
		                ( byte ) ConstantTable.Value( 2 ),
		                ( byte ) ConstantTable.Value( 1 ),
		                ProcessGetNumberOfBurnsLeftGetData,
		                node );
	}

	/// <summary>
	/// Getter for the Number Of Burn Ins to occur
	/// </summary>
	/// <param name="node"> the node.</param>
	protected override void ReadBurnInCount( NetworkNode node )
	{
		ReadMemoryBank( ( ushort ) ConstantTable.Value( 9 ),
		                ( byte ) ConstantTable.Value( 10 ),
		                ( byte ) ConstantTable.Value( 3 ),
		                ProcessGetNumberOfBurnsNeeded,
		                node );
	}

	/// <summary>
	/// Reports the active flag without reading the device.
	/// </summary>
	/// <param name="node"> the node.</param>
	protected override void ApplyActiveFlag( NetworkNode node )
	{
		ProcessGetCurrentCycleTimeGetData();
	}

	/// <summary>
	/// Reports the status flag without reading the device.
	/// </summary>
	/// <param name="node"> the node.</param>
	protected override void ApplyStatusFlag( NetworkNode node )
	{
		ProcessGetStateOnePointFiveGetData();
	}

	/// <summary>
	/// Setter for the burn in level.
	/// </summary>
	/// <param name="burnInLevel">Burn in level.</param>
	/// <param name="node"> the node.</param>
	protected override void WriteBurnInLevel( int burnInLevel, NetworkNode node )
	{
		//Break down into bytes.
		byte[] data = new byte[ConstantTable.Value( 3 )];
		data[ConstantTable.Value( 1 )] = ( byte ) ConstantTable.Value( 5 );
		// Convert.ToByte throws OverflowException unless burnInLevel is within 0 to 255. Entries
		// not set here stay zero, since a new byte array is zero-filled.
		data[ConstantTable.Value( 0 )] = Convert.ToByte( burnInLevel );

		//Write data.
		WriteCommandEntry( ( ushort ) ConstantTable.Value( 11 ),
						   ( byte ) ConstantTable.Value( 12 ),
						   data,
						   node,
						   ConstantTable.Value( 1 ) != 0 );
	}

	/// <summary>
	/// Setter for the Burn time length of a burn cycle.
	/// </summary>
	/// <param name="burnInTime">Burn time length of a burn cycle.</param>
	/// <param name="node"> the node.</param>
	protected override void WriteBurnInTime( int burnInTime, NetworkNode node )
	{
		//Break down into bytes.
		byte[] data = new byte[ConstantTable.Value( 4 )];
		data[ConstantTable.Value( 3 )] = ( byte ) ConstantTable.Value( 0 );
		// The time is split so the quotient goes in the first entry and the remainder in the
		// second, the layout ProcessGetNumberOfBurnsNeeded joins back. For example, a time of 3 ×
		// Value(13) + 7 writes 3 and 7. Convert.ToByte throws OverflowException for a negative
		// time, or when the quotient exceeds 255.
		data[ConstantTable.Value( 1 )] = Convert.ToByte( burnInTime % ConstantTable.Value( 13 ) );
		data[ConstantTable.Value( 0 )] = Convert.ToByte( burnInTime / ConstantTable.Value( 13 ) );

		//Write data.
		WriteCommandEntry( ( ushort ) ConstantTable.Value( 11 ),
						   ( byte ) ConstantTable.Value( 12 ),
						   data,
						   node,
						   ConstantTable.Value( 1 ) != 0 );
	}

	/// <summary>
	/// Setter to start a Burn In Process.
	/// </summary>
	/// <param name="featureEnabled">Enables the Burn In process.</param>
	/// <param name="node"> the node.</param>
	protected override void WriteFeatureEnabled( bool featureEnabled, NetworkNode node )
	{
		//Break down into bytes.
		byte[] data = new byte[ConstantTable.Value( 1 )];
		// The flag selects one of two fixed command bytes.
		data[ConstantTable.Value( 0 )] = ( byte ) ( featureEnabled ? ConstantTable.Value( 3 ) : ConstantTable.Value( 4 ) );

		//Write data.
		WriteCommandEntry( ( ushort ) ConstantTable.Value( 11 ),
						   ( byte ) ConstantTable.Value( 12 ),
						   data,
						   node,
						   ConstantTable.Value( 1 ) != 0 );
	}

	/// <summary>
	/// Writes the display flag.
	/// </summary>
	/// <param name="value">Flag value.</param>
	/// <param name="node"> the node.</param>
	protected override void WriteDisplayFlag( bool value, NetworkNode node )
	{
		//Break down into bytes.
		byte[] data = new byte[ConstantTable.Value( 1 )];
		data[ConstantTable.Value( 0 )] = ( byte ) ConstantTable.Value( 2 );

		//Write data.
		WriteCommandEntry( ( ushort ) ConstantTable.Value( 11 ),
						   ( byte ) ConstantTable.Value( 12 ),
						   data,
						   node,
						   ConstantTable.Value( 1 ) != 0 );
	}

	/// <summary>
	/// Writes the turn time flag.
	/// </summary>
	/// <param name="value">Flag value.</param>
	/// <param name="node"> the node.</param>
	protected override void WriteTurnTimeFlag( bool value, NetworkNode node )
	{
		//Break down into bytes.
		byte[] data = new byte[ConstantTable.Value( 1 )];
		data[ConstantTable.Value( 0 )] = ( byte ) ConstantTable.Value( 1 );

		//Write data.
		WriteCommandEntry( ( ushort ) ConstantTable.Value( 11 ),
						   ( byte ) ConstantTable.Value( 12 ),
						   data,
						   node,
						   ConstantTable.Value( 1 ) != 0 );
	}

	/// <summary>
	/// Processing of the enabled flag.
	/// </summary>
	/// <param name="message"> Command message.</param>
	private void ProcessGetCurrentCycleTimeGetData( CommunicationMessage message )
	{
		// The reply must carry a byte at this index, or the access throws
		// IndexOutOfRangeException.
		byte pauseOnOff = message.Data[ConstantTable.Value( 0 )];

		// Only an exact match with Value(1) reports true; every other byte reads as false.
		OnBurnInDataGetCompleted( pauseOnOff == ConstantTable.Value( 1 ) );
	}

	/// <summary>
	/// Processing of the level byte.
	/// </summary>
	/// <param name="message"> Command message.</param>
	private void ProcessGetNumberOfBurnsLeftGetData( CommunicationMessage message )
	{
		byte firstByte = message.Data[ConstantTable.Value( 0 )];

		OnBurnInDataGetCompleted( firstByte );
	}

	/// <summary>
	/// Getter for the processing of Number Of Burns Needed.
	/// </summary>
	/// <param name="message"> Command message.</param>
	private void ProcessGetNumberOfBurnsNeeded( CommunicationMessage message )
	{
		// Joins the first reply byte as the high part and the second as the low part. For example,
		// bytes 2 and 5 give 2 × Value(13) + 5. The reply must hold both bytes.
		int number = ( ConstantTable.Value( 13 ) * message.Data[ConstantTable.Value( 0 )] ) +
					 message.Data[ConstantTable.Value( 1 )];

		OnBurnInDataGetCompleted( number );
	}

	/// <summary>
	/// Callback for the active flag.
	/// </summary>
	private void ProcessGetCurrentCycleTimeGetData()
	{
		// No device read happens, so every call reports the same fixed flag.
		OnCurrentBurnInCycleTimeAndStatusGetCompleted( ConstantTable.Value( 0 ) != 0 );
	}

	/// <summary>
	/// Callback for the status flag.
	/// </summary>
	private void ProcessGetStateOnePointFiveGetData()
	{
		// No device read happens, so every call reports the same fixed flag.
		OnIdleStateMachineStateGetCompleted( ConstantTable.Value( 0 ) != 0 );
	}
}
