using Utility;
using System;
using System.Collections.Generic;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Writes level settings to the level configuration memory bank of a node.
/// </summary>
internal class LevelBankDriver : DeviceCommandBase
{
	public LevelBankDriver(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Returns the memory banks used by this driver.
	/// </summary>
	public override List<UInt16> UsedMemoryBanks()
	{
		List<UInt16>  _ = new List<UInt16>() { (UInt16)IntConstants.oi(9) };
		return _;
	}

	/// <summary>
	/// Writes the active level, in-active level and polarity to the memory bank.
	/// </summary>
	protected override void ApplyLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkLayout.NetworkNode node)
	{
		Byte[] commandEntry =
			new Byte[IntConstants.oi(12)];

		// Insert the active level.
			commandEntry[IntConstants.oi(0)] =
				(Byte)((activeLevel) & IntConstants.oi(13));
				
		
		// Insert the in-active level.
			commandEntry[IntConstants.oi(4)] =
				(Byte)((inactiveLevel) & IntConstants.oi(13));
	
		
		// Insert the polarity.
			commandEntry[IntConstants.oi(1)] =
				(Byte)(polarity);
	
		
		// Insert the active level MSB.
			commandEntry[IntConstants.oi(2)] =
				(Byte)(((activeLevel) >> IntConstants.oi(7)) &
						IntConstants.oi(13));
	
		
		// Insert the in-active level MSB.
			commandEntry[IntConstants.oi(3)] =
				(Byte)((((inactiveLevel) >> IntConstants.oi(7)) &
						IntConstants.oi(13)));
	
		
		// Unlock the page for writing.
		UnlockMemoryBank((UInt16)IntConstants.oi(9), node);

		// Write the page.
		WriteMemoryBank((UInt16)IntConstants.oi(9), (Byte)IntConstants.oi(1),
						commandEntry, node);

		// Lock the page again.
		LockMemoryBank((UInt16)IntConstants.oi(9), node);
	}
}
