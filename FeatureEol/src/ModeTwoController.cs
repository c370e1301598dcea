using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class ModeTwoController : MemoryBankDevice
{
	public ModeTwoController(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)BankConstants.lt(10)
		};
	}

	protected override void ReadStatusBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(11), (byte)BankConstants.lt(12), (byte)BankConstants.lt(0), new Action<CommunicationMessage>(dd), node);
	}

	protected override void ReadValueBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(4), (byte)BankConstants.lt(0), new Action<CommunicationMessage>(OnValueReceived), node);
	}

	protected override void WriteStatusBank(bool enabled, NetworkNode node)
	{
		byte data = (byte)(enabled ? BankConstants.lt(0) : BankConstants.lt(1));
		byte[] array = new byte[BankConstants.lt(2)];
		array[BankConstants.lt(1)] = data;
		array[BankConstants.lt(0)] = (byte)BankConstants.lt(13);
		WriteCommandEntry((ushort)BankConstants.lt(14), (byte)BankConstants.lt(0), array, node, BankConstants.lt(0) != 0);
	}

	protected override void WriteValueBank(int value, NetworkNode node)
	{
		byte[] array = new byte[BankConstants.lt(2)];
		array[BankConstants.lt(1)] = (byte)(value / pb);
		WriteCommandEntry((ushort)BankConstants.lt(14), (byte)BankConstants.lt(15), array, node, BankConstants.lt(0) != 0);
	}

	protected override void OnStatusReceived(CommunicationMessage message)
	{
		bool value = (message.Data[BankConstants.lt(1)] & BankConstants.lt(0)) == BankConstants.lt(0);
		dd(value);
	}

	protected override void OnValueReceived(CommunicationMessage message)
	{
		int value = message.Data[BankConstants.lt(1)] * pb;
		dd(value);
	}
}
