/// <summary>
/// Keeps a one-column boolean table in the base class's feature data and fills it by reading from
/// or writing to a network node. Refresh and write requests each clear that table, then hand a
/// parameterless delegate to the base queue. A small request object holds the feature, the node and
/// any value, so the delegate can run later. A queued read goes through the base memory-bank read,
/// and its callback turns one byte of the reply into a boolean row. A queued write sends a command
/// entry with a payload built from the flag.
/// </summary>
internal class DynadimOverrideFeature : DynadimmerFeature
{
	internal DynadimOverrideFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		System.Data.DataTable table = new System.Data.DataTable(Utility.FeatureSet.Dynadim.Override);
		table.Columns.Add(Utility.FeatureSet.Dynadim.Override, typeof(bool));
		base.FeatureData.Add(Utility.FeatureSet.DynadimLed.Override, table);
	}

	/// <summary>
	/// Old rows are cleared before queueing, so once the queued read completes the table holds only
	/// this node's result; nothing is read synchronously here.
	/// </summary>
	internal void RefreshNodeOverride(NetworkLayout.NetworkNode node)
	{
		ReadRequest request = new ReadRequest();
		request.feature = this;
		request.node = node;
		base.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
		base.QueueAction(new System.Action(request.ReadMemoryBankForNode), Utility.FeatureSet.Dynadim.Override, (CommLayerInterface.ReadWriteStatus)ConstantProvider.vc(2), request.node);
	}

	internal virtual void QueueOverrideWrite(bool overrideEnabled, NetworkLayout.NetworkNode node)
	{
		// The flag and node are copied into the request because the queued delegate takes no
		// parameters and may run after this method returns.
		WriteRequest request = new WriteRequest();
		request.feature = this;
		request.overrideEnabled = overrideEnabled;
		request.node = node;
		base.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
		base.QueueAction(new System.Action(request.WriteOverrideEntry), Utility.FeatureSet.Dynadim.Override, (CommLayerInterface.ReadWriteStatus)ConstantProvider.vc(3), request.node);
	}

	protected virtual void OnOverrideReadCompleted(CommLayerInterface.CommunicationMessage message)
	{
		// Only an exact match with the constant yields true; any other byte value in that slot is
		// stored as false.
		bool isEnabled = message.Data[ConstantProvider.vc(1)] == ConstantProvider.vc(1);
		AddOverrideRow(isEnabled);
	}

	protected virtual void ReadOverrideFromNode(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(31), (byte)ConstantProvider.vc(0), new System.Action<CommLayerInterface.CommunicationMessage>(OnOverrideReadCompleted), node);
	}

	protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkLayout.NetworkNode node)
	{
		byte[] data = new byte[ConstantProvider.vc(0)];
		data[ConstantProvider.vc(1)] = (byte)(overrideEnabled ? ConstantProvider.vc(1) : ConstantProvider.vc(0));
		base.WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(109), data, node, ConstantProvider.vc(0) != 0);
	}

	/// <summary>
	/// The value array is positional, so the flag must go at the index of the table's boolean
	/// column for the row to be filled correctly.
	/// </summary>
	protected void AddOverrideRow(bool overrideEnabled)
	{
		System.Data.DataRowCollection rows = base.FeatureData[Utility.FeatureSet.Dynadim.Override].Rows;
		object[] values = new object[ConstantProvider.vc(0)];
		values[ConstantProvider.vc(1)] = overrideEnabled;
		rows.Add(values);
	}

	/// <summary>
	/// Binds the feature and node to a parameterless method so a read matches the Action that
	/// QueueAction expects.
	/// </summary>
	private sealed class ReadRequest
	{
		internal DynadimOverrideFeature feature;

		internal NetworkLayout.NetworkNode node;

		public ReadRequest()
		{
		}

		internal void ReadMemoryBankForNode()
		{
			feature.ReadOverrideFromNode(node);
		}
	}

	private sealed class WriteRequest
	{
		internal DynadimOverrideFeature feature;

		internal bool overrideEnabled;

		internal NetworkLayout.NetworkNode node;

		public WriteRequest()
		{
		}

		internal void WriteOverrideEntry()
		{
			feature.WriteOverrideCommand(overrideEnabled, node);
		}
	}
}
