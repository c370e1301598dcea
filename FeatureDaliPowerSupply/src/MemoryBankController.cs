/*
 * Switches a device's power state by way of one memory bank, whose number comes from
 * Constants.kp(4). Reads of that bank go through ReadMemoryBank with cj as the handler. Status
 * messages are reduced to a bool and passed to cj. Writes unlock the bank, write one status byte
 * and lock it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using CommLayerInterface;

internal class MemoryBankController : MemoryBankDeviceBase
{
    public MemoryBankController(ICommunicationManager commManager):base(commManager)
    {
        // ApplyPowerState uses this proxy to call EnablePowerSupply.
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.kp(4) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.kp(4), (byte)Constants.kp(3), (byte)Constants.kp(0), cj, node);
    }

    protected override void ProcessStatusMessage(CommunicationMessage message)
    {
        byte newValue = message.Data[Constants.kp(1)];
        // ApplyPowerState writes Constants.kp(0) for enabled, so this comparison reads that same
        // encoding back.
        cj(newValue == Constants.kp(0));
    }

    protected override void ApplyPowerState(bool enabled, NetworkNode node)
    {
        bool allNodesState = !enabled;
        // The interface supply is switched on before the status is written, and only when disabling;
        // enabling makes no supply call.
        if (allNodesState)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        byte newValue = enabled ? (byte)Constants.kp(0) : (byte)Constants.kp(1);

        // The bank is unlocked before the write and locked after it.
        UnlockMemoryBank((ushort)Constants.kp(4), node);

        ushort address = (ushort)Constants.kp(4);
        ushort bank = (byte)Constants.kp(3);

        byte[] dataBuf = new byte[Constants.kp(0)];
        dataBuf[Constants.kp(1)] = newValue;

        WriteMemoryBank((ushort)address, (byte)bank, dataBuf, node);

        LockMemoryBank((ushort)Constants.kp(4), node);
    }
}
