/*
 * Reads and writes one memory bank of a network node to report and change its power-supply state.
 * A read goes through ReadMemoryBank with PowerSupplyEnabledRead as its callback, and
 * ProcessReadResponse turns one data byte into the flag passed to PowerSupplyEnabledGotten. A
 * write unlocks the bank, writes one value and locks it again, in that order.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class MemoryBankController : MemoryBankDeviceBase
{
    public MemoryBankController(ICommunicationManager commManager) : base(commManager)
    {
        // Built on the same manager given to the base class, and used only by ApplyPowerState.
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)IndexedConstants.kp(4) };
    }

    protected override void GetPowerSupplyEnabledImpl(NetworkNode node)
    {
        ReadMemoryBank((ushort)IndexedConstants.kp(4), (byte)IndexedConstants.kp(3), (byte)IndexedConstants.kp(0), new Action<CommunicationMessage>(PowerSupplyEnabledRead), node);
    }

    protected override void ProcessReadResponse(CommunicationMessage message)
    {
        var powerSupplyOn = message.Data[IndexedConstants.kp(1)];

        // The state counts as enabled when the byte matches the same constant that ApplyPowerState
        // writes for enabled, so a write followed by a read agrees.
        PowerSupplyEnabledGotten(powerSupplyOn == IndexedConstants.kp(0));
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        // Only when disabling, the proxy's EnablePowerSupply call runs first, before the bank
        // write.
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        int powerSupplyValue = enabled ? IndexedConstants.kp(0) : IndexedConstants.kp(1);

        // The bank is unlocked before the write and locked again after it.
        UnlockMemoryBank((ushort)IndexedConstants.kp(4), node);

        var memData = new byte[IndexedConstants.kp(0)];
        memData[IndexedConstants.kp(1)] = (byte)powerSupplyValue;
        WriteMemoryBank((ushort)IndexedConstants.kp(4), (byte)IndexedConstants.kp(3), memData, node);

        LockMemoryBank((ushort)IndexedConstants.kp(4), node);
    }
}
