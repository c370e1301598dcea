/*
 * Queries and sets a power state on a network node through one memory bank. A read request carries
 * dc, and the response handler passes dc the result of comparing one response byte. A write
 * unlocks the bank, writes a small buffer and locks it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankController : MemoryBankDeviceBase {
    public MemoryBankController(ICommunicationManager commManager) : base(commManager) {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    /// <summary>
    /// Reports the same bank index that the read and write paths below use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {
            (ushort) ConstantLookup.lw(5)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node) {
        int index = ConstantLookup.lw(5);
        int offset = ConstantLookup.lw(3);
        int posn = ConstantLookup.lw(0);
        ReadMemoryBank((ushort) index, (byte) offset, (byte) posn, dc, node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        byte num = message.Data[ConstantLookup.lw(2)];
        // The byte at index lw(2) is compared with lw(0).
        dc(@num == ConstantLookup.lw(0));
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node) {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }
        int value = enabled ? ConstantLookup.lw(0) : ConstantLookup.lw(2);
        // The write is bracketed by an unlock and a lock of the same bank.
        base.UnlockMemoryBank((ushort)ConstantLookup.lw(5), node);
        int bank = ConstantLookup.lw(5);
        int offset = ConstantLookup.lw(3);
        // Only element lw(2) is set, so any other elements stay zero.
        byte[] numArray = new byte[ConstantLookup.lw(0)];
        numArray[ConstantLookup.lw(2)] = (byte) value;
        base.WriteMemoryBank((ushort) bank, (byte) offset, numArray, node);
        base.LockMemoryBank((ushort)ConstantLookup.lw(5), node);
    }
}
