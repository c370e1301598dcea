/*
 * Memory-bank device that claims no banks of its own, reads a status bank, and sets state through
 * a command entry rather than a bank write. It reduces a reply to a bool by masking one data byte.
 * LockableBankReader overrides each of these steps.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class StatusBankReader : MemoryBankDevice
{
	public StatusBankReader(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>();
	}

	protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ProtocolConstants.kq(4), (byte)ProtocolConstants.kq(5), (byte)ProtocolConstants.kq(0), ck, node);
	}

	protected override void ApplyBankState(bool enabled, NetworkNode node)
	{
		byte state = (byte)(enabled ? ProtocolConstants.kq(0) : ProtocolConstants.kq(1));
		// The command payload carries the state byte and a second fixed byte at separate indices.
		byte[] array = new byte[ProtocolConstants.kq(2)];
		array[ProtocolConstants.kq(1)] = state;
		array[ProtocolConstants.kq(0)] = (byte)ProtocolConstants.kq(2);
		base.WriteCommandEntry((ushort)ProtocolConstants.kq(6), (byte)ProtocolConstants.kq(0), array, node, ProtocolConstants.kq(0) != 0);
	}

	protected override void HandleReply(CommunicationMessage message)
	{
		// Only the masked bits count: the result is true when they exceed the value used for the
		// disabled state.
		ck((message.Data[ProtocolConstants.kq(1)] & ProtocolConstants.kq(3)) > ProtocolConstants.kq(1));
	}
}
