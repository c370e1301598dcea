using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.Classes;

/// <summary>
/// This Class inherits from the Ampdim parent class
/// but writes its values to the device memory bank
/// </summary>
internal class AmpDimLegacyFeature : AmpDimFeature
{
    /// <summary>
    /// Calling Parent class
    /// </summary>
    /// <param name="commManager"></param>
    internal AmpDimLegacyFeature( ICommunicationManager commManager ) : base( commManager )
    {

    }

    /// <summary>
    /// Write Amp Dim Ranges to the device
    /// </summary>
    /// <param name="startVoltage">Starting Voltage</param>
    /// <param name="stopVoltage">Stopping Voltage</param>
    /// <param name="startlevel">Strating percentage intensity</param>
    /// <param name="stopLevel">Stopping percentage intensity</param>
    /// <param name="node">Node to be targeted for change</param>
    protected override void WriteVoltageCommand( int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node )
    {
        // The literal 6 matches DevicePercentValue in the base class, so a level written here
        // reads back unchanged through the shared parser.
        var priorBrightness = startlevel * 6;
        var priorStopBrightness = stopLevel * 6;
        // Every write in this method sits between the unlock and the lock, so each value is
        // written to the bank while it is unlocked and the bank is locked again at the end.
        UnlockMemoryBank( CommandLib.Banks.Memory.MemoryBank6, node );
        // Each value is cast to ushort and stored as two big-endian bytes, one segment per value.
        WriteMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment4, Conversion.ToBigEndianByteArray( (ushort)startVoltage ), node );
        WriteMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment6, Conversion.ToBigEndianByteArray( (ushort)stopVoltage ), node );
        WriteMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment8, Conversion.ToBigEndianByteArray( (ushort)priorBrightness ), node );
        WriteMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment15, Conversion.ToBigEndianByteArray( (ushort)priorStopBrightness ), node );
        LockMemoryBank( CommandLib.Banks.Memory.MemoryBank6, node );
    }
    /// <summary>
    /// Write On/Off value to the device
    /// </summary>
    /// <param name="enabled">Boolean Value to be written to the device</param>
    /// <param name="node">Node to be targeted for change</param>
    protected override void WriteEnabledCommand( bool enabled, NetworkNode node )
    {
        // The enabled flag uses the same unlock, write, lock order, here as a single byte in
        // segment 26.
        UnlockMemoryBank( CommandLib.Banks.Memory.MemoryBank6, node);
        WriteMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment26, new byte[1] { Conversion.ToByte( enabled ) }, node );
        LockMemoryBank( CommandLib.Banks.Memory.MemoryBank6, node );
    }

    /// <summary>
    /// Reads the On/Off value from the device
    /// </summary>
    /// <param name="node">Node to be read</param>
    protected override void ReadEnabledBank( NetworkNode node )
    {
        // Reads the single byte in segment 26 that WriteEnabledCommand writes, not segment 7,
        // which the command-based base class uses.
        ReadMemoryBank( CommandLib.Banks.Memory.MemoryBank6, CommandLib.Segments.Memory.Segment26, CommandLib.Offsets.Memory.Offset1, ParseEnabledMessage, node );
    }
    /// <summary>
    /// Processes the On/Off message from the device
    /// </summary>
    /// <param name="message"></param>
    protected override void ParseEnabledMessage( CommunicationMessage message )
    {
        // Any nonzero byte counts as enabled, unlike the base parser, which tests only the low
        // four bits.
        var enabled = Convert.ToBoolean( message.Data[0] );
        AddEnabledRow( enabled );
    }
}
