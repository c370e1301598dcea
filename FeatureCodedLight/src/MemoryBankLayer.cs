/*
 * Replaces the command-entry path inherited from CommandLayer with direct memory-bank access. The
 * layer claims one bank, kq(7). It reads that bank at section kq(8) and writes the same bank and
 * section. Each write is wrapped in an unlock call before it and a lock call after it, all on that
 * bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;

class MemoryBankLayer : CommandLayer
{
    public MemoryBankLayer(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// The bank listed here is the same one that is read, unlocked, written and locked below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConfigValues.kq(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Uses the same bank and section as the write in ApplyEnabledState, so a read returns what
        // was last written.
        base.ReadMemoryBank(
           (ushort)ConfigValues.kq(7), (byte)ConfigValues.kq(8),
           (byte)ConfigValues.kq(0), ck, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The on/off byte is chosen the same way as in CommandLayer, but it goes straight into
        // bank memory rather than a command entry.
        byte hardOn = (byte)(enabled ? ConfigValues.kq(0) : ConfigValues.kq(1));

        // unlock bank
        base.UnlockMemoryBank((ushort)ConfigValues.kq(7), node);

        // write data
        int memBank = ConfigValues.kq(7);
        int memSection = ConfigValues.kq(8);

        byte[] data = new byte[ConfigValues.kq(0)];
        data[ConfigValues.kq(1)] = hardOn;

        base.WriteMemoryBank((ushort)memBank, (byte)memSection, data, node);

        // lock bank
        base.LockMemoryBank((ushort)ConfigValues.kq(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Unlike CommandLayer, which masks bits, this compares the whole data byte for equality.
        var dataVal = message.Data[ConfigValues.kq(1)] == ConfigValues.kq(0);
        ck(dataVal);
    }
}
