using System;
using System.Collections.Generic;

using CommLayer;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using CommLayerInterface;

class PowerBankController : MemoryBankTaskBase
{
    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="commManager">Communication manager</param>
    public PowerBankController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    /// <summary>
    /// List of used memory banks
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is listed because it is the one that is read, unlocked, written and
        // locked below.
        return new List<ushort>() { (ushort)BankConstants.Value(5) };
    }

    /// <summary>
    /// Requests the power supply status
    /// </summary>
    /// <param name="node">Node to read from</param>
    protected override void ChangeSafetyConfigurationModeHelp(NetworkNode node)
    {
        // Reads the same bank and sub-device that ApplyPowerState writes, so the reported status
        // reflects the last written state.
        base.ReadMemoryBank((ushort)BankConstants.Value(5), (byte)BankConstants.Value(3),
            (byte)BankConstants.Value(0), new Action<CommunicationMessage>(OnPsuStatusReception), node);
    }

    /// <summary>
    /// Triggered on status
    /// </summary>
    /// <param name="message">Received status</param>
    protected override void HandleResponse(CommunicationMessage message)
    {
        byte status = message.Data[BankConstants.Value(2)];
        // The supply counts as OK only when the status byte equals BankConstants.Value(0); any
        // other value reports it as not OK.
        PowerSupplyChecked(status == BankConstants.Value(0));
    }

    /// <summary>
    /// Switches the power supply on or off
    /// </summary>
    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        bool on = enabled;
        if (!on)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }
        int state = on ? BankConstants.Value(0) : BankConstants.Value(2);

        // The write must stay between this unlock and the lock below; the bank is locked again
        // after every state change.
        base.UnlockMemoryBank((ushort)BankConstants.Value(5), node);

        var bank = BankConstants.Value(5);
        var subDevice = BankConstants.Value(3);
        var data = new byte[BankConstants.Value(0)];
        data[BankConstants.Value(2)] = (byte)state;
        base.WriteMemoryBank((ushort)bank, (byte)subDevice, data, node);

        base.LockMemoryBank((ushort)BankConstants.Value(5), node);
    }
}
