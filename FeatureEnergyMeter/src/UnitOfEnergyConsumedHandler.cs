using System;
using System.Data;

using CommLayer;
using CommLayerInterface;

using Utility;


/// <summary>
/// Adds two multiplier tables next to those of the base class. Each has its own read, request,
/// reply handler and row method, so neither read touches the other's table.
/// </summary>
internal class UnitOfEnergyConsumedHandler : SecondaryEnergyCounterBankReader
{
	public UnitOfEnergyConsumedHandler( ICommunicationManager commManager ) :
		base ( commManager )
	{
		///////////////////////////////////////////////////////
		// Data Table Structure for UNIT OF ENERGY CONSUMED //
		///////////////////////////////////////////////////////
		DataTable unitOfEnergyConsumedData = new DataTable ( Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed );
		// The column is signed because the reply byte is stored as an sbyte and a unit multiplier
		// can be negative.
		unitOfEnergyConsumedData.Columns.Add ( FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof ( sbyte ) );
		FeatureData.Add ( FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumedData );

		DataTable unitOfEnergyConsumedTotal = new DataTable ( Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal );
		unitOfEnergyConsumedTotal.Columns.Add ( FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof ( sbyte ) );
		FeatureData.Add ( FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal );
	}

	/// <summary>
	/// Clears the stored readings and queues a read of the unit of energy consumed on the node.
	/// </summary>
	/// <param name="node">The node on which the feature is to be read.</param>
	internal void ReadUnitOfEnergyConsumed( NetworkLayout.NetworkNode node )
	{
		// Only this feature's table is cleared. The total table keeps its last reading until its
		// own read runs.
		FeatureData [ FeatureSet.EnergyMeter.UnitOfEnergyConsumed ].Clear ( );
		QueueAction( ( ) => RequestUnitOfEnergyConsumedBank( node ), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Queued, node );
	}

	/// <summary>
	/// Clears the stored readings and queues a read of the unit of energy consumed total on the node.
	/// </summary>
	/// <param name="node">The node on which the feature is to be read.</param>
	internal void ReadUnitOfEnergyConsumedTotal( NetworkLayout.NetworkNode node )
	{
		FeatureData [ FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal ].Clear ( );
		QueueAction( ( ) => RequestUnitOfEnergyConsumedTotalBank( node ), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Queued, node );
	}

	/// <summary>
	/// Reads the unit of energy consumed.
	/// </summary>
	/// <param name="node">Node.</param>
	protected virtual void RequestUnitOfEnergyConsumedBank( NetworkLayout.NetworkNode node )
	{
		ReadMemoryBank ( ( ushort ) MemoryAreas.Attribute,
						 ( byte ) attributeIndexes.current_unit_multiplier,
						 ( byte ) AttributeReadWrite.read,
			             HandleUnitOfEnergyConsumedReply,
			             node );
	}

	/// <summary>
	/// Reads the unit of energy consumed total.
	/// </summary>
	/// <param name="node">Node.</param>
	protected virtual void RequestUnitOfEnergyConsumedTotalBank( NetworkLayout.NetworkNode node )
	{
		// Differs from the consumed-energy request only in the attribute index and the reply
		// handler. Pairing the wrong handler would store the value in the other table.
		ReadMemoryBank ( ( ushort ) MemoryAreas.Attribute,
		                 ( byte ) attributeIndexes.total_unit_multiplier,
		                 ( byte ) AttributeReadWrite.read,
		                 HandleUnitOfEnergyConsumedTotalReply,
		                 node );
	}

	/// <summary>
	/// Processes the unit of energy consumed.
	/// </summary>
	/// <param name="message">Message.</param>
	protected virtual void HandleUnitOfEnergyConsumedReply( CommunicationMessage message )
	{
		// Only the first byte is used. The cast reads it as two's complement, so 0xFD becomes -3
		// and 0x02 stays 2.
		SByte unitOfEnergyConsumed = ( SByte ) message.Data [ 0 ];
		AddUnitOfEnergyConsumedRow ( unitOfEnergyConsumed );
	}

	/// <summary>
	/// Processes the unit of energy consumed total.
	/// </summary>
	/// <param name="message">Message.</param>
	protected virtual void HandleUnitOfEnergyConsumedTotalReply( CommunicationMessage message )
	{
		// Uses the same signed one-byte decoding as the consumed-energy reply.
		SByte unitOfEnergyConsumedTotal = ( SByte ) message.Data [ 0 ];
		AddUnitOfEnergyConsumedTotalRow ( unitOfEnergyConsumedTotal );
	}

	/// <summary>
	/// Stores the unit of energy consumed.
	/// </summary>
	/// <param name="unitOfEnergyConsumed">Unit of energy consumed.</param>
	protected void AddUnitOfEnergyConsumedRow( SByte unitOfEnergyConsumed )
	{
		FeatureData [ FeatureSet.EnergyMeter.UnitOfEnergyConsumed ].Rows.Add ( unitOfEnergyConsumed );
	}

	/// <summary>
	/// Stores the unit of energy consumed total.
	/// </summary>
	/// <param name="unitOfEnergyConsumedTotal">Unit of energy consumed total.</param>
	protected void AddUnitOfEnergyConsumedTotalRow( SByte unitOfEnergyConsumedTotal )
	{
		FeatureData [ FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal ].Rows.Add ( unitOfEnergyConsumedTotal );
	}
}
