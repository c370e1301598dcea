/*
 * Reads a flag and a value from memory bank 5 of a node through reply callbacks, and sends the
 * enabled state and value back as a two-byte command entry.
 */
using System;
using System.Collections.Generic;

internal class MemoryBankReader : ActiveFeatureBase
{
	public MemoryBankReader(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			5
		};
	}

	protected override void ReadFlagBank(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank(5, 4, 0, OnFlagReceived, node);
	}

	protected override void OnFlagReceived(CommLayerInterface.CommunicationMessage message)
	{
		// Only the byte at index 1 is read, and a zero there counts as success.
		byte b = message.Data[1];
		LoadSucceed(b == 0);
	}

	protected override void ReadValueBank(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank(5, 6, 0, OnValueReceived, node);
	}

	protected override void OnValueReceived(CommLayerInterface.CommunicationMessage message)
	{
		byte b = message.Data[1];
		SaveSucceed((int)b);
	}

	protected override void BuildSettingsCommands(bool enabled, int value, NetworkLayout.NetworkNode node)
	{
		byte[] array = new byte[2];
		array[1] = Convert.ToByte(enabled);
		// The cast keeps only the low byte, so a value of 300 becomes 44.
		array[0] = (byte)value;
		byte[] array2 = array;
		// Reversing puts the enabled byte first, so true and 3 give [1, 3].
		Array.Reverse(array2);
		base.WriteCommandEntry(7, 8, array2, node, false);
	}
}
