using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Writes the line levels and polarity of a node directly into its memory bank.
/// </summary>
internal class LevelBankWriter : SwitchDeviceBase
{
	public LevelBankWriter(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Returns what memory banks are used by the node in the event of a cutover to an new firmware.
	/// </summary>
	/// <returns></returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.oi(9) };
	}

	/// <summary>
	/// Sets the line levels and polarity for the specified node.
	/// </summary>
	/// <param name="activeLevel">The level at which a line is active.</param>
	/// <param name="inactiveLevel">The level at which a line is inactive.</param>
	/// <param name="polarity">The polarity.</param>
	/// <param name="node">The node to write the levels to.</param>
	protected override void WriteLevelConfig(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		byte[] payload = new byte[ConstantLookup.oi(12)];

		payload[ConstantLookup.oi(2)] = (byte)((activeLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(0)] = (byte)(activeLevel & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(3)] = (byte)((inactiveLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(4)] = (byte)(inactiveLevel & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(1)] = (byte)polarity;

		UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);

		WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(1), payload, node);

		LockMemoryBank((ushort)ConstantLookup.oi(9), node);
	}
}
