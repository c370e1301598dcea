using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class ValueBankHandler : BaseMemoryBankHandler
{
    public ValueBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ConstantTable.Get(18) };

    /// <summary>
    /// Triggers an immediate device read command.
    /// </summary>
    protected override void ReadFlagBanks(NetworkNode node)
        => ReadMemoryBank((ushort)ConstantTable.Get(18), (byte)ConstantTable.Get(19), (byte)ConstantTable.Get(0), ProcessResponseMessage, node);

    /// <summary>
    /// Triggers an immediate device polling command.
    /// </summary>
    protected override void TriggerPoll(NetworkNode node)
        => ReadMemoryBank((ushort)ConstantTable.Get(18), (byte)ConstantTable.Get(8), (byte)ConstantTable.Get(3), HandleValueMessage, node);

    /// <summary>
    /// Triggers an immediate device enable command.
    /// </summary>
    protected override void SetEnabled(bool enabled, NetworkNode node)
    {
        var state = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(1));

        // Unlock memory bank for write access
        UnlockMemoryBank((ushort)ConstantTable.Get(18), node);

        // Write memory bank
        var data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = state;
        WriteMemoryBank((ushort)ConstantTable.Get(18), (byte)ConstantTable.Get(19), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(18), node);
    }

    /// <summary>
    /// Triggers an immediate device value write command.
    /// </summary>
    protected override void WriteValue(int value, NetworkNode node)
    {
        // Data endianness must be big endian
        var data = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        // Unlock memory bank for write access
        UnlockMemoryBank((ushort)ConstantTable.Get(18), node);

        // Write memory bank
        WriteMemoryBank((ushort)ConstantTable.Get(18), (byte)ConstantTable.Get(8), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(18), node);
    }

    protected override void HandleFlagMessage(CommunicationMessage message)
    {
        var state = message.Data[ConstantTable.Get(1)];
        ProcessResponseValue(state == ConstantTable.Get(0));
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        var data = message.Data;

        if (BitConverter.IsLittleEndian)
            Array.Reverse(data);

        int result = BitConverter.ToUInt16(data, ConstantTable.Get(1));
        ProcessPollValue(result);
    }
}
