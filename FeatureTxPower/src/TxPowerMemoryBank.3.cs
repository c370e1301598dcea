/*
 * Reads and writes a node's transmit-power memory bank, the only bank this driver reports using.
 * Reads hand each reply to AppendTxPowerRow, which adds one row to the TxPower feature table.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TxPowerMemoryBank : MemoryBankDriver
{
    public TxPowerMemoryBank(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)BankConstants.kz(4) }; }

    protected override void ReadTuple(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.kz(4), (byte)BankConstants.kz(3), (byte)BankConstants.kz(1), AppendTxPowerRow, node);
    }

    protected override void WriteBank(byte[] values, NetworkNode node)
    {
        // The write is bracketed by unlocking and relocking the same bank.
        UnlockMemoryBank((ushort)BankConstants.kz(4), node);
        WriteMemoryBank((ushort)BankConstants.kz(4), (byte)BankConstants.kz(3), values, node);
        LockMemoryBank((ushort)BankConstants.kz(4), node);
    }

    protected override void AppendTxPowerRow(CommunicationMessage message)
    {
        // The sbyte cast reads the byte as signed, so 0xF6 becomes -10, not 246.
        FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows.Add((sbyte)message.Data[BankConstants.kz(0)]);
    }
}
