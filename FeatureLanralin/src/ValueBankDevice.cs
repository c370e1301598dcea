using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ValueBankDevice : BankDeviceBase
{
	public ValueBankDevice(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.ol(18) };
	}

	protected override void HandleByteMessage(CommunicationMessage message)
	{
		HandleBoolResponse((message.Data[ConstantLookup.ol(1)] == ConstantLookup.ol(0)) ? true : false);
	}

	protected override void ReadValueBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(19), (byte)ConstantLookup.ol(0), HandleResponse, node);
	}

	protected override void ReadConfiguredValue(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(8), (byte)ConstantLookup.ol(3), ParseByteWordMessage, node);
	}

	protected override void ApplyValueState(bool enabled, NetworkNode node)
	{
		byte value = (byte)(enabled ? ConstantLookup.ol(0) : ConstantLookup.ol(1));
		UnlockMemoryBank((ushort)ConstantLookup.ol(18), node);
		byte[] values = new byte[ConstantLookup.ol(0)];
		values[ConstantLookup.ol(1)] = value;
		WriteMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(19), values, node);
		LockMemoryBank((ushort)ConstantLookup.ol(18), node);
	}

	protected override void WriteByteValue(int value, NetworkNode node)
	{
		byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(bytes);
		}
		UnlockMemoryBank((ushort)ConstantLookup.ol(18), node);
		WriteMemoryBank((ushort)ConstantLookup.ol(18), (byte)ConstantLookup.ol(8), bytes, node);
		LockMemoryBank((ushort)ConstantLookup.ol(18), node);
	}

	protected override void ParseByteWordMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(data);
		}
		int value = BitConverter.ToUInt16(data, ConstantLookup.ol(1));
		HandleResponse(value);
	}
}
