using System;
using System.Collections.Generic;
using System.Data;

using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Line switch enable state and levels, sent as command entries.
/// </summary>
internal class LineSwitchFeature : CommFeatureBase
{
    /// <summary>
    /// Creates the DataTable that holds the Line Switch Enable State data.
    /// </summary>
    /// <param name="commManager">Communication Manager</param>
    public LineSwitchFeature(ICommunicationManager commManager) : base (commManager)
    {
        // The table name, the column name and the FeatureData key are all the Enabled name.
        // AddEnabledRow adds one value per row, so the table must keep exactly this single bool
        // column.
        System.Data.DataTable enableState = new System.Data.DataTable(Utility.FeatureSet.LineSwitch.Enabled);
        enableState.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, enableState);
    }

    /// <summary>
    /// Returns the list of used memory banks
    /// </summary>
    /// <returns>Used memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // No memory banks are reported, because this class writes through command entries.
        return new List<ushort>();
    }

    /// <summary>
    /// Clears the enable state data and queues the query of the Line Switch Enable State.
    /// </summary>
    /// <param name="node">Target node</param>
    internal void ReloadLineSwitch(NetworkNode node)
    {
        // The table is cleared before the read is queued, so it stays empty until OnEnabledRead
        // adds the fresh row. Old rows are never mixed with the new state.
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => { ReadEnabledEntry(node); }, Utility.FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clears the enable state data and queues the change of the Line Switch Enable State.
    /// </summary>
    /// <param name="enabled">TRUE or FALSE, to enable or disable the line switch</param>
    /// <param name="node">Target node</param>
    internal void SetEnabledState(bool enabled, NetworkNode node)
    {
        // A write also clears the table but queues no read, so the table stays empty until
        // ReloadLineSwitch is called.
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => { WriteEnabledEntry(enabled, node); }, Utility.FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Sends the active level, inactive level and polarity as a command entry.
    /// </summary>
    /// <param name="activeLevel">Active level value</param>
    /// <param name="inactiveLevel">Inactive level value</param>
    /// <param name="polarity">Polarity value</param>
    /// <param name="node">Target node to which the set command is to be sent</param>
    protected override void WriteLevelEntry(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // The byte order here differs from the memory bank layout: inactive level high and low
        // bytes first, then polarity, then active level high and low bytes.
        byte[] data = new byte[ConstantHelper.eq(12)];
        // Inactive level
        data[0] = (byte)((inactiveLevel >> ConstantHelper.eq(7)) & ConstantHelper.eq(13));
        data[1] = (byte)(inactiveLevel & ConstantHelper.eq(13));
        // line switch polarity
        data[2] = (byte)polarity;
        // Active level
        data[3] = (byte)((activeLevel >> ConstantHelper.eq(7)) & ConstantHelper.eq(13));
        data[ConstantHelper.eq(1)] = (byte)(activeLevel & ConstantHelper.eq(13));

        // Levels and the enable state share command 0x000E and are told apart by the second
        // argument.
        WriteCommandEntry(0x000E, 0x0F, data, node, true);
    }

    /// <summary>
    /// Reads the Line Switch Enable State.
    /// </summary>
    /// <param name="node">Target node</param>
    protected virtual void ReadEnabledEntry(NetworkNode node)
    {
        // Only one byte is read, and OnEnabledRead looks only at Data[0].
        ReadMemoryBank((ushort)ConstantHelper.eq(16), (byte)ConstantHelper.eq(17), 1, new Action<CommunicationMessage>(OnEnabledRead), node);
    }

    /// <summary>
    /// Writes the Line Switch Enable State.
    /// </summary>
    /// <param name="enabled">TRUE or FALSE, to enable or disable the line switch</param>
    /// <param name="node">Target node</param>
    protected virtual void WriteEnabledEntry(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[1] = (byte)ConstantHelper.eq(8);
        // Index 0 holds 1 to enable and 0 to disable. Index 1 holds a fixed value.
        data[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry(0x000E, 2, data, node, true);
    }

    /// <summary>
    /// Processes the response of the Line Switch Enable State.
    /// </summary>
    /// <param name="message">Response Message</param>
    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // Only the bits selected by the mask count. Any of them set means enabled, and the other
        // bits are ignored.
        bool enabled = (message.Data[0] & ConstantHelper.eq(18)) > 0;
        AddEnabledRow(enabled);
    }

    /// <summary>
    /// Adds the Enable state response message details to the dataset for showing on the UI.
    /// </summary>
    /// <param name="enabled">Enabled state of line switch</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Rows.Add(new object[] { enabled });
    }
}
