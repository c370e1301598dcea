using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FlagBankHandler : BaseMemoryBankHandler
{
    public FlagBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ConstantTable.Get(7) };

    /// <summary>
    /// Triggers an immediate device read command.
    /// </summary>
    protected override void ReadFlagBanks(NetworkNode node)
        => ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), (byte)ConstantTable.Get(3), ProcessResponseMessage, node);

    /// <summary>
    /// Triggers an immediate device polling command.
    /// </summary>
    protected override void TriggerPoll(NetworkNode node)
        => ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), (byte)ConstantTable.Get(3), HandleValueMessage, node);

    /// <summary>
    /// Triggers an immediate device enable command.
    /// </summary>
    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        byte[] data;
        if (enabled)
        {
            data = new byte[ConstantTable.Get(3)];
        }
        else
        {
            data = new byte[ConstantTable.Get(3)];
            data[ConstantTable.Get(1)] = (byte)ConstantTable.Get(17);
            data[ConstantTable.Get(0)] = (byte)ConstantTable.Get(17);
        }

        // Unlock memory bank for write access
        UnlockMemoryBank((ushort)ConstantTable.Get(7), node);

        // Write memory bank
        WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    /// <summary>
    /// Triggers an immediate device value write command.
    /// </summary>
    protected override void WriteValue(int value, NetworkNode node)
    {
        var data = Conversion.ToLittleEndianByteArray((ushort)value);

        // Unlock memory bank for write access
        UnlockMemoryBank((ushort)ConstantTable.Get(7), node);

        // Write memory bank -> data endianness is PC/little-endian
        WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void HandleFlagMessage(CommunicationMessage message)
    {
        var value = (BitConverter.ToUInt16(message.Data, ConstantTable.Get(1)) == ConstantTable.Get(2) ? 1 : 0) == ConstantTable.Get(1);
        ProcessResponseValue(value);
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        int value = BitConverter.ToUInt16(message.Data, ConstantTable.Get(1));
        ProcessPollValue(value);
    }
}
