/*
 * Reads and writes one table-mode byte in a device memory bank. A read request fetches the bank
 * region, and the first byte of the response is passed on. A write puts the value into a
 * zero-filled buffer and sends it between an unlock and a relock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using DeviceLayerInterface.DataTypes;


class ValueMemoryBankHandler : Tablemode
{
    /// <summary>
    /// Offset of the table-mode byte within the region, shared by reading and writing.
    /// </summary>
    private const int TablemodeDataIndex = 0;

    public ValueMemoryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort>() { BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_BANK };

    protected override void OnTableModeReadRequest(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_BANK,
                   BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_ADDR,
                   BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_SIZE,
                   new Action<CommunicationMessage>(OnTableModeReadAnswerInternal),
                   node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        byte tablemode = message.Data[TablemodeDataIndex];
        OnTableModeReadAnswerInternal(tablemode);
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        // The write is placed between this unlock and the relock below.
        UnlockMemoryBank(BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_BANK, node);
        // Every other byte stays zero, so the whole region is overwritten.
        byte[] data = new byte[BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_SIZE];
        // The cast keeps only the low 8 bits, so 300 is written as 44.
        data[TablemodeDataIndex] = (byte)value;
        WriteMemoryBank(BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_BANK,
                        BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_ADDR,
                        data,
                        node);
        LockMemoryBank(BriretecMinMemBankAddrCfg.ALOMIN_TABLEMODE_BANK, node);
    }
}
