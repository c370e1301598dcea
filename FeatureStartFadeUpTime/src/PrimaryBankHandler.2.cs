using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class PrimaryBankHandler : MemoryBankHandler
{
    public PrimaryBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.Get(7) };
    }

    protected override void OnReadParameter(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ValueTable.Get(7),
            (byte)ValueTable.Get(8),
            (byte)ValueTable.Get(5),
            OnFadeUpTimeRequestResponse,
            node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var valBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        Array.Reverse(valBytes);
        UnlockMemoryBank((ushort)ValueTable.Get(7), node);
        WriteMemoryBank((ushort)ValueTable.Get(7), (byte)ValueTable.Get(8), valBytes, node);
        LockMemoryBank((ushort)ValueTable.Get(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        int fadeUpTime = 0;
        var dataBytes = message.Data;

        Array.Reverse(dataBytes);
        fadeUpTime = BitConverter.ToUInt16(dataBytes, ValueTable.Get(0));
        OnFadeUpTimeRequestResponse(fadeUpTime);
    }
}
