/*
 * Forms the base for this feature's device scripts. The constructor registers two empty one-column
 * bool tables, keyed by the override and switching names, which the data handler later reads
 * through GetData. ExecuteNodeUpdate queues a read, and ExecuteNodeData queues a write of the
 * given bytes. Subclasses supply ApplyNodeUpdate and ApplyNodeData, which run inside those queued
 * actions.
 */
using System;
using System.Data;

using CommLayer;

using CommLayerInterface;
using FeatureGenerics.Scripts;

using NetworkLayout;


internal abstract class DloDlsScript : FeatureScript
{
	protected DloDlsScript(ICommunicationManager commManager) : base(commManager)
	{
		DataTable table, table2;
		table = new DataTable(Utility.FeatureSet.DloDls.Override);
        
		table2 = new DataTable(Utility.FeatureSet.DloDls.Switching);
		
		
        table2.Columns.Add(Utility.FeatureSet.DloDls.Switching, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.DloDls.Switching, table2);

        table.Columns.Add(Utility.FeatureSet.DloDls.Override, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.DloDls.Override, table);
	}

	internal void ExecuteNodeUpdate(NetworkLayout.NetworkNode node)
	{
		// Both tables are emptied before the read is queued, so rows from an earlier read are gone
		// before ApplyNodeUpdate fills them again.
		FeatureData[Utility.FeatureSet.DloDls.Override].Clear();
		FeatureData[Utility.FeatureSet.DloDls.Switching].Clear();

		QueueAction(() =>
				{
					ApplyNodeUpdate(node);
				},
				Utility.FeatureSet.DloDls.Values,
                ReadWriteStatus.Read,
				node);
	}

	protected abstract void ApplyNodeUpdate(NetworkLayout.NetworkNode node);
	
	internal void ExecuteNodeData(Byte[] data, NetworkLayout.NetworkNode node)
	{
		QueueAction(() =>
				{
					ApplyNodeData(data, node);
				},
				Utility.FeatureSet.DloDls.Values,
                ReadWriteStatus.Write,
				node);	
	}
	
	protected abstract void ApplyNodeData(Byte[] data, NetworkLayout.NetworkNode node);
}
