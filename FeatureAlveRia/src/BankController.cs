/*
 * Reads and writes a 16-bit value in one memory bank of a network node, stored big-endian. A write
 * unlocks the bank, writes the value and then locks the bank again. On little-endian hosts, read
 * replies are byte-reversed before decoding.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class BankController : BankAccessBase
{
	public BankController(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{(ushort)ConstantSource.le(4)};
	}

	protected override void ReadTime(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.le(4), (byte)ConstantSource.le(3), (byte)ConstantSource.le(2), new Action<CommunicationMessage>(Value_Received), node);
	}

	protected override void WriteValueToBank(int value, NetworkNode node)
	{
		// Convert.ToUInt16 throws an OverflowException for values outside 0 to 65535, for example
		// 70000.
		byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
		if (BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		// Unlock, write and lock run in this order, so the bank is locked again after each write.
		UnlockMemoryBank((ushort)ConstantSource.le(4), node);
		WriteMemoryBank((ushort)ConstantSource.le(4), (byte)ConstantSource.le(3), bytes, node);
		LockMemoryBank((ushort)ConstantSource.le(4), node);
	}

	protected override void HandleReadResponse(CommunicationMessage message)
	{
		byte[] bytes = message.Data;
		if (BitConverter.IsLittleEndian)
			Array.Reverse(bytes);
		Value_Received(BitConverter.ToUInt16(bytes, ConstantSource.le(1)));
	}
}
