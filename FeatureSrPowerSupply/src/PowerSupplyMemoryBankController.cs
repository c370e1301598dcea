/*
 * Works with a single memory bank on a power supply. A lock check reads the one-byte
 * ShaftPowerEnable value and reports the result through a callback, and a state change rewrites
 * that byte between an unlock and a relock.
 */
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer.InterfaceProxy;


class PowerSupplyMemoryBankController : ConfigureSrPowerSupplySequence
{
	public PowerSupplyMemoryBankController(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		_commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		List<ushort> memBankList = (new List<ushort> { (ushort)PowerSupplyRMemoryBanks.RecessedPowerSupply });
		return memBankList;
	}

	protected override void LockMemoryBank(NetworkNode node)
	{
		this.ReadMemoryBank((ushort)PowerSupplyRMemoryBanks.RecessedPowerSupply, (byte)PowerSupplyRMapAddress.ShaftPowerEnable, 1, CheckResponseByte, node);
	}

	protected override void CheckResponseByte(CommunicationMessage message)
	{
		byte myShaftPowerState = message.Data[0];
		// Only a byte of exactly 1 counts as reserved; 0 or any other value reports not reserved.
		bool isReserved = (myShaftPowerState == 1);
		this.NotifyLockMemoryBankResult(isReserved);
	}

	protected override void ApplyPowerSupplyState(bool enabled, NetworkNode node)
	{
		if (!enabled)
		{
			_commInterfaceProxy.EnablePowerSupply(node);
		}

		byte shaftPowerEnable = (byte)(enabled ? 1 : 0);
		// The byte is written between this unlock and a relock by the two-argument base
		// LockMemoryBank overload, not by the node-only override above, which only reads.
		this.UnlockMemoryBank((ushort)PowerSupplyRMemoryBanks.RecessedPowerSupply, node);
		this.WriteMemoryBank((ushort)PowerSupplyRMemoryBanks.RecessedPowerSupply, (byte)PowerSupplyRMapAddress.ShaftPowerEnable, new byte[] { shaftPowerEnable }, node);
		this.LockMemoryBank((ushort)PowerSupplyRMemoryBanks.RecessedPowerSupply, node);
	}
}
