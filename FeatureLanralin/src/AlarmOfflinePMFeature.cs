using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class AlarmOfflinePMFeature : MemoryBankDevice
{
    public AlarmOfflinePMFeature(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConstantSource.ol(18) };
    }

    protected override void ReadByteStatus(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(18), (byte)ConstantSource.ol(19), (byte)ConstantSource.ol(0), internalReadsync, node);
    }

    protected override void ReadDataAsBroadcast(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(18), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(3), HandleByteWordMessage, node);
    }

    protected override void WriteByteStatus(bool enabled, NetworkNode node)
    {
        byte registerValue = enabled ? (byte)ConstantSource.ol(0) : (byte)ConstantSource.ol(1);
        byte[] bytes = new byte[ConstantSource.ol(0)];
        bytes[ConstantSource.ol(1)] = registerValue;

        UnlockMemoryBank((UInt16)ConstantSource.ol(18), node);
        WriteMemoryBank((UInt16)ConstantSource.ol(18), (byte)ConstantSource.ol(19), bytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(18), node);
    }

    protected override void WriteByteValue(int value, NetworkNode node)
    {
        byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        // Ensure the byte array is in Micro Little Endian byte order
        bool isLittleEndian = BitConverter.IsLittleEndian;
        if (!isLittleEndian)
        {
            Array.Reverse(valueBytes);
        }

        UnlockMemoryBank((UInt16)ConstantSource.ol(18), node);
        WriteMemoryBank((UInt16)ConstantSource.ol(18), (byte)ConstantSource.ol(8), valueBytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(18), node);
    }

    override protected void HandleByteFlagMessage(CommunicationMessage message)
    {
        byte value = message.Data[ConstantSource.ol(1)];
        bool enabled = value == ConstantSource.ol(0);
        internalReadsync(enabled);
    }

    override protected void HandleByteWordMessage(CommunicationMessage message)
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
