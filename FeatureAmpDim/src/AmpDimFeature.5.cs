using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureAmpDim;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.Classes;
using Strings = FeatureAmpDim.Strings;

/// <summary>
/// This class implements the Amp Dim Feature ViewModel
/// to control turning on/off \ start/stop voltage and level
/// </summary>
internal class AmpDimFeature : FeatureViewModelBase
{
    #region Constructor

    /// <summary>
    /// Initialize the class with the supplied comm manager
    /// </summary>
    /// <param name="commManager">Communcation Manager</param>
    internal AmpDimFeature( ICommunicationManager commManager ) : base( commManager )
    {
        // Only the enabled table is created here; the Values table that GetValues and
        // SetVoltageRange clear must already be registered in FeatureData, or those lookups throw.
        var table = new DataTable( FeatureSet.AmpDim.Enabled );
        {
            table.Columns.Add( FeatureSet.AmpDim.Enabled, typeof(bool) );
            FeatureData.Add( FeatureSet.AmpDim.Enabled, table );
        }
    }

    #endregion

    #region Methods
    /// <see cref="IFeature.UsedMemoryBanks"/>
    public override List<ushort> UsedMemoryBanks()
    {
        // Both the voltage settings and the enabled flag are read from this one bank, so it is the
        // only one reported as used.
        return new List<ushort>() { CommandLib.Banks.Memory.MemoryBank6 };
    }

    /// <summary>
    /// GetValues of Amp Dim
    /// </summary>
    /// <param name="node"></param>
    internal override void GetValues( NetworkNode node )
    {
        // Clearing before queuing means callers see an empty Values table until the read completes
        // and fills it again.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction( () => ReadVoltageSettings( node ), FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Read, node );
    }

    /// <summary>
    /// Get On/Off Values for AmpDim
    /// </summary>
    /// <param name="node"></param>
    internal void ResetEnabledState( NetworkNode node )
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction( () => ReadEnabledBank( node ), FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Read, node );
    }

    /// <summary>
    /// Sets AmpDim values
    /// </summary>
    /// <param name="startVoltage">Starting Voltage</param>
    /// <param name="stopVoltage">Stopping Voltage</param>
    /// <param name="startlevel">Starting Percentage intensity</param>
    /// <param name="stopLevel">Stopping Percentage intensity</param>
    /// <param name="node">the node that into which to write these amp dim values</param>
    internal override void SetVoltageRange( int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node )
    {
        //check that op values are valid
        if ( startVoltage < new Script_Numeric_Constants().AmpDim_startVoltage_min ||
             startVoltage > new Script_Numeric_Constants().AmpDim_startVoltage_max )
        {
            throw new ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                AmpDimViewModelData.ValidVoltageRange, LS.GetLocalizedString( Strings.Quit ) ) );
        }
        if ( stopVoltage < new Script_Numeric_Constants().AmpDim_stopVoltage_min ||
             stopVoltage > new Script_Numeric_Constants().AmpDim_stopVoltage_max )
        {
            throw new ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                LS.GetLocalizedString( Strings.ValidVoltageRange ), AmpDimViewModelData.Cancel ) );
        }
        // Levels are checked against the 20B maximums because each one is multiplied by
        // DevicePercentValue before it is packed into two bytes.
        if ( startlevel > new Script_Numeric_Constants().AmpDim_startlevel_max_20B ||
             startlevel < new Script_Numeric_Constants().AmpDim_startlevel_min )
        {
            throw new ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                GalraraResourceProvider.LocalizedCommon.PercentIntensity, AmpDimViewModelData.Cancel ) );
        }
        if ( stopLevel > new Script_Numeric_Constants().AmpDim_stopLevel_max_20B ||
             stopLevel < new Script_Numeric_Constants().AmpDim_stopLevel_min )
        {
            throw new ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                AmpDimViewModelData.ValidPercentIntensityRange, AmpDimViewModelData.Cancel ) );
        }

        // Validation runs before anything is cleared or queued, so an out-of-range argument leaves
        // both the table and the queue untouched.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction( () => WriteVoltageCommand( startVoltage, stopVoltage, startlevel, stopLevel, node ), FeatureSet.AmpDim.Values, CommLayerInterface.ReadWriteStatus.Write, node );

    }

    /// <summary>
    /// Sets AmpDim On-Off values
    /// </summary>
    /// <param name="enabled">Sets AmpDim On or Not</param>
    /// <param name="node"></param>
    internal void SetEnabledState( bool enabled, NetworkNode node )
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction( () => WriteEnabledCommand( enabled, node ), FeatureSet.AmpDim.Enabled, CommLayerInterface.ReadWriteStatus.Write, node );
    }

    /// <summary>
    /// Reads the Start and Stop voltages and percent intensities from the device
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadVoltageSettings( NetworkNode node )
    {
        ReadMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment4, CommandLib.Offsets.Memory.Offset8, ParseVoltageMessage, node );
    }
    /// <summary>
    /// Reads the AmpDim On/Off state from the device
    /// </summary>
    /// <param name="node"></param>
    protected virtual void ReadEnabledBank( NetworkNode node )
    {
        ReadMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment7, CommandLib.Offsets.Memory.Offset1, ParseEnabledMessage, node );
    }
    /// <summary>
    /// Writes Amp Dim Parameters based on Startvoltage and Levels and StopVoltage and Levels to the device
    /// </summary>
    /// <param name="startVoltage">Starting Voltage</param>
    /// <param name="stopVoltage">Stopping Voltage</param>
    /// <param name="startlevel">Strating Percentage intensity</param>
    /// <param name="stopLevel">Stopping Percentage intensity</param>
    /// <param name="node">Node to be Targeted for Change</param>
    protected override void WriteVoltageCommand( int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node )
    {
        // User percent is scaled by 6 to the device unit, for example 40 percent becomes 240.
        var priorBrightness = startlevel * AmpDimViewModelData.DevicePercentValue;
        var priorStopBrightness = stopLevel * AmpDimViewModelData.DevicePercentValue;
        var payload = new byte[CommandLib.Data.LifeLED_DataPacket];
        // Each value is packed big-endian in the order stop level, start level, stop voltage,
        // start voltage. The parse side reads the level pairs back from bytes 4-7.
        payload[CommandLib.Data.Byte0] = (byte)( ( priorStopBrightness >> 8 ) & 255 );
        payload[CommandLib.Data.Byte1] = (byte) ( priorStopBrightness & 255 );
        payload[CommandLib.Data.Byte2] = (byte)( ( priorBrightness >> 8 ) & 255 );
        payload[CommandLib.Data.Byte3] = (byte)( priorBrightness & 255 );
        payload[CommandLib.Data.Byte4] = (byte)( ( stopVoltage >> 8 ) & 255 );
        payload[CommandLib.Data.Byte5] = (byte)( stopVoltage & 255 );
        payload[CommandLib.Data.Byte6] = (byte)( ( startVoltage >> 8 ) & 255 );
        payload[CommandLib.Data.Byte7] = (byte)( startVoltage & 255 );
        WriteCommandEntry( CommandLib.Commands.AuxControl, CommandLib.Commands.SendCommand, payload, node, true );
    }
    /// <summary>
    /// Writes On-Off Value
    /// </summary>
    /// <param name="enabled">Sets the state of the Device</param>
    /// <param name="node">Node to Target for AmpDim On/Off Change</param>
    protected virtual void WriteEnabledCommand( bool enabled, NetworkNode node )
    {
        // Byte 1 carries the feature selector and byte 0 carries the flag, so the on/off value
        // goes first in the packet.
        var payload = new byte[2];
        payload[1] = CommandLib.Commands.GetSetFeatures;
        payload[0] = (byte) ( enabled ? 1 : 0 );
        WriteCommandEntry( CommandLib.Commands.AuxControl, 2, payload, node, true );
    }

    /// <summary>
    /// Read Method for AmpDim
    /// </summary>
    /// <param name="enabled">Value of AmpDim</param>
    protected void AddEnabledRow( bool enabled )
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add( enabled );
    }
    /// <summary>
    /// Processes the incoming message from the device
    /// </summary>
    /// <param name="message">Message Received from the Device</param>
    protected virtual void ParseEnabledMessage( CommunicationMessage message )
    {
        // Only the low four bits are tested, so any nonzero value in them counts as enabled and
        // the upper bits are ignored.
        var ondStatus = ( message.Data[0] & 0b1111 ) > 0;
        AddEnabledRow( ondStatus );
    }
    /// <summary>
    /// Processes the incoming message from the device
    /// </summary>
    /// <param name="message">Message Received from the Device</param>
    private void ParseVoltageMessage( CommunicationMessage message )
    {
        // Each value is read as a big-endian 16-bit pair, for example bytes 0x01 and 0x2C give
        // 300.
        var voltage = ( message.Data[0] << 8 ) + message.Data[1];
        // Integer division truncates, so a raw value of 245 reads back as level 40.
        var alternateStartLevel = ( ( message.Data[6] << 8 ) + message.Data[7] ) / AmpDimViewModelData.DevicePercentValue;
        var alternateStopLevel = ( ( message.Data[4] << 8 ) + message.Data[5] ) / AmpDimViewModelData.DevicePercentValue;
        // The start level taken from bytes 2-3 is passed on unscaled, unlike the two alternate
        // levels, which are divided by DevicePercentValue.
        var startLevel = ( message.Data[2] << 8 ) + message.Data[3];
        Read( voltage, startLevel, alternateStopLevel, alternateStartLevel );
        
    }
    #endregion
}
