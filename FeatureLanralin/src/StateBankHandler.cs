using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

internal class StateBankHandler : BankHandlerBase
{
    public StateBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantSource.Get(7) };
    }

    protected override void ReadStateOnNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), FinishReceivePacket, node);
    }

    protected override void ReadValueOnNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), HandleValueMessage, node);
    }

    protected override void WriteStateOnNode(bool enabled, NetworkNode node)
    {
        byte[] data;
        if (enabled)
        {
            data = new byte[ConstantSource.Get(3)];
        }
        else
        {
            data = new byte[ConstantSource.Get(3)];
            data[ConstantSource.Get(1)] = (byte)ConstantSource.Get(17);
            data[ConstantSource.Get(0)] = (byte)ConstantSource.Get(17);
        }

        UnlockMemoryBank((ushort)ConstantSource.Get(7), node);

        WriteMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), data, node);

        LockMemoryBank((ushort)ConstantSource.Get(7), node);
    }

    protected override void WriteValueOnNode(int value, NetworkNode node)
    {
        byte[] data = Conversion.ToLittleEndianByteArray((ushort)value);

        UnlockMemoryBank((ushort)ConstantSource.Get(7), node);

        WriteMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), data, node);

        LockMemoryBank((ushort)ConstantSource.Get(7), node);
    }

    protected override void HandleStateMessage(CommunicationMessage message)
    {
        FinishReceivePacket((BitConverter.ToUInt16(message.Data, ConstantSource.Get(1)) == ConstantSource.Get(2) ? 1 : 0) == ConstantSource.Get(1));
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        int value = BitConverter.ToUInt16(message.Data, ConstantSource.Get(1));
        FinishReceivePacket(value);
    }
}
