using System;
using CommLayer;
using CommLayerInterface;
using DeviceLayer.DeviceCommFunctions;
using Utility;
using NetworkLayout;

/// <summary>
/// Used to read/write data from the <see cref="FeatureSet.MinDimLevelOneToTenVolt"/> feature table.
/// </summary>
internal class CurveSelectionFeature : EnabledFeatureHandler
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CurveSelectionFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public CurveSelectionFeature( ICommunicationManager commManager )
        :
        base( commManager )
    {
        // The table and its only column share the same name, so lookups by either the table key or
        // the column key use one constant.
        var curveSelection = new System.Data.DataTable( FeatureSet.MinDimLevelOneToTenVolt.CurveSelection );

        curveSelection.Columns.Add( FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof( byte ) );

        FeatureData.Add( FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveSelection );
    }

    #region Public Methods

    /// <summary>
    /// Queues the get curve selection.
    /// </summary>
    /// <param name="node">The node.</param>
    internal void ReadCurveSelection( NetworkNode node )
    {
        // Clearing first leaves the table empty until the queued read delivers the new value.
        FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.CurveSelection ].Clear();
        QueueAction( () => ReadCurveSelectionBank( node ), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.PendingReadData, node );
    }

    /// <summary>
    /// Queues the set curve selection.
    /// </summary>
    /// <param name="curveSelection">The curve selection.</param>
    /// <param name="node">The node.</param>
    internal void WriteCurveSelection( byte curveSelection, NetworkNode node )
    {
        FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.CurveSelection ].Clear();
        // The byte is captured by the queued action and written later, when the queue runs it, not
        // at the time of this call.
        QueueAction( () => WriteCurveSelectionBank( curveSelection, node ), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.PendingReadWriteData, node );
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Reads the enabled state of the dim to off feature.
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadEnabledBank( NetworkNode node )
    {
        // Only the single enable byte is read here, separate from the three-byte block read by
        // DimToOffFeature.
        ReadMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )ApplicationData1Addresses.ENABLED_ADDRESS, 1, ( message ) => OnEnabledBankRead( message ), node );
    }

    /// <summary>
    /// Gets the curve selection.
    /// </summary>
    /// <param name="node">The node.</param>
    protected void ReadCurveSelectionBank( NetworkNode node )
    {
        ReadMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )ApplicationData1Addresses.CURVE_SELECTION_ADDRESS, 1, ( message ) => OnCurveSelectionRead( message ), node );
    }

    /// <summary>
    /// Sets the curve selection.
    /// </summary>
    /// <param name="curveSelection">The curve selection.</param>
    /// <param name="node">The node.</param>
    protected void WriteCurveSelectionBank( byte curveSelection, NetworkNode node )
    {
        // Unlock, write and lock must run in this order; the write is expected to fail on a locked
        // bank.
        UnlockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
        WriteMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )ApplicationData1Addresses.CURVE_SELECTION_ADDRESS, new byte[] { curveSelection }, node );
        LockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
    }

    /// <summary>
    /// Enables/Disables the dim to off feature.
    /// </summary>
    /// <param name="enabled">if set to <c>true</c> the dim to off feature is enabled.</param>
    /// <param name="node">The node.</param>
    protected override void WriteEnabledBank( bool enabled, NetworkNode node )
    {
        UnlockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
        // The boolean is stored as one byte through Conversion.ToByte, matching the read side,
        // which treats only 1 as enabled.
        WriteMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, ( byte )ApplicationData1Addresses.ENABLED_ADDRESS, new byte[] { Conversion.ToByte( enabled ) }, node );
        LockMemoryBank( ( UInt16 )DeviceMemoryBanks.APPLICATION_DATA_1, node );
    }

    /// <summary>
    /// Stores the dim to off enable.
    /// </summary>
    /// <param name="message">The message.</param>
    protected override void OnEnabledBankRead( CommunicationMessage message )
    {
        // A stored value other than 1, for example 0 or 255, is reported as disabled.
        StoreBool( message.Data[ 0 ] == 1 );
    }

    /// <summary>
    /// Reads the curve from the node.
    /// </summary>
    /// <param name="message">The message.</param>
    protected void OnCurveSelectionRead( CommunicationMessage message )
    {
        // Only the first byte of the reply is used, matching the one-byte read length.
        AddCurveSelectionRow( message.Data[ 0 ] );
    }

    /// <summary>
    /// Stores the curve selection.
    /// </summary>
    /// <param name="curveSelection">The curve selection.</param>
    protected void AddCurveSelectionRow( byte curveSelection )
    {
        var row = FeatureData[ FeatureSet.MinDimLevelOneToTenVolt.CurveSelection ].Rows;
        var eventValues = new object[ 1 ];

        eventValues[ 0 ] = curveSelection;

        // The row is added to the curve selection table, which holds one row after each completed
        // read.
        row.Add( eventValues );
    }

    #endregion
}
