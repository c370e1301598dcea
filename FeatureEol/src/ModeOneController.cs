using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class ModeOneController : MemoryBankDevice
{
	public ModeOneController(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)BankConstants.lt(6),
			(ushort)BankConstants.lt(7)
		};
	}

	protected override void ReadStatusBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(6), (byte)BankConstants.lt(8), (byte)BankConstants.lt(0), new Action<CommunicationMessage>(dd), node);
	}

	protected override void ReadValueBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(7), (byte)BankConstants.lt(9), (byte)BankConstants.lt(0), new Action<CommunicationMessage>(OnValueReceived), node);
	}

	protected override void WriteStatusBank(bool enabled, NetworkNode node)
	{
		byte data = (byte)(enabled ? BankConstants.lt(0) : BankConstants.lt(1));
		byte[] array = new byte[BankConstants.lt(0)];
		array[BankConstants.lt(1)] = data;
		UnlockMemoryBank((ushort)BankConstants.lt(6), node);
		WriteMemoryBank((ushort)BankConstants.lt(6), (byte)BankConstants.lt(8), array, node);
		LockMemoryBank((ushort)BankConstants.lt(6), node);
	}

	protected override void WriteValueBank(int value, NetworkNode node)
	{
		byte[] array = new byte[BankConstants.lt(0)];
		array[BankConstants.lt(1)] = (byte)(value / pb);
		UnlockMemoryBank((ushort)BankConstants.lt(7), node);
		WriteMemoryBank((ushort)BankConstants.lt(7), (byte)BankConstants.lt(9), array, node);
		LockMemoryBank((ushort)BankConstants.lt(7), node);
	}

	protected override void OnStatusReceived(CommunicationMessage message)
	{
		bool value = message.Data[BankConstants.lt(1)] == BankConstants.lt(0);
		dd(value);
	}

	protected override void OnValueReceived(CommunicationMessage message)
	{
		int value = message.Data[BankConstants.lt(1)] * pb;
		dd(value);
	}
}
