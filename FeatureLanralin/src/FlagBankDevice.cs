using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FlagBankDevice : BankDeviceBase
{
	public FlagBankDevice(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.ol(7) };
	}

	protected override void HandleEnableMessage(CommunicationMessage message)
	{
		HandleBoolResponse((BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1)) == ConstantLookup.ol(2) ? 1 : 0) == ConstantLookup.ol(1));
	}

	protected override void ReadFlagBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), HandleResponse, node);
	}

	protected override void ParseWordMessage(CommunicationMessage message)
	{
		int status = BitConverter.ToUInt16(message.Data, ConstantLookup.ol(1));
		HandleResponse(status);
	}

	protected override void ReadConfiguredValue(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), ParseWordMessage, node);
	}

	protected override void ApplyEnabledState(bool enabled, NetworkNode node)
	{
		byte[] values = new byte[ConstantLookup.ol(3)];
		if (!enabled)
		{
			values[ConstantLookup.ol(1)] = (byte)ConstantLookup.ol(17);
			values[ConstantLookup.ol(0)] = (byte)ConstantLookup.ol(17);
		}
		UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
		WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), values, node);
		LockMemoryBank((ushort)ConstantLookup.ol(7), node);
	}

	protected override void WriteValue(int value, NetworkNode node)
	{
		byte[] bytes = Conversion.ToLittleEndianByteArray((ushort)value);
		UnlockMemoryBank((ushort)ConstantLookup.ol(7), node);
		WriteMemoryBank((ushort)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), bytes, node);
		LockMemoryBank((ushort)ConstantLookup.ol(7), node);
	}
}
