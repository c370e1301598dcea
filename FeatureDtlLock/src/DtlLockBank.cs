/*
 * Reads and writes a node's lock-state byte in memory bank 4, storing each value read as a feature
 * data row.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DtlLockBank : global::MemoryBankAccess
{
	internal DtlLockBank(ICommunicationManager manager)
		: base(manager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { 4 };
	}

	protected override void RequestLockState(NetworkNode node)
	{
		ReadMemoryBank(4, 3, 1, OnLockStateRead, node);
	}

	protected override void ApplyLockCommand(byte value, NetworkNode node)
	{
		byte[] array = new byte[1];
		array[0] = value;
		// Bank 4 is unlocked just for the write and relocked afterwards, so it is left locked.
		UnlockMemoryBank(4, node);
		WriteMemoryBank(4, 3, array, node);
		LockMemoryBank(4, node);
	}

	private void OnLockStateRead(CommunicationMessage message)
	{
		// Only the first reply byte is kept.
		base.FeatureData[FeatureSet.DtlLock.Enabled].Rows.Add(message.Data[0]);
	}
}
