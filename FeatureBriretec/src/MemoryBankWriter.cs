/*
 * Changes only how settings are stored: the value and enabled flag go straight into memory bank 5,
 * which is unlocked before the write and locked after it.
 */
using System;

internal class MemoryBankWriter : MemoryBankReader
{
	public MemoryBankWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void BuildSettingsCommands(bool enabled, int value, NetworkLayout.NetworkNode node)
	{
		byte[] array = new byte[2];
		array[1] = Convert.ToByte(enabled);
		array[0] = (byte)value;
		// Nothing is reversed here, so the value comes first and true with 3 gives [3, 1].
		byte[] array2 = array;
		base.UnlockMemoryBank(5, node);
		base.WriteMemoryBank(5, 4, array2, node);
		base.LockMemoryBank(5, node);
	}
}
