/*
 * Keeps fast-fade settings read from a node's min-dim memory bank in a two-column table registered
 * in FeatureData. Read and write requests go through QueueAction, so the bank access runs later as
 * a queued delegate. A read appends one row per reply through AppendFastFadeValueRow, while a
 * write unlocks, writes and relocks the bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FastFadeFeature : DimToOffFeature
{
	protected static ushort MinDimLevelMemoryBank
	{
		get { return (ushort)CodeTable.qd(22); }
	}

	protected static byte MinDimReadAddress
	{
		get { return (byte)CodeTable.qd(26); }
	}

	protected static byte MinDimWriteAddress
	{
		get { return (byte)CodeTable.qd(25); }
	}

	protected static byte ReadLength
	{
		get { return (byte)CodeTable.qd(13); }
	}

	protected static byte MinDimReadLength
	{
		get { return (byte)CodeTable.qd(14); }
	}

	protected static ReadWriteStatus ReadStatus
	{
		get { return (ReadWriteStatus)CodeTable.qd(13); }
	}

	protected static ReadWriteStatus WriteStatus
	{
		get { return (ReadWriteStatus)CodeTable.qd(10); }
	}

	public FastFadeFeature(ICommunicationManager commManager)
		: base(commManager)
	{
		var table = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);
		table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
		table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
		FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, table);
	}

	#region fastfade
	internal void ReadFastFadeValues(NetworkNode node)
	{
		// The table is cleared first because each reply appends a row; otherwise rows from an
		// earlier read would stay.
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
		QueueAction(() => ReadFastFadeBank(node), FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, ReadStatus, node);
	}

	internal void WriteFastFadeValues(byte[] values, NetworkNode node)
	{
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
		QueueAction(() => WriteFastFadeBank(values, node), FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
		            WriteStatus, node);
	}

	protected void ReadFastFadeBank(NetworkNode node)
	{
		ReadMemoryBank(MinDimLevelMemoryBank, MinDimReadAddress, ReadLength, AppendFastFadeValueRow, node);
	}

	protected void WriteFastFadeBank(byte[] values, NetworkNode node)
	{
		// Unlock, write and lock run inside one queued action, so the bank is locked again right
		// after the bytes are written.
		UnlockMemoryBank(MinDimLevelMemoryBank, node);

		WriteMemoryBank(MinDimLevelMemoryBank, MinDimReadAddress, values, node);

		LockMemoryBank(MinDimLevelMemoryBank, node);
	}

	protected void AppendFastFadeValueRow(CommunicationMessage message)
	{
		var row = new object[CodeTable.qd(13)];
		// The flag slot becomes true only when this data byte equals the looked-up value; the
		// other slot takes the raw byte for the int column.
		row[CodeTable.qd(9)] = message.Data[CodeTable.qd(9)] == CodeTable.qd(7);
		row[CodeTable.qd(7)] = message.Data[CodeTable.qd(7)];
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Rows.Add(row);
	}
	#endregion
}
