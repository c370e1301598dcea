/*
 * Reads and writes an enabled flag kept as one byte at offset 8 of memory bank 0x0009, in place of
 * the base class's bank 0 read and command-entry write.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility.Helpers;
using Utility.Helpers.ThreadCollection;

class DataBankReader : StatusBankReader
{
	public DataBankReader(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { 0x0009 };
	}

	protected override void _GetEnabled(NetworkNode node)
	{
		base.ReadMemoryBank(0x0009, 8, 1, _OnReadResponse, node);
	}

	protected override void ApplyEnabledState(bool enabled, NetworkNode node)
	{
		byte enabledByte = (byte)(enabled ? 1 : 0);

		// The single-byte write sits between an unlock and a lock of the same bank.
		base.UnlockMemoryBank(0x0009, node);

		byte[] data = new byte[] { enabledByte };
		base.WriteMemoryBank(0x0009, 8, data, node);

		base.LockMemoryBank(0x0009, node);
	}

	protected override void InterpretResponse(CommunicationMessage message)
	{
		// Only exactly 0x01 means enabled, so 0x02 reads as false.
		bool enabled = message.Data[0] == 0x01;
		this._GetEnabledResult(enabled);
	}
}
