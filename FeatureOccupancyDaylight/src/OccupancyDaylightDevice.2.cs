/*
 * Reads and writes two byte-valued settings of a network node, occupancy mode and eco level,
 * through queued memory-bank operations. Public Refresh and Set calls empty the setting's table in
 * FeatureData and queue a private worker with QueueAction. Both reads share one completion
 * handler, which routes each reply by its address into the matching table. Writes unlock the bank,
 * write one buffer and lock it again.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

internal class OccupancyDaylightDevice : OccupancySensorSettings
{
    internal OccupancyDaylightDevice( ICommunicationManager commManager )
        : base( commManager )
    {
        DataTable ecoLevel = null;
        // Each setting gets a one-column byte table, registered under the same name the other
        // members use to look it up, so the names must match.
        DataTable occupancyMode = new DataTable( OccupancyDaylight.OccupancyMode );
        occupancyMode.Columns.Add( OccupancyDaylight.OccupancyMode, typeof( byte ) );
        FeatureData.Add( OccupancyDaylight.OccupancyMode, occupancyMode );

        ecoLevel = new DataTable( OccupancyDaylight.EcoLevel );
        ecoLevel.Columns.Add( OccupancyDaylight.EcoLevel, typeof( byte ) );
        FeatureData.Add( OccupancyDaylight.EcoLevel, ecoLevel );
    }

    internal void RefreshOccupancyMode( NetworkNode node )
    {
        // Clearing before queueing means readers see an empty table, not a stale value, until the
        // reply arrives.
        FeatureData[ OccupancyDaylight.OccupancyMode ].Clear();
        QueueAction( () => i_ReadOccupancyMode( node ), OccupancyDaylight.OccupancyMode, ReadWriteStatus.PullStatus, node );
    }

    internal void RefreshEcoLevel( NetworkNode node )
    {
        FeatureData[ OccupancyDaylight.EcoLevel ].Clear();
        QueueAction( () => i_ReadEcoLevel( node ), OccupancyDaylight.EcoLevel, ReadWriteStatus.PullStatus, node );
    }

    internal void SetOccupancyMode( byte occupancyMode, NetworkNode node )
    {
        // The table is cleared but no row is added here, so after a write it stays empty until
        // RefreshOccupancyMode runs.
        FeatureData[ OccupancyDaylight.OccupancyMode ].Clear();
        QueueAction( () => i_SetOccupancyMode( occupancyMode, node ), OccupancyDaylight.OccupancyMode, ReadWriteStatus.WriteStatus, node );
    }

    internal void SetEcoLevel( byte ecoLevel, NetworkNode node )
    {
        FeatureData[ OccupancyDaylight.EcoLevel ].Clear();
        QueueAction( () => i_SetEcoLevel( ecoLevel, node ), OccupancyDaylight.EcoLevel, ReadWriteStatus.WriteStatus, node );
    }

    private void i_ReadOccupancyMode( NetworkNode node )
    {
        // The second argument is the value i_ReadBankComplete compares with message.Addr to tell
        // this reply from an eco level reply.
        ReadMemoryBank( (ushort)ValueTable.nq( 13 ), (byte)ValueTable.nq( 15 ), (byte)ValueTable.nq( 0 ), i_ReadBankComplete, node );
    }

    private void i_ReadEcoLevel( NetworkNode node )
    {
        ReadMemoryBank( (ushort)ValueTable.nq( 13 ), (byte)ValueTable.nq( 16 ), (byte)ValueTable.nq( 0 ), i_ReadBankComplete, node );
    }

    private void i_SetOccupancyMode( byte occupancyMode, NetworkNode node )
    {
        // The write is wrapped by an unlock and a lock of the same bank, in that order.
        UnlockMemoryBank( (ushort)ValueTable.nq( 13 ), node );

        // The buffer length and the index of the value come from the same ValueTable entries the
        // read handler uses to size and fill its row.
        byte[] writeData = new byte[ ValueTable.nq( 0 ) ];
        writeData[ ValueTable.nq( 2 ) ] = occupancyMode;
        WriteMemoryBank( (ushort)ValueTable.nq( 13 ), (byte)ValueTable.nq( 15 ), writeData, node );

        LockMemoryBank( (ushort)ValueTable.nq( 13 ), node );
    }

    private void i_SetEcoLevel( byte ecoLevel, NetworkNode node )
    {
        UnlockMemoryBank( (ushort)ValueTable.nq( 13 ), node );

        byte[] writeData = new byte[ ValueTable.nq( 0 ) ];
        writeData[ ValueTable.nq( 2 ) ] = ecoLevel;
        // Only the second argument differs from i_SetOccupancyMode, selecting the eco level
        // location.
        WriteMemoryBank( (ushort)ValueTable.nq( 13 ), (byte)ValueTable.nq( 16 ), writeData, node );

        LockMemoryBank( (ushort)ValueTable.nq( 13 ), node );
    }

    private void i_ReadBankComplete( CommunicationMessage message )
    {
        byte nodeAddress = message.Addr;
        int occupancyModeNode = ValueTable.nq( 15 );

        // A reply whose address matches neither read value is dropped without adding a row.
        if ( nodeAddress == occupancyModeNode )
        {
            object[] values = new object[ ValueTable.nq( 0 ) ];
            // One byte is copied from the reply, at the same index the writers put the value.
            values[ ValueTable.nq( 2 ) ] = message.Data[ ValueTable.nq( 2 ) ];
            FeatureData[ OccupancyDaylight.OccupancyMode ].Rows.Add( values );
        }
        else if ( message.Addr == ValueTable.nq( 16 ) )
        {
            object[] values = new object[ ValueTable.nq( 0 ) ];
            values[ ValueTable.nq( 2 ) ] = message.Data[ ValueTable.nq( 2 ) ];
            FeatureData[ OccupancyDaylight.EcoLevel ].Rows.Add( values );
        }
    }
}
