/*
 * Reads and writes one boolean override flag on a network node. Each request clears the stored
 * table and queues the work through the base class. A read fetches a memory bank, and its callback
 * parses the reply and appends the value as a row.
 */
#pragma warning disable 109, 114, 219, 429, 168, 162
internal class DynadimOverrideController : DynadimFeature2
{
	internal DynadimOverrideController(global::CommLayer.ICommunicationManager commManager): base(commManager)
	{unchecked{{
		// The table has one bool column, and each stored value becomes one row.
		var aDataTable =  new global::System.Data.DataTable(global::Utility.FeatureSet.Dynadim.Override);
		aDataTable.Columns.Add(global::Utility.FeatureSet.Dynadim.Override, typeof(bool));
		this.FeatureData.Add(global::Utility.FeatureSet.DynadimLed.Override, aDataTable);
	}}}
	
	internal void RequestOverrideRead(global::NetworkLayout.NetworkNode node)
	{unchecked{{
		// Clearing first means the table holds only this read's result once the callback runs.
		this.FeatureData[global::Utility.FeatureSet.Dynadim.Override].Clear();
		this.QueueAction(() => this.ReadOverrideBank(node), global::Utility.FeatureSet.Dynadim.Override, global::CommLayerInterface.ReadWriteStatus.Read, node);
	}}}
	
	internal virtual void ApplyOverride(bool overrideEnabled, global::NetworkLayout.NetworkNode node)
	{unchecked{{
		this.FeatureData[global::Utility.FeatureSet.Dynadim.Override].Clear();
		this.QueueAction(() => this.WriteOverrideCommand(overrideEnabled, node), global::Utility.FeatureSet.Dynadim.Override, global::CommLayerInterface.ReadWriteStatus.Write, node);
	}}}
	
	protected virtual void OnOverrideRead(global::CommLayerInterface.CommunicationMessage message)
	{unchecked{{
		// Only a byte of exactly 1 at index 1 counts as enabled, so a value such as 2 reads as
		// false.
		var override_ = (bool)(message.Data[(int)0x01] == 0x01);
		this.StoreOverrideValue(override_);
	}}}
	
	protected virtual void ReadOverrideBank(global::NetworkLayout.NetworkNode node)
	{unchecked{{
		this.ReadMemoryBank((ushort)0x63, (byte)0x1F, (byte)0x00, this.OnOverrideRead, node);
	}}}
	
	protected virtual void WriteOverrideCommand(bool overrideEnabled, global::NetworkLayout.NetworkNode node)
	{unchecked{{
		// True is sent as the single byte 1 and false as 0.
		var overrideData = new byte[(int)0x01]{(byte)(overrideEnabled ? 0x01 : 0x00)};
		this.WriteCommandEntry((ushort)0x64, (byte)0x6D, overrideData, node, false);
	}}}
	
	protected void StoreOverrideValue(bool overrideEnabled)
	{unchecked{{
		this.FeatureData[global::Utility.FeatureSet.Dynadim.Override].Rows.Add(overrideEnabled);
	}}}
}
#pragma warning restore 109, 114, 219, 429, 168, 162
