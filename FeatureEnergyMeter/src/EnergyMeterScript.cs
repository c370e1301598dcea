/*
 * Two abstract feature scripts keep meter readings in named DataTables inside FeatureData. Each
 * constructor registers its tables, so they exist before any request method indexes them by the
 * same FeatureSet key. A request method clears its table at once and then queues a read on the
 * node through QueueAction. The subclass supplies the read and the message handlers, and the rows
 * come back through the protected add methods.
 */
using System;
using System.Data;

using CommLayerInterface;

using CommLayer;

using FeatureGenerics;
using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

/// <summary>
/// Holds two one-column ulong tables, one for consumed energy and one for total consumed energy,
/// each named and keyed by the same FeatureSet constant.
/// </summary>
abstract class EnergyMeterScript: FeatureScript
{
	#region Constructors

	protected EnergyMeterScript( ICommunicationManager commManager ) : base( commManager )
	{
		//create the data table
		DataTable energyConsumedTotalTable = new DataTable( FeatureSet.EnergyMeter.EnergyConsumedTotal );

		//add columns
		energyConsumedTotalTable.Columns.Add( FeatureSet.EnergyMeter.EnergyConsumedTotal, typeof( ulong ) );

		//add the table to data
		FeatureData.Add( FeatureSet.EnergyMeter.EnergyConsumedTotal, energyConsumedTotalTable );

		//create the data table
		DataTable energyConsumedTable = new DataTable( FeatureSet.EnergyMeter.EnergyConsumed );

		//add columns
		energyConsumedTable.Columns.Add( FeatureSet.EnergyMeter.EnergyConsumed, typeof( ulong ) );

		//add the table to data
		FeatureData.Add( FeatureSet.EnergyMeter.EnergyConsumed, energyConsumedTable );
	}

	#endregion

	#region Script Interface

	/// <summary>
	/// The table is cleared when the read is queued, not when it runs, so until the queued read
	/// stores a row the table stays empty.
	/// </summary>
	internal void RequestEnergyConsumed( NetworkNode node )
	{
		//clear the data
		this.FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Clear();

		// The lambda captures the node, so the queued action reads from the node that was passed
		// in here.
		QueueAction( () => ReadEnergyConsumed( node ),
			FeatureSet.EnergyMeter.EnergyConsumed, ReadWriteStatus.Read, node);
	}

	internal void RequestEnergyConsumedTotal( NetworkNode node )
	{
		//clear the data
		this.FeatureData[FeatureSet.EnergyMeter.EnergyConsumedTotal].Clear();

		QueueAction( () => ReadEnergyConsumedTotal( node ),
			FeatureSet.EnergyMeter.EnergyConsumedTotal, ReadWriteStatus.Read, node );
	}

	/// <summary>
	/// Clears and fills the same EnergyConsumed table as RequestEnergyConsumed, but queues the
	/// secondary read under ReadWriteStatus.Write.
	/// </summary>
	internal void RefreshEnergyConsumed( NetworkNode node )
	{
		//clear the data
		this.FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Clear();

		QueueAction( () => ReadEnergyConsumedSecondary( node ),
			FeatureSet.EnergyMeter.EnergyConsumed, ReadWriteStatus.Write, node );
	}

	/// <summary>
	/// Each call appends a new row, so a second value before the next clear leaves two rows in the
	/// table.
	/// </summary>
	protected void AddEnergyConsumedRow( ulong energyConsumedValue)
	{
		//store the value
		FeatureData[FeatureSet.EnergyMeter.EnergyConsumed].Rows.Add( new object[] { energyConsumedValue } );
	}

	protected void AddEnergyConsumedTotalRow(ulong energyConsumedTotalValue)
	{
		//store the value
		FeatureData[ FeatureSet.EnergyMeter.EnergyConsumedTotal ].Rows.Add( new object[] {energyConsumedTotalValue});
	}
	#endregion

	#region Abstract Methods

	#region Process Requests

	protected abstract void ReadEnergyConsumed( NetworkNode node );

	protected abstract void ReadEnergyConsumedTotal( NetworkNode node );

	protected abstract void ReadEnergyConsumedSecondary( NetworkNode node );

	#endregion

	#region Process Messages

	/// <summary>
	/// These handlers are declared here, but nothing in this class calls them; subclasses decide
	/// when they run.
	/// </summary>
	protected abstract void HandleEnergyConsumedMessage( CommunicationMessage message );

	protected abstract void HandleEnergyConsumedTotalMessage( CommunicationMessage message );

	#endregion

	#endregion
}

abstract class EnergyValuesScript : FeatureScript
{
	/// <summary>
	/// The table goes into FeatureData before its columns are added, which works because
	/// FeatureData holds that same DataTable object.
	/// </summary>
	protected EnergyValuesScript(ICommunicationManager commManager) : base(commManager)
	{
		//create the data table
		DataTable scaleFactors = new DataTable(FeatureSet.EnergyMeter.Values);

		//add the table to data
		FeatureData.Add(FeatureSet.EnergyMeter.Values, scaleFactors);

		//add columns
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActiveEnergy, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyResettable, typeof(UInt64));
		// Unit columns are SByte, the type GetMultiplier and GetUnitSymbol take, while value
		// columns are UInt64.
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.UnitForPower, typeof(SByte));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActivePower, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.UnitForEnergy, typeof(SByte));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.UnitForEnergyResettable, typeof(SByte));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ApparentEnergy, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ApparentEnergyResettable, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ApparentPower, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyLoadside, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActiveEnergyLoadsideResettable, typeof(UInt64));
		scaleFactors.Columns.Add(FeatureSet.EnergyMeter.ActivePowerLoadside, typeof(UInt64));
	}

	#region Script Interface
	/// <summary>
	/// Clears every row of the Values table before queuing the read, as the energy requests do.
	/// </summary>
	public void RequestValues(NetworkNode node)
	{
		//clear the data
		this.FeatureData[FeatureSet.EnergyMeter.Values].Clear();

		QueueAction(() => this.ReadValues(node),
			FeatureSet.EnergyMeter.Values, ReadWriteStatus.Read, node);
	}
	#endregion

	#region Abstract Methods

	protected abstract void ReadValues(NetworkNode node);

	protected abstract void HandleValuesMessage(CommunicationMessage message);



	#endregion
}
