using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureCloMultiChannel;
using NetworkLayout;
using Utility;

/// <summary>
/// Memory layout for legacy devices. CloMultiChannelScriptV2 derives from this class and overrides
/// each member with its own bank and addresses.
/// </summary>
class CloMultiChannelScriptLegacy : CloMultiChannelScript
{
    #region private constants
    /// <summary>
    /// Legacy devices keep the feature in this bank. The enabled flag and the values are both at
    /// fixed addresses in it.
    /// </summary>
    private const UInt16 FEATURE_MB = 0xC104;
    private const byte ENABLED_ADDR = 0x04;
    private const byte START_ADDRESS = 0x05;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    #endregion

    #region constructors
    public CloMultiChannelScriptLegacy(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion

    #region public methods
    /// <summary>
    /// Returns bank numbers used by the feature.
    /// </summary>
    /// <returns>List of bank numbers used by the feature.</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { FEATURE_MB };
    }
    #endregion

    #region protected methods
    /// <summary>
    /// Sends Read command on memory bank for enabled state.
    /// </summary>
    /// <param name="node">Node to command is sent.</param>
    protected override void ReadEnabledData( NetworkNode node )
    {
        // Reads the one-byte enabled flag. HandleEnabledData stores it under
        // FeatureSet.Clo.Enabled.
        ReadMemoryBank( FEATURE_MB, ENABLED_ADDR, sizeof( Byte ), HandleEnabledData, node );
    }

    /// <summary>
    /// Sends Write command on memory bank for Enabled state.
    /// </summary>
    /// <param name="enabled">Enabled state.</param>
    /// <param name="node">Node to command is sent.</param>
    protected override void WriteEnabledData( Boolean enabled, NetworkNode node )
    {
        var data = new Byte[ 1 ] { enabled ? WRITE_COMMAND : CLEAR_COMMAND };

        // The bank is unlocked before the write and locked again after. Keep the write between the
        // two calls.
        UnlockMemoryBank( FEATURE_MB, node );
        WriteMemoryBank( FEATURE_MB, ENABLED_ADDR, data, node );
        LockMemoryBank( FEATURE_MB, node );
    }

    /// <summary>
    /// Sends Read command on memory bank for values.
    /// </summary>
    /// <param name="node">Node to command is sent.</param>
    /// <param name="numberOfChannels">Number of channels to read</param>
    protected override void ReadValuesData( NetworkNode node, Int32 numberOfChannels )
    {
        // The result is cast to Byte, so channels times the channel size plus the header must stay
        // within 255.
        Byte dataLength = (Byte)( numberOfChannels * ( CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP )
            + ARRAY_LENGTH_TOTAL_BYTE_SIZE );

        ReadMemoryBank( FEATURE_MB, START_ADDRESS, dataLength,
            HandleValuesData, node );
    }

    /// <summary>
    /// Sends Write command on memory bank for values.
    /// </summary>
    /// <param name="numberOfActiveChannels">Number of currently active channels.</param>
    /// <param name="channels">
    /// List of channels, each channel has multiple clo values - morning, day and evening light.
    /// </param>
    /// <param name="numberOfChannels">Number of available channels on the device.</param>
    /// <param name="node">Node to command is sent.</param>
    protected override void WriteValuesData( Int32 numberOfActiveChannels, List<List<CloScene>> channels, Int32 numberOfChannels,
        NetworkNode node )
    {
        // This must equal the read length, so that a read after a write splits the channels at the
        // same offsets.
        Byte dataLength = (byte)( numberOfChannels * ( CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP ) 
            + ARRAY_LENGTH_TOTAL_BYTE_SIZE );

        Byte[] data = new Byte[ dataLength ];

        data[ 0 ] = (Byte)numberOfActiveChannels;

        // The channel count comes from the device, not from channels.Count. The list needs at
        // least numberOfChannels entries.
        for ( int clo = 0, i = 1; clo < numberOfChannels; )
        {
            // Each scene is written as a time byte and then a dim level byte. Convert.ToByte
            // throws when a value is outside 0 to 255.
            foreach ( CloScene settings in channels[ clo ] )
            {
                data[ i + 0 ] = Convert.ToByte( settings.Time );
                data[ i + 1 ] = Convert.ToByte( settings.DimLevel );
                i += 2;
            }

            clo++;
        }

        UnlockMemoryBank( FEATURE_MB, node );
        WriteMemoryBank( FEATURE_MB, START_ADDRESS, data, node );
        LockMemoryBank( FEATURE_MB, node );
    }

    /// <summary>
    /// Handles response on request which collects enable state data.
    /// </summary>
    /// <param name="message">Message received as response.</param>
    protected override void HandleEnabledData( CommunicationMessage message )
    {
        // Only WRITE_COMMAND counts as enabled. Every other byte reads as false.
        var enabled = ( message.Data[ 0 ] == WRITE_COMMAND );

        this.FeatureData[ FeatureSet.Clo.Enabled ].Rows.Add( enabled );
    }

    /// <summary>
    /// Handles response on request which collects values data.
    /// </summary>
    /// <param name="message">Message received as response.</param>
    protected override void HandleValuesData( CommunicationMessage message )
    {
        // Byte 0 is the active channel count. The channel data starts at offset 1.
        byte numberOfActiveChannels = message.Data[ 0 ];
        Int32 channelLength = CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP;

        FeatureData[ FeatureSet.CloMultiChannel.NumberOfActiveChannels ].Rows.Add( numberOfActiveChannels );

        // These are the starting offsets of channels one to six, spaced one channel length apart
        // from offset 1.
        Dictionary<Int32, String> valuesClo = new Dictionary<Int32, String>
        {
            { 1, FeatureSet.CloMultiChannel.ChannelOneSettings},
            { 1 + channelLength, FeatureSet.CloMultiChannel.ChannelTwoSettings},
            { 1 + 2 * channelLength, FeatureSet.CloMultiChannel.ChannelThreeSettings},
            { 1 + 3 * channelLength, FeatureSet.CloMultiChannel.ChannelFourSettings},
            { 1 + 4 * channelLength, FeatureSet.CloMultiChannel.ChannelFiveSettings},
            { 1 + 5 * channelLength, FeatureSet.CloMultiChannel.ChannelSixSettings},
        };

        var clo = FeatureSet.CloMultiChannel.ChannelOneSettings;

        // Rows are added as (time, dim level) pairs. An odd payload length after byte 0 makes
        // Data[i + 1] throw.
        for ( Int32 i = 1; i < message.Data.Length; i += 2 )
        {    
            // The target table changes only at a channel's starting offset. Pairs in between stay
            // with the current channel.
            if( valuesClo.ContainsKey( i ) )
            {
                clo = valuesClo[ i ];
            }
            FeatureData[ clo ].Rows.Add( message.Data[ i ], message.Data[ i + 1 ] );
        }
    }
    #endregion
}
