using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using FeatureLineSwitch;
using NetworkLayout;

/// <summary>
/// Handles communicating with a node's LineSwitchFeature
/// </summary>
abstract class LineSwitchScript : FeatureScript
{
    /// <summary>
    /// Memory bank holding the line-switch settings; ACTIVE_LEVEL, INACTIVE_LEVEL and POLARITY are
    /// addresses within it.
    /// </summary>
    private const ushort LINESWITCHMB = 25605;
    private const byte ACTIVE_LEVEL = 4;
    private const byte INACTIVE_LEVEL = 6;
    private const byte POLARITY = 8;
    private const byte MIN_DIMLEVEL_COMMAND = 154;
    /// <summary>
    /// Second memory bank, read for the minimum dim level when the direct command is refused.
    /// </summary>
    private const ushort PRODUCT_PROPERTIES_MB = 25650;
    private const byte MIN_DIM_LEVEL_ADDR = 65;

    private int _activeLevel;
    private int _inactiveLevel;
    private int _polarity;

    protected LineSwitchScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // Data tables used to store retrieved data from the node
        DataTable minDimLevelTable = new DataTable(Utility.FeatureSet.LineSwitch.MinDimLevel);
        DataTable valuesTable = new DataTable(Utility.FeatureSet.LineSwitch.Values);
        valuesTable.Columns.Add(LineSwitchStrings.ACTIVELEVEL, typeof(int));
        valuesTable.Columns.Add(LineSwitchStrings.INACTIVELEVEL, typeof(int));
        minDimLevelTable.Columns.Add(Utility.FeatureSet.LineSwitch.MinDimLevel, typeof(int));

        // Add the tables to the table of tables
        FeatureData.Add(Utility.FeatureSet.LineSwitch.Values, valuesTable);
        FeatureData.Add(Utility.FeatureSet.LineSwitch.MinDimLevel, minDimLevelTable);
    }

    /// <summary>
    /// Receives levels already ordered by polarity, so activeLevel is the higher light level only
    /// when polarity is 1.
    /// </summary>
    protected abstract void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node);

    internal void QueueReadLevels(NetworkNode node)
    {
        // Clear previous data from the table containing the read data
        FeatureData[Utility.FeatureSet.LineSwitch.Values].Clear();

        QueueAction(() => GetIndividualDataEntry(node), Utility.FeatureSet.LineSwitch.Values, ReadWriteStatus.Read, node);
    }

    internal void SetLevelsFromVoltages(int highVoltLevel, int lowVoltLevel, NetworkNode node)
    {
        // Clear previous data from the table containing the to-be-written data
        FeatureData[Utility.FeatureSet.LineSwitch.Values].Clear();

        // Check that the voltage-levels are within the allowed boundaries
        if (highVoltLevel > ConstantLookup.oi(5) || highVoltLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, LineSwitchStrings.HIGHVOLTLEVEL, LineSwitchStrings.BOUNDARIES));
        // Both voltages share the same upper bound and may not be negative; either one out of
        // range throws before anything is queued.
        if (lowVoltLevel > ConstantLookup.oi(5) || lowVoltLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, LineSwitchStrings.LOWVOLTLEVEL, LineSwitchStrings.BOUNDARIES));

        // Translate voltage-levels to light-levels
        int highLightLevel = highVoltLevel * ConstantLookup.oi(5);
        // Voltage times the shared scale factor; reading divides by the same factor, so a written
        // level reads back as its voltage, with integer division dropping any remainder.
        int lowLightLevel = lowVoltLevel * ConstantLookup.oi(5);

        // Set the correct polarity of the lightlevels
        int polarity = highLightLevel > lowLightLevel ? 1 : 0;

        // Set the active- and inactive-levels
        int activeLevel = polarity == 1 ? highLightLevel : lowLightLevel;
        // Equal voltages give polarity 0, so active takes the low level and inactive the high
        // level, which are the same value.
        int inactiveLevel = polarity == 1 ? lowLightLevel : highLightLevel;

        // Queue the write-action
        QueueAction(() => WriteLevels(activeLevel, inactiveLevel, polarity, node), Utility.FeatureSet.LineSwitch.Values, ReadWriteStatus.Write, node);
    }

    internal void QueueDimLevelsRead(NetworkNode node)
    {
        // Clear previous data from the table containing the read data
        FeatureData[Utility.FeatureSet.LineSwitch.MinDimLevel].Clear();

        QueueAction(() => ReadLevelCommand(node), Utility.FeatureSet.LineSwitch.MinDimLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queries the node for its minimum possible Dim level.
    /// </summary>
    protected virtual void ReadLevelCommand(NetworkNode node)
    {
        // The reply is routed to SetMinLightLevelCallback, which falls back to a memory-bank read
        // when the command is refused.
        ReadCommand(MIN_DIMLEVEL_COMMAND, (message) => SetMinLightLevelCallback(message, node), node);
    }

    protected void AddDimLevelRow(int minDimLevel)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.MinDimLevel].Rows.Add(minDimLevel);
    }

    private void WriteIndividualEntry(int activeLevel, int inactiveLevel, int polarity)
    {
        // Columns are always high level first, then low level, whichever of the two is active.
        if (polarity == 1)
        {
            FeatureData[Utility.FeatureSet.LineSwitch.Values].Rows.Add(activeLevel, inactiveLevel);
        }
        else
        {
            FeatureData[Utility.FeatureSet.LineSwitch.Values].Rows.Add(inactiveLevel, activeLevel);
        }
    }

    private void ActiveLevelCallback(CommunicationMessage message)
    {
        // Read the active light-level
        if (message.Addr == ACTIVE_LEVEL)
        {
            // Two bytes, high byte first, scaled back to a voltage; for example bytes 1 and 44
            // give 300 before division.
            _activeLevel = ((message.Data[0] << 8) + message.Data[1]) / ConstantLookup.oi(5);
            return;
        }

        // Read the inactive light-level
        if (message.Addr == INACTIVE_LEVEL)
        {
            _inactiveLevel = ((message.Data[0] << 8) + message.Data[1]) / ConstantLookup.oi(5);
            return;
        }

        // Read the polarity
        if (message.Addr == POLARITY)
        {
            // The polarity reply completes the row, so it has to arrive after both level replies
            // or the row takes stale values.
            _polarity = message.Data[0];

            // Write the information to the tables
            WriteIndividualEntry(_activeLevel, _inactiveLevel, _polarity);
        }
    }

    private void GetIndividualDataEntry(NetworkNode node)
    {
        // Read the active-level, the inactive-level and the polarity
        ReadMemoryBank(LINESWITCHMB, ACTIVE_LEVEL, 2, ActiveLevelCallback, node);
        // All three reads share one callback, which tells the replies apart by address.
        ReadMemoryBank(LINESWITCHMB, INACTIVE_LEVEL, 2, ActiveLevelCallback, node);
        // Read last because its reply writes the table row.
        ReadMemoryBank(LINESWITCHMB, POLARITY, 1, ActiveLevelCallback, node);
    }

    private void SetMinLightLevelCallback(CommunicationMessage message, NetworkNode node)
    {
        // Any result other than 1 on the command reply switches to reading the value from the
        // product-properties bank instead.
        if ((int)message.Result != 1 && message.Type == MessageType.CmdRead)
        {
            // Set the correct read/write status
            SetReadWriteStatus(true);

            // Queue a read of the minDimLevel
            QueueActionsToExistingSubQueue(new List<Action>
            {
                () => ReadMinDimLevel(node)
            }, Utility.FeatureSet.LineSwitch.MinDimLevel, ReadWriteStatus.Read, node);
            return;
        }

        // Read the received node-data
        int readMinLevel = message.Data[0];

        // The arc-level of a command-response is translated to a lightlevel
        if (message.Type == MessageType.CmdRead)
        {
            // Only the command reply carries an arc power value; the memory-bank value is stored
            // as read.
            readMinLevel = Utility.Dali.ArcPowerToLightLevel(readMinLevel);
        }

        // Write the minlevel to the data-table
        AddDimLevelRow(readMinLevel);
    }

    private void ReadMinDimLevel(NetworkNode node)
    {
        // Read minimum light-level
        ReadMemoryBank(PRODUCT_PROPERTIES_MB, MIN_DIM_LEVEL_ADDR, 1, (message) => SetMinLightLevelCallback(message, node), node);
    }
}
