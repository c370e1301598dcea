using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class SecondChannelController : ChannelControllerBase
{
	public SecondChannelController(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)BankConstants.lt(10) };
	}

	protected override void ReadFirstBank(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(11), (byte)BankConstants.lt(12), (byte)BankConstants.lt(0), INotifyMessageReceived_OnLoopAntennaDisconnectReceived, node);
	}

	protected override void ReadSecondBank(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(4), (byte)BankConstants.lt(0), HandleValueResponse, node);
	}

	protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkLayout.NetworkNode node)
	{
		var lockValue = (byte)(enabled ? BankConstants.lt(0) : BankConstants.lt(1));
		var data = new byte[BankConstants.lt(2)];
		data[BankConstants.lt(1)] = lockValue;
		data[BankConstants.lt(0)] = (byte)BankConstants.lt(13);
		WriteCommandEntry((ushort)BankConstants.lt(14), (byte)BankConstants.lt(0), data, node, BankConstants.lt(0) != 0);
	}

	protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
	{
		var data = new byte[BankConstants.lt(2)];
		data[BankConstants.lt(1)] = (byte)(value / TemperatureByteResponseConversionFactor);
		WriteCommandEntry((ushort)BankConstants.lt(14), (byte)BankConstants.lt(15), data, node, BankConstants.lt(0) != 0);
	}

	protected override void HandleFlagResponse(CommunicationMessage message)
	{
		var inField = (message.Data[BankConstants.lt(1)] & BankConstants.lt(0)) == BankConstants.lt(0);
		OnLoopAntennaConnected(inField);
	}

	protected override void HandleValueResponse(CommunicationMessage message)
	{
		var temperature = message.Data[BankConstants.lt(1)] * TemperatureByteResponseConversionFactor;
		OnTemperaturRead(temperature);
	}
}
