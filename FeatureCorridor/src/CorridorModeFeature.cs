using System;
using System.Data;

using CommLayerInterface;
using CommLayer;

using Utility;
using NetworkLayout;


/*
===============================================================================
Class: CorridorModeFeature
Description:
	Represents the corridor mode feature of a device.
===============================================================================
*/
internal class CorridorModeFeature : FadeDelayController
{
	/// <summary>
	/// All corridor settings live in this one memory bank, one byte each at offsets 4 through 10.
	/// </summary>
	private const ushort FEATURE_MB = 0x6406 ;
	private const byte NORMAL_LEVEL_ADDR = 4 ;
	private const byte BACKGROUND_LEVEL_ADDR = 5 ;
	private const byte FADE_TIME_INDEX_ADDR = 6 ;
	private const byte PROLONG_TIME_ADDR = 7 ;
	private const byte ACTIVATION_TIME_ADDR = 8 ;
	private const byte FADE_DELAY_TIME_ADDR = 9 ;
	private const byte ENABLED_ADDR = 10;

	
	/*
	===============================================================================
	Method: CorridorModeFeature constructor (1)
	Description:
		Constructs a new instance of the CorridorModeFeature class.
	===============================================================================
	*/
	public CorridorModeFeature( ICommunicationManager commManager )
		: base( commManager )
	{
		DataTable featureTable;
        
		//-- Enabled.
		featureTable = new DataTable( FeatureSet.CorridorMode.Enabled );
		// The table has a single boolean column named after the feature, and each read result is
		// stored as one row.
		featureTable.Columns.Add( FeatureSet.CorridorMode.Enabled, typeof( bool ) );
		FeatureData.Add( FeatureSet.CorridorMode.Enabled, featureTable );
	}

	/*
	===============================================================================
	Method: QueueReadEnabled
	Description:
		Clears the enabled data and queues a read of the enabled flag.
	===============================================================================
	*/
	internal void QueueReadEnabled( NetworkNode node )
	{
		// Clearing first means a reader of the table sees no row, rather than a stale value, until
		// the new read completes.
		FeatureData[ FeatureSet.CorridorMode.Enabled ].Clear();
		QueueAction( () => ReadFeatureMemory( node ), FeatureSet.CorridorMode.Enabled, ReadWriteStatus.Reading, node );
	}

	/*
	===============================================================================
	Method: QueueWriteEnabled
	Description:
		Clears the enabled data and queues a write of the enabled flag.
	===============================================================================
	*/
	internal void QueueWriteEnabled( Boolean enabled, NetworkNode node )
	{
		// The table is cleared but not refilled by the write; a later read is needed to see the
		// stored value.
		FeatureData[ FeatureSet.CorridorMode.Enabled ].Clear();
		QueueAction( () => WriteFeatureMemory( enabled, node ), FeatureSet.CorridorMode.Enabled, ReadWriteStatus.Writing, node );
	}

	/*
	===============================================================================
	Method: ReadFeatureMemory
	Description:
		Reads the enabled flag from the device.
	===============================================================================
	*/
	protected void ReadFeatureMemory( NetworkNode node )
	{
		// Only the enabled flag is read back; the levels and times are written but never read
		// here.
		ReadMemoryBank( FEATURE_MB, ENABLED_ADDR, 1, OnMemoryRead, node );
	}

	/*
	===============================================================================
	Method: WriteFeatureMemory
	Description:
		Writes the enabled flag to the device.
	===============================================================================
	*/
	protected void WriteFeatureMemory( Boolean enabled, NetworkNode node )
	{
		// The device stores the flag as a single byte, 0x01 for on and 0x00 for off.
		Byte bytEnabled = ( enabled ? ( byte ) 0x01 : ( byte ) 0x00 );

		// The bank is unlocked before the write and locked again after it, so the device memory is
		// left locked once each single-byte write completes.
		UnlockMemoryBank( FEATURE_MB, node );
		WriteMemoryBank( FEATURE_MB, ENABLED_ADDR, new Byte[ 1 ] { bytEnabled }, node );
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: WriteFadeDelayTime
	Description:
		Sets the FadeDelayTime value.
	===============================================================================
	*/
	protected override void WriteFadeDelayTime( int fadeDelayTime, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );
        // The cast keeps only the low byte, so a value of 256 is written as 0 and 300 as 44;
        // callers must keep values within 0 to 255.
        WriteMemoryBank(FEATURE_MB, FADE_DELAY_TIME_ADDR, new Byte[1] { (byte)fadeDelayTime }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: ApplyNormalLevelValue
	Description:
		Sets the NormalLevel value.
	===============================================================================
	*/
	protected override void ApplyNormalLevelValue( int normalLevel, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );
        // As with the other level and time writes, the int is truncated to one byte before it is
        // sent.
        WriteMemoryBank(FEATURE_MB, NORMAL_LEVEL_ADDR, new Byte[1] { (byte)normalLevel }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: ApplyBackgroundLevelValue
	Description:
		Sets the BackgroundLevel value.
	===============================================================================
	*/
	protected override void ApplyBackgroundLevelValue( int backgroundLevel, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );
        WriteMemoryBank(FEATURE_MB, BACKGROUND_LEVEL_ADDR, new Byte[1] { (byte)backgroundLevel }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: ApplyFadeTimeValue
	Description:
		Sets the FadeTime value.
	===============================================================================
	*/
	protected override void ApplyFadeTimeValue( int fadeTime, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );

        WriteMemoryBank(FEATURE_MB, FADE_TIME_INDEX_ADDR, new Byte[1] { (byte)fadeTime }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: ApplyProlongTimeValue
	Description:
		Sets the ProlongTime value.
	===============================================================================
	*/
	protected override void ApplyProlongTimeValue( int prolongTime, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );

        WriteMemoryBank(FEATURE_MB, PROLONG_TIME_ADDR, new Byte[1] { (byte)prolongTime }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: ApplyActivationTimeValue
	Description:
		Sets the ActivationTime value.
	===============================================================================
	*/
	protected override void ApplyActivationTimeValue( int activationTime, NetworkNode node )
	{
		UnlockMemoryBank( FEATURE_MB, node );
        WriteMemoryBank(FEATURE_MB, ACTIVATION_TIME_ADDR, new Byte[1] { (byte)activationTime }, node);
		LockMemoryBank( FEATURE_MB, node );
	}

	/*
	===============================================================================
	Method: OnMemoryRead
	Description:
		Processes the corridor mode response from the remote.
	===============================================================================
	*/
	protected void OnMemoryRead( CommunicationMessage message )
	{
		
		// Responses for any other memory bank or address are ignored, so the table stays empty
		// until the matching reply arrives.
		if ( message.DC == FEATURE_MB && message.Addr == ENABLED_ADDR )
		{
			// Only a byte of exactly 0x01 counts as enabled; any other value, including other
			// nonzero values, is stored as false.
			AddFeatureRow( message.Data[ 0 ] == 0x01 );
		}
	}

	/*
	===============================================================================
	Method: AddFeatureRow
	Description:
		Stores the corridor mode enabled state.
	===============================================================================
	*/
	protected void AddFeatureRow( bool enabled )
	{
		DataRowCollection featureRows = FeatureData[ FeatureSet.CorridorMode.Enabled].Rows;

		// Each reply adds a row, so the row holds the latest state only because the table is
		// cleared before each queued read.
		featureRows.Add( enabled );
	}
}
