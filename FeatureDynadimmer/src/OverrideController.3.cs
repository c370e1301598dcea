/*
 * Reads and writes a node's override flag through the base feature's queued memory-bank read and
 * command-entry write, keeping results in a one-column boolean table. Read and write calls each
 * clear that table before queuing their work, and a read's reply is decoded in OnOverrideRead and
 * appended as a row.
 */
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using CommLayer;
using FeatureGenerics;

internal class OverrideController : DynadimFeature {

	internal OverrideController(ICommunicationManager commManager)
		: base(commManager) {

		var table_override = new DataTable(FeatureSet.Dynadim.Override);

		FeatureData.Add(FeatureSet.DynadimLed.Override, table_override);
		table_override.Columns.Add(FeatureSet.Dynadim.Override, typeof (bool));
	}

	internal void ReadOverride(NetworkNode node) {
		FeatureData[FeatureSet.Dynadim.Override].Clear();
		// The row is added by the reply callback given to the bank read, not by this method.
		QueueAction(() => {
			this.ReadOverrideBank(node);
		    }, FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.ug(2), node);
	}

	virtual internal void WriteOverride( bool overrideEnabled, NetworkNode node ) {
		FeatureData[FeatureSet.Dynadim.Override].Clear();
		QueueAction(() => {
			this.WriteOverrideCommand(overrideEnabled, node);
		    }, FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantTable.ug(3), node);
	}

	virtual protected void OnOverrideRead( CommunicationMessage message ) {
		
		// The reply counts as enabled only when this byte equals the constant; any other value is
		// read as disabled.
		var overrideEnabled = message.Data[ ConstantTable.ug(1) ] == ConstantTable.ug(1);

		AddOverrideRow(overrideEnabled);

	}
	virtual protected void ReadOverrideBank( NetworkNode node ) {
		base.ReadMemoryBank((ushort)ConstantTable.ug(96), (byte)ConstantTable.ug(30), (byte)ConstantTable.ug(0), OnOverrideRead, node);
	}
	virtual protected void WriteOverrideCommand( bool overrideEnabled, NetworkNode node ) {
		var data = new byte[ConstantTable.ug(0)];
		data[ConstantTable.ug(1)] = overrideEnabled == true ? (byte) ConstantTable.ug(1) : (byte)ConstantTable.ug(0);
		base.WriteCommandEntry((ushort)ConstantTable.ug(97), (byte)ConstantTable.ug(106), data, node, ConstantTable.ug(0) != 0);
	}
	protected void AddOverrideRow( bool overrideEnabled  ) {
		// Values are placed by position, so the index must match the override column added in the
		// constructor.
		var values = new object[ConstantTable.ug(0)];
		values[ConstantTable.ug(1)] = overrideEnabled;
		FeatureData[FeatureSet.Dynadim.Override].Rows.Add(
				values
				);
	}
}
