using System;
using CommLayer;
using CommLayerInterface;
using DeviceLayer.DeviceCommFunctions;
using Utility;
using NetworkLayout;

/// <summary>
/// Used to read/write data from the <see cref="FeatureSet.MinDimLevelOneToTenVolt"/> feature table.
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DimToOffFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public DimToOffFeature( ICommunicationManager commManager )
        :
        base( commManager )
    {
        // One table holds the three values read from the device; its column order must match the
        // byte order used by AddDimToOffRow and WriteDimToOffValues.
        var dimToOffValues = new System.Data.DataTable( FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues );

        dimToOffValues.Columns.Add( FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof( bool ) );
        dimToOffValues.Columns.Add( FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof( byte ) );
        dimToOffValues.Columns.Add( FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof( byte ) );

        FeatureData.Add( FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffValues );
    }

    #region Public Methods

    /// <summary>
    /// Queues the get dim to off values.
    /// </summary>
    /// <param name="node">The node.</param>
    internal void ReadDimToOffValues( NetworkNode node )
    {
        // Clearing before queuing means the table is empty until the queued read completes, so
        // stale values are never mixed with a fresh result.
        FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues ].Clear();
        QueueAction( () => ReadDimToOffBank( node ), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.PendingReadData, node );
    }

    /// <summary>
    /// Queues the feature table synchronize values.
    /// </summary>
    /// <param name="values">The values.</param>
    /// <param name="node">The node.</param>
    internal void WriteDimToOffValues( byte[] values, NetworkNode node )
    {
        FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues ].Clear();
        // The write is queued with the read-write pending status; the table is cleared so callers
        // do not see values from before the write.
        QueueAction( () => WriteDimToOffBank( values, node ), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.PendingReadWriteData, node );
    }

    /// <summary>
    /// Gets the dim to off values.
    /// </summary>
    /// <param name="node">The node.</param>
    protected void ReadDimToOffBank( NetworkNode node )
    {
        // Reads three consecutive bytes starting at the bank's first application address:
        // dim-to-off enable, fade-on time, fade-off time, in that order.
        ReadMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )MemoryBank1LowerAddress.APPLICATION_DATA_1, 3, ( message ) => AddDimToOffRow( message ), node );
    }

    /// <summary>
    /// Sends the dim to off values.
    /// </summary>
    /// <param name="values">The values.</param>
    /// <param name="node">The node.</param>
    protected void WriteDimToOffBank( byte[] values, NetworkNode node )
    {
        // The bank must be unlocked before writing and relocked afterwards; skipping the relock
        // would leave device memory writable.
        UnlockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
        // The values array is written as given, starting at the same address the read uses, so its
        // bytes should follow the enable, fade-on, fade-off layout.
        WriteMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )MemoryBank1LowerAddress.APPLICATION_DATA_1, values, node );
        LockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Stores the dim to off values.
    /// </summary>
    /// <param name="message">The message.</param>
    protected void AddDimToOffRow( CommunicationMessage message )
    {
        var row = FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues ].Rows;
        var eventValues = new object[ 3 ];

        // Only a stored byte of exactly 1 counts as enabled; any other value, such as 2, reads as
        // disabled.
        eventValues[ 0 ] = message.Data[ 0 ] == 1;
        eventValues[ 1 ] = message.Data[ 1 ];
        eventValues[ 2 ] = message.Data[ 2 ];

        // Each completed read adds one row; since the table is cleared when a read is queued, a
        // single read leaves exactly one row.
        row.Add( eventValues );
    }

    #endregion
}
