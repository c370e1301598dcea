using System.Collections.Generic;
using CommLayer;
using NetworkLayout;


internal class OutputLevelControl : MemoryBankFeature
{
	public OutputLevelControl(ICommunicationManager commManager) : base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)IntConstants.oi(9) };
	}

	protected override void ApplyLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		byte[] data = new byte[IntConstants.oi(12)];
		data[IntConstants.oi(2)] = (byte)(activeLevel >> IntConstants.oi(7) & IntConstants.oi(13));
		data[IntConstants.oi(0)] = (byte)(activeLevel & IntConstants.oi(13));
		data[IntConstants.oi(3)] = (byte)(inactiveLevel >> IntConstants.oi(7) & IntConstants.oi(13));
		data[IntConstants.oi(4)] = (byte)(inactiveLevel & IntConstants.oi(13));
		data[IntConstants.oi(1)] = (byte)polarity;
		base.UnlockMemoryBank((ushort)IntConstants.oi(9), node);
		base.WriteMemoryBank((ushort)IntConstants.oi(9), (byte)IntConstants.oi(1), data, node);
		base.LockMemoryBank((ushort)IntConstants.oi(9), node);
	}
}
