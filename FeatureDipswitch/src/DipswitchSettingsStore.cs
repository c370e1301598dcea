/*
 * Reads and writes a node's dipswitch settings, which are held in a single EEPROM memory bank.
 * Saving queues a write that unlocks the bank, writes the settings bytes at the dipswitch location
 * and then locks the bank again. Initializing a node reads that region back. The reply is parsed
 * into eight 16-bit values, which are added as one row of the settings table.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DipswitchSettingsStore : CompactPIlot2Feature
{
    public DipswitchSettingsStore(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Only the dipswitch settings bank is reported as used.
        return new System.Collections.Generic.List<ushort>(){ Definition.EepromMemoryBanks.DipswitchSettings };
    }

    public override void SaveSettings(byte[] settings, NetworkNode node)
    {
        // The write goes to the base queue, tagged with the dipswitch settings feature and the
        // Writing status; WriteSettings performs it directly.
        QueueAction(() =>
        {
            WriteSettings(settings, node);
        }, FeatureSet.Dipswitch.Settings, ReadWriteStatus.Writing, node);
    }

    public override void WriteSettings(byte[] settings, NetworkNode node)
    {
        // The bank is unlocked just before the write and locked again right after it.
        UnlockMemoryBank(Definition.EepromMemoryBanks.DipswitchSettings, node);
        WriteMemoryBank(Definition.EepromMemoryBanks.DipswitchSettings, Definition.EepromLocationAndSizes.Dipswitch.Dipswitch.MemoryLocation, settings, node);
        LockMemoryBank(Definition.EepromMemoryBanks.DipswitchSettings, node);
    }

    protected override void InitializeNode(NetworkNode node)
    {
        RequestSettings(node);
    }

    protected virtual void ParseSettingsMessage(CommunicationMessage message, NetworkNode node)
    {
        // Each value is big-endian, high byte first: for example, bytes 0x01 and 0x2C give 256 +
        // 44 = 300. Parsing reads indexes 0 to 15, so Data must hold at least 16 bytes.
        int value1 = (message.Data[0] << 8) + message.Data[1];
        int value2 = (message.Data[2] << 8) + message.Data[3];
        int value3 = (message.Data[4] << 8) + message.Data[5];
        int value4 = (message.Data[6] << 8) + message.Data[7];
        int value5 = (message.Data[8] << 8) + message.Data[9];
        int value6 = (message.Data[10] << 8) + message.Data[11];
        int value7 = (message.Data[12] << 8) + message.Data[13];
        int value8 = (message.Data[14] << 8) + message.Data[15];
        FeatureData[FeatureSet.Dipswitch.Settings].Rows.Add(new object[]
        {
            value1,
            value2,
            value3,
            value4,
            value5,
            value6,
            value7,
            value8
        });
    }

    protected virtual void RequestSettings(NetworkNode node)
    {
        // Reads ByteSize bytes from the dipswitch location, and the callback parses the reply for
        // this same node.
        ReadMemoryBank(Definition.EepromMemoryBanks.DipswitchSettings, Definition.EepromLocationAndSizes.Dipswitch.Dipswitch.MemoryLocation,
            Definition.EepromLocationAndSizes.Dipswitch.Dipswitch.ByteSize, message => ParseSettingsMessage(message, node), node);
    }
}
