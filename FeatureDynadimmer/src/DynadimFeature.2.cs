using System;
using System.Linq;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using DeviceLayerInterface.Constants;

using NetworkLayout;

using Utility;

using FeatureGenerics;

using FeatureDynadimmer;

/// <summary>
/// Subclass that captures all settings for a dynadim device
/// </summary>
internal partial class DynadimFeature : FeatureBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    public DynadimFeature( ICommunicationManager commManager )
        : base( commManager )
    {
        // Only the enabled and midnight-line tables are created here. The other tables used by
        // this class must already be in FeatureData before they are indexed.
        var enabled   = new System.Data.DataTable( FeatureSet.Dynadim.Enabled );
        var midnight = new System.Data.DataTable( FeatureSet.Dynadim.MidnightLine );

        enabled.Columns.Add( DataSchema.DynadimScriptEnabled,        typeof( bool ) );
        midnight.Columns.Add( DataSchema.DynadimScriptMidnightLine, typeof( int ) );

        FeatureData.Add( FeatureSet.Dynadim.Enabled,        enabled );
        FeatureData.Add( FeatureSet.Dynadim.MidnightLine, midnight );
    }

    /// <summary>
    /// Used to tell the manager which memory banks are
    /// required for this feature.
    /// </summary>
    /// <returns>A list of memory bank numbers</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only the Dynadimmer bank is reported, even though reads here also touch the settings and
        // device status banks.
        return new List<ushort> { DALI.Memory.Dynadimmer };
    }

    #region Queue Features public methods

    /// <summary>
    /// Queues all scene scripts supplied
    /// </summary>
    /// <param name="scenes">The scene scripts</param>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    public override void QueueFeaturesForWriting( List<DynadimScriptScene> scenes,
                                                  NetworkNode              node,
                                                  int                      maxNumberOfScenes )
    {
        // Clear old scenes
        FeatureData[ FeatureSet.Dynadim.Scenes ].Rows.Clear();

        // Queue all actions
        var actions = new List<System.Action>();

        // Clear the scenes on the device first
        actions.Add( () => { QueueFeaturesForWriting( node ); } );

        // Send correct scene ordering
        var sortedScenes = scenes.OrderBy( x => x.Hour ).ThenBy( x => x.Minute ).ToList();

        // Scenes are numbered by their position in time order, not by any index they held before.
        // This matches the order check on read.
        int index = 0;

        foreach( var sceneToWrite in sortedScenes )
        {
            // A scene out of range throws before anything is queued. The scene table has already
            // been cleared at this point.
            ValidateScene( sceneToWrite );

            // Each closure must capture its own copy of the index. Capturing the shared loop
            // counter would give every queued write the value it has after the loop ends.
            int sceneIndex = index;

            actions.Add( () => { WriteScene( sceneToWrite, sceneIndex, node, maxNumberOfScenes ); } );

            index += 1;
        }

        // Clear all unused fields
        for( var index2 = index; index2 < DALI.Dynadimmer.MaxScenes; ++index2 )
        {
            // Copied for the same reason as above: the closure runs later, after index2 has moved
            // on.
            int sceneIndex = index2;

            actions.Add( () => { WriteScene( new DynadimScriptScene( 0, DALI.MaxDimLevel, DALI.Dynadimmer.UnusedEntry, DALI.Dynadimmer.UnusedEntry ), sceneIndex, node, maxNumberOfScenes ); } );
        }

        // The actions run in list order. The clear-scenes command goes first, then the sorted
        // scenes, then the padding.
        QueueActions( actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node );
    }

    /// <summary>
    /// Writes a dynadim scene
    /// </summary>
    /// <param name="scene">The dynadim scene to write</param>
    /// <param name="sceneNumber">The scene number</param>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    public override void WriteSceneEntry( DynadimScriptScene scene,
                                          int                sceneNumber,
                                          NetworkNode        node,
                                          int                maxNumberOfScenes )
    {
        var commandData = new byte[ DALI.Dynadimmer.CommandEntry.Size ];

        commandData[ DALI.Dynadimmer.CommandEntry.SceneNumberOffset ] = ( byte )( sceneNumber & DALI.ByteMask );
        commandData[ DALI.Dynadimmer.CommandEntry.HourOffset        ] = ( byte )( scene.Hour                                                  & DALI.ByteMask );
        commandData[ DALI.Dynadimmer.CommandEntry.MinuteOffset      ] = ( byte )( scene.Minute                                                & DALI.ByteMask );
        // The dim level is scaled by DimLevelDatabaseMultiplier and stored as 16 bits over two
        // bytes. This is the low byte.
        commandData[ DALI.Dynadimmer.CommandEntry.LightLevelLsb     ] = ( byte )( scene.DimLevel * DALI.Misc.DimLevelDatabaseMultiplier       & DALI.ByteMask );
        // This is the high byte of the same scaled level. ParseSceneResponse divides by the same
        // multiplier, so both sides must change together.
        commandData[ DALI.Dynadimmer.CommandEntry.LightLevelMsb     ] = ( byte )( ( scene.DimLevel * DALI.Misc.DimLevelDatabaseMultiplier >> DALI.ByteShift ) & DALI.ByteMask );
        // Fade is sent most significant byte first. ValidateScene limits fade to one byte, so for
        // validated scenes this byte is zero.
        commandData[ DALI.Dynadimmer.CommandEntry.TransitionMsb     ] = ( byte )( scene.Fade >> DALI.ByteShift & DALI.ByteMask );
        commandData[ DALI.Dynadimmer.CommandEntry.TransitionLsb     ] = ( byte )( scene.Fade                                                  & DALI.ByteMask );

        WriteCommandEntry( DALI.CommandQuery.Dynadimmer, DALI.Dynadimmer.CommandEntry.Base, commandData, node, true );
    }

    /// <summary>
    /// Queues the read of the dynadim scripts on/off state
    /// </summary>
    /// <param name="node">The network node</param>
    internal void QueueDimmerRead( NetworkNode node )
    {
        // Stale state is dropped before reading, so only the value from this read ends up in the
        // table.
        FeatureData[ FeatureSet.Dynadim.Enabled ].Clear();

        QueueAction( () => { ReadDimmerBank( node ); }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node );
    }

    /// <summary>
    /// Queues the write of the dynadim scripts on/off state
    /// </summary>
    /// <param name="enabled">True if enabled</param>
    /// <param name="node">The network node</param>
    internal void QueueEnabledWrite( bool        enabled,
                                     NetworkNode node )
    {
        // The table is emptied before writing. It is filled again only by a later read.
        FeatureData[ FeatureSet.Dynadim.Enabled ].Rows.Clear();

        QueueAction( () => { WriteEnabledCommand( enabled, node ); }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node );
    }
    #endregion

    #region Queue Features protected methods

    /// <summary>
    /// Clears all scenes on the device
    /// </summary>
    /// <param name="node">The network node</param>
    protected void QueueFeaturesForWriting( NetworkNode node )
    {
        // A single zero byte is the payload for the clear-scenes command.
        WriteCommandEntry( DALI.CommandQuery.Dynadimmer, DALI.Dynadimmer.CommandEntry.ClearScenes, new byte[ 1 ], node, true );
    }
    #endregion

    #region Actions protected methods

    /// <summary>
    /// Reads the dynadim scripts on/off state
    /// </summary>
    /// <param name="node">The network node</param>
    protected virtual void ReadDimmerBank( NetworkNode node )
    {
        // The enabled state lives in the settings bank, not in the Dynadimmer scene bank.
        ReadMemoryBank( DALI.Memory.DynadimSettings, DALI.Dynadimmer.Enabled.Offset, 1, ApplyEnabledFromMessage, node );
    }

    /// <summary>
    /// Queues the read command query action
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void QueueReadCommand( NetworkNode node )
    {
        ReadCommand( DALI.CommandQuery.ActualLevel, message => { ParseDimLevelResponse( message, node ); }, node );
    }

    /// <summary>
    /// Reads the number of scenes
    /// </summary>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    protected virtual void ReadSceneData( NetworkNode node,
                                          int         maxNumberOfScenes )
    {
        ReadMemoryBank( DALI.Memory.Dynadimmer, DALI.Dynadimmer.NumScenes.Offset, 1, message => { QueueSceneReads( message, node, maxNumberOfScenes ); }, node );
    }

    /// <summary>
    /// Reads the midnight line
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadMidnightLineBank( NetworkNode node )
    {
        // The midnight line takes two bytes; the other settings read here take one.
        ReadMemoryBank( DALI.Memory.Dynadimmer, DALI.Dynadimmer.MidnightLine.Offset, 2, ApplyMidnightFromMessage, node );
    }

    /// <summary>
    /// Reads the dim level state
    /// </summary>
    /// <param name="node">The network node</param>
    protected override void ReadDimLevelBank( NetworkNode node )
    {
        ReadMemoryBank( DALI.Memory.Dynadimmer, DALI.Dynadimmer.DimLevel.Offset, 1, ApplyDimLevelEnabledFromMessage, node );
    }

    /// <summary>
    /// Reads the dim level from the device status
    /// </summary>
    /// <param name="node">The network node</param>
    protected virtual void ReadDimLevelStatus( NetworkNode node )
    {
        ReadMemoryBank( DALI.Memory.DeviceStatus, DALI.Dynadimmer.ActualLevel.Offset, 1, message => { ParseDimLevelResponse( message, node ); }, node );
    }

    /// <summary>
    /// Reads a single scene entry
    /// </summary>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    protected virtual void ReadMidnightScenes( NetworkNode node,
                                               int         maxNumberOfScenes )
    {
        // The length read equals one command entry, so each reply holds exactly one scene.
        ReadMemoryBank( DALI.Memory.Dynadimmer, 8, DALI.Dynadimmer.CommandEntry.Size, message => { ParseSceneResponse( message, maxNumberOfScenes ); }, node );
    }

    /// <summary>
    /// Starts reading the scenes
    /// </summary>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    protected override void InitializeScenes( NetworkNode node,
                                              int         maxNumberOfScenes )
    {
        // Resetting the list and both counters here keeps a previous read from adding to the new
        // scene count.
        _scenes = new List<DynadimScriptScene>();

        _numberOfScenesRetrieved = 0;
        _numberOfScenes          = 0;

        ReadSceneData( node, maxNumberOfScenes );
    }
    #endregion

    #region Actions protected virtual methods

    /// <summary>
    /// Converts the read enabled state response
    /// </summary>
    /// <param name="message">The communication message</param>
    protected virtual void ApplyEnabledFromMessage( CommunicationMessage message )
    {
        // Only bit 0x08 of the settings byte holds the enabled state. All other bits are ignored.
        AppendEnabledRow( ( message.Data[ 0 ] & 0x08 ) > 0 );
    }

    /// <summary>
    /// Converts the read midnight line response
    /// </summary>
    /// <param name="message">The communication message</param>
    protected override void ApplyMidnightFromMessage( CommunicationMessage message )
    {
        // The device sends the most significant byte first, and BitConverter uses host byte order,
        // so the bytes are swapped before conversion on a little-endian host. For example, Data
        // {0x01, 0x2C} becomes {0x2C, 0x01}, which reads as 300.
        byte[] midnightLine = new byte[] { message.Data[ 1 ], message.Data[ 0 ] };

        QueueMidnightLine( BitConverter.ToInt16( midnightLine, 0 ) );
    }

    /// <summary>
    /// Converts the read dim level state response
    /// </summary>
    /// <param name="message">The communication message</param>
    protected override void ApplyDimLevelEnabledFromMessage( CommunicationMessage message )
    {
        // Any non-zero byte counts as enabled.
        QueueDimLevelEnabled( Convert.ToBoolean( message.Data[ 0 ] ) );
    }

    /// <summary>
    /// Converts the read scene response
    /// </summary>
    /// <param name="message">The communication message</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    protected override void ParseSceneResponse( CommunicationMessage message, int maxNumberOfScenes )
    {
        _numberOfScenesRetrieved += 1;

        // Temporary storage
        int sceneIndex = message.Data[ 0 ];
        int hour       = message.Data[ 1 ];
        int minute     = message.Data[ 2 ];
        int fade       = ( message.Data[ DALI.Dynadimmer.SceneEntry.FadeMsb ] << DALI.ByteShift ) + message.Data[ DALI.Dynadimmer.SceneEntry.FadeLsb ];
        // This reverses the encoding in WriteSceneEntry. The two level bytes form a 16-bit value
        // that was scaled by DimLevelDatabaseMultiplier, and integer division brings it back to a
        // dim level, dropping any remainder.
        int lightLevel = ( ( message.Data[ DALI.Dynadimmer.SceneEntry.LevelMsb ] << DALI.ByteShift ) + message.Data[ DALI.Dynadimmer.SceneEntry.LevelLsb ] ) / DALI.Misc.DimLevelDatabaseMultiplier;

        // Unused entries are skipped
        if( hour != DALI.Dynadimmer.UnusedEntry && minute != DALI.Dynadimmer.UnusedEntry )
        {
            _scenes.Add( new DynadimScriptScene( fade, lightLevel, hour, minute, sceneIndex ) );
        }

        // The list is sorted and checked only once every entry announced by the scene count has
        // arrived. Each reply raises the retrieved count by one.
        if( _numberOfScenesRetrieved == _numberOfScenes )
        {
            // Sort to correct script order
            _scenes = _scenes.OrderBy( x => x.Hour ).ThenBy( x => x.Minute ).ToList();

            int  expectedIndex = 0;
            bool status        = true;

            // The status stays true only if the device's stored indexes run 0, 1, 2, … in time
            // order. For example, indexes 0, 2, 1 after sorting give false.
            foreach( var scene in _scenes )
            {
                // The device must hold the scenes in script order
                if( scene.SceneIndex != expectedIndex )
                {
                    status = false;
                    break;
                }

                expectedIndex += 1;
            }

            QueueScenes( _scenes, status );
        }
    }

    /// <summary>
    /// Converts the read number of scenes response
    /// </summary>
    /// <param name="message">The communication message</param>
    /// <param name="node">The network node</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    protected virtual void QueueSceneReads( CommunicationMessage message,
                                            NetworkNode          node,
                                            int                  maxNumberOfScenes )
    {
        // The scene count is one byte from the device. It sets how many single-entry reads are
        // queued and when ParseSceneResponse finishes.
        _numberOfScenes = message.Data[ 0 ];

        QueueNumberOfScenes( _numberOfScenes );

        var actions = new List<System.Action>();

        // Read one scene at a time
        for( var sceneNum = 0; sceneNum < _numberOfScenes; ++sceneNum )
        {
            // Each action reads one entry; the replies are counted in ParseSceneResponse.
            actions.Add( () => { ReadMidnightScenes( node, DALI.Dynadimmer.MaxScenes ); } );
        }

        // The reads are appended to the sub-queue of the ongoing scene read, so they run after the
        // count read that produced them.
        QueueActionsToExistingSubQueue( actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node );
    }

    /// <summary>
    /// Converts the read dim level response
    /// </summary>
    /// <param name="message">The communication message</param>
    /// <param name="node">The network node</param>
    protected override void ParseDimLevelResponse( CommunicationMessage message,
                                                   NetworkNode          node )
    {
        // Data that did not come as a command response is used as read. A successful response
        // carries arc power and is converted to a light level first.
        if( ( int )message.Result == DALI.CommandQuery.Status.OK || message.Type != MessageType.Response )
        {
            int lightLevel = message.Data[ 0 ];

            if( message.Type == MessageType.Response )
            {
                lightLevel = Dali.ArcPowerToLightLevel( lightLevel );
            }

            QueueMinimumDimLevel( lightLevel );
        }
        else
        {
            // A failed query does not end the read. A memory-bank read of the device status is
            // added to the same sub-queue instead.
            SetReadWriteStatus( true );

            // Fall back to reading the device status
            QueueActionsToExistingSubQueue( new List<System.Action>
                                            {
                                                () =>
                                                {
                                                    ReadDimLevelStatus( node );
                                                }
                                            }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node );
        }
    }
    #endregion

    #region Write protected virtual methods

    /// <summary>
    /// Writes the midnight line to the device
    /// </summary>
    /// <param name="midnightLine">The value of the midnight line in minutes</param>
    /// <param name="node">The network node</param>
    protected override void WriteMidnightLineToDevice( int midnightLine, NetworkNode node )
    {
        byte lsb = ( byte )( midnightLine & DALI.ByteMask );
        // Midnight line is sent most significant byte first, matching the swap in
        // ApplyMidnightFromMessage. For example, 300 minutes gives {0x01, 0x2C}.
        byte msb = ( byte )( midnightLine >> DALI.ByteShift & DALI.ByteMask );

        var commandData = new byte[] { msb, lsb };

        WriteCommandEntry( DALI.CommandQuery.Dynadimmer, DALI.Dynadimmer.CommandEntry.MidnightLine, commandData, node, true );
    }

    /// <summary>
    /// Writes the dynadim scripts time based state to the device
    /// </summary>
    /// <param name="timeBased">True for time based</param>
    /// <param name="node">The node</param>
    protected override void WriteTimeBasedToDevice( bool        timeBased,
                                                    NetworkNode node )
    {
        // Time-based mode is a single byte: 1 for on, 0 for off.
        byte[] commandData = timeBased ? new byte[] { 1 } : new byte[] { 0 };

        WriteCommandEntry( DALI.CommandQuery.Dynadimmer, DALI.Dynadimmer.CommandEntry.Control, commandData, node, true );
    }

    /// <summary>
    /// Writes the dynadim scripts on/off state to the device
    /// </summary>
    /// <param name="enabled">True if enabled</param>
    /// <param name="node">The node</param>
    protected virtual void WriteEnabledCommand( bool enabled, NetworkNode node )
    {
        // The enabled flag is followed by the delay byte from CommandEntry.Delay.
        var commandData = new byte[] { ( byte )( enabled ? 1 : 0 ), DALI.Dynadimmer.CommandEntry.Delay };

        WriteCommandEntry( DALI.CommandQuery.Dynadimmer, 1, commandData, node, true );
    }
    #endregion

    #region Validate protected methods
    /// <summary>
    /// Checks that all parameters are within ranges
    /// </summary>
    /// <param name="scene">The scene</param>
    protected void ValidateScene( DynadimScriptScene scene )
    {
        // Fade must fit in one byte. Dim level is limited to 0..MaxDimLevel, and hour and minute
        // to the scripting maximums.
        if( scene.Fade < 0 ||
            scene.Fade > DALI.ByteMask )
        {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange, DataSchema.DynadimScriptFade, DataSchema.DynadimScriptFrequency ) );
        }

        if( scene.DimLevel < 0 ||
            scene.DimLevel > DALI.MaxDimLevel )
        {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange, DataSchema.DynadimScriptLevel,   DataSchema.DynadimScriptFrequency ) );
        }

        if( scene.Hour < 0 ||
            scene.Hour > DALI.Scripting.MaxHour )
        {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange, DataSchema.DynadimScriptHour,    DataSchema.DynadimScriptHigh ) );
        }

        if( scene.Minute < 0 ||
            scene.Minute > DALI.Scripting.MaxMinute )
        {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange, DataSchema.DynadimScriptMinute,  DataSchema.DynadimScriptLow ) );
        }
    }

    /// <summary>
    /// Adds the enabled state
    /// </summary>
    /// <param name="enabled">True if enabled</param>
    protected void AppendEnabledRow( bool enabled )
    {
        // A row holds only the enabled flag, matching the single bool column added in the
        // constructor.
        FeatureData[ FeatureSet.Dynadim.Enabled ].Rows.Add( new object[] { enabled } );
    }
    #endregion
}
