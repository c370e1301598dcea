/*
 * Extends the curve-selection feature with a three-byte dim-to-off record kept in the same memory
 * bank at offset qd(8). A queued read fills a table with columns for the enabled flag, fade-on
 * time and fade-off time. A queued write sends the caller's bytes between an unlock and a lock of
 * that bank.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;
using Utility.FeatureSet;

internal class DimToOffFeature : CurveSelectionFeature
{
	protected void ReadDimToOffBank(NetworkNode node)
	{
		// Requests three bytes, which AddDimToOffRow maps one to one onto the table's three
		// columns.
		ReadMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(8), 3, AddDimToOffRow, node);
	}
    protected void WriteDimToOffBank(byte[] values, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ProtocolConstants.qd(22), node);
		// The caller's array is written from offset qd(8) as given, so a later read maps it back
		// only if its order is enabled, fade-on, fade-off.
		WriteMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(8), values, node);
		LockMemoryBank((ushort)ProtocolConstants.qd(22), node);
    }
    public DimToOffFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.DimToOffValues);
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
		base.FeatureData.Add(MinDimLevelOneToTenVolt.DimToOffValues, dataTable);
	}
	internal void QueueDimToOffRead(NetworkNode node)
	{
		FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(delegate
		{
			ReadDimToOffBank(node);
		}, MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Read, node);
	}
	internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
	{
		FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
		QueueAction(delegate
		{
			WriteDimToOffBank(values, node);
		}, MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Write, node);
	}
    protected void AddDimToOffRow(CommunicationMessage message)
	{
		// For example, reply bytes 1, 20, 5 give the row (true, 20, 5), and a first byte of 0 or 2
		// gives false.
		FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(new object[3]
		{
				(message.Data[0] == 1),
				message.Data[1],
				message.Data[2]
		});
	}
}
