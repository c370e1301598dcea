/*
 * Adds an actual-power reading to the reader chain. The constructor registers a one-column table
 * in FeatureData. RequestActualPower empties that table and queues a bank read. The reply callback
 * joins two payload bytes into one integer and appends it as a row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

class ActualPowerReader : EnergyCountersReader
{
	public ActualPowerReader(ICommunicationManager commManager)
		: base( commManager )
	{
		DataTable table = new DataTable( FeatureSet.EnergyMeter.ActualPowerConsumption );

		table.Columns.Add( FeatureSet.EnergyMeter.ActualPowerConsumption, typeof( ulong ) );

		FeatureData.Add( FeatureSet.EnergyMeter.ActualPowerConsumption, table );
	}

	internal void RequestActualPower(NetworkNode node)
	{
		// Clearing first keeps rows from an earlier request from sitting beside the row this reply
		// adds.
		FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

		// The read does not run here; QueueAction runs it later, tagged with this feature name, a
		// read-in-progress status and the node.
		QueueAction(() => ReadActualPowerBank(node), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.ReadInProgress, node);
	}

	protected virtual void ReadActualPowerBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantPool.pp( 6 ),
			(byte)ConstantPool.pp( 14 ),
			(byte)ConstantPool.pp( 5 ),
			OnActualPowerReceived,
			 node);
	}

	protected virtual void OnActualPowerReceived(CommunicationMessage message)
	{
		// One payload byte is shifted left and OR'd with another, joining them into one integer.
		// The constant pool sets which bytes are used and how far the shift goes.
		int actualPowerConsumption = (message.Data[ConstantPool.pp( 0 )] << ConstantPool.pp( 9 )) | message.Data[ConstantPool.pp( 1 )];

		AddActualPowerRow(actualPowerConsumption);
	}

	protected void AddActualPowerRow(int actualPowerConsumption)
	{
		FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
	}
}
