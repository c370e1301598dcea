/*
 * Reads and writes one device memory bank for the Lpt feature. It requests three bytes from the
 * start of the bank and adds each reply as a table row. It writes a test command with the bank
 * unlocked, then locks it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MemoryBankAccess : MemoryBankDevice
{
    public MemoryBankAccess(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            0x0001,
        };
    }

    protected override void RequestFeatureData(NetworkNode node)
    {
        ReadMemoryBank(0x0001, 0x00, 3, new Action<CommunicationMessage>(cq), node);
    }

    protected override void RunTestSequence(byte executionState, byte testId, NetworkNode node)
    {
        // The write sits between unlock and lock, so the bank is left locked after the two command
        // bytes are written.
        UnlockMemoryBank(0x0001, node);

        WriteMemoryBank(0x0001, 0x00, new byte[]
        {
            (byte)(executionState),
            (byte)((testId)),
        }, node);

        LockMemoryBank(0x0001, node);
    }

    protected override void AppendFeatureRow(CommunicationMessage message)
    {
        // The first three data bytes of each reply become one row, matching the three-byte read
        // requested above.
        FeatureData[FeatureSet.Lpt.Values].Rows.Add(new object[]
                                                   {
                                                       message.Data[0],
                                                       message.Data[1],
                                                       message.Data[2],
                                                   });
    }
}
