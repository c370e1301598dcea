/*
 * Reads and writes one byte held in a device memory bank, with the bank number, the other bank
 * arguments, the buffer length and the byte offset all taken from ValueTable entries. Device reads
 * and received messages both pass that byte to MakeCurrentBriretecMinState; writes unlock the
 * bank, write, then lock it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankController : MemoryBankAccessBase
{
    public MemoryBankController(
        ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// The one bank listed is the same entry 5 used by reads and writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ValueTable.GetValue(5)
        };
    }

    protected override void ReadCurrentBriretecMinStateFromDevice(NetworkNode node)
    {
        // 设备内存Bank
        base.ReadMemoryBank((ushort)ValueTable.GetValue(5),
            (byte)ValueTable.GetValue(4),
            (byte)ValueTable.GetValue(0),
            MakeCurrentBriretecMinState,
            node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Uses the same offset (entry 1) that WriteValueToBank writes to.
        byte byMinValue = message.Data[ValueTable.GetValue(1)];
        MakeCurrentBriretecMinState(byMinValue);
    }

    protected override void WriteValueToBank(int minValue, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ValueTable.GetValue(5), node);

        byte[] writeBuffer
            = new byte[ValueTable.GetValue(0)];
        // Keeps only the low 8 bits, so 300 is stored as 44.
        writeBuffer[ValueTable.GetValue(1)] = (byte)minValue;
        base.WriteMemoryBank((ushort)ValueTable.GetValue(5),
           (byte)ValueTable.GetValue(4),
           writeBuffer,
           node);

        base.LockMemoryBank((ushort)ValueTable.GetValue(5), node);
    }
}
