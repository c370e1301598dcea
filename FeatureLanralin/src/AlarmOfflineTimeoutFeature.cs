using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout; 

class AlarmOfflineTimeoutFeature : MemoryBankDevice
{
    public AlarmOfflineTimeoutFeature(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)ConstantSource.ol(7) };
    }

    protected override void ReadPrimaryValue(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), internalReadsync, node);
    }

    protected override void ReadDataAsBroadcast(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleWordMessage, node);
    }

    protected override void WriteEnableState(bool enabled, NetworkNode node)
    {
        byte[] bytes;

        if (enabled)
        {
            bytes = new byte[ConstantSource.ol(3)];
        }
        else
        {
            bytes = new byte[ConstantSource.ol(3)];
            bytes[ConstantSource.ol(1)] = (byte)ConstantSource.ol(17);
            bytes[ConstantSource.ol(0)] = (byte)ConstantSource.ol(17);
        }

        UnlockMemoryBank((UInt16)ConstantSource.ol(7), node);
        WriteMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), bytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(7), node);
    }

    protected override void WriteWordValue(int value, NetworkNode node)
    {
        byte[] valueBytes = Utility.Conversion.ToLittleEndianByteArray((UInt16)value);

        UnlockMemoryBank((UInt16)ConstantSource.ol(7), node);
        WriteMemoryBank((UInt16)ConstantSource.ol(7), (byte)ConstantSource.ol(9), valueBytes, node);
        LockMemoryBank((UInt16)ConstantSource.ol(7), node);
    }

    override protected void HandleFlagMessage(CommunicationMessage message)
    {
        UInt16 value = BitConverter.ToUInt16(message.Data, ConstantSource.ol(1));
        bool enabled = (value == ConstantSource.ol(2) ? 1 : 0) == ConstantSource.ol(1);
        internalReadsync(enabled);
    }

    override protected void HandleWordMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;

        int value = BitConverter.ToUInt16(data, ConstantSource.ol(1));
        internalReadsync(value);            
    }
}
