/*
 * Reads, writes and decodes one memory bank for the TxPower feature by passing bank access to
 * MemoryBankDevice and turning reply bytes into rows of the TxPower table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace FeatureTxPower
{
    class TxPowerDevice : MemoryBankDevice
    {
        public TxPowerDevice(CommLayer.ICommunicationManager commManager) : base (commManager){

        }
        /// <summary>
        /// Reports the same kz(4) bank index that the read, write and lock calls below use.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            List<ushort> ui = new List<ushort>();
            ui.Add((ushort)BankIndexes.kz(4));
            return ui;
        }

        protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
        {
            // co is handed over as the callback that receives the reply message for this read.
            base.ReadMemoryBank((ushort)BankIndexes.kz(4), (byte)BankIndexes.kz(3), (byte)BankIndexes.kz(1), new Action<CommunicationMessage>(co), node);
        }

        protected override void WriteAndLockBank(byte[] values, NetworkLayout.NetworkNode node)
        {
            // Writes are wrapped between an unlock and a relock of the same bank.
            base.UnlockMemoryBank((ushort)BankIndexes.kz(4), node);
            base.WriteMemoryBank((ushort)BankIndexes.kz(4), (byte)BankIndexes.kz(3), values, node);
            base.LockMemoryBank((ushort)BankIndexes.kz(4), node);
        }

        protected override void AddTxPowerRow(CommunicationMessage message)
        {
            DataRowCollection rows = FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows;
            object[] row = new object[BankIndexes.kz(1)];
            // The reply byte is reinterpreted as signed, so a raw 0xFF is stored as -1, not 255.
            row[BankIndexes.kz(0)] = (sbyte)message.Data[BankIndexes.kz(0)];
            rows.Add(row);
        }
    }
}
