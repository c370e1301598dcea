using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ExtendedChannelController : SecondChannelController
{
	public ExtendedChannelController(ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void ReadFirstBank(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(16), (byte)BankConstants.lt(0), INotifyMessageReceived_OnLoopAntennaDisconnectReceived, node);
	}

	protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkLayout.NetworkNode node)
	{
		var data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = (byte)((enabled ? 1 : 0) == 1 ? BankConstants.lt(0) : BankConstants.lt(1));
		UnlockMemoryBank((ushort)BankConstants.lt(10), node);
		WriteMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(16), data, node);
		LockMemoryBank((ushort)BankConstants.lt(10), node);
	}

	protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
	{
		var data = new byte[BankConstants.lt(0)];
		data[BankConstants.lt(1)] = (byte)(value / TemperatureByteResponseConversionFactor);
		UnlockMemoryBank((ushort)BankConstants.lt(10), node);
		WriteMemoryBank((ushort)BankConstants.lt(10), (byte)BankConstants.lt(4), data, node);
		LockMemoryBank((ushort)BankConstants.lt(10), node);
	}
}
