/*
 * Reads and writes one-byte settings in a single memory bank of a network node, the bank given by
 * BankValues.nd(6). Each read passes ReadMemoryBank an offset, a length and a callback, and the
 * callback turns the returned bytes into new rows of the FeatureData tables keyed by
 * FeatureSet.CodedMains names. Every write sits between UnlockMemoryBank and LockMemoryBank on
 * that bank. WriteSettings unlocks once, sends one single-byte WriteMemoryBank per setting through
 * the private setters, and then locks again.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Utility;


/// <summary>
/// The base class supplies the bank read, write, unlock and lock calls and the FeatureData tables
/// that the callbacks fill.
/// </summary>
internal class CodedMainsController : MemoryBankLayer
{
    public CodedMainsController( ICommunicationManager commManager ) : base(commManager) { }

    /// <summary>
    /// The bank reported here must match the bank that every read and write below addresses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)BankValues.nd( 6 ),
        };
    }

    /// <summary>
    /// Reads one byte at offset nd(5). DeConstructDataEnabledGroup turns that byte back into a
    /// bool.
    /// </summary>
    protected override void ReadEnabledState( NetworkNode node )
    {
        ReadMemoryBank( (ushort)BankValues.nd( 6 ),
                        (byte)BankValues.nd( 5 ),
                        (byte)BankValues.nd( 1 ),
                        DeConstructDataEnabledGroup,
                        node );
    }

    /// <summary>
    /// The byte written here must use the same code that DeConstructDataEnabledGroup tests for.
    /// Enabled is stored as nd(1), so reading back nd(1) gives true.
    /// </summary>
    protected override void SetEnabledState( bool enabled, NetworkNode node )
    {
        var on = enabled
                     ? (byte)BankValues.nd( 1 )
                     : (byte)BankValues.nd( 0 );

        // The bank is unlocked before the write and locked after it, so the write lands between
        // the two calls.
        UnlockMemoryBank( (ushort)BankValues.nd( 6 ), node );

        // The buffer holds exactly one byte, so only the state byte at offset nd(5) changes.
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = on;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 5 ), data, node );

        LockMemoryBank( (ushort)BankValues.nd( 6 ), node );
    }

    /// <summary>
    /// Reads the single override byte at offset nd(7), the same offset that SetOverrideState
    /// writes.
    /// </summary>
    protected override void ReadOverrideState( NetworkNode node )
    {
        ReadMemoryBank( (ushort)BankValues.nd( 6 ),
                        (byte)BankValues.nd( 7 ),
                        (byte)BankValues.nd( 1 ),
                        DeConstructDataOverrideGroup,
                        node );
    }

    protected override void SetOverrideState( bool isOverridden, NetworkNode node )
    {
        // This coding is the reverse of the enabled flag: overridden is stored as nd(0) and not
        // overridden as nd(1). DeConstructDataOverrideGroup tests for nd(0) so that the round trip
        // stays consistent.
        var @override = isOverridden
                            ? (byte)BankValues.nd( 0 )
                            : (byte)BankValues.nd( 1 );

        UnlockMemoryBank( (ushort)BankValues.nd( 6 ), node );

        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = @override;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 7 ), data, node );

        LockMemoryBank( (ushort)BankValues.nd( 6 ), node );
    }

    /// <summary>
    /// One read of nd(9) bytes from offset nd(8) fetches the whole settings block.
    /// DeConstructDataCodedMainsSettingsGroup then picks each value out of the reply by its index
    /// within that block.
    /// </summary>
    protected override void ReadFadeTime( NetworkNode node )
    {
        ReadMemoryBank( (ushort)BankValues.nd( 6 ),
                        (byte)BankValues.nd( 8 ),
                        (byte)BankValues.nd( 9 ),
                        DeConstructDataCodedMainsSettingsGroup,
                        node );
    }

    /// <summary>
    /// The dictionary must hold every FeatureSet.CodedMains key used below. A missing key throws
    /// KeyNotFoundException partway through the writes.
    /// </summary>
    protected override void WriteSettings( Dictionary<string, byte> values, NetworkNode node )
    {
        UnlockMemoryBank( (ushort)BankValues.nd( 6 ), node );

        // The private setters below do not unlock or lock the bank themselves. They depend on this
        // single unlock before them and the lock after them.
        SetCodedMainsFadeTime( values[FeatureSet.CodedMains.FadeTime], node );
        SetCodedMainsFastFadeTime( values[FeatureSet.CodedMains.FastFadeTime], node );
        SetCodedMainsFallbackDetectionTime( values[FeatureSet.CodedMains.FallbackDetectionTime], node );
        SetCodedMainsPowerOnLevel( values[FeatureSet.CodedMains.PowerOnLevel], node );

        // Each scene byte goes to its own bank offset, passed in here. The offsets are not in
        // scene order: Scene7 uses nd(9), which lies between the offsets of Scene6 and Scene8.
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene0], (byte)BankValues.nd( 10 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene1], (byte)BankValues.nd( 11 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene2], (byte)BankValues.nd( 12 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene3], (byte)BankValues.nd( 13 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene4], (byte)BankValues.nd( 14 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene5], (byte)BankValues.nd( 15 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene6], (byte)BankValues.nd( 16 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene7], (byte)BankValues.nd( 9 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene8], (byte)BankValues.nd( 17 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene9], (byte)BankValues.nd( 18 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene10], (byte)BankValues.nd( 19 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene11], (byte)BankValues.nd( 20 ), node );
        SetCodedMainsSceneByte( values[FeatureSet.CodedMains.Scene12], (byte)BankValues.nd( 21 ), node );

        LockMemoryBank( (ushort)BankValues.nd( 6 ), node );
    }

    /// <summary>
    /// Writes one byte at offset nd(8), which is also the first byte of the block that ReadFadeTime
    /// reads.
    /// </summary>
    private void SetCodedMainsFadeTime( byte fadeTime, NetworkNode node )
    {
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = fadeTime;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 8 ), data, node );
    }

    private void SetCodedMainsFastFadeTime( byte fastFadeTime, NetworkNode node )
    {
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = fastFadeTime;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 22 ), data, node );
    }

    private void SetCodedMainsFallbackDetectionTime( byte fallbackDetectionTime,
                                                     NetworkNode node )
    {
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = fallbackDetectionTime;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 23 ), data, node );
    }

    private void SetCodedMainsPowerOnLevel( byte dimPercentage, NetworkNode node )
    {
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = dimPercentage;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), (byte)BankValues.nd( 24 ), data, node );
    }

    /// <summary>
    /// This general single-byte writer serves the scene values, with the caller choosing the
    /// offset.
    /// </summary>
    private void SetCodedMainsSceneByte( byte dimPercentage,
                                         byte address,
                                         NetworkNode node )
    {
        var data = new byte[BankValues.nd( 1 )];
        data[BankValues.nd( 0 )] = dimPercentage;
        WriteMemoryBank( (ushort)BankValues.nd( 6 ), address, data, node );
    }

    /// <summary>
    /// Appends a row rather than replacing one, so every read adds a new entry to the Enabled
    /// table. The row is true only when the byte equals nd(1).
    /// </summary>
    private void DeConstructDataEnabledGroup( CommunicationMessage message )
    {
        FeatureData[FeatureSet.CodedMains.Enabled]
            .Rows.Add(message.Data[BankValues.nd( 0 )]
                      == BankValues.nd( 1 ));
    }

    /// <summary>
    /// The row is true when the byte equals nd(0), which matches the inverted coding in
    /// SetOverrideState.
    /// </summary>
    private void DeConstructDataOverrideGroup( CommunicationMessage message )
    {
        FeatureData[FeatureSet.CodedMains.Override]
            .Rows.Add(message.Data[BankValues.nd( 0 )]
                      == BankValues.nd( 0 ));
    }

    /// <summary>
    /// The indices here count from the start of the block read at offset nd(8), not from the bank
    /// start. This is why they differ from the absolute offsets that WriteSettings passes for the
    /// same values.
    /// </summary>
    private void DeConstructDataCodedMainsSettingsGroup( CommunicationMessage message )
    {
        FeatureData[FeatureSet.CodedMains.FadeTime]
            .Rows.Add(message.Data[BankValues.nd( 0 )]);
        FeatureData[FeatureSet.CodedMains.FastFadeTime]
            .Rows.Add(message.Data[BankValues.nd( 1 )]);
        FeatureData[FeatureSet.CodedMains.FallbackDetectionTime]
            .Rows.Add(message.Data[BankValues.nd( 4 )]);
        FeatureData[FeatureSet.CodedMains.PowerOnLevel]
            .Rows.Add(message.Data[BankValues.nd( 25 )]);

        // Note: Software uses zero based numbering
        FeatureData[FeatureSet.CodedMains.Scene0]
            .Rows.Add(message.Data[BankValues.nd( 5 )]);
        // The scene values are not contiguous in the reply. Scene3 to Scene5 come after Scene2 at
        // nd(22) to nd(24), while Scene6 and later start again at nd(10).
        FeatureData[FeatureSet.CodedMains.Scene1]
            .Rows.Add(message.Data[BankValues.nd( 7 )]);
        FeatureData[FeatureSet.CodedMains.Scene2]
            .Rows.Add(message.Data[BankValues.nd( 8 )]);
        FeatureData[FeatureSet.CodedMains.Scene3]
            .Rows.Add(message.Data[BankValues.nd( 22 )]);
        FeatureData[FeatureSet.CodedMains.Scene4]
            .Rows.Add(message.Data[BankValues.nd( 23 )]);
        FeatureData[FeatureSet.CodedMains.Scene5]
            .Rows.Add(message.Data[BankValues.nd( 24 )]);
        FeatureData[FeatureSet.CodedMains.Scene6]
            .Rows.Add(message.Data[BankValues.nd( 10 )]);
        FeatureData[FeatureSet.CodedMains.Scene7]
            .Rows.Add(message.Data[BankValues.nd( 11 )]);
        FeatureData[FeatureSet.CodedMains.Scene8]
            .Rows.Add(message.Data[BankValues.nd( 12 )]);
        FeatureData[FeatureSet.CodedMains.Scene9]
            .Rows.Add(message.Data[BankValues.nd( 13 )]);
        FeatureData[FeatureSet.CodedMains.Scene10]
            .Rows.Add(message.Data[BankValues.nd( 14 )]);
        FeatureData[FeatureSet.CodedMains.Scene11]
            .Rows.Add(message.Data[BankValues.nd( 15 )]);
        // Scene12 reads index nd(16), so the reply must contain at least that many bytes.
        // ReadFadeTime asks for nd(9) bytes to cover it.
        FeatureData[FeatureSet.CodedMains.Scene12]
            .Rows.Add(message.Data[BankValues.nd( 16 )]);
    }
}
