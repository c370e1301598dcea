using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal partial class StatusBankDevice : BankDeviceBase
{
	public StatusBankDevice(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.ol(7) };
	}

	protected override void HandleStatusMessage(CommunicationMessage message)
	{
		if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(8))
		{
			_enabledValue = message.Data[ConstantLookup.ol(1)] == ConstantLookup.ol(3);
		}
		else if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(9))
		{
			int value = BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1));
			HandleBoolResponse(_enabledValue ? ConstantLookup.ol(0) != 0 : value == ConstantLookup.ol(2));
		}
	}

	protected override void ReadStatusBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), (byte)ConstantLookup.ol(0), HandleResponse, node);
		ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), HandleResponse, node);
	}

	protected override void ReadConfiguredValue(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), ParseWordPayload, node);
	}

	protected override void ApplyStatusState(bool enabled, NetworkNode node)
	{
		byte value = (byte)(enabled ? ConstantLookup.ol(3) : ConstantLookup.ol(1));
		UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
		byte[] values = new byte[ConstantLookup.ol(0)];
		values[ConstantLookup.ol(1)] = value;
		WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), values, node);
		LockMemoryBank((ushort)ConstantLookup.ol(7), node);
	}

	protected override void WriteStatusValue(int value, NetworkNode node)
	{
		byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(bytes);
		}
		UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
		WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), bytes, node);
		LockMemoryBank((ushort)ConstantLookup.ol(7), node);
	}

	protected override void ParseWordPayload(CommunicationMessage message)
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
