/*
 * Two layered features keep device settings for a network node in named DataTables inside
 * FeatureData and move them through queued memory-bank reads and writes. Each Reload or Save
 * clears its table, then queues an action tagged with the table name and a Reading or Writing
 * status. Reads pass a callback that turns the reply bytes into one table row. Writes are wrapped
 * in an unlock and a lock of the same bank address. DimToOffFeature derives from
 * CurveSelectionFeature, so it carries both tables and the enabled-state overrides.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// The base constructor runs first, so the curve-selection table is registered before this class
/// adds its dim-to-off table.
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
	public DimToOffFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.DimToOffValues);
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
		FeatureData.Add(MinDimLevelOneToTenVolt.DimToOffValues, dataTable);
	}

	internal void ReloadDimToOff(NetworkNode node)
	{
		// Clearing before queueing removes stale rows while the read is pending;
		// StoreDimToOffReading adds the fresh row when the reply arrives.
		FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(delegate
		{
			RequestDimToOffRead(node);
		}, MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Reading, node);
	}

	internal void SaveDimToOff(byte[] values, NetworkNode node)
	{
		// The table is also cleared on save, so it stays empty after a write until the next
		// reload.
		FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(delegate
		{
			WriteDimToOffBank(values, node);
		}, MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Writing, node);
	}

	protected void RequestDimToOffRead(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(13), (byte)ParameterTable.oe(5), StoreDimToOffReading, node);
	}

	protected void WriteDimToOffBank(byte[] values, NetworkNode node)
	{
		// Unlock, write and lock run in this order on one bank address; values is passed on as
		// given, with no length check here.
		UnlockMemoryBank((ushort)ParameterTable.oe(11), node);
		WriteMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(13), values, node);
		LockMemoryBank((ushort)ParameterTable.oe(11), node);
	}

	protected void StoreDimToOffReading(CommunicationMessage message)
	{
		DataRowCollection rows = FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Rows;
		// rows.Add fills columns by position, so these slot indexes must line up with the column
		// order set in the constructor; one slot gets a bool from comparing a reply byte, the
		// others copy reply bytes unchanged.
		object[] values = new object[ParameterTable.oe(5)];
		values[ParameterTable.oe(2)] = message.Data[ParameterTable.oe(2)] == ParameterTable.oe(0);
		values[ParameterTable.oe(0)] = message.Data[ParameterTable.oe(0)];
		values[ParameterTable.oe(4)] = message.Data[ParameterTable.oe(4)];
		rows.Add(values);
	}
}
internal class CurveSelectionFeature : MinDimLevelEnabledFeature
{
	public CurveSelectionFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
		FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, dataTable);
	}

	internal void ReloadCurveSelection(NetworkNode node)
	{
		FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(delegate
		{
			RequestCurveSelectionRead(node);
		}, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Reading, node);
	}

	internal void SaveCurveSelection(byte curveSelection, NetworkNode node)
	{
		FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(delegate
		{
			WriteCurveSelectionBank(curveSelection, node);
		}, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Writing, node);
	}

	/// <summary>
	/// The enabled flag is read from a different offset of the same bank than the curve selection,
	/// and the reply goes to HandleEnabledReply.
	/// </summary>
	protected override void ReadEnabledState(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(15), (byte)ParameterTable.oe(0), HandleEnabledReply, node);
	}

	protected override void WriteEnabledState(bool enabled, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ParameterTable.oe(11), node);
		// Conversion.ToByte turns the flag into the byte that is written at the enabled offset.
		byte[] data = new byte[ParameterTable.oe(0)];
		data[ParameterTable.oe(2)] = Conversion.ToByte(enabled);
		WriteMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(15), data, node);
		LockMemoryBank((ushort)ParameterTable.oe(11), node);
	}

	protected void RequestCurveSelectionRead(NetworkNode node)
	{
		ReadMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(3), (byte)ParameterTable.oe(0), StoreCurveSelectionReading, node);
	}

	protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ParameterTable.oe(11), node);
		byte[] data = new byte[ParameterTable.oe(0)];
		data[ParameterTable.oe(2)] = curveSelection;
		WriteMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(3), data, node);
		LockMemoryBank((ushort)ParameterTable.oe(11), node);
	}

	protected override void HandleEnabledReply(CommunicationMessage message)
	{
		// fe receives the comparison result, not the raw reply byte.
		fe(message.Data[ParameterTable.oe(2)] == ParameterTable.oe(0));
	}

	protected void StoreCurveSelectionReading(CommunicationMessage message)
	{
		AddCurveSelectionRow(message.Data[ParameterTable.oe(2)]);
	}

	/// <summary>
	/// Nothing here removes earlier rows, so rows pile up if this runs again without a Clear first.
	/// </summary>
	protected void AddCurveSelectionRow(byte curveSelection)
	{
		DataRowCollection rows = FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows;
		object[] values = new object[ParameterTable.oe(0)];
		values[ParameterTable.oe(2)] = curveSelection;
		rows.Add(values);
	}
}
