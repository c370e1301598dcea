/*
 * Reads one value from a single memory bank for each node and adds it as a row to the DtlLock
 * Enabled feature table, and writes a byte back to that same bank between unlock and lock calls.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class DtlLockBankAccessor : g
{
	internal DtlLockBankAccessor(ICommunicationManager manager) : base(manager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)bk.lj(4) };
	}

	protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
	{
		// The read result arrives through OnEnabledRead rather than as a return value.
		ReadMemoryBank((ushort)bk.lj(4), (byte)bk.lj(3), (byte)bk.lj(1), OnEnabledRead, node);
	}

	protected override void HandleBankValue(byte value, NetworkNode node)
	{
		byte[] array = new byte[bk.lj(1)];
		
		array[bk.lj(0)] = value;
		// The bank is unlocked before the write and locked again afterward.
		UnlockMemoryBank((ushort)bk.lj(4), node);
		WriteMemoryBank((ushort)bk.lj(4), (byte)bk.lj(3), array, node);
		LockMemoryBank((ushort)bk.lj(4), node);
	}

	private void OnEnabledRead(CommunicationMessage message)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.DtlLock.Enabled].Rows;
		object[] values = new object[bk.lj(1)];
		// One byte of the reply becomes the single value of the new row.
		values[bk.lj(0)] = message.Data[bk.lj(0)];
		rows.Add(values);
	}
}
