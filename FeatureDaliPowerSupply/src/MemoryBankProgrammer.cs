/*
 * Reads and writes a power-supply on/off value held in one memory bank of a network node. A status
 * request reads that bank and passes HandlePowerSupplyStatus as the callback, and a received reply
 * is turned into a bool. Setting the value unlocks the bank, writes it, then locks the bank again.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class MemoryBankProgrammer : MemoryBankDeviceBase
{
    public MemoryBankProgrammer(ICommunicationManager commManager) : base(commManager)
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // The kp(4) bank listed here is the one every read, unlock, write and lock below uses.
        var usedMemoryBanks = new List<ushort>
        {
            (ushort)ProtocolConstants.kp(4)
        };

        return usedMemoryBanks;
    }

    protected override void RequestPowerSupplyOnOffResp(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.kp(4), (byte)ProtocolConstants.kp(3),
            (byte)ProtocolConstants.kp(0), HandlePowerSupplyStatus, node);
    }

    protected override void ReceivePowerSupplyOnOffResp(CommunicationMessage message)
    {
        var receivedPowerStatus = message.Data[ProtocolConstants.kp(1)];

        // kp(0) counts as on, the same value SetPowerSupplyOnOff writes when enabling.
        var powerSupplyOn = receivedPowerStatus == ProtocolConstants.kp(0);
        HandlePowerSupplyStatus(powerSupplyOn);
    }

    protected override void SetPowerSupplyOnOff(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        var powerValue = enabled ? ProtocolConstants.kp(0) : ProtocolConstants.kp(1);

        // The write only sits between this unlock and the lock after it, at the bank and offset
        // the status read uses.
        UnlockMemoryBank((ushort)ProtocolConstants.kp(4), node);

        var valuePosition = ProtocolConstants.kp(4);
        var offset = ProtocolConstants.kp(3);

        var messageData = new byte[ProtocolConstants.kp(0)];
        messageData[ProtocolConstants.kp(1)] = (byte)powerValue;

        WriteMemoryBank((ushort)valuePosition, (byte)offset, messageData, node);

        LockMemoryBank((ushort)ProtocolConstants.kp(4), node);
    }
}
