/*
 * Reads and writes an enabled flag kept in one memory bank, replacing the base class's
 * command-entry approach. Each write is wrapped in an unlock, write and lock of that bank, and
 * read replies are decoded by ProcessMessage before ProcessState gets the flag.
 */
using System.Collections.Generic;

internal class BankLockWriter(CommLayer.ICommunicationManager commManager) : CommandBankReader(commManager)
{
    public override List<ushort> UsedMemoryBanks()
    {
        return [(ushort)ConstantProvider.kq(7)];
    }
    
    protected override void ReadStateFromTag(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantProvider.kq(7),
            (byte)ConstantProvider.kq(8),
            (byte)ConstantProvider.kq(0),
            ProcessMessage,
            node
        );
    }

    protected override void SetEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        var state = (byte)(enabled ? ConstantProvider.kq(0) : ConstantProvider.kq(1));

        var bank = (ushort)ConstantProvider.kq(7);

        // The write sits between the unlock and the lock of the same bank, so the bank is locked
        // again once the command finishes.
        UnlockMemoryBank(bank, node);

        var data = new byte[ConstantProvider.kq(0)];
        data[ConstantProvider.kq(1)] = state;
        WriteMemoryBank(bank, (byte)ConstantProvider.kq(8), data, node);

        LockMemoryBank(bank, node);
    }

    protected override void ProcessMessage(CommLayerInterface.CommunicationMessage message)
    {
        // The byte position and enabled value match what SetEnabledCommand writes, so a written
        // flag reads back unchanged.
        var enabled = message.Data[ConstantProvider.kq(1)] == ConstantProvider.kq(0);

        ProcessState(enabled);
    }
}
