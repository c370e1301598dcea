/*
 * Gets an enabled state by reading one byte at offset 3 of bank 0, but sets it by sending a
 * three-byte command entry under EN_CL instead of writing that bank.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility.Helpers;
using Utility.Helpers.ThreadCollection;

class StatusBankReader : MemoryBankCommandBase
{
	public StatusBankReader(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>();
	}

	protected override void _GetEnabled(NetworkNode node)
	{
		base.ReadMemoryBank(0, 3, 1, _OnReadResponse, node);
	}

	protected override void ApplyEnabledState(bool enabled, NetworkNode node)
	{
		byte enabledByte = (byte)(enabled ? 1 : 0);

		byte[] data = new byte[] { enabledByte, 0x03, 0x00 };
		base.WriteCommandEntry((ushort)CodedLightGroup.Entry.EN_CL, 0x01, data, node, true);
	}

	protected override void InterpretResponse(CommunicationMessage message)
	{
		// Only bit 0x02 of the byte is tested, so 0x03 gives true and 0x01 gives false.
		this._GetEnabledResult((message.Data[0] & 0x02) > 0x00);
	}
}
