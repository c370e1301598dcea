/*
 * Drives a network node's amplitude-dimming feature through the communication manager and stores
 * the results in FeatureData tables keyed by feature name. Each public entry point clears its
 * table and then queues a read or write action with a status code and the target node. Queued
 * reads fetch memory-bank bytes and hand them to a callback that adds an Enabled row or passes
 * decoded voltages and levels to the base class. Writes send command entries. The bank read/write
 * and parse methods are virtual, so a subclass can change how range and enabled state reach the
 * node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class AmpDimControl : CommFeatureBase
{
    /// <summary>
    /// The Enabled table gets a single bool column, and AddEnabledRow depends on that one-column
    /// layout.
    /// </summary>
    internal AmpDimControl(ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.AmpDim.Enabled);
        FeatureData.Add(FeatureSet.AmpDim.Enabled, enabledTable);

        enabledTable.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryBankOffsets.VoltageLevels };
    }

    #region IFeature methods
    internal override void BeginGetValues(NetworkNode node)
    {
        // Clearing before queueing keeps earlier rows from sitting next to the reading that
        // arrives later.
        FeatureData[FeatureSet.AmpDim.Values].Clear();

        QueueAction(() => ReadRangeBank(node),
            FeatureSet.AmpDim.Values,
            ReadWriteStatus.EnabledMSGCode,
            node);
    }

    internal void ResetEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();

        QueueAction(() => ReadEnabledBank(node),
            FeatureSet.AmpDim.Enabled,
            ReadWriteStatus.EnabledMSGCode,
            node);
    }

    internal override void SetVoltageRange(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // All four arguments are checked against inclusive bounds before anything is cleared or
        // queued, so a rejected call leaves the table and node untouched. The message shows
        // voltage limits multiplied by 0.001, so a limit of 12000 appears as 12, while level
        // limits are shown unchanged.
        if (startVoltage < AmpDimFeatureType.MIN_VOLT || startVoltage > AmpDimFeatureType.MAX_VOLT)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StartVoltage, (AmpDimFeatureType.MIN_VOLT * 0.001) + "-" + (AmpDimFeatureType.MAX_VOLT * 0.001)));

        if (stopVoltage < AmpDimFeatureType.MIN_VOLT || stopVoltage > AmpDimFeatureType.MAX_VOLT)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StopVoltage, (AmpDimFeatureType.MIN_VOLT * 0.001) + "-" + (AmpDimFeatureType.MAX_VOLT * 0.001)));

        if (startlevel < AmpDimFeatureType.MIN_LEVEL || startlevel > AmpDimFeatureType.MAX_LEVEL)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StartLevel, AmpDimFeatureType.MIN_LEVEL + "-" + AmpDimFeatureType.MAX_LEVEL));

        if (stopLevel < AmpDimFeatureType.MIN_LEVEL || stopLevel > AmpDimFeatureType.MAX_LEVEL)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.AmpDim.StopLevel, AmpDimFeatureType.MIN_LEVEL + "-" + AmpDimFeatureType.MAX_LEVEL));

        FeatureData[FeatureSet.AmpDim.Values].Clear();

        QueueAction(() => WriteRangeCommand(startVoltage, stopVoltage, startlevel, stopLevel, node),
            FeatureSet.AmpDim.Values,
            ReadWriteStatus.ValuesMSGCode,
            node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node),
            FeatureSet.AmpDim.Enabled,
            ReadWriteStatus.ValuesMSGCode,
            node);
    }

    protected override void ReadRangeBank(NetworkNode node)
    {
        // Eight bytes are read from the VoltageLevels bank, and ReceivedVoltLevels decodes them.
        ReadMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)VoltageLevels.Read, 8, ReceivedVoltLevels, node);
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankOffsets.WRParameters, (byte)WRParameters.EnabledReadOffset, 1, ParseEnabledMessage, node);
    }

    protected override void WriteRangeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        // Levels become addresses by multiplying by AddressIncrement.Level, and ReceivedVoltLevels
        // divides by the same factor to get levels back.
        int stopAddress = stopLevel * (int)AddressIncrement.Level;
        int startAddress = startlevel * (int)AddressIncrement.Level;

        var message = new byte[8];

        // Shift binds tighter than &, so each 16-bit value splits into high and low bytes: 0x0123
        // gives 0x01 and 0x23. Bits above 16 never reach the message.
        message[(int)CommandEntry.StartAddressMSB] = (byte)(startAddress >> 8 & 0xFF);
        message[(int)CommandEntry.StartAddressLSB] = (byte)(startAddress & 0xFF);

        message[0] = (byte)(stopAddress >> 8 & 0xFF);
        message[1] = (byte)(stopAddress & 0xFF);

        message[(int)CommandEntry.StartVoltageMSB] = (byte)(startVoltage >> 8 & 0xFF);
        message[(int)CommandEntry.StartVoltageLSB] = (byte)(startVoltage & 0xFF);

        message[(int)CommandEntry.StopVoltageMSB] = (byte)(stopVoltage >> 8 & 0xFF);
        message[(int)CommandEntry.StopVoltageLSB] = (byte)(stopVoltage & 0xFF);

        // All eight bytes go out as a single command entry under the CommandEntry ID.
        WriteCommandEntry((ushort)Address.CommandEntry, (byte)CommandEntry.ID, message, node, true);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The buffer length comes from EnabledDataLength, and only the ID byte and the 1/0 flag
        // are set.
        byte[] data = new byte[(int)WRParameters.EnabledDataLength];

        data[(int)WRParameters.IDOffset] = (byte)WRParameters.ID;
        data[(int)WRParameters.EnabledWriteOffset] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry((ushort)Address.CommandEntry, (byte)WRParameters.ID, data, node, true);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(new object[] { enabled });
    }

    protected virtual void ParseEnabledMessage(CommunicationMessage message)
    {
        // Only the AppDimOnBinary bit decides the state, and any other bits in the byte are
        // ignored.
        bool enabled = (message.Data[0] & (int)FeatureAmpDimFeatureType.AmpDimEnable.AppDimOnBinary) > 0;
        AddEnabledRow(enabled);
    }

    private void ReceivedVoltLevels(CommunicationMessage message)
    {
        // Bytes are combined big-endian, so 0x01 and 0x2C give 300. The start voltage always comes
        // from the first two bytes.
        int startVoltage = (message.Data[0] << 8) + message.Data[1];
        int stopVoltage = (message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StopVoltageMSB] << 8) + message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StopVoltageLSB];
        // Integer division turns the stored address back into a level and drops any remainder that
        // is not a whole increment.
        int startLevel = ((message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StartLevelMSB] << 8) + message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StartLevelLSB]) / (int)AddressIncrement.Level;
        int stopLevel = ((message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StopLevelMSB] << 8) + message.Data[(int)FeatureAmpDimFeatureType.AMPDIMLevelOffset.StopLevelLSB]) / (int)AddressIncrement.Level;
        ReceivedVoltLevels(startVoltage, stopVoltage, startLevel, stopLevel);
    }
    #endregion IFeature methods
}
