/*
 * Keeps a dim-to-off table (enabled flag, fade-on time, fade-off time) that mirrors three
 * consecutive bytes of the minimum dimming level memory bank, starting at the dim-to-off address.
 * Refresh and write requests clear the table and then queue the memory bank operation. A read
 * fills one row through StoreDimToOffRow when the reply arrives. A write unlocks the bank, writes,
 * and then relocks it.
 */
using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


/// <summary>
/// Dim to off commands for the MinDimLevel1To10V feature.
/// Contains the commands and the data table that is filled when data is returned.
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
	#region Constructor

	public DimToOffFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable datatable;

		#region DimToOffValues DataTable

		datatable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

		datatable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
		datatable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
		datatable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));

		this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, datatable);

		#endregion
	}

	#endregion

	#region MinDimLevelOneToTenVolt Commands
	
	internal void RefreshDimToOff(NetworkNode node)
	{
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(() => ReadDimToOff(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.READ, node);
	}

	/// <summary>
	/// The whole array is written from the dim-to-off address, in column order: enabled, fade on,
	/// fade off.
	/// </summary>
	internal void QueueDimToOffWrite(Byte[] values, NetworkNode node)
	{
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(() => WriteDimToOff(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.WRITE, node);
	}

	protected void ReadDimToOff(NetworkNode node)
	{
		// Three bytes, one for each column in the table.
		ReadMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
						MemoryBankConstants.DIM_TO_OFF_ENERGY_SAVING_MODE_ENABLED, 3,
						StoreDimToOffRow, node);
	}

	protected void WriteDimToOff(Byte[] values, NetworkNode node)
	{
		UnlockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
		WriteMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
						MemoryBankConstants.DIM_TO_OFF_ENERGY_SAVING_MODE_ENABLED, values, node);
		LockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
	}

	protected void StoreDimToOffRow(CommunicationMessage message)
	{
		DataRowCollection values = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;
		// Enabled is true only when the first byte equals TRUE; any other value counts as false.
		values.Add(new object[] { (message.Data[MemoryBankConstants.INDEX_ZERO_DATA] == MemoryBankConstants.TRUE), message.Data[MemoryBankConstants.NEXT_INDEX_DATA], message.Data[MemoryBankConstants.NEXT_NEXT_INDEX_DATA] });
	}

	#endregion
}
