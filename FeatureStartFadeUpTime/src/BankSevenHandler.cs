using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class BankSevenHandler : StartFadeUpTimeScriptBase
{
	public BankSevenHandler(ICommunicationManager commManager) : base(commManager)
	{
	}
	
	public override List<UInt16> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)ConfigValues.Get(7)
		};
	}
	
	protected override void WriteToDevice(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.Get(7), (byte)ConfigValues.Get(8), (byte)ConfigValues.Get(5), ProcessMessage, node);
	}
	
	protected override void OnValueWrite(int value, NetworkNode node)
	{
		byte[] answer = BitConverter.GetBytes(Convert.ToUInt16(value));
		Array.Reverse(answer);
		UnlockMemoryBank((ushort)ConfigValues.Get(7), node);
		WriteMemoryBank((ushort)ConfigValues.Get(7), (byte)ConfigValues.Get(8), answer, node);
		LockMemoryBank((ushort)ConfigValues.Get(7), node);
	}

	protected override void ProcessMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;
		Array.Reverse(data);
		int value = BitConverter.ToUInt16(data, ConfigValues.Get(0));
		AddDataRow(value);
	}
}
