/*
 * Maps a set of channel settings onto one memory bank of a networked node, with each setting held
 * at its own offset. A read asks ReadMemoryBank for an offset and a byte count and hands the reply
 * to a callback, where a handler decodes the bytes into a base-class field and passes the result
 * on. A write first checks the value's range, builds a one- or two-byte buffer, then unlocks the
 * bank, writes at the setting's offset and locks it again. Booleans are stored as one of two byte
 * values, and wider numbers are split across two bytes that the handlers join back together.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Overrides the read, write and message-handling hooks of BankedDeviceBase; every one of them
/// addresses bank pd(11), the only bank this class reports.
/// </summary>
internal class DimmerChannel : BankedDeviceBase {
    /// <summary>
    /// Holds no state of its own; the communication manager goes straight to the base class, which
    /// performs the bank reads and writes.
    /// </summary>
    public DimmerChannel( ICommunicationManager commManager ) : base( commManager ) { }
    /// <summary>
    /// Returns a new list on each call, holding the single bank that every read and write in this
    /// class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { ( ushort ) ValueLookup.pd( 11 ) };

    protected override void ReadEnabled( NetworkNode node )
    {
        // Reads pd(0) bytes at offset pd(5), the offset WriteEnabled writes, and forwards the raw
        // reply message.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 5 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { ei( message ); } , node );
    }
    protected override void WriteEnabled( bool enabled , NetworkNode node )
    {
        bool on = enabled;
        // True is stored as pd(0) and false as pd(1); HandleEnabledMessage treats only bytes above
        // pd(1) as true, so a stored false always reads back as false.
        byte data = ( byte ) ( on ? ValueLookup.pd( 0 ) : ValueLookup.pd( 1 ) );
        // Every write in this class follows the same unlock, write, lock sequence on bank pd(11);
        // keep the write between the two calls when adding a setting.
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        // The buffer length pd(0) matches the byte count the matching read requests, and the
        // single value goes at index pd(1).
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 5 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleEnabledMessage( CommunicationMessage message )
    {
        // Decodes by comparison rather than equality, so any byte greater than pd(1) counts as
        // enabled, not just the value written for true.
        _enabled = message.Data[ ValueLookup.pd( 1 ) ] > ( uint ) ValueLookup.pd( 1 );
        ei( _enabled );
    }

    protected override void __nbc07fdc0d074166add6118ab( NetworkNode node )
    {
        // Reads the one-byte value at offset pd(6), where the method below writes its mode.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 6 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { ej( message ); } , node );
    }
    protected override void __n54f6c2c8befae0d0c8ac7725( int mode , NetworkNode node )
    {
        int value = mode;
        // The same constant pd(12) also serves as the byte mask in the two-byte writers below.
        int maxValue = ValueLookup.pd( 12 );
        if ( value > maxValue ) {
            // The exception is thrown before the bank is unlocked, so a rejected value sends
            // nothing to the node.
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 13015 ) , StringLookup.pa( 13036 ) ) );
        }
        // The cast keeps only the low eight bits of the checked value.
        byte data = ( byte ) mode;
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 6 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void __n5af0acca57065538ce20fc86( CommunicationMessage message )
    {
        // Keeps the raw byte as the mode value and passes it on.
        _mode = message.Data[ ValueLookup.pd( 1 ) ];
        ei( _mode );
    }

    protected override void ReadPolarity( NetworkNode node )
    {
        // Requests pd(2) bytes at offset pd(7), the offset and length used by WriteActiveDimLevel.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 7 ) , ( byte ) ValueLookup.pd( 2 ) , ( message ) => { el( message ); } , node );
    }
    protected override void WriteActiveDimLevel( int activeDimLevel , NetworkNode node )
    {
        int value = activeDimLevel;
        int maxValue = ValueLookup.pd( 13 );
        // The lower bound comes from vj as a double, so the integer is widened before the
        // comparison; the upper bound is pd(13).
        if ( value > maxValue || ( double ) value < ValueLookup.vj( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 13028 ) , string.Format( StringLookup.pa( 13051 ) , ValueLookup.pd( 13 ) ) ) );
        }
        byte[] buffer = new byte[ ValueLookup.pd( 2 ) ];
        // Splits the value: index pd(1) gets it shifted right by pd(9) and masked with pd(12), and
        // index pd(0) gets the masked low part. The read side reverses this exact layout.
        buffer[ ValueLookup.pd( 1 ) ] = ( byte ) ( activeDimLevel >> ValueLookup.pd( 9 ) & ValueLookup.pd( 12 ) );
        buffer[ ValueLookup.pd( 0 ) ] = ( byte ) ( activeDimLevel & ValueLookup.pd( 12 ) );
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 7 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleActiveDimLevelMessage( CommunicationMessage message )
    {
        // Rebuilds the value by shifting the byte at index pd(1) left by pd(9) and adding the byte
        // at index pd(0), mirroring the write layout.
        _activeDimLevel = ( message.Data[ ValueLookup.pd( 1 ) ] << ValueLookup.pd( 9 ) ) + message.Data[ ValueLookup.pd( 0 ) ];
        ej( _activeDimLevel );
    }

    protected override void ReadFadeOnTime( NetworkNode node )
    {
        // Requests pd(2) bytes at offset pd(9), the offset written by WriteInactiveDimLevel.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 9 ) , ( byte ) ValueLookup.pd( 2 ) , ( message ) => { em( message ); } , node );
    }
    protected override void WriteInactiveDimLevel( int inactiveDimLevel , NetworkNode node )
    {
        int value = inactiveDimLevel;
        int maxValue = ValueLookup.pd( 13 );
        if ( value > maxValue || ( double ) value < ValueLookup.vj( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 13043 ) , string.Format( StringLookup.pa( 12828 ) , ValueLookup.pd( 13 ) ) ) );
        }
        byte[] buffer = new byte[ ValueLookup.pd( 2 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = ( byte ) ( inactiveDimLevel >> ValueLookup.pd( 9 ) & ValueLookup.pd( 12 ) );
        buffer[ ValueLookup.pd( 0 ) ] = ( byte ) ( inactiveDimLevel & ValueLookup.pd( 12 ) );
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 9 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleInactiveDimLevelMessage( CommunicationMessage message )
    {
        // Uses the same two-byte join as the active level, applied to the reply from the offset
        // pd(9) read.
        _inactiveDimLevel = ( message.Data[ ValueLookup.pd( 1 ) ] << ValueLookup.pd( 9 ) ) + message.Data[ ValueLookup.pd( 0 ) ];
        ek( _inactiveDimLevel );
    }

    protected override void ReadHoldOffDelay( NetworkNode node )
    {
        // Reads one byte at offset pd(3), where WritePolarity stores its value.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 3 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { en( message ); } , node );
    }
    protected override void WritePolarity( int polarity , NetworkNode node )
    {
        int value = polarity;
        // Only 0 and pd(0) are accepted; anything else throws before the bank is touched.
        if ( value != 0 && value != ValueLookup.pd( 0 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 12820 ) , StringLookup.pa( 12845 ) ) );
        }
        byte data = ( byte ) polarity;
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 3 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandlePolarityMessage( CommunicationMessage message )
    {
        _polarity = message.Data[ ValueLookup.pd( 1 ) ];
        el( _polarity );
    }

    protected override void ReadFadeOffTime( NetworkNode node )
    {
        // Reads one byte at offset pd(14), the offset written by WriteFadeOnTime below.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 14 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { eo( message ); } , node );
    }
    protected override void WriteFadeOnTime( int fadeOnTime , NetworkNode node )
    {
        int value = fadeOnTime;
        int maxValue = ValueLookup.pd( 15 );
        // Unlike the dim levels, both bounds here are integers from pd: at least pd(1) and at most
        // pd(15).
        if ( value > maxValue || value < ValueLookup.pd( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 12843 ) , string.Format( StringLookup.pa( 12862 ) , ValueLookup.pd( 15 ) ) ) );
        }
        byte data = ( byte ) fadeOnTime;
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 14 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleFadeOnTimeMessage( CommunicationMessage message )
    {
        _fadeOnTime = message.Data[ ValueLookup.pd( 1 ) ];
        em( _fadeOnTime );
    }

    protected override void ReadSwitchOffDelay( NetworkNode node )
    {
        // Requests pd(2) bytes at offset pd(16), the offset WriteHoldOffDelay writes.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 16 ) , ( byte ) ValueLookup.pd( 2 ) , ( message ) => { ep( message ); } , node );
    }
    protected override void WriteHoldOffDelay( int holdOffDelay , NetworkNode node )
    {
        int value = holdOffDelay;
        int maxValue = ValueLookup.pd( 17 );
        // The upper limit pd(17) is shared with WriteSwitchOffDelay; the lower limit is pd(1).
        if ( value > maxValue || value < ValueLookup.pd( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 12854 ) , string.Format( StringLookup.pa( 12875 ) , ValueLookup.pd( 17 ) ) ) );
        }
        byte[] buffer = new byte[ ValueLookup.pd( 2 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = ( byte ) ( holdOffDelay >> ValueLookup.pd( 9 ) & ValueLookup.pd( 12 ) );
        buffer[ ValueLookup.pd( 0 ) ] = ( byte ) ( holdOffDelay & ValueLookup.pd( 12 ) );
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 16 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void __n8b9794607bbcacfe485db95b( CommunicationMessage message )
    {
        // Joins the two bytes with the same shift-and-add used for the dim levels.
        _holdOffDelay = ( message.Data[ ValueLookup.pd( 1 ) ] << ValueLookup.pd( 9 ) ) + message.Data[ ValueLookup.pd( 0 ) ];
        en( _holdOffDelay );
    }

    protected override void ReadFadeOffTimeFallback( NetworkNode node )
    {
        // Sends the reply directly to HandleFadeOffTimeMessage, so this read and that handler
        // decode offset pd(18) the same way.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 18 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { HandleFadeOffTimeMessage( message ); } , node );
    }
    protected override void WriteFadeOffTime( int fadeOffTime , NetworkNode node )
    {
        int value = fadeOffTime;
        int maxValue = ValueLookup.pd( 15 );
        if ( value > maxValue || value < ValueLookup.pd( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 12867 ) , string.Format( StringLookup.pa( 12887 ) , ValueLookup.pd( 15 ) ) ) );
        }
        byte data = ( byte ) fadeOffTime;
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 18 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleFadeOffTimeMessage( CommunicationMessage message )
    {
        // Stores one raw byte without scaling.
        _fadeOffTime = message.Data[ ValueLookup.pd( 1 ) ];
        eo( _fadeOffTime );
    }

    protected override void ReadSwitchOffDelayAlt( NetworkNode node )
    {
        // Reads pd(2) bytes at offset pd(19) and routes them to HandleSwitchOffDelayMessage, which
        // joins the two bytes.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 19 ) , ( byte ) ValueLookup.pd( 2 ) , ( message ) => { HandleSwitchOffDelayMessage( message ); } , node );
    }
    protected override void WriteSwitchOffDelay( int switchOffDelay , NetworkNode node )
    {
        int value = switchOffDelay;
        int maxValue = ValueLookup.pd( 17 );
        if ( value > maxValue || value < ValueLookup.pd( 1 ) ) {
            throw new System.ArgumentException( string.Format( FeatureGenericStrings.Script_FeatureValueNotWithinRange , StringLookup.pa( 12911 ) , string.Format( StringLookup.pa( 12926 ) , ValueLookup.pd( 17 ) ) ) );
        }
        byte[] buffer = new byte[ ValueLookup.pd( 2 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = ( byte ) ( switchOffDelay >> ValueLookup.pd( 9 ) & ValueLookup.pd( 12 ) );
        buffer[ ValueLookup.pd( 0 ) ] = ( byte ) ( switchOffDelay & ValueLookup.pd( 12 ) );
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 19 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void HandleSwitchOffDelayMessage( CommunicationMessage message )
    {
        _switchOffDelay = ( message.Data[ ValueLookup.pd( 1 ) ] << ValueLookup.pd( 9 ) ) + message.Data[ ValueLookup.pd( 0 ) ];
        ep( _switchOffDelay );
    }

    protected override void ReadEnableOutputOff( NetworkNode node )
    {
        // Reads one byte at offset pd(20), which is decoded with the same greater-than rule as the
        // enabled flag.
        ReadMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 20 ) , ( byte ) ValueLookup.pd( 0 ) , ( message ) => { __nc52c5cb159fd21bc7eede5ba( message ); } , node );
    }
    protected override void WriteEnableOutputOff( bool enableOutputOff , NetworkNode node )
    {
        bool on = enableOutputOff;
        // Uses the same true and false byte values as WriteEnabled, so the decoder at the end
        // reads a stored false back as false.
        byte data = ( byte ) ( on ? ValueLookup.pd( 0 ) : ValueLookup.pd( 1 ) );
        UnlockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
        byte[] buffer = new byte[ ValueLookup.pd( 0 ) ];
        buffer[ ValueLookup.pd( 1 ) ] = data;
        WriteMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , ( byte ) ValueLookup.pd( 20 ) , buffer , node );
        LockMemoryBank( ( ushort ) ValueLookup.pd( 11 ) , node );
    }
    protected override void __nc52c5cb159fd21bc7eede5ba( CommunicationMessage message )
    {
        // Any byte above pd(1) sets the flag, matching the rule used for the enabled setting.
        _enableOutputOff = message.Data[ ValueLookup.pd( 1 ) ] > ( uint ) ValueLookup.pd( 1 );
        ej( _enableOutputOff );
    }
}
