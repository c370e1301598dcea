/*
 * Reads and writes a power-supply enable flag held in one memory bank of a network node, using the
 * base accessor's read, write, unlock and lock calls. Reads pass OnStatusRead as the callback, and
 * the response handler decodes one reply byte. The setter writes that same byte position with the
 * matching encoding.
 */
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility;

/// <summary>
/// DALI power supply
/// </summary>
class PowerSupplyController : MemoryBankAccessor
{
    public PowerSupplyController(ICommunicationManager commManager)
        : base(commManager)
    {
        _commInterfaceProxy = new CommLayer.InterfaceProxy.CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Lists only the bank that the read and write calls below use.
        return new List<ushort>() { (ushort)ProtocolConstants.kp(4) };
    }

    
    protected override void SendReadMessage(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.kp(4),
                        (byte)ProtocolConstants.kp(3),
                        (byte)ProtocolConstants.kp(0),
                        OnStatusRead,
                        node);
        
    }

    
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        byte enabled = message.Data[ProtocolConstants.kp(1)];
        // The flag counts as enabled only when the byte equals the constant the setter writes for
        // enabled.
        OnStatusRead(enabled == ProtocolConstants.kp(0));
    }
    
    protected override void SetPowerSupply(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        int value = enabled ? ProtocolConstants.kp(0) : ProtocolConstants.kp(1);

        // The write sits between an unlock and a lock of the same bank, so the bank ends up locked
        // again.
        UnlockMemoryBank((ushort)ProtocolConstants.kp(4), node);

        byte[] data = new byte[ProtocolConstants.kp(0)];
        data[ProtocolConstants.kp(1)] = (byte)value;
        WriteMemoryBank((ushort)ProtocolConstants.kp(4),
                        (byte)ProtocolConstants.kp(3),
                        data,
                        node);

        LockMemoryBank((ushort)ProtocolConstants.kp(4), node);
    }
}
