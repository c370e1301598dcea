/*
 * Reads one memory bank from a network node, turns one byte of the reply into an enabled flag, and
 * writes a state value back to that bank between an unlock and a lock.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using CommLayer.InterfaceProxy;

internal class PowerSupplyController : MemoryBankDevice
{
    public PowerSupplyController(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
    }
   public override List<ushort> UsedMemoryBanks()
    { 
        return new List<ushort> { (ushort) DeviceConstants.kp(4)};
    }

    protected override void Start(NetworkNode node)
    {
        // ProcessReply is passed as the callback for this read.
        ReadMemoryBank((ushort)DeviceConstants.kp(4), (byte)DeviceConstants.kp(3), (byte)DeviceConstants.kp(0), ProcessReply, node);
    }
    protected override void ProcessReply(CommunicationMessage message)
    {
        var response = message.Data[DeviceConstants.kp(1)];
        // The flag is true only when the chosen reply byte equals kp(0).
        SetPowerEnabled(response == DeviceConstants.kp(0));
    }
   
    protected override void SetPowerEnabled(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            // Called only when disabling, before the bank write.
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        var stateValue = enabled ? DeviceConstants.kp(0) : DeviceConstants.kp(1);
        // The write happens only while the bank is unlocked.
        UnlockMemoryBank((ushort)DeviceConstants.kp(4), node);
        var array = new byte[DeviceConstants.kp(0)];
        array[DeviceConstants.kp(1)] = (byte)stateValue;
        WriteMemoryBank((ushort)DeviceConstants.kp(4), (byte)DeviceConstants.kp(3), array, node);
        LockMemoryBank((ushort)DeviceConstants.kp(4), node);
    }
}
