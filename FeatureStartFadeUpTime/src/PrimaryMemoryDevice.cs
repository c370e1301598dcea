using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;

internal class PrimaryMemoryDevice : MemoryBankDevice
{
    public PrimaryMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantPool.kz(7),
        };
    }

    protected override void ReadApplicationValueFromDevice(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantPool.kz(7),
            (byte)ConstantPool.kz(8), 
            (byte)ConstantPool.kz(5),
            ReceiveReadApplicationValue,
            node
        );
    }
    protected override void WriteBankValue(int value, NetworkNode node)
    {
        var writeValue = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(writeValue);

        UnlockMemoryBank((ushort)ConstantPool.kz(7), node);
        WriteMemoryBank((ushort)ConstantPool.kz(7), (byte)ConstantPool.kz(8), writeValue, node);
        LockMemoryBank((ushort)ConstantPool.kz(7), node);
    }
    protected override void HandleMessage(CommunicationMessage message)
    {
        var receivedData = message.Data;
        Array.Reverse(receivedData);
        var data = BitConverter.ToUInt16(receivedData, ConstantPool.kz(0));
        ReceiveReadApplicationValue(data);
    }
}
