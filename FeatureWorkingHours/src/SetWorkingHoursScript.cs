/*
 * Three feature variants write a working-hours setting to a network node and read it back. Each
 * ApplyWorkingHours checks the value against bounds from ConstantProvider, clears the feature's
 * stored data and queues a deferred call to WriteWorkingHours. The read method requests a memory
 * bank and routes the reply to HandleBankRead, which decodes the bytes and passes the result to
 * ck. WorkingHoursFeature stores the unscaled value as reversed BitConverter bytes,
 * WorkingMinutesFeature scales it and writes shifted bytes through a command entry, and
 * WorkingHoursEncodedFeature keeps that scaling and decoding but writes packed bytes to the bank
 * its base class reads.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class WorkingHoursFeature : CommunicationFeatureBase
{
    public WorkingHoursFeature( CommLayer.ICommunicationManager commManager ) : base( commManager )
    {
    }

    public override void ApplyWorkingHours( int workingHours , NetworkLayout.NetworkNode node )
    {
        // Both bounds are inclusive, and an out-of-range value throws before any stored data is
        // cleared or any action is queued.
        if( workingHours > ConstantProvider.lb( 3 ) || workingHours < ConstantProvider.lb( 2 ) )
        {
            throw new ArgumentException( string.Format( FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange , MessageLookup.ky( 30667 ) , MessageLookup.ky( 30648 ) ) );
        }

        // Clearing happens at call time, but the write itself runs only when the queued action is
        // executed.
        base.FeatureData[ Utility.FeatureSet.WorkingHours.Value ].Clear();
        this.QueueAction( () => this.WriteWorkingHours( workingHours , node ) , Utility.FeatureSet.WorkingHours.Value , ( CommLayerInterface.ReadWriteStatus )ConstantProvider.lb( 4 ) , node );
    }

    /// <summary>
    /// Lists bank lb(5), the same bank that the read and write methods address.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() => new System.Collections.Generic.List<ushort>()
    {
        ( ushort )ConstantProvider.lb( 5 )
    };

    protected override void __n5af0acca57065538ce20fc86( NetworkLayout.NetworkNode node )
    {
        base.ReadMemoryBank( ( ushort )ConstantProvider.lb( 5 ) , ( byte )ConstantProvider.lb( 6 ) , ( byte )ConstantProvider.lb( 4 ) , this.HandleBankRead , node );
    }

    protected override void WriteWorkingHours( int workingHours , NetworkLayout.NetworkNode node )
    {
        // Convert.ToUInt32 throws OverflowException for a negative value. On a little-endian host
        // GetBytes puts the lowest byte first, so reversing yields most-significant-first order.
        byte[] valueBytes = BitConverter.GetBytes( Convert.ToUInt32( workingHours ) );

        Array.Reverse( valueBytes );
        // The write is bracketed by unlocking and then relocking the same bank.
        base.UnlockMemoryBank( ( ushort )ConstantProvider.lb( 5 ) , node );
        base.WriteMemoryBank( ( ushort )ConstantProvider.lb( 5 ) , ( byte )ConstantProvider.lb( 6 ) , valueBytes , node );
        base.LockMemoryBank( ( ushort )ConstantProvider.lb( 5 ) , node );
    }

    protected override void HandleBankRead( CommLayerInterface.CommunicationMessage message )
    {
        byte[] valueBytes = message.Data;

        // Reverses message.Data in place, undoing the write's reversal so BitConverter recovers
        // the value on a little-endian host; the message's own array is changed.
        Array.Reverse( valueBytes );
        ck( BitConverter.ToInt32( valueBytes , ConstantProvider.lb( 2 ) ) );
    }
}

internal class WorkingMinutesFeature : CommunicationFeatureBase
{
    public WorkingMinutesFeature( CommLayer.ICommunicationManager commManager ) : base( commManager )
    {
    }

    public override void ApplyWorkingHours( int workingHours , NetworkLayout.NetworkNode node )
    {
        // The input is scaled by lb(7) before the range check, so the bounds lb(2) and lb(8) apply
        // to the scaled value and not to the input.
        int workingHoursInMinutes = workingHours * ConstantProvider.lb( 7 );

        if( workingHoursInMinutes > ConstantProvider.lb( 8 ) || workingHoursInMinutes < ConstantProvider.lb( 2 ) )
        {
            throw new ArgumentException( string.Format( FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange , MessageLookup.ky( 30627 ) , MessageLookup.ky( 30608 ) ) );
        }

        base.FeatureData[ Utility.FeatureSet.WorkingHours.Value ].Clear();
        this.QueueAction( () => this.WriteWorkingHours( workingHoursInMinutes , node ) , Utility.FeatureSet.WorkingHours.Value , ( CommLayerInterface.ReadWriteStatus )ConstantProvider.lb( 4 ) , node );
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() => new System.Collections.Generic.List<ushort>()
    {
        ( ushort )ConstantProvider.lb( 9 )
    };

    protected override void __n5af0acca57065538ce20fc86( NetworkLayout.NetworkNode node )
    {
        base.ReadMemoryBank( ( ushort )ConstantProvider.lb( 9 ) , ( byte )ConstantProvider.lb( 10 ) , ( byte )ConstantProvider.lb( 6 ) , this.HandleBankRead , node );
    }

    protected override void WriteWorkingHours( int workingHours , NetworkLayout.NetworkNode node )
    {
        byte[] valueBytes = BitConverter.GetBytes( Convert.ToUInt32( workingHours ) );

        Array.Reverse( valueBytes );
        // The reversed bytes are shifted and then sent as a command entry instead of being written
        // to the bank that the read method requests.
        byte[] shiftedBytes = ShiftBytesLeft( valueBytes );
        base.WriteCommandEntry( ( ushort )ConstantProvider.lb( 11 ) , ( byte )ConstantProvider.lb( 12 ) , shiftedBytes , node , ConstantProvider.lb( 1 ) != 0 );
    }

    protected override void HandleBankRead( CommLayerInterface.CommunicationMessage message )
    {
        // Rebuilds an integer from three reply bytes, shifted by lb(13), by lb(14) and not at all.
        // Dividing by lb(7) undoes the scaling in ApplyWorkingHours, and integer division drops
        // any remainder.
        int rawValue = ( message.Data[ ConstantProvider.lb( 2 ) ] << ConstantProvider.lb( 13 ) ) + ( message.Data[ ConstantProvider.lb( 1 ) ] << ConstantProvider.lb( 14 ) ) + message.Data[ ConstantProvider.lb( 0 ) ];
        int workingHours = rawValue / ConstantProvider.lb( 7 );

        ck( workingHours );
    }

    /// <summary>
    /// Returns a new array of the same length in which each byte from index lb(1) onward moves
    /// lb(1) positions earlier and the last slot is set to lb(0); the input array is not modified.
    /// </summary>
    protected byte[] ShiftBytesLeft( byte[] param )
    {
        byte[] result = new byte[ param.Length ];
        for( int index = ConstantProvider.lb( 1 ) ; index < param.Length ; index += ConstantProvider.lb( 1 ) )
        {
            result[ index - ConstantProvider.lb( 1 ) ] = param[ index ];
        }
        result[ result.Length - ConstantProvider.lb( 1 ) ] = ( byte )ConstantProvider.lb( 0 );
        return result;
    }
}

/// <summary>
/// Inherits the scaling and range check of ApplyWorkingHours and the three-byte decoding of
/// HandleBankRead, so only the write path differs.
/// </summary>
internal class WorkingHoursEncodedFeature : WorkingMinutesFeature
{
    public WorkingHoursEncodedFeature( CommLayer.ICommunicationManager commManager ) : base( commManager )
    {
    }

    protected override void WriteWorkingHours( int workingHours , NetworkLayout.NetworkNode node )
    {
        byte[] valueBytes = EncodeValue( workingHours );

        // Writes to bank lb(9) at lb(10), the same location the inherited read requests, between
        // an unlock and a lock of that bank.
        base.UnlockMemoryBank( ( ushort )ConstantProvider.lb( 9 ) , node );
        base.WriteMemoryBank( ( ushort )ConstantProvider.lb( 9 ) , ( byte )ConstantProvider.lb( 10 ) , valueBytes , node );
        base.LockMemoryBank( ( ushort )ConstantProvider.lb( 9 ) , node );
    }

    private byte[] EncodeValue( int value )
    {
        // Packs the value with the same indices and shifts that HandleBankRead combines, so the
        // written bytes decode back to the same value; the byte casts drop any higher bits.
        byte[] valueBytes = new byte[ ConstantProvider.lb( 6 ) ];

        valueBytes[ ConstantProvider.lb( 2 ) ] = ( byte )( value >> ConstantProvider.lb( 13 ) );
        valueBytes[ ConstantProvider.lb( 1 ) ] = ( byte )( value >> ConstantProvider.lb( 14 ) );
        valueBytes[ ConstantProvider.lb( 0 ) ] = ( byte )value;
        return valueBytes;
    }
}
