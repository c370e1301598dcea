/*
 * Adds two one-byte unit readings, for consumed energy and for its total. Each reading has its own
 * signed-byte table in FeatureData. Each Request method empties its table and queues a bank read
 * through QueueAction. The reply callback reads the first data byte as signed and appends it as a
 * row. Both reads pass the same first and third arguments to ReadMemoryBank and differ only in the
 * second argument and the callback.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

class UnitEnergyReader : PowerMeterReader
{
	public UnitEnergyReader(ICommunicationManager commManager)
		: base( commManager )
	{
		DataTable unitOfEnergyConsumed = new DataTable( FeatureSet.EnergyMeter.UnitOfEnergyConsumed );
		DataTable unitOfEnergyConsumedTotal = new DataTable( FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal );

		// The sbyte column type matches the signed values the callbacks add, so rows keep the
		// received sign.
		unitOfEnergyConsumed.Columns.Add( FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof( sbyte ) );
		unitOfEnergyConsumedTotal.Columns.Add( FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof( sbyte ) );

		FeatureData.Add( FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed );
		FeatureData.Add( FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal );
	}

	internal void RequestUnitConsumed(NetworkNode node)
	{
		// Emptied before queuing, so the table only gains the row from this request's reply.
		FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

		QueueAction( () => ReadUnitConsumedBank( node ), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.ReadInProgress, node );
	}

	internal void RequestUnitConsumedTotal(NetworkNode node)
	{
		// Same pattern as RequestUnitConsumed, but for the total table and its own bank read.
		FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

		QueueAction( () => ReadUnitConsumedTotalBank( node ), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.ReadInProgress, node );
	}

	protected virtual void ReadUnitConsumedBank(NetworkNode node)
	{
		ReadMemoryBank
		(
			( ushort )ConstantPool.pp( 6 ),
			( byte )ConstantPool.pp( 15 ),
			( byte )ConstantPool.pp( 1 ),
			OnUnitConsumedReceived,
			node
		);
	}

	protected virtual void ReadUnitConsumedTotalBank(NetworkNode node)
	{
		ReadMemoryBank
		(
			( ushort )ConstantPool.pp( 6 ),
			( byte )ConstantPool.pp( 16 ),
			( byte )ConstantPool.pp( 1 ),
			OnUnitConsumedTotalReceived,
			node
		);
	}

	protected virtual void OnUnitConsumedReceived(CommunicationMessage message)
	{
		// The cast treats the byte as signed in the default unchecked context, so values above 127
		// turn negative. For example, 0xFE becomes -2 and 0x03 stays 3.
		sbyte unitOfEnergyConsumed = ( sbyte )message.Data[ConstantPool.pp( 0 )];

		AddUnitConsumedRow( unitOfEnergyConsumed );
	}

	protected virtual void OnUnitConsumedTotalReceived(CommunicationMessage message)
	{
		// Decoded the same way as the consumed unit, so 0x80 here yields -128.
		sbyte unitOfEnergyConsumedTotal = ( sbyte )message.Data[ConstantPool.pp( 0 )];

		AddUnitConsumedTotalRow( unitOfEnergyConsumedTotal );
	}


	protected void AddUnitConsumedRow(sbyte unitOfEnergyConsumed)
	{
		FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add( unitOfEnergyConsumed );
	}

	protected void AddUnitConsumedTotalRow(sbyte unitOfEnergyConsumedTotal)
	{
		FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add( unitOfEnergyConsumedTotal );
	}
}
