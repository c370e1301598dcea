using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using System.Collections.Generic;
using NetworkLayout;
using Utility;

internal class LockBankWriter : FeatureExecuter
{
    internal LockBankWriter( CommLayer.ICommunicationManager manager ) : base( manager )
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {
                (ushort)( 4 )
            };
    }

    protected override void Test( NetworkNode node )
    {
        // Bank 4 must match UsedMemoryBanks. The reply goes to GetResult.
        ReadMemoryBank( (ushort)( 4 ), (byte)( 3 ), (byte)( 1 ), ( CommunicationMessage message ) => { GetResult( message ); }, node );
    }

    protected override void HandleBankValue( byte value, NetworkNode node )
    {
        byte[] password = new byte[1];
        password[0] = value;
        // Same bank 4 and argument 3 that Test reads, so this byte replaces the read flag. Bank 4
        // is unlocked for the write and locked again after it.
        UnlockMemoryBank( (ushort)( 4 ), node );
        WriteMemoryBank( (ushort)( 4 ), (byte)( 3 ), password, node );
        LockMemoryBank( (ushort)( 4 ), node );
    }

    private void GetResult( CommunicationMessage message )
    {
        // Only the first reply byte is recorded.
        FeatureData[FeatureSet.DtlLock.Enabled].Rows.Add( message.Data[0] );
    }
}
