/*
 * Reads and writes one memory bank to control a node's power-supply state. A read reports whether
 * one state byte equals a table constant. A write puts the opposite mapping of that flag into the
 * same byte position, between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using CommLayer.InterfaceProxy;

internal class MemoryBankPowerController : BankAccessBase
{
    public MemoryBankPowerController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    private static ushort MemoryBankID
    {
        get { return (ushort)ConstantTable.kp(4); }
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { MemoryBankID };
    }

    protected override void OnReadMiniPSUManagementState(NetworkNode node)
    {
    	ReadMemoryBank(MemoryBankID, (byte)ConstantTable.kp(3), (byte)ConstantTable.kp(0), cj, node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        Byte rawState = message.Data[ConstantTable.kp(1)];
        // The flag is true only when the byte at index kp(1) equals kp(0), which mirrors the
        // mapping used when writing.
        cj(rawState == ConstantTable.kp(0)); 
    }

    protected override void ApplyPowerState(Boolean enabled, NetworkNode node)
    {
    	// Only when disabling does the proxy call run, and it runs before the bank is touched.
    	if (!enabled)
    	{
    		_commInterfaceProxy.EnablePowerSupply(node);
    	}

    	Byte state = (Byte)(enabled ? ConstantTable.kp(0) : ConstantTable.kp(1));
    	// The write sits between unlock and lock, so this order must be kept.
    	UnlockMemoryBank(MemoryBankID, node);

    	// Index kp(1) must fall inside the kp(0)-sized buffer.
    	byte[] data = new Byte[ConstantTable.kp(0)];
    	data[ConstantTable.kp(1)] = state;
    	WriteMemoryBank(MemoryBankID, (byte)ConstantTable.kp(3), data, node);
    	LockMemoryBank(MemoryBankID, node);
    }
}
