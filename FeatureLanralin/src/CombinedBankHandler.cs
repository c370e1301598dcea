using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;
using NetworkLayout;

internal partial class CombinedBankHandler : BankHandlerBase
{
    public CombinedBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantSource.Get(7) };
    }

    protected override void ReadStateOnNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(8), (byte)ConstantSource.Get(0), FinishReceivePacket, node);
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), FinishReceivePacket, node);
    }

    protected override void ReadValueOnNode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), (byte)ConstantSource.Get(3), HandleValueMessage, node);
    }

    protected override void WriteStateOnNode(bool enabled, NetworkNode node)
    {
        byte value = (byte)(enabled ? ConstantSource.Get(3) : ConstantSource.Get(1));

        UnlockMemoryBank((ushort)ConstantSource.Get(7), node);

        byte[] data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = value;
        WriteMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(8), data, node);

        LockMemoryBank((ushort)ConstantSource.Get(7), node);
    }

    protected override void WriteValueOnNode(int value, NetworkNode node)
    {
        byte[] data;
        var vnew = Convert.ToUInt16(value);
        data = BitConverter.GetBytes(vnew);

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        UnlockMemoryBank((ushort)ConstantSource.Get(7), node);

        WriteMemoryBank((ushort)ConstantSource.Get(7), (byte)ConstantSource.Get(9), data, node);

        LockMemoryBank((ushort)ConstantSource.Get(7), node);
    }

    protected override void HandleStateMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantSource.Get(7) && message.Addr == ConstantSource.Get(8))
        {
            _enabledValue = message.Data[ConstantSource.Get(1)] == ConstantSource.Get(3);
            return;
        }

        if (message.DC == ConstantSource.Get(7) && message.Addr == ConstantSource.Get(9))
        {
            int value = BitConverter.ToUInt16(message.Data, ConstantSource.Get(1));
            FinishReceivePacket((_enabledValue ? ConstantSource.Get(0) : (value == ConstantSource.Get(2) ? 1 : 0)) != 0);
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int value = BitConverter.ToUInt16(data, ConstantSource.Get(1));
        FinishReceivePacket(value);
    }
}
