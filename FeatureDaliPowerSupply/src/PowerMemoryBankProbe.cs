/*
 * Reads and sets whether a node's power supply is in the receiver state, using one memory bank.
 * SendCheckReceivedMessages reads from ApplicationControllerBank at PowerSupplyAddress.
 * HandleReadResponse reports through OnPowerSupplyCheckReceived whether the byte at
 * ConfigByteIndex equals PowerSupplyReceiver. ApplyPowerSupplyState writes the chosen state back
 * between an unlock and a lock of that bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class PowerMemoryBankProbe : MemoryBankOperationBase
{
    /// <summary>
    /// UsedMemoryBanks reports this bank, and every read, unlock, write and lock here uses it.
    /// </summary>
    private static ushort ApplicationControllerBank
    {
        get { return (ushort)be.kp(4); }
    }

    private static byte PowerSupplyAddress
    {
        get { return (byte)be.kp(3); }
    }

    private static byte ConfigByte
    {
        get { return (byte)be.kp(0); }
    }

    private static int ConfigByteIndex
    {
        get { return be.kp(1); }
    }

    /// <summary>
    /// Each pair calls be.kp with the same argument: this one with ConfigByte, and
    /// PowerSupplyDisabled with ConfigByteIndex.
    /// </summary>
    private static int PowerSupplyReceiver
    {
        get { return be.kp(0); }
    }

    private static int PowerSupplyDisabled
    {
        get { return be.kp(1); }
    }

    public PowerMemoryBankProbe(ICommunicationManager commManager) : base(commManager) 
    {
        _commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            ApplicationControllerBank
        };
    }

    protected override void SendCheckReceivedMessages(NetworkNode node)
    {
        ReadMemoryBank(ApplicationControllerBank, PowerSupplyAddress, ConfigByte, OnPowerSupplyCheckReceived, node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // This throws if the reply has no more than ConfigByteIndex bytes.
        byte configByte = message.Data[ConfigByteIndex];

        OnPowerSupplyCheckReceived(configByte == PowerSupplyReceiver);
    }

    protected override void ApplyPowerSupplyState(bool enabled, NetworkNode node)
    {
        if (!enabled)
        {
            _commInterfaceProxy.EnablePowerSupply(node);
        }

        int state = enabled ? PowerSupplyReceiver : PowerSupplyDisabled;

        UnlockMemoryBank(ApplicationControllerBank, node);

        // The buffer is ConfigByte long, the same value passed to the read, and all bytes except
        // the state byte stay zero.
        byte[] data = new byte[ConfigByte];
        data[ConfigByteIndex] = (byte)state;
        WriteMemoryBank(ApplicationControllerBank, PowerSupplyAddress, data, node);

        LockMemoryBank(ApplicationControllerBank, node);
    }
}
