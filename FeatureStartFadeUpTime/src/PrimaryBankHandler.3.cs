using System;
using System.Collections.Generic;
using Utility;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class PrimaryBankHandler : MemoryBankHandler
{
    /// <summary>
    /// This is the Constructor for this class.
    /// </summary>
    public PrimaryBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ValueTable.kz(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank(
            (UInt16)ValueTable.kz(7),
            (Byte)ValueTable.kz(8),
            (Byte)ValueTable.kz(5),
            InternalProcessingReceivedResponse,
            node);
    }

    // Sets the configuration value
    protected override void WriteNodeValue(Int32 value, NetworkNode node)
    {
        Byte[] payload = BitConverter.GetBytes(Convert.ToUInt16(value));

        Array.Reverse(payload);

        UnlockMemoryBank(
            (UInt16)ValueTable.kz(7),
            node);

        WriteMemoryBank(
            (UInt16)ValueTable.kz(7),
            (Byte)ValueTable.kz(8),
            payload,
            node);

        LockMemoryBank(
            (UInt16)ValueTable.kz(7),
            node);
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
