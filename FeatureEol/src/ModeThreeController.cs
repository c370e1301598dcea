using System;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class ModeThreeController : ModeTwoController
{
	public ModeThreeController(ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void ReadStatusBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(16), (byte)BankConstants.lt(0), new Action<CommunicationMessage>(dd), node);
	}

	protected override void WriteStatusBank(bool enabled, NetworkNode node)
	{
		byte[] data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = (byte)(enabled ? BankConstants.lt(0) : BankConstants.lt(1));
		UnlockMemoryBank((ushort)BankConstants.lt(10), node);
		WriteMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(16), data, node);
		LockMemoryBank((ushort)BankConstants.lt(10), node);
	}

	protected override void WriteValueBank(int value, NetworkNode node)
	{
		byte[] data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = (byte)(value / pb);
		UnlockMemoryBank((ushort)BankConstants.lt(10), node);
		WriteMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(4), data, node);
		LockMemoryBank((ushort)BankConstants.lt(10), node);
	}
}
