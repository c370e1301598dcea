/*
 * Reads and writes amplitude-dimming settings on a network node through memory banks. Each request
 * method clears the matching table in FeatureData and queues a deferred action, tagged with the
 * feature key, a read or write status and the node. When a queued action runs, it either reads a
 * memory-bank range or writes a command entry. Read responses are decoded by the Parse methods
 * into rows of the table that the request cleared.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using NetworkLayout;

#endregion

internal class MemoryBankDevice : AmpDimScriptBase
{
    internal MemoryBankDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        // The Enabled table has one bool column, and AddEnabledRow adds one-element rows to match
        // that layout.
        var Data = new DataTable(FeatureSet.AmpDim.Enabled);
        Data.Columns.Add(FeatureSet.AmpDim.Enabled, typeof (bool));
        FeatureData.Add(FeatureSet.AmpDim.Enabled, Data);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {(ushort) ReservedMemoryBanks.AmpDim};
    }

    internal override void ProcessNode(NetworkNode node)
    {
        // Clearing before queueing leaves only the rows parsed from this read's response in the
        // table.
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => OnProcessNode(node), FeatureSet.AmpDim.Values,
                    ReadWriteStatus.Read, node);
    }

    internal void RequestEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.AmpDim.Enabled,
                    ReadWriteStatus.Read, node);
    }

    internal override void ProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // The limit is 255*255 = 65025, which fits in the two bytes each voltage gets in
        // OnProcessNodeWithLevels. The message text shows that limit followed by "000".
        if ((startVoltage > (byte.MaxValue*byte.MaxValue)) || (startVoltage < 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureSet.AmpDim.StartVoltage,
                                                      "0 - " + ((byte.MaxValue*byte.MaxValue) + "000")));
        }
        if ((stopVoltage < 0) || (stopVoltage > (byte.MaxValue*byte.MaxValue)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureSet.AmpDim.StopVoltage,
                                                      "0 - " + ((byte.MaxValue*byte.MaxValue) + "000")));
        }
        // Levels are checked against 0 to 10. They are scaled by 10 before writing, so the stored
        // value is at most 100.
        if ((startlevel > 10) || (startlevel < 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureSet.AmpDim.StartLevel,
                                                      "0.0 - " + byte.MaxValue));
        }
        if ((stopLevel > 10) || (stopLevel < 0))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                      FeatureSet.AmpDim.StopLevel,
                                                      "0.0 - " + byte.MaxValue));
        }
        FeatureData[FeatureSet.AmpDim.Values].Clear();
        QueueAction(() => OnProcessNodeWithLevels(startVoltage, stopVoltage, startlevel, stopLevel, node),
                    FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.AmpDim.Enabled,
                    ReadWriteStatus.Write, node);
    }

    protected override void OnProcessNode(NetworkNode node)
    {
        // Reads 8 bytes from offset 4 of the AmpDim bank, which is the eight-byte layout
        // ParseValuesResponse decodes.
        ReadMemoryBank((ushort) ReservedMemoryBanks.AmpDim, 4, 8, ParseValuesResponse, node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        // Reads a single byte at offset 7 of the SystemConfig bank. ParseEnabledResponse tests one
        // bit of this byte.
        ReadMemoryBank((ushort) ReservedMemoryBanks.SystemConfig, 7, 1, ParseEnabledResponse, node);
    }

    protected override void OnProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel,
                                                    int stopLevel, NetworkNode node)
    {
        // Levels are stored in tenths. For example, a level of 3 becomes 30, which is written as
        // bytes 0x00 0x1E.
        var LevelLow = startlevel*10;
        var LevelHigh = stopLevel*10;
        var Values = new byte[8];
        // The byte order is high level, low level, stop voltage, then start voltage, each written
        // high byte first. For example, startVoltage 1000 (0x03E8) puts 0x03 in byte 6 and 0xE8 in
        // byte 7. This mirrors the order ParseValuesResponse reads.
        Values[0] = (byte) ((LevelHigh >> 8) & 0xff);
        Values[1] = (byte) (LevelHigh & 0xff);
        Values[2] = (byte) ((LevelLow >> 8) & 0xff);
        Values[3] = (byte) (LevelLow & 0xff);
        Values[4] = (byte) ((stopVoltage >> 8) & 0xff);
        Values[5] = (byte) (stopVoltage & 0xff);
        Values[6] = (byte) ((startVoltage >> 8) & 0xff);
        Values[7] = (byte) (startVoltage & 0xff);
        WriteCommandEntry((ushort) ReservedMemoryBanks.AmpDim, 30, Values, node, true);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        var Values = new byte[2];
        // Command entry 2 gets a two-byte payload: the 1/0 flag in byte 0 and the constant 7 in
        // byte 1.
        Values[1] = 7;
        Values[0] = (byte) ((enabled ? 0x01 : 0x00));
        WriteCommandEntry((ushort) ReservedMemoryBanks.AmpDim, 2, Values, node, true);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(new object[] {enabled});
    }

    protected virtual void ParseEnabledResponse(CommunicationMessage message)
    {
        // Only the bit masked by 0x04 counts. For example, 0x05 gives true and 0x03 gives false.
        var Result = (message.Data[0] & 0x04) > 0;
        AddEnabledRow(Result);
    }

    private void ParseValuesResponse(CommunicationMessage message)
    {
        //Voltages are stored in 2 bytes, Level is then stored in 1/10dB
        // Integer division drops the remainder, so a raw 0x00 0x1F (31) gives 3.
        var LevelHigh = ((message.Data[0] << 8) + message.Data[1])/10;
        var LevelLow = ((message.Data[2] << 8) + message.Data[3])/10;
        // Voltages are used without scaling. The row receives start and stop voltage, then low and
        // high level, which is the reverse of their byte order.
        var StopVoltage = (message.Data[4] << 8) + message.Data[5];
        var StartVoltage = (message.Data[6] << 8) + message.Data[7];
        AddValuesRow(StartVoltage, StopVoltage, LevelLow, LevelHigh);
    }
}
