/*
 * Reads and writes the transmit-power entries of the Annex K calibration memory bank for a network
 * node, storing each value read as a signed row in the feature's TxPower table.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class TxPowerBankHandler : MemoryBankHandler
{
    public TxPowerBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)PROTOCOL.MEM_BANK.Annex_K_Calibration
        };
    }

    protected override void GetMemoryBank(NetworkNode node)
    {
        // The range from MIN to MAX is inclusive, so the count adds one: MIN 2 and MAX 5 would
        // read four entries, with StoreTxPowerRow passed as the handler for the replies.
        ReadMemoryBank((ushort)PROTOCOL.MEM_BANK.Annex_K_Calibration,
                    (byte)PROTOCOL.Annex_K_Calibration.MIN_IDX_TX_POW,
                    (byte)PROTOCOL.Annex_K_Calibration.MAX_IDX_TX_POW - (byte)PROTOCOL.Annex_K_Calibration.MIN_IDX_TX_POW + 1,
                    StoreTxPowerRow, node);
    }

    protected override void WriteTxPowerBank(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock calls on the same bank, and the values start at
        // the first transmit-power index.
        UnlockMemoryBank((ushort)PROTOCOL.MEM_BANK.Annex_K_Calibration, node);
        WriteMemoryBank((ushort)PROTOCOL.MEM_BANK.Annex_K_Calibration, (byte)PROTOCOL.Annex_K_Calibration.MIN_IDX_TX_POW, values, node);
        LockMemoryBank((ushort)PROTOCOL.MEM_BANK.Annex_K_Calibration, node);
    }

    protected override void StoreTxPowerRow(CommunicationMessage message)
    {
        // Only the first data byte is kept, cast to sbyte so 0xFF is stored as -1 rather than 255.
        FeatureData[FeatureSet.TxPower.TxPower].Rows.Add(new object[]
                                                            {
                                                                (sbyte) message.Data[0]
        });
    }
}
