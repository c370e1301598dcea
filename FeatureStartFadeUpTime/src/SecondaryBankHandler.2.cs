using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class SecondaryBankHandler : MemoryBankHandler
{
    public SecondaryBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.Get(9) };
    }

    protected override void OnReadParameter(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ValueTable.Get(9),
            (byte)ValueTable.Get(6),
            (byte)ValueTable.Get(5),
            OnFadeUpTimeRequestResponse,
            node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        var valBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        Array.Reverse(valBytes);
        var entryBytes = new byte[ValueTable.Get(10)];
        entryBytes[ValueTable.Get(0)] = valBytes[ValueTable.Get(0)];
        entryBytes[ValueTable.Get(2)] = valBytes[ValueTable.Get(2)];
        WriteCommandEntry((ushort)ValueTable.Get(11), (byte)ValueTable.Get(12), entryBytes, node, ValueTable.Get(2) != 0);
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
