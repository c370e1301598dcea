/// <summary>
/// Reads, writes and decodes one memory bank of a network node for a single feature group. A write
/// unlocks the bank, writes the values and locks it again. A read passes cv as the delegate that
/// receives the reply message. StoreMessageFeatures spreads bytes of a message's data across five
/// feature tables.
/// </summary>
internal class FeatureBankHandler : MemoryBankHandlerBase
{
    public FeatureBankHandler( CommLayer.ICommunicationManager commManager ) : base( commManager ) { }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() { return new System.Collections.Generic.List<ushort>( new [] { ( ushort ) MemoryDescriptors.md( 13 ) } ); }

    /// <summary>
    /// Starts a read of the bank for this node; the data comes back through cv, not as a return
    /// value.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86( NetworkLayout.NetworkNode node )
    {
        base.ReadMemoryBank( ( ushort ) MemoryDescriptors.md( 13 ), ( byte ) MemoryDescriptors.md( 5 ), ( byte ) MemoryDescriptors.md( 6 ), new System.Action<CommLayerInterface.CommunicationMessage>( cv ), node );
    }

    protected override void WriteBankValues( byte[] values, NetworkLayout.NetworkNode node )
    {
        // The write sits between unlock and lock of the same bank, leaving the bank locked
        // afterwards.
        base.UnlockMemoryBank( ( ushort ) MemoryDescriptors.md( 13 ), node );
        base.WriteMemoryBank( ( ushort ) MemoryDescriptors.md( 13 ), ( byte ) MemoryDescriptors.md( 5 ), values, node );
        base.LockMemoryBank( ( ushort ) MemoryDescriptors.md( 13 ), node );
    }

    /// <summary>
    /// Each message appends one new row to each of the five tables, so older rows stay in place.
    /// </summary>
    protected override void StoreMessageFeatures( CommLayerInterface.CommunicationMessage message )
    {
        // Each row has only its md(0) slot filled; data indices md(0), md(1), md(3), md(4) and
        // md(5) are read, and md(2) is not.
        object[] executionStateRow = new object[ MemoryDescriptors.md( 1 ) ];
        executionStateRow[ MemoryDescriptors.md( 0 ) ] = message.Data[ MemoryDescriptors.md( 0 ) ];
        FeatureData[ Utility.FeatureSet.FccRed.FRTExecutionState ].Rows.Add( executionStateRow );

        object[] testIdRow = new object[ MemoryDescriptors.md( 1 ) ];
        testIdRow[ MemoryDescriptors.md( 0 ) ] = message.Data[ MemoryDescriptors.md( 1 ) ];
        FeatureData[ Utility.FeatureSet.FccRed.FRTTestId ].Rows.Add( testIdRow );

        object[] wirelessInterfaceRow = new object[ MemoryDescriptors.md( 1 ) ];
        wirelessInterfaceRow[ MemoryDescriptors.md( 0 ) ] = message.Data[ MemoryDescriptors.md( 3 ) ];
        FeatureData[ Utility.FeatureSet.FccRed.WirelessInterface ].Rows.Add( wirelessInterfaceRow );

        object[] channelRow = new object[ MemoryDescriptors.md( 1 ) ];
        channelRow[ MemoryDescriptors.md( 0 ) ] = message.Data[ MemoryDescriptors.md( 4 ) ];
        FeatureData[ Utility.FeatureSet.FccRed.Channel ].Rows.Add( channelRow );

        object[] lightLevelRow = new object[ MemoryDescriptors.md( 1 ) ];
        lightLevelRow[ MemoryDescriptors.md( 0 ) ] = message.Data[ MemoryDescriptors.md( 5 ) ];
        FeatureData[ Utility.FeatureSet.FccRed.LightLevel ].Rows.Add( lightLevelRow );
    }
}
