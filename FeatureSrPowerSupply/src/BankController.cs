/*
 * Switches a node's power-supply setting stored in one memory bank, using base-class read, unlock,
 * write and lock calls. CheckReply tests the byte that ConfigureBank writes. ConfigureBank unlocks
 * the bank, writes one byte, then locks it again.
 */
using System;
using System.Collections.Generic;

internal class BankController : f
{
    public BankController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
    }

    /// <summary>
    /// The list holds only the bank that this class reads and writes.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>()
        {
            (ushort)MemoryMap.lw(5)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryMap.lw(5), (byte)MemoryMap.lw(3), (byte)MemoryMap.lw(0), new Action<CommLayerInterface.CommunicationMessage>(dc), node);
    }

    protected override void CheckReply(CommLayerInterface.CommunicationMessage message)
    {
        // Same offset that ConfigureBank writes the setting into.
        byte powerLevel = message.Data[MemoryMap.lw(2)];
        // True when the byte holds the value ConfigureBank writes for enabled.
        this.dc(powerLevel == MemoryMap.lw(0));
    }

    protected override void ConfigureBank(bool enabled, NetworkLayout.NetworkNode node)
    {
        if (!enabled)
        {
            // When disabling, this proxy call runs before the bank is written.
            this._commInterfaceProxy.EnablePowerSupply(node);
        }

        int value = enabled ? MemoryMap.lw(0) : MemoryMap.lw(2);

        base.UnlockMemoryBank((ushort)MemoryMap.lw(5), node);

        // Unset bytes stay zero, so only the setting byte carries data.
        byte[] array = new byte[MemoryMap.lw(0)];
        array[MemoryMap.lw(2)] = (byte)value;
        base.WriteMemoryBank((ushort)MemoryMap.lw(5), (byte)MemoryMap.lw(3), array, node);

        base.LockMemoryBank((ushort)MemoryMap.lw(5), node);
    }
}
