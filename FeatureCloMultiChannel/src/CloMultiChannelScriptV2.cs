using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureClo;
using FeatureCloMultiChannel;
using NetworkLayout;
using Utility;

class CloMultiChannelScriptV2 : CloMultiChannelScriptLegacy
{

    #region private constants
    /// <summary>
    /// V2 devices keep the whole feature in this bank; every read and write here targets it, not
    /// the legacy bank.
    /// </summary>
    private const UInt16 FEATURE_MB = 0xC102;
    private const byte ENABLED_ADDR = 0x22;
    private const byte CHANNELS_ADDR_START = 0x05;
    private const byte NUMBER_MIN_CHANNELS = 0x01;
    private const byte NUMBER_MAX_CHANNELS = 0x06;
    private const int FIRST_BYTE_SHIFT = 8;
    #endregion

    #region constructors
    public CloMultiChannelScriptV2(ICommunicationManager commManager)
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
        // Reads the single enabled byte. The reply goes to HandleEnabledData, which treats only
        // WRITE_COMMAND as enabled.
        ReadMemoryBank( FEATURE_MB, ENABLED_ADDR, sizeof( Byte ), HandleEnabledData, node );
    }

    /// <summary>
    /// Sends Write command on memory bank for Enabled state.
    /// </summary>
    /// <param name="enabled">Enabled state.</param>
    /// <param name="node">Node to command is sent.</param>
    protected override void WriteEnabledData( Boolean enabled, NetworkNode node )
    {
        // The enabled flag is one byte. WRITE_COMMAND means on and CLEAR_COMMAND means off.
        var data = new Byte[ 1 ] { enabled ? WRITE_COMMAND : CLEAR_COMMAND };

        // The bank is unlocked before the write and locked again right after. The write sits
        // between them so the bank is not left unlocked.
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
        // Each channel takes CLO_FACTORY_VALUES_COUNT scenes of ARRAY_LENGTH_STEP bytes, plus the
        // header. The cast to Byte keeps only the low 8 bits, so the sum must stay within 255.
        Byte dataLength = (byte)( numberOfChannels * ( CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP )
            + ARRAY_LENGTH_TOTAL_BYTE_SIZE );

        ReadMemoryBank( FEATURE_MB, CHANNELS_ADDR_START, dataLength,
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
        // This must match the length used in ReadValuesData, because HandleValuesData splits the
        // reply by the same channel length.
        Byte dataLength = (byte)( numberOfChannels * ( CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP )
            + ARRAY_LENGTH_TOTAL_BYTE_SIZE );

        Byte[] data = new Byte[ dataLength ];

        // Byte 0 holds the active channel count. Scene data starts at offset 1.
        data[ 0 ] = (Byte)numberOfActiveChannels;

        // i is the running write offset. channels must hold at least numberOfChannels lists, or
        // indexing throws.
        for ( int clo = 0, i = 1; clo < numberOfChannels; )
        {
            // Each scene takes two bytes, time then dim level. A channel with more scenes than
            // CLO_FACTORY_VALUES_COUNT runs past the buffer.
            foreach (CloScene settings in channels[ clo ])
            {
                // Convert.ToByte throws OverflowException for values outside 0 to 255 rather than
                // truncating them.
                data[ i + 0 ] = Convert.ToByte( settings.Time );
                data[ i + 1 ] = Convert.ToByte( settings.DimLevel );
                i += 2;
            }

            clo++;
        }

        UnlockMemoryBank( FEATURE_MB, node );
        WriteMemoryBank( FEATURE_MB, CHANNELS_ADDR_START, data, node );
        LockMemoryBank( FEATURE_MB, node );
    }

    /// <summary>
    /// Handles response on request which collects enable state data.
    /// </summary>
    /// <param name="message">Message received as response.</param>
    protected override void HandleEnabledData( CommunicationMessage message )
    {
        // Any value other than WRITE_COMMAND reads as disabled, including unexpected bytes.
        var enabled = ( message.Data[ 0 ] == WRITE_COMMAND );

        this.FeatureData[ FeatureSet.CloMultiChannel.Enabled ].Rows.Add( enabled );

    }

    /// <summary>
    /// Handles response on request which collects values data.
    /// </summary>
    /// <param name="message">Message received as response.</param>
    protected override void HandleValuesData( CommunicationMessage message )
	{
        byte numberOfActiveChannels = message.Data[ 0 ];
        Int32 channelLength = CLO_FACTORY_VALUES_COUNT * ARRAY_LENGTH_STEP;

        FeatureData[ FeatureSet.CloMultiChannel.NumberOfActiveChannels ].Rows.Add( numberOfActiveChannels );

		// Maps the offset where each channel starts to its table. For example, with a
		// channelLength of 6, channel two starts at offset 7 and channel three at 13.
		Dictionary<Int32, String> valuesClo = new Dictionary<int, string>
		{
            { 1, FeatureSet.CloMultiChannel.ChannelOneSettings},
			{ 1 + channelLength, FeatureSet.CloMultiChannel.ChannelTwoSettings},
            { 1 + 2 * channelLength, FeatureSet.CloMultiChannel.ChannelThreeSettings},
            { 1 + 3 * channelLength, FeatureSet.CloMultiChannel.ChannelFourSettings},
            { 1 + 4 * channelLength, FeatureSet.CloMultiChannel.ChannelFiveSettings},
            { 1 + 5 * channelLength, FeatureSet.CloMultiChannel.ChannelSixSettings},
        };

		// The pairs before the first mapped offset go to channel one. Offset 1 is mapped to it
		// anyway.
		var clo = FeatureSet.CloMultiChannel.ChannelOneSettings;

        // Reads (time, dim level) pairs. The payload after byte 0 must have an even length,
        // because Data[i + 1] is read.
        for ( Int32 i = 1; i < message.Data.Length; i += 2 )
		{
            // The target table changes only at a channel boundary. Every pair in between goes to
            // the last channel matched.
            if ( valuesClo.ContainsKey( i ) )
            {
                clo = valuesClo[ i ];
            }
            FeatureData[ clo ].Rows.Add( message.Data[ i ], message.Data[ i + 1 ] );
        }
    }
    #endregion    
}
