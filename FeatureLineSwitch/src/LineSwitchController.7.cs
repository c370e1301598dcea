using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;

/// <summary>
/// Feature Set: LineSwitch
/// </summary>
internal class LineSwitchController : DeviceCommandBase
{
    public LineSwitchController(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable featureData = new DataTable(FeatureSet.LineSwitch.Enabled);

        featureData.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.LineSwitch.Enabled, featureData);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>();
    }

    internal void QueueStateRead(NetworkNode node)
    {
        // Clear out the current data
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        // Queue the action
        QueueAction(() => ReadEnabledState(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank(FL_MEM_BANK, FL_PARAMS, FL_BYTE_COUNT, OnEnabledStateRead, node);
    }

    internal void QueueStateWrite(bool enabled, NetworkNode node)
    {
        // Clear out the current data
        FeatureData[FeatureSet.LineSwitch.Enabled].Clear();

        // Queue the action
        QueueAction(() => WriteEnabledState(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    protected virtual void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte[] lineSwitchData = new byte[LINE_SWITCH_DATA_BYTE_COUNT];

        lineSwitchData[1] = LINE_SWITCH_DATA_END;
        lineSwitchData[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry(LINE_SWITCH_COMMAND, LINE_SWITCH_SET_ENABLE, lineSwitchData, node, true);
    }

    /// <summary>
    /// Process and update the feature data stored
    /// </summary>
    protected virtual void OnEnabledStateRead(CommunicationMessage message)
    {
        bool enabled = (message.Data[FL_PARAM_ENABLE] & ENABLE_MASK) > 0;
        RecordEnabledState(enabled);
    }

    /// <summary>
    /// Process and update the feature data stored
    /// </summary>
    protected void RecordEnabledState(bool enabled)
    {
        FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Write the line levels and polarity with a command entry
    /// </summary>
    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] lineSwitchConfigData = new Byte[LEVEL_DATA_BYTE_COUNT];

        lineSwitchConfigData[LEVEL_DATA_ACTIVE_8_0] = (byte)(activeLevel & DATA_LOW_MASK);
        lineSwitchConfigData[LEVEL_DATA_ACTIVE_15_8] = (byte)((activeLevel >> DATA_SHIFT_8) & DATA_LOW_MASK);

        lineSwitchConfigData[LEVEL_DATA_INACTIVE_8_0] = (byte)(inactiveLevel & DATA_LOW_MASK);
        lineSwitchConfigData[LEVEL_DATA_INACTIVE_15_8] = (byte)((inactiveLevel >> DATA_SHIFT_8) & DATA_LOW_MASK);

        lineSwitchConfigData[LEVEL_DATA_POLARITY] = (byte)polarity;

        WriteCommandEntry(LINE_SWITCH_COMMAND, LINE_SWITCH_SET_LEVELS, lineSwitchConfigData, node, true);
    }
    #region Defines

    #region Command Entry

    /// <summary>
    /// Line Switch Command Entry
    /// </summary>
    private static readonly ushort LINE_SWITCH_COMMAND = (ushort)ConstantTable.oi(14);
    /// <summary>
    /// Line Switch Command Entry - Set Enabled State
    /// </summary>
    private static readonly byte LINE_SWITCH_SET_ENABLE = (byte)ConstantTable.oi(3);
    /// <summary>
    /// Line Switch Command Entry - Set Line Levels
    /// </summary>
    private static readonly byte LINE_SWITCH_SET_LEVELS = (byte)ConstantTable.oi(15);

    /// <summary>
    /// Line Switch Enabled Data Byte Count
    /// </summary>
    private static readonly int LINE_SWITCH_DATA_BYTE_COUNT = ConstantTable.oi(3);
    /// <summary>
    /// Line Switch Enabled Data - Closing Byte
    /// </summary>
    private static readonly byte LINE_SWITCH_DATA_END = (byte)ConstantTable.oi(8);

    /// <summary>
    /// Line Level Data Byte Count
    /// </summary>
    private static readonly int LEVEL_DATA_BYTE_COUNT = ConstantTable.oi(12);
    /// <summary>
    /// Line Level Data - Active Line Level (8:0)
    /// </summary>
    private static readonly int LEVEL_DATA_ACTIVE_8_0 = ConstantTable.oi(1);
    /// <summary>
    /// Line Level Data - Active Line Level (15:8)
    /// </summary>
    private static readonly int LEVEL_DATA_ACTIVE_15_8 = ConstantTable.oi(4);
    /// <summary>
    /// Line Level Data - Inactive Line Level (8:0)
    /// </summary>
    private static readonly int LEVEL_DATA_INACTIVE_8_0 = ConstantTable.oi(0);
    /// <summary>
    /// Line Level Data - Inactive Line Level (15:8)
    /// </summary>
    private static readonly int LEVEL_DATA_INACTIVE_15_8 = ConstantTable.oi(2);
    /// <summary>
    /// Line Level Data - Polarity
    /// </summary>
    private static readonly int LEVEL_DATA_POLARITY = ConstantTable.oi(3);

    #endregion

    #region Parameters

    /// <summary>
    /// FL Memory Bank
    /// </summary>
    private static readonly ushort FL_MEM_BANK = (ushort)ConstantTable.oi(16);
    /// <summary>
    /// FL Parameters
    /// </summary>
    private static readonly byte FL_PARAMS = (byte)ConstantTable.oi(17);
    /// <summary>
    /// FL Parameters Byte Count
    /// </summary>
    private static readonly byte FL_BYTE_COUNT = (byte)ConstantTable.oi(0);

    /// <summary>
    /// FL Parameter - Lines Enabled - Data Position
    /// </summary>
    private static readonly int FL_PARAM_ENABLE = ConstantTable.oi(2);

    #endregion

    #endregion
}
