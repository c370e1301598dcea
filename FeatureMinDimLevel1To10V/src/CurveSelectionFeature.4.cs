/*
 * Reads and writes one curve-selection byte on a network node by queuing memory-bank operations,
 * and also supplies the enabled-flag read and write that the base class overrides. A queued read
 * puts its result in a one-column byte table stored in FeatureData under the CurveSelection key.
 * Each write is wrapped in unlock, write, lock on the same bank. Both queue methods clear the
 * table before queuing.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;
using Utility.FeatureSet;

internal class CurveSelectionFeature : DimLevelFeature
{
    public CurveSelectionFeature(ICommunicationManager commManager) : base(commManager)
	{
		DataTable dataTable = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
		dataTable.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
		base.FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, dataTable);
	}
	internal void QueueCurveSelectionRead(NetworkNode node)
	{
		// Clearing first means an earlier value cannot be mistaken for the result of this request.
		FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(delegate
		{
			ReadCurveSelection(node);
		}, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Read, node);
	}
	internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
	{
		FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
		QueueAction(delegate
		{
			WriteCurveSelection(curveSelection, node);
		}, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Write, node);
	}
	protected override void ReadEnabledBank(NetworkNode node)
	{
		// Reads one byte at offset qd(12) of bank qd(22), the same bank that holds the curve
		// selection at offset qd(10).
		ReadMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(12), 1, OnEnabledRead, node);
	}
    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
	{
		// The unlock must come before the write and the lock after it, so the bank is locked again
		// once the write is done.
		UnlockMemoryBank((ushort)ProtocolConstants.qd(22), node);
		WriteMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(12), new byte[1]
		{
				Conversion.ToByte(enabled)
		}, node);
		LockMemoryBank((ushort)ProtocolConstants.qd(22), node);
	}
	protected void ReadCurveSelection(NetworkNode node)
	{
		ReadMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(10), 1, ApplyCurveSelectionMessage, node);
	}
	protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ProtocolConstants.qd(22), node);
		WriteMemoryBank((ushort)ProtocolConstants.qd(22), (byte)ProtocolConstants.qd(10), new byte[1]
		{
				curveSelection
		}, node);
		LockMemoryBank((ushort)ProtocolConstants.qd(22), node);
	}
	protected override void OnEnabledRead(CommunicationMessage message)
	{
		// Only a byte equal to 1 counts as enabled; 0 and any other value, such as 2, give false.
		gk(message.Data[0] == 1);
	}
	protected void ApplyCurveSelectionMessage(CommunicationMessage message)
	{
		// Only the first byte of the reply is used, which matches the length of one requested in
		// ReadCurveSelection.
		AddCurveSelectionRow(message.Data[0]);
	}
    protected void AddCurveSelectionRow(byte curveSelection)
	{
		FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(new object[1]
		{
				curveSelection
		});
	}
}
