using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;

internal class SecondaryMemoryDevice : MemoryBankDevice
{
    public SecondaryMemoryDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantPool.kz(9),
        };
    }

    protected override void ReadApplicationValueFromDevice(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantPool.kz(9),
            (byte)ConstantPool.kz(6), 
            (byte)ConstantPool.kz(5),
            ReceiveReadApplicationValue,
            node
        );
    }
    protected override void WriteBankValue(int value, NetworkNode node)
    {    
        var writeValue = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(writeValue);

        var commandData = new byte[ConstantPool.kz(10)];
        commandData[ConstantPool.kz(0)] = writeValue[ConstantPool.kz(0)];
        commandData[ConstantPool.kz(2)] = writeValue[ConstantPool.kz(2)];
        WriteCommandEntry((ushort)ConstantPool.kz(11), (byte)ConstantPool.kz(12), commandData, node, ConstantPool.kz(2) != 0);
    }
    protected override void HandleMessage(CommunicationMessage message)
    {
        var receivedData = message.Data;
        Array.Reverse(receivedData);
        var data = BitConverter.ToUInt16(receivedData, ConstantPool.kz(0));
        ReceiveReadApplicationValue(data);
    }
}
