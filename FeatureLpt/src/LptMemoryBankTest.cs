/*
 * Specializes MemoryBankAccess so that every operation uses one memory bank number taken from
 * ValueTable. It reads that bank, writes an execution state and test id into it, and adds bytes
 * from received messages as rows of the Lpt values table.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;
using ICommunicationManager = CommLayer.ICommunicationManager;

internal partial class LptMemoryBankTest : MemoryBankAccess {
    public LptMemoryBankTest(ICommunicationManager commManager) : base(commManager) {
    }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)ValueTable.ll(4) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node) {
        ReadMemoryBank((ushort)ValueTable.ll(4), (byte)ValueTable.ll(3), (byte)ValueTable.ll(5), cq, node);
    }

    /// <summary>
    /// The write sits between UnlockMemoryBank and LockMemoryBank on the same bank. Any byte of the
    /// new buffer not set below stays zero.
    /// </summary>
    protected override void WriteExecutionState(byte executionState, byte testId, NetworkNode node) {
        UnlockMemoryBank((ushort)ValueTable.ll(4), node);
        byte[] data = new byte[ValueTable.ll(1)];
        data[ValueTable.ll(0)] = executionState;
        data[ValueTable.ll(2)] = testId;
        WriteMemoryBank((ushort)ValueTable.ll(4), (byte)ValueTable.ll(3), data, node);
        LockMemoryBank((ushort)ValueTable.ll(4), node);
    }

    protected override void AddLptRecord(CommunicationMessage message) {
        DataRowCollection entries = FeatureData[FeatureSet.Lpt.Values].Rows;
        // Three bytes are copied from the message into this row array, and any slot left unset
        // stays null when the row is added.
        object[] values = new object[ValueTable.ll(5)];
        values[ValueTable.ll(0)] = message.Data[ValueTable.ll(0)];
        values[ValueTable.ll(2)] = message.Data[ValueTable.ll(2)];
        values[ValueTable.ll(1)] = message.Data[ValueTable.ll(1)];
        entries.Add(values);
    }
}
