/*
 * Specializes the status-bank reader to work on one memory bank: it reports that bank as its only
 * used bank, reads it, writes a state byte to it between unlocking and locking it, and turns a
 * reply into a bool by comparing one data byte.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LockableBankReader : StatusBankReader
{
	public LockableBankReader(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)ProtocolConstants.kq(7)
		};
	}

	protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ProtocolConstants.kq(7), (byte)ProtocolConstants.kq(8), (byte)ProtocolConstants.kq(0), ck, node);
	}

	protected override void ApplyBankState(bool enabled, NetworkNode node)
	{
		byte state = (byte)(enabled ? ProtocolConstants.kq(0) : ProtocolConstants.kq(1));
		// The write is bracketed by unlock and lock on the same bank, so the bank is left locked
		// again after its state changes.
		base.UnlockMemoryBank((ushort)ProtocolConstants.kq(7), node);
		byte[] data = new byte[ProtocolConstants.kq(0)];
		data[ProtocolConstants.kq(1)] = state;
		base.WriteMemoryBank((ushort)ProtocolConstants.kq(7), (byte)ProtocolConstants.kq(8), data, node);
		base.LockMemoryBank((ushort)ProtocolConstants.kq(7), node);
	}

	protected override void HandleReply(CommunicationMessage message)
	{
		// A reply counts as true only when that byte equals the value written for the enabled
		// state above.
		bool flag = message.Data[ProtocolConstants.kq(1)] == ProtocolConstants.kq(0);
		ck(flag);
	}
}
