using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature backed by a single device memory bank. Every write below is bracketed by an unlock and a
/// lock of that bank, and read results are appended as rows to the matching FeatureData table.
/// </summary>
internal class CodedMainsFeature : MemoryBankFeature
{
    /// <summary>
    /// Creates the coded mains feature
    /// </summary>
    /// <param name="commManager">The communication manager to be used for communication</param>
    public CodedMainsFeature( ICommunicationManager commManager )
        : base( commManager )
    {

    }

    /// <summary>
    /// Memory banks that the feature set uses
    /// </summary>
    /// <returns>A list of memory banks that the feature set uses</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists the same bank that every read and write in this class targets. Keep the two in
        // step if the bank changes.
        return new List<ushort> ( ) { ( ushort )ValueTable.nd( 6 ) };
    }

    /// <summary>
    /// Retrieves the enabled state
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void RequestEnabledState( NetworkNode node )
    {
        // Reads one byte. HandleEnableReadResponse treats it as enabled only when it equals
        // ValueTable.nd( 1 ).
        base.ReadMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 5 ), ( byte )ValueTable.nd( 1 ), HandleEnableReadResponse, node );
    }

    /// <summary>
    /// Writes the enabled state
    /// </summary>
    /// <param name="enabled">The enabled state</param>
    /// <param name="node">The network node</param>
    protected override void SetEnabled( bool enabled, NetworkNode node )
    {
        // This mapping must stay the mirror of HandleEnableReadResponse, so a written value reads
        // back unchanged.
        byte flag = ( byte )( enabled ? ValueTable.nd( 1 ) : ValueTable.nd( 0 ) );

        // The write sits between unlock and lock, and the three calls must be issued in this
        // order.
        base.UnlockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 5 ), new byte[ 1 ] { flag }, node );
        base.LockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
    }

    /// <summary>
    /// Retrieve the override state
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void RequestOverrideState( NetworkNode node )
    {
        // Reads one byte. HandleOverrideReadingResponse treats ValueTable.nd( 0 ) as overridden.
        base.ReadMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 7 ), ( byte )ValueTable.nd( 1 ), HandleOverrideReadingResponse, node );
    }

    /// <summary>
    /// Writes the override state
    /// </summary>
    /// <param name="isOverridden">Override or not</param>
    /// <param name="node">The network node</param>
    protected override void SetOverride( bool isOverridden, NetworkNode node )
    {
        // Inverted compared with SetEnabled: overridden is stored as ValueTable.nd( 0 ). This must
        // match HandleOverrideReadingResponse.
        byte flag = ( byte )( isOverridden ? ValueTable.nd( 0 ) : ValueTable.nd( 1 ) );

        base.UnlockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 7 ), new byte[ 1 ] { flag }, node );
        base.LockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
    }

    /// <summary>
    /// Retrieve the fade time together with the other settings that follow it in the memory bank
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void RequestFadeTime( NetworkNode node )
    {
        // One block read starting at the fade time address. The handler picks each setting out by
        // its index within this block, not by its bank address.
        base.ReadMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 8 ), ( byte )ValueTable.nd( 9 ), HandleFadeTimeReadingResponse, node );
    }

    /// <summary>
    /// Writes the fade times, the fallback detection time, the power on level and the scene dim percentages
    /// </summary>
    /// <param name="values">data as dictionary</param>
    /// <param name="node">The network node</param>
    protected override void SetFadeTime( Dictionary<string, byte> values, NetworkNode node )
    {
        // All fields are written under one unlock and lock pair. values must contain every key
        // used below, or the indexer throws KeyNotFoundException partway through.
        base.UnlockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
        WriteFadeTime( values[ Utility.FeatureSet.CodedMains.FadeTime ], node );
        WriteFastFadeTime( values[ Utility.FeatureSet.CodedMains.FastFadeTime ], node );
        WriteFallbackDetectionTime( values[ Utility.FeatureSet.CodedMains.FallbackDetectionTime ], node );
        WritePowerOnLevel( values[ Utility.FeatureSet.CodedMains.PowerOnLevel ], node );
        // Each scene's bank address is passed explicitly. These addresses must agree with the
        // positions HandleFadeTimeReadingResponse reads relative to the block start.
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene0 ], ( byte )ValueTable.nd( 10 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene1 ], ( byte )ValueTable.nd( 11 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene2 ], ( byte )ValueTable.nd( 12 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene3 ], ( byte )ValueTable.nd( 13 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene4 ], ( byte )ValueTable.nd( 14 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene5 ], ( byte )ValueTable.nd( 15 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene6 ], ( byte )ValueTable.nd( 16 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene7 ], ( byte )ValueTable.nd( 9 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene8 ], ( byte )ValueTable.nd( 17 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene9 ], ( byte )ValueTable.nd( 18 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene10 ], ( byte )ValueTable.nd( 19 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene11 ], ( byte )ValueTable.nd( 20 ), node );
        WriteSceneDimPercentage( values[ Utility.FeatureSet.CodedMains.Scene12 ], ( byte )ValueTable.nd( 21 ), node );
        // The lock is issued only after the last scene write, so every write above happens while
        // the bank is unlocked.
        base.LockMemoryBank( ( ushort )ValueTable.nd( 6 ), node );
    }

    /// <summary>
    /// Write the fade time
    /// </summary>
    /// <param name="fadeTime">The fade time</param>
    /// <param name="node">The network node</param>
    private void WriteFadeTime( byte fadeTime, NetworkNode node )
    {
        // The fade time address is also the start of the block read in RequestFadeTime, so the
        // fade time sits at index 0 of that response.
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 8 ), new byte[ 1 ] { fadeTime }, node );
    }

    /// <summary>
    /// Write the fast fade time
    /// </summary>
    /// <param name="fastFadeTime">The fast fade time</param>
    /// <param name="node">The network node</param>
    private void WriteFastFadeTime( byte fastFadeTime, NetworkNode node )
    {
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 22 ), new byte[ 1 ] { fastFadeTime }, node );
    }

    /// <summary>
    /// Write the fallback detection time
    /// </summary>
    /// <param name="fallbackDetectionTime">The fallback detection time</param>
    /// <param name="node">The network node</param>
    private void WriteFallbackDetectionTime( byte fallbackDetectionTime, NetworkNode node )
    {
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 23 ), new byte[1] { fallbackDetectionTime }, node );
    }

    /// <summary>
    /// Writes the power on level
    /// </summary>
    /// <param name="powerOnLevel">The power on level</param>
    /// <param name="node">The network node</param>
    private void WritePowerOnLevel( byte powerOnLevel, NetworkNode node )
    {
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), ( byte )ValueTable.nd( 24 ), new byte[ 1 ] { powerOnLevel }, node );
    }

    /// <summary>
    /// Writes the scene dim percentage
    /// </summary>
    /// <param name="dimPercentage">The dim percentage</param>
    /// <param name="address">The scene dim percentage address</param>
    /// <param name="node">The network node</param>
    private void WriteSceneDimPercentage( byte dimPercentage, byte address, NetworkNode node )
    {
        // Writes the single byte at the caller-supplied address. The bank is fixed and is assumed
        // to be already unlocked by the caller.
        base.WriteMemoryBank( ( ushort )ValueTable.nd( 6 ), address, new byte[ 1 ] { dimPercentage }, node );
    }

    /// <summary>
    /// Appends one row for each response, so repeated reads add rows rather than replacing the
    /// existing one.
    /// </summary>
    private void HandleEnableReadResponse( CommunicationMessage message )
    {
        base.FeatureData[ Utility.FeatureSet.CodedMains.Enabled ].Rows.Add( message.Data[ 0 ] == ValueTable.nd( 1 ) );
    }

    private void HandleOverrideReadingResponse( CommunicationMessage message )
    {
        // ValueTable.nd( 0 ) means overridden, matching the inverted value written by SetOverride.
        base.FeatureData[ Utility.FeatureSet.CodedMains.Override ].Rows.Add( message.Data[ 0 ] == ValueTable.nd( 0 ) );
    }

    /// <summary>
    /// message.Data must be at least as long as the block requested in RequestFadeTime. Indexes are
    /// offsets into that block, so an index beyond the block length throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void HandleFadeTimeReadingResponse( CommunicationMessage message )
    {
        // Index 0 is the fade time because the read starts at its address.
        base.FeatureData[ Utility.FeatureSet.CodedMains.FadeTime ].Rows.Add( message.Data[ 0 ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.FastFadeTime ].Rows.Add( message.Data[ ValueTable.nd( 1 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.FallbackDetectionTime ].Rows.Add( message.Data[ ValueTable.nd( 4 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.PowerOnLevel ].Rows.Add( message.Data[ ValueTable.nd( 25 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene0 ].Rows.Add( message.Data[ ValueTable.nd( 5 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene1 ].Rows.Add( message.Data[ ValueTable.nd( 7 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene2 ].Rows.Add( message.Data[ ValueTable.nd( 8 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene3 ].Rows.Add( message.Data[ ValueTable.nd( 22 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene4 ].Rows.Add( message.Data[ ValueTable.nd( 23 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene5 ].Rows.Add( message.Data[ ValueTable.nd( 24 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene6 ].Rows.Add( message.Data[ ValueTable.nd( 10 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene7 ].Rows.Add( message.Data[ ValueTable.nd( 11 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene8 ].Rows.Add( message.Data[ ValueTable.nd( 12 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene9 ].Rows.Add( message.Data[ ValueTable.nd( 13 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene10 ].Rows.Add( message.Data[ ValueTable.nd( 14 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene11 ].Rows.Add( message.Data[ ValueTable.nd( 15 ) ] );
        base.FeatureData[ Utility.FeatureSet.CodedMains.Scene12 ].Rows.Add( message.Data[ ValueTable.nd( 16 ) ] );
    }
}
