using System;
using Utility;
using System.Data;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

/// <summary>
/// Holds the fast-fade setting and dim-to-off threshold of a bulb with a 1-10V enabled Ballast.
/// </summary>
class FastFadeFeature : DimToOffFeature
{
    #region Constructor
    public FastFadeFeature(ICommunicationManager commManager)
        :
        base(commManager)
    {
        // The table keeps two columns: the fast-fade switch as a Boolean and the dim-to-off
        // threshold as an int.
        DataTable initialDataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
		initialDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(Boolean)); //bool representing enabled or disabled
		initialDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int)); //enum representing dim threshold
		this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, initialDataTable);
    }
    #endregion //Constructor


    #region External Functions
    ///<summary>Clears the stored values and queues a read of the feature from the node</summary>
    internal void RefreshNode(NetworkNode node)
    {
        // Stale values are dropped before the queued read runs, so the table stays empty until
        // StoreReadResult adds the fresh row.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(delegate { ReadBank(node); }, FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.Read, node);
    }

    ///<summary>Clears the stored values and queues a write of new values to the node</summary>
    internal void RefreshNode(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(delegate { WriteBank(values, node); }, FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadWriteStatus.Write, node);
    }
    #endregion //External Functions

    #region Private Functions
    /// <summary>
    /// Called by RefreshNode() while running on background thread.
    /// </summary>
    protected void ReadBank(NetworkNode node)
    {
        base.ReadMemoryBank(0x3E, 0x10, 0x05, this.StoreReadResult, node);
    }

    /// <summary>
    /// Called by RefreshNode() while running on background thread.
    /// </summary>
    protected void WriteBank(byte[] values, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, so the write lands
        // between the two and the bank is left locked once it completes.
        base.UnlockMemoryBank(0x3E, node);

        base.WriteMemoryBank(0x3E, 0x10, values, node);
        base.LockMemoryBank(0x3E, node);
    }
    #endregion //Private Functions


    #region Private Callback Functions
	/// <summary>
	/// Called by ReadBank()
	/// </summary>
	protected void StoreReadResult(CommLayerInterface.CommunicationMessage message)
	{
        // Enabled is true when Data[0] is non-zero, so a zero byte reads as fast fade disabled;
        // the threshold comes from Data[1] and the message must hold at least two data bytes.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(new object[] { (message.Data[0] != 0),(int)message.Data[1]});
	}
    #endregion //Private Callback Functions
}
