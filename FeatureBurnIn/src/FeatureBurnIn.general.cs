/*
 * Reads and writes a device's burn-in settings through the base memory-bank command, reading from
 * bank 0x1C. Each read override requests a slice of that bank and passes a callback that decodes
 * the reply bytes (a flag, a single byte, or a two-byte value sent high byte first) and passes the
 * result on. Each write override builds a small payload and sends it with WriteCommandEntry to
 * entry 0x01CF with the same 0xC0 argument.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class BurnInCommand :
    MemoryBankCommand
{
    public BurnInCommand( ICommunicationManager commManager )
        : base(
            commManager )
    {
    }

    /// <summary>
    /// Reports 0x1C as the only bank this command touches, matching the bank every read below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { 0x1C }; }

    protected override void ReadEdStatus( NetworkNode node )
    {
        this.ReadMemoryBank( 0x1C, (byte)ValueTable.mo( 5 ), 1, this.GotTimeMessage, node );
    }

    protected override void ReadEeStatus( NetworkNode node )
    {
        this.ReadMemoryBank( 0x1C, (byte)ValueTable.mo( 2 ), 1, this.GotDurationMessage, node );
    }

    protected override void ReadLimit( NetworkNode node )
    {
        this.ReadMemoryBank( 0x1C, (byte)ValueTable.mo( 10 ), (byte)ValueTable.mo( 3 ), this.GotLimitMessage, node );
    }

    /// <summary>
    /// Both overrides ignore the node and forward to the parameterless private handlers at the end
    /// of the class.
    /// </summary>
    protected override void GotLastTime( NetworkNode node ) { this.GotLastTime(); }
    protected override void SyncEeState( NetworkNode node ) { this.GotLastDuration(); }

    protected override void WriteBurnInLevel( int burnInLevel, NetworkNode node )
    {
        var data = new byte[ValueTable.mo( 3 )];
        data[0] = Convert.ToByte( burnInLevel );
        data[1] = (byte)ValueTable.mo( 5 );

        this.WriteCommandEntry( 0x01CF, 0xC0, data, node, true );
    }

    protected override void WriteBurnInTime( int burnInTime, NetworkNode node )
    {
        var data = new byte[ValueTable.mo( 4 )];
        // High byte first: a time of 300 gives 1 and 44. Convert.ToByte throws OverflowException
        // if either part falls outside 0 to 255, so times must lie within 0 to 65535.
        data[0] = Convert.ToByte( burnInTime / 256 );
        data[1] = Convert.ToByte( burnInTime % 256 );
        data[ValueTable.mo( 3 )] = 0;

        this.WriteCommandEntry( 0x01CF, 0xC0, data, node, true );
    }

    protected override void WriteFeatureEnabled( bool featureEnabled, NetworkNode node )
    {
        var data = featureEnabled
            ? new byte[] { (byte)ValueTable.mo( 3 ) }
            : new byte[] { (byte)ValueTable.mo( 4 ) };

        this.WriteCommandEntry( 0x01CF, 0xC0, data, node, true );
    }

    protected override void WriteEdFlag( bool value, NetworkNode node )
    {
        var data = new byte[1];
        data[0] = (byte)ValueTable.mo( 2 );

        this.WriteCommandEntry( 0x01CF, 0xC0, data, node, true );
    }

    protected override void ChangeStatisticsMode( bool value, NetworkNode node )
    {
        var data = new byte[1];
        data[0] = 0x01;

        this.WriteCommandEntry( 0x01CF, 0xC0, data, node, true );
    }

    private void GotTimeMessage( CommunicationMessage message )
    {
        var data = message.Data[0];
        // Only a first byte of exactly 1 counts as true; any other value gives false.
        this.dd( data == 1 );
    }

    private void GotDurationMessage( CommunicationMessage message )
    {
        var data = message.Data[0];
        this.dd( data );
    }

    private void GotLimitMessage( CommunicationMessage message )
    {
        // Rebuilds the value high byte first, the same order WriteBurnInTime uses: bytes 1 and 44
        // give 300.
        var data = ( ( message.Data[0] * 256 ) + message.Data[1] );
        this.dd( data );
    }

    private void GotLastTime() { this.de( false ); }

    private void GotLastDuration() { this.df( false ); }
}
