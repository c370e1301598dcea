/*
 * Stores and reads a power supply's enabled flag in a single memory bank through the base class's
 * bank helpers. The bank index in UsedMemoryBanks is the one that every read, unlock, write and
 * lock here uses. A read sends its reply to HandleMessage, which turns one status byte into an
 * enabled row. ApplyEnabledState chooses a byte for the requested state and writes it between an
 * unlock and a lock of that bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankWriter : PowerSupplyScript
{
    private readonly CommunicationInterfaceProxy _commInterfaceProxy;

    public MemoryBankWriter(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {(ushort) ArrayIndex.lw(5)};
    }

    protected override void PerformReadFromDevice(NetworkNode node)
    {
        // The reply is not returned here; it arrives later through the HandleMessage callback.
        ReadMemoryBank((ushort) ArrayIndex.lw(5), (byte) ArrayIndex.lw(3), (byte) ArrayIndex.lw(0), HandleMessage, node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        var status = message.Data[ArrayIndex.lw(2)];
        // This byte's index and compared value match what ApplyEnabledState writes for enabled, so
        // a read after a write reports the state that was set.
        AddEnabledRow(status == ArrayIndex.lw(0));
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        var on = enabled;
        if (!on)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        byte offdata;
        if (enabled)
        {
            offdata = (byte) ArrayIndex.lw(0);
        }
        else
        {
            offdata = (byte) ArrayIndex.lw(2);
        }

        // The write runs between UnlockMemoryBank and LockMemoryBank on the same bank.
        UnlockMemoryBank((ushort) ArrayIndex.lw(5), node);

        var pow_supply_mem_bank = (ushort) ArrayIndex.lw(5);
        var pow_supply_mem_loc = (byte) ArrayIndex.lw(3);
        var write_ps_data = new byte[ArrayIndex.lw(0)];
        write_ps_data[ArrayIndex.lw(2)] = offdata;
        WriteMemoryBank(pow_supply_mem_bank, pow_supply_mem_loc, write_ps_data, node);

        LockMemoryBank((ushort) ArrayIndex.lw(5), node);
    }
}
