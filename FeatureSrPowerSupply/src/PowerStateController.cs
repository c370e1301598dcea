/*
 * Sets and reads a power supply's enabled state through one memory bank on a network node. An
 * update reads from that bank, and the response handler turns one byte of the reply into a
 * boolean. Setting the state unlocks the bank, writes a state byte to it and locks it again. The
 * proxy and the base class both work through the communication manager passed to the constructor.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;

internal class PowerStateController : MemoryBankAccessor
{
    public PowerStateController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    /// <summary>
    /// Returns the list of memory banks used for communication by the device.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This is the only bank listed, and it is the same bank that the read and write below use.
        return new List<ushort>() { (ushort)MemoryBankConstants.lw(5) };
    }

    #region Power Supply Manager control methods
    #region Enable/Disable Processing
    protected override void PerformUpdateOperations(NetworkNode node)
    {
        // The read result is not returned here; it is delivered to the message-taking
        // ConfirmUpdateOperation callback.
        base.ReadMemoryBank((ushort)MemoryBankConstants.lw(5), (byte)MemoryBankConstants.lw(3), (byte)MemoryBankConstants.lw(0), new Action<CommunicationMessage>(ConfirmUpdateOperation), node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        byte enabled = message.Data[MemoryBankConstants.lw(2)];
        // The state counts as enabled only on an exact match with the constant; any other byte
        // value means disabled.
        bool isEnabled = (MemoryBankConstants.lw(0) == enabled);
        ConfirmUpdateOperation(isEnabled);
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        if (!on)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        // The enabled flag picks one of two constants, which is stored at a fixed index of the
        // buffer.
        int state = enabled ? MemoryBankConstants.lw(0) : MemoryBankConstants.lw(2);
        // The write sits between an unlock and a lock of the same bank, so keep that order when
        // changing the write.
        base.UnlockMemoryBank((ushort)MemoryBankConstants.lw(5), node);
        byte[] value = new byte[MemoryBankConstants.lw(0)];
        value[MemoryBankConstants.lw(2)] = (byte)state;
        base.WriteMemoryBank((ushort)MemoryBankConstants.lw(5), (byte)MemoryBankConstants.lw(3), value, node);
        base.LockMemoryBank((ushort)MemoryBankConstants.lw(5), node);
    }
    #endregion // Enable/Disable Processing
    #endregion // Power Supply Manager control methods
}
