/*
 * Adds a second table to the curve-selection feature, holding the dim-to-off flag and the fade on
 * and fade off times. These are read as three consecutive bytes of the same memory bank. Reload
 * and write requests empty the table and queue the bank operation, and the read callback turns the
 * three bytes into one row.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using System.Data;

using Utility;

internal class DimToOffFeature : CurveSelectionFeature
{
	public DimToOffFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable table = new DataTable(Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
		table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
		table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
		table.Columns.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
		FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, table);
	}

	internal void ReloadDimToOff(NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(() => ReadDimToOffBank(node), Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantTable.Get(13), node);
	}

	internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
	{
		// The write adds no row, so the table stays empty until the next ReloadDimToOff.
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(() => WriteDimToOffBank(values, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, (ReadWriteStatus)ConstantTable.Get(10), node);
	}

	protected void ReadDimToOffBank(NetworkNode node)
	{
		// Requests three bytes so AddDimToOffRow can index Data[0] to Data[2], which match the
		// three columns in the order the constructor adds them.
		ReadMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(8), (byte)3, AddDimToOffRow, node);
	}

	protected void WriteDimToOffBank(byte[] values, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.Get(22), node);
		WriteMemoryBank((ushort)ConstantTable.Get(22), (byte)ConstantTable.Get(8), values, node);
		LockMemoryBank((ushort)ConstantTable.Get(22), node);
	}

	protected void AddDimToOffRow(CommunicationMessage message)
	{
		// For example, data bytes 1, 20, 30 give the row true, 20, 30, and a first byte of 2 gives
		// false.
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(
						(message.Data[0] == 1),                // 0 = Disabled; 1 = Enabled
						message.Data[1],                // Fade On Time 
						message.Data[2]);               // Fade Off Time 
	}
}
