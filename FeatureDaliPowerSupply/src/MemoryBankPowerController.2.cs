/*
 * Reads and sets a device's enabled state through one memory bank. A read of that bank at a fixed
 * offset reports whether the device is enabled, and ApplyPowerSupplyState writes a flag byte at
 * the same offset, with the byte chosen by the requested state. The communication proxy built in
 * the constructor is used only on the not-enabled path.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankPowerController : MemoryBankDeviceBase
{
	public MemoryBankPowerController(ICommunicationManager commManager)
		: base(commManager)
	{
		_commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantLookup.au(4) };
	}

	protected override void OnIsDeviceEnabled(NetworkNode node)
	{
		// Reads the same bank and offset that ApplyPowerSupplyState writes, and passes the bool
		// overload as the result callback.
		ReadMemoryBank((ushort)ConstantLookup.au(4), (byte)ConstantLookup.au(3), (byte)ConstantLookup.au(0), OnIsDeviceEnabled, node);
	}

	protected override void ProcessMessageResponse(CommunicationMessage message)
	{
		byte val = message.Data[ConstantLookup.au(1)];
		// Enabled is reported only when the byte equals the value the enabled branch writes; any
		// other byte reads as disabled.
		OnIsDeviceEnabled(val == ConstantLookup.au(0));
	}

	protected override void ApplyPowerSupplyState(bool enabled, NetworkNode node)
	{
		if (!enabled)
		{
			_commInterfaceProxy.EnablePowerSupply(node);
		}

		if (enabled)
		{
			// The bank is unlocked before the write and locked again afterwards. The other branch
			// below unlocks and writes but does not lock again.
			UnlockMemoryBank((ushort)ConstantLookup.au(4), node);
			byte val = (byte)ConstantLookup.au(0);
			byte[] data = new byte[ConstantLookup.au(0)];
			data[ConstantLookup.au(1)] = val;
			WriteMemoryBank((ushort)ConstantLookup.au(4), (byte)ConstantLookup.au(3), data, node);
			LockMemoryBank((ushort)ConstantLookup.au(4), node);
		}
		else
		{
			UnlockMemoryBank((ushort)ConstantLookup.au(4), node);
			byte val2 = (byte)ConstantLookup.au(1);
			byte[] data2 = new byte[ConstantLookup.au(0)];
			data2[ConstantLookup.au(1)] = val2;
			WriteMemoryBank((ushort)ConstantLookup.au(4), (byte)ConstantLookup.au(3), data2, node);
		}
	}
}
