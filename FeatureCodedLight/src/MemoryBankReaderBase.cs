/*
 * Gives one device access scheme its read, lock and reply hooks. Reads go through ReadMemoryBank,
 * with the reply routed to ck. Lock changes go out as a small command entry built from
 * ParameterTable values. A reply's status becomes a bool by masking one data byte.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using Utility;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankReaderBase : BaseMemoryAccessor
{
    public MemoryBankReaderBase(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Reports no memory banks, and builds a new empty list on every call.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.kq(4), (byte)ParameterTable.kq(5), (byte)ParameterTable.kq(0), new Action<CommunicationMessage>(ck), node);
    }
    protected override void ApplyLockState(bool enabled, NetworkNode node)
    {
        byte[] data = null;
        // Enabled and disabled pick different ParameterTable entries as the validation byte.
        byte validationWord = (byte)(enabled ? ParameterTable.kq(0) : ParameterTable.kq(1));
        // The length and both indices come from ParameterTable, so kq(0) and kq(1) must be below
        // kq(2), or the writes below throw IndexOutOfRangeException.
        data = new byte[ParameterTable.kq(2)];
        data[ParameterTable.kq(1)] = validationWord;
        data[ParameterTable.kq(0)] = (byte)ParameterTable.kq(2);
        WriteCommandEntry((ushort)ParameterTable.kq(6), (byte)ParameterTable.kq(0), data, node, ParameterTable.kq(0) != 0);
    }
    protected override void ProcessReplyStatus(CommunicationMessage message)
    {
        // message.Data must hold at least kq(1)+1 bytes. The masked byte is compared against
        // kq(1), and the bool result goes to ck.
        ck((message.Data[ParameterTable.kq(1)] & ParameterTable.kq(3)) > ParameterTable.kq(1));
    }
}
