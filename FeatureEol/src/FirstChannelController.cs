using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class FirstChannelController : ChannelControllerBase
{
	public FirstChannelController(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)BankConstants.lt(6), (ushort)BankConstants.lt(7) };
	}

	protected override void ReadFirstBank(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(6), (byte)BankConstants.lt(8), (byte)BankConstants.lt(0), INotifyMessageReceived_OnLoopAntennaDisconnectReceived, node);
	}

	protected override void ReadSecondBank(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(7), (byte)BankConstants.lt(9), (byte)BankConstants.lt(0), HandleValueResponse, node);
	}

	protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkLayout.NetworkNode node)
	{
		var lockValue = (byte)(enabled ? BankConstants.lt(0) : BankConstants.lt(1));
		var data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = lockValue;
		UnlockMemoryBank((ushort)BankConstants.lt(6), node);
		WriteMemoryBank((ushort)BankConstants.lt(6), (byte)BankConstants.lt(8), data, node);
		LockMemoryBank((ushort)BankConstants.lt(6), node);
	}

	protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
	{
		var data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = (byte)(value / TemperatureByteResponseConversionFactor);
		UnlockMemoryBank((ushort)BankConstants.lt(7), node);
		WriteMemoryBank((ushort)BankConstants.lt(7), (byte)BankConstants.lt(9), data, node);
		LockMemoryBank((ushort)BankConstants.lt(7), node);
	}

	protected override void HandleFlagResponse(CommunicationMessage message)
	{
		var status = message.Data[BankConstants.lt(1)] == BankConstants.lt(0);
		OnLoopAntennaConnected(status);
	}

	protected override void HandleValueResponse(CommunicationMessage message)
	{
		var temperature = message.Data[BankConstants.lt(1)] * TemperatureByteResponseConversionFactor;
		OnTemperaturRead(temperature);
	}
}
