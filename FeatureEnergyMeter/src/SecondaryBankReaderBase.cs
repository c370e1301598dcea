using System;
using System.Data;

using CommLayer;
using CommLayerInterface;

using Utility;

/// <summary>
/// Keeps one table per feature in FeatureData. The constructor registers the actual power table so
/// that the read and store methods can index it by the same key.
/// </summary>
internal class SecondaryBankReaderBase : EnergyCounterBankReader
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SecondaryBankReaderBase"/> class.
	/// </summary>
	/// <param name="commManager">Comm manager.</param>
	public SecondaryBankReaderBase ( ICommunicationManager commManager ) : base ( commManager )
	{
		///////////////////////////////////////////
		// Data Table Structure for ACTUAL POWER //
		///////////////////////////////////////////
		DataTable actualPowerData = new DataTable ( Utility.FeatureSet.EnergyMeter.ActualPowerConsumption );
		actualPowerData.Columns.Add ( FeatureSet.EnergyMeter.ActualPowerConsumption, typeof ( ulong ) );
		FeatureData.Add ( FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerData );
	}

	/// <summary>
	/// Clears the stored readings and queues a read of the actual power on the node.
	/// </summary>
	/// <param name="node">The node on which the feature is to be read.</param>
	internal void ReadActualPowerConsumption( NetworkLayout.NetworkNode node )
	{
		// Clearing before queuing means the table holds at most the reply of the latest read, not
		// rows from earlier reads.
		FeatureData [ FeatureSet.EnergyMeter.ActualPowerConsumption ].Clear ( );
		QueueAction ( ( ) => RequestActualPowerConsumptionBank ( node ), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Queued, node );
	}

	/// <summary>
	/// Reads the actual power.
	/// </summary>
	/// <param name="node">Node.</param>
	protected virtual void RequestActualPowerConsumptionBank( NetworkLayout.NetworkNode node )
	{
		ReadMemoryBank ( ( ushort ) MemoryAreas.Attribute,
						 ( byte ) attributeIndexes.instantaneous_power,
						 ( byte ) AttributeReadWrite.read,
			             ProcessActualPower,
			             node );
	}

	/// <summary>
	/// Processes the actual power.
	/// </summary>
	/// <param name="message">Message.</param>
	protected virtual void ProcessActualPower( CommunicationMessage message )
	{
		// Combines the first two bytes high byte first. For example, 0x01 and 0x2C give 300.
		Int32 actualPowerConsumption = ( message.Data [ 0 ] << 8 ) | message.Data [ 1 ];
		AddActualPowerConsumptionRow ( actualPowerConsumption );
	}

	/// <summary>
	/// Stores the actual power.
	/// </summary>
	/// <param name="actualPowerConsumption">Actual power.</param>
	protected void AddActualPowerConsumptionRow( Int32 actualPowerConsumption )
	{
		// The row value is converted to the column's ulong type when it is added.
		FeatureData [ FeatureSet.EnergyMeter.ActualPowerConsumption ].Rows.Add ( actualPowerConsumption );
	}
}
