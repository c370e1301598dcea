using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout; 

class AlarmOfflineECUFeature : MemoryBankDevice
{
    public AlarmOfflineECUFeature(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConstantSource.ol(7) };
    }

    protected override void ReadEnableStatus(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(0), internalReadsync, node);
        ReadMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), internalReadsync, node);
    }

    protected override void ReadDataAsBroadcast(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnableWordMessage, node);
    }

    protected override void WriteEnableFlag(bool enabled, NetworkNode node)
    {
        byte[] bytes;
        byte registerValue = enabled ? (byte)ConstantSource.ol(3) : (byte)ConstantSource.ol(1);

        UnlockMemoryBank((UInt16)ConstantSource.ol(7), node);
        bytes = new byte[ConstantSource.ol(0)];
        bytes[ConstantSource.ol(1)] = registerValue;
        WriteMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(8), bytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(7), node);
    }

    protected override void WriteEnableValue(int value, NetworkNode node)
    {
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Ensure the byte array is in Micro Little Endian byte order
        bool isLittleEndian = BitConverter.IsLittleEndian;

        if (!isLittleEndian)
        {
            Array.Reverse(valueBytes);
        }

        UnlockMemoryBank((UInt16)ConstantSource.ol(7), node);
        WriteMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), valueBytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(7), node);
    }

    override protected void HandleEnableMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(8))
        {
            _enabledValue = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3);
        }
        else if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(9))
        {
            UInt16 value = BitConverter.ToUInt16(message.Data, ConstantSource.ol(1));
            bool enabled = _enabledValue ? ConstantSource.ol(0) != 0 : value == ConstantSource.ol(2);
            internalReadsync(enabled);
        }
    }

    override protected void HandleEnableWordMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;

        // Ensure the byte array is in Micro Little Endian byte order
        bool isLittleEndian = BitConverter.IsLittleEndian;

        if (!isLittleEndian)
        {
            Array.Reverse(data);
        }

        int value = BitConverter.ToUInt16(data, ConstantSource.ol(1));
        internalReadsync(value);            
    }
}
