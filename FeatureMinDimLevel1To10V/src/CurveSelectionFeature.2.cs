/*
 * Holds the curve selection in a one-column byte table, read and written as one byte of a memory
 * bank whose enabled flag sits at another offset. Each request empties the table and then queues
 * the bank operation through QueueAction. The read callback appends the received byte as a row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;


using Utility;

internal class CurveSelectionFeature : EnabledFeature
{		
	public CurveSelectionFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		System.Data.DataTable curveTable = new System.Data.DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
		curveTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
		FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveTable);
	}

	internal void ReloadCurveSelection(NetworkNode node)
	{
		// Emptied first so no stale row remains until OnCurveSelectionRead appends the fresh byte.
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(() => ReadCurveSelectionBank(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantTable.Get(13), node);
	}

	internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
	{
		// The write adds no row, so the table stays empty until a later reload reads the value
		// back.
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(() => WriteCurveSelectionBank(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, (ReadWriteStatus)ConstantTable.Get(10), node);
	}

	protected override void RequestEnabledBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(12), (byte)1, OnEnabledBankRead, node);
	}

	protected override void WriteEnabledBank(bool enabled, NetworkNode node)
	{
		// Unlock, write and lock all target the same bank, in this order.
		UnlockMemoryBank((ushort)ConstantTable.Get(22), node);
		WriteMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(12), new byte[1] { Utility.Conversion.ToByte(enabled) }, node);
		LockMemoryBank((ushort)ConstantTable.Get(22), node);
	}

	protected void ReadCurveSelectionBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(10), (byte)1, OnCurveSelectionRead, node);
	}

	protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node) 
	{
		UnlockMemoryBank((ushort)ConstantTable.Get(22), node);
		WriteMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(10), new byte[1] { curveSelection }, node);
		LockMemoryBank((ushort)ConstantTable.Get(22), node);
	}

	protected override void OnEnabledBankRead(CommunicationMessage message)
	{
		// Only a byte of exactly 1 counts as enabled, so 0 and 2 both show as disabled.
		DisplayDimToOffEnabled(message.Data[0] == 1);
	}

	protected void OnCurveSelectionRead(CommunicationMessage message)
	{           
        // Only the first byte of the one-byte read is used.
        AddCurveSelectionRow(message.Data[0]);
	}

    protected void AddCurveSelectionRow(byte curveSelection)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(curveSelection);
    }
}
