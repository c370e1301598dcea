/*
 * Reads and writes one memory bank of dipswitch settings on a network node through the base
 * handler's bank operations. A settings update is queued, and when the queued action runs it
 * unlocks the bank, writes the bytes and locks it again. A refresh reads the same bank and passes
 * the reply to the parser. The parser turns sixteen pairs of bytes into words and adds them as one
 * row to the shared Dipswitch.Settings table in FeatureData.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


internal class PrimarySettingsHandler : SettingsHandlerBase
{
    public PrimarySettingsHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns one bank id, from the same BankMap lookup that the write and read methods use, so
    /// all three must change together.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)BankMap.mi(33) };
    }

    /// <summary>
    /// Does not write at once: it hands the write to the base queue, tagged with the
    /// Dipswitch.Settings feature and a ReadWriteStatus taken from a BankMap lookup.
    /// </summary>
    public override void QueueSettingsUpdate(byte[] settings, NetworkNode node)
    {
        QueueAction(() =>
        {
            WriteSettings(settings, node);
        }, Utility.FeatureSet.Dipswitch.Settings, (ReadWriteStatus)BankMap.mi(5), node);
    }

    public override void WriteSettings(byte[] settings, NetworkNode node)
    {
        // The bank is unlocked before the write and locked after it, so a normal run leaves the
        // bank locked.
        UnlockMemoryBank((ushort)BankMap.mi(33), node);
        WriteMemoryBank((ushort)BankMap.mi(33), (byte)BankMap.mi(5), settings, node);
        LockMemoryBank((ushort)BankMap.mi(33), node);
    }

    protected override void RefreshNode(NetworkNode node)
    {
        // A refresh only starts the read; the parsed values reach FeatureData through the callback
        // given in ReadSettingsBank.
        ReadSettingsBank(node);
    }

    protected virtual void ParseSettingsMessage(CommunicationMessage message, NetworkNode node)
    {
        // Each value takes two bytes at indices from BankMap: it shifts the first left by a
        // looked-up amount and adds the second. Data must be long enough for the highest index
        // used.
        var userTestSelect = (message.Data[BankMap.mi(3)] << BankMap.mi(2)) + message.Data[BankMap.mi(1)];
        var perEnableCfg = (message.Data[BankMap.mi(0)] << BankMap.mi(2)) + message.Data[BankMap.mi(4)];
        var treeTestToleranceDefault = (message.Data[BankMap.mi(5)] << BankMap.mi(2)) + message.Data[BankMap.mi(6)];
        var senArrayToleranceDefault = (message.Data[BankMap.mi(7)] << BankMap.mi(2)) + message.Data[BankMap.mi(8)];
        var joyAdminSrcHigh = (message.Data[BankMap.mi(2)] << BankMap.mi(2)) + message.Data[BankMap.mi(10)];
        var joyAdminSrcLow = (message.Data[BankMap.mi(11)] << BankMap.mi(2)) + message.Data[BankMap.mi(12)];
        var rearArrayAdminSrcRaw = (message.Data[BankMap.mi(13)] << BankMap.mi(2)) + message.Data[BankMap.mi(14)];
        var accessoryAdminSrcRaw = (message.Data[BankMap.mi(15)] << BankMap.mi(2)) + message.Data[BankMap.mi(16)];
        var word8 = (message.Data[BankMap.mi(9)] << BankMap.mi(2)) + message.Data[BankMap.mi(18)];
        var word9 = (message.Data[BankMap.mi(19)] << BankMap.mi(2)) + message.Data[BankMap.mi(20)];
        var word10 = (message.Data[BankMap.mi(21)] << BankMap.mi(2)) + message.Data[BankMap.mi(22)];
        var word11 = (message.Data[BankMap.mi(23)] << BankMap.mi(2)) + message.Data[BankMap.mi(24)];
        var word12 = (message.Data[BankMap.mi(25)] << BankMap.mi(2)) + message.Data[BankMap.mi(26)];
        var word13 = (message.Data[BankMap.mi(27)] << BankMap.mi(2)) + message.Data[BankMap.mi(28)];
        var word14 = (message.Data[BankMap.mi(29)] << BankMap.mi(2)) + message.Data[BankMap.mi(30)];
        var word15 = (message.Data[BankMap.mi(31)] << BankMap.mi(2)) + message.Data[BankMap.mi(32)];
        // The column each value goes to comes from its own lookup and does not follow the parse
        // order, so moving a value means changing both its parse line and its column line.
        var row = new object[BankMap.mi(9)];
        row[BankMap.mi(3)] = userTestSelect;
        row[BankMap.mi(1)] = perEnableCfg;
        row[BankMap.mi(0)] = treeTestToleranceDefault;
        row[BankMap.mi(4)] = senArrayToleranceDefault;
        row[BankMap.mi(5)] = joyAdminSrcHigh;
        row[BankMap.mi(6)] = joyAdminSrcLow;
        row[BankMap.mi(7)] = rearArrayAdminSrcRaw;
        row[BankMap.mi(8)] = accessoryAdminSrcRaw;
        row[BankMap.mi(2)] = word8;
        row[BankMap.mi(10)] = word9;
        row[BankMap.mi(11)] = word10;
        row[BankMap.mi(12)] = word11;
        row[BankMap.mi(13)] = word12;
        row[BankMap.mi(14)] = word13;
        row[BankMap.mi(15)] = word14;
        row[BankMap.mi(16)] = word15;
        // Adds a new row for each parsed message; nothing here clears earlier rows.
        FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
    }

    protected virtual void ReadSettingsBank(NetworkNode node)
    {
        // Reads from the shared bank id, with offset and length taken from BankMap, and passes the
        // refreshed node on to the parser.
        ReadMemoryBank((ushort)BankMap.mi(33), (byte)BankMap.mi(5), (byte)BankMap.mi(34), message =>
        {
            ParseSettingsMessage(message, node);
        }, node);
    }
}
