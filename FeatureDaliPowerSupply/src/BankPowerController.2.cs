using System;
using System.Collections.Generic;
using NetworkLayout;

using Utility;

using CommLayer.InterfaceProxy;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

internal class BankPowerController : MemoryBankClient
{
    public BankPowerController(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConfigValues.at(4) };
    }

    protected override void read(NetworkNode node)
    {
        base.ReadMemoryBank((UInt16)ConfigValues.at(4), (byte)ConfigValues.at(3), (byte)ConfigValues.at(0), ProcessReadResponse, node);
    }

    protected override void ProcessReadResponse(CommunicationMessage message)
    {
        // The enabled state is one byte compared against the same value that ApplyPowerState
        // writes for enabled.
        Byte response = message.Data[ConfigValues.at(1)]; // Create variable out of data.

        processResponse(response == ConfigValues.at(0));
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            // The interface supply is switched on before the bank write, and only when disabling,
            // so the bus keeps its power; enabling relies on the stored setting alone.
            _commInterfaceProxy.EnablePowerSupply(node);
        }
        var value = enabled ? ConfigValues.at(0) : ConfigValues.at(1);
        // The bank is unlocked before the write and locked again after it; the write is expected
        // to fail while the bank stays locked, so keep this order.
        base.UnlockMemoryBank((UInt16)ConfigValues.at(4), node);
        var data = new Byte[ConfigValues.at(0)]; data[ConfigValues.at(1)] = (Byte)value; base.WriteMemoryBank((UInt16)ConfigValues.at(4), (byte)ConfigValues.at(3), data, node);
        base.LockMemoryBank((UInt16)ConfigValues.at(4), node);
    }
}
