using System;
using System.Collections.Generic;
using Utility;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ExtendedBankHandler : MemoryBankHandler
{
    /// <summary>
    /// This is the Constructor for this class.
    /// </summary>
    public ExtendedBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ValueTable.kz(9) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank(
            (UInt16)ValueTable.kz(9),
            (Byte)ValueTable.kz(6),
            (Byte)ValueTable.kz(5),
            InternalProcessingReceivedResponse,
            node);
    }

    // Sets the configuration value
    protected override void WriteNodeValue(Int32 value, NetworkNode node)
    {
        Byte[] payload = null;

        Byte[] valueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));

        Array.Reverse(valueBytes);

        payload = new Byte[ValueTable.kz(10)];
        payload[ValueTable.kz(0)] = valueBytes[ValueTable.kz(0)];
        payload[ValueTable.kz(2)] = valueBytes[ValueTable.kz(2)];

        WriteCommandEntry(
            (UInt16)ValueTable.kz(11),
            (Byte)ValueTable.kz(12),
            payload,
            node,
            ValueTable.kz(2) != 0);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        UInt16 value;
        Byte[] data = message.Data;

        Array.Reverse(data);

        value = BitConverter.ToUInt16(
            data,
            ValueTable.kz(0));

        ReportReceivedValue(value);
    }
}
