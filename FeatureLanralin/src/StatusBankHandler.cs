using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class StatusBankHandler : BaseMemoryBankHandler
{
    public StatusBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ConstantTable.Get(7) };

    /// <summary>
    /// Triggers immediate device read commands for the enabled state and the status.
    /// </summary>
    protected override void ReadFlagBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(8), (byte)ConstantTable.Get(0), ProcessResponseMessage, node);
        ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), (byte)ConstantTable.Get(3), ProcessResponseMessage, node);
    }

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
        var state = (byte)(enabled ? ConstantTable.Get(3) : ConstantTable.Get(1));

        // Unlock memory bank for write access
        UnlockMemoryBank((ushort)ConstantTable.Get(7), node);

        // Write memory bank
        var data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = state;
        WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(8), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(7), node);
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
        UnlockMemoryBank((ushort)ConstantTable.Get(7), node);

        // Write memory bank
        WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(9), data, node);

        // Lock memory bank again
        LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void HandleFlagMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantTable.Get(7) && message.Addr == ConstantTable.Get(8))
        {
            _enabledValue = message.Data[ConstantTable.Get(1)] == ConstantTable.Get(3);
            return;
        }

        if (message.DC == ConstantTable.Get(7) && message.Addr == ConstantTable.Get(9))
        {
            int tempValue = BitConverter.ToUInt16(message.Data, ConstantTable.Get(1));

            bool flag = (_enabledValue ? ConstantTable.Get(0) : (tempValue == ConstantTable.Get(2) ? 1 : 0)) != 0;

            ProcessResponseValue(flag);
        }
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
