/*
 * Reads, writes and logs a single memory bank through the base device's helpers. A counter read
 * sends a bank read request whose reply goes to cq. A test run unlocks the bank, writes a payload
 * holding the execution state and test id, then locks it again. Received messages have three of
 * their data bytes copied into a new row of the values table.
 */
using System;
using System.Collections.Generic;

namespace FeatureLpt
{
    class LptMemoryBankHandler : MemoryBankDevice
    {
        public LptMemoryBankHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
        {
        }

        /// <summary>
        /// The bank id reported here is the same expression used by the read, unlock, write and
        /// lock calls below, so they must be changed together.
        /// </summary>
        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>() { (ushort)NumericLiteralSource.ll(4) };
        }

        protected override void onReadCounters(NetworkLayout.NetworkNode node)
        {
            ReadMemoryBank((ushort)NumericLiteralSource.ll(4), (byte)NumericLiteralSource.ll(3), (byte)NumericLiteralSource.ll(5), new Action<CommLayerInterface.CommunicationMessage>(cq), node);
        }

        protected override void RunTestSequence(byte executionState, byte testId, NetworkLayout.NetworkNode node)
        {
            // The write happens between unlock and lock, so the bank is locked again once the
            // payload is stored.
            UnlockMemoryBank((ushort)NumericLiteralSource.ll(4), node);

            // Any slots not set below keep the default zero.
            byte[] data = new byte[NumericLiteralSource.ll(1)];
            data[NumericLiteralSource.ll(0)] = executionState;
            data[NumericLiteralSource.ll(2)] = testId;
            WriteMemoryBank((ushort)NumericLiteralSource.ll(4), (byte)NumericLiteralSource.ll(3), data, node);

            LockMemoryBank((ushort)NumericLiteralSource.ll(4), node);
        }

        protected override void AppendMessageToLptFeature(CommLayerInterface.CommunicationMessage message)
        {
            // message.Data must hold at least as many bytes as the highest index read, or indexing
            // throws; row cells not assigned stay null.
            object[] row = new object[NumericLiteralSource.ll(5)];
            row[NumericLiteralSource.ll(0)] = message.Data[NumericLiteralSource.ll(0)];
            row[NumericLiteralSource.ll(2)] = message.Data[NumericLiteralSource.ll(2)];
            row[NumericLiteralSource.ll(1)] = message.Data[NumericLiteralSource.ll(1)];
            FeatureData[Utility.FeatureSet.Lpt.Values].Rows.Add(row);
        }
    }
}
