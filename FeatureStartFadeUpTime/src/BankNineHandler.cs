using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class BankNineHandler : StartFadeUpTimeScriptBase
{
	public BankNineHandler(ICommunicationManager commManager) : base(commManager)
	{
	}
	
	public override List<UInt16> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConfigValues.Get(9) };
	}
	
	protected override void WriteToDevice(NetworkNode node)
	{
		ReadMemoryBank(
			(ushort)ConfigValues.Get(9),
			(byte)ConfigValues.Get(6),
			(byte)ConfigValues.Get(5),
			ProcessMessage,
			node);
	}
	
	protected override void OnValueWrite(int value, NetworkNode node)
	{
		byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
		Array.Reverse(data);
		byte[] empty = new byte[ConfigValues.Get(10)];
		empty[ConfigValues.Get(0)] = data[ConfigValues.Get(0)];
		empty[ConfigValues.Get(2)] = data[ConfigValues.Get(2)];
		WriteCommandEntry((ushort)ConfigValues.Get(11), (byte)ConfigValues.Get(12), empty, node, ConfigValues.Get(2) != 0);
	}

	protected override void ProcessMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;
		Array.Reverse(data);
		int value = BitConverter.ToUInt16(data, ConfigValues.Get(0));
		AddDataRow(value);
	}
}
