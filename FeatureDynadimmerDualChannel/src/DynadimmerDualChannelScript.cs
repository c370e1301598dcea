/*
 * Keeps a dual-channel dimmer's settings in named data tables and queues the reads and writes that
 * load or change them on a network node. The constructor builds the tables and registers them in
 * the inherited FeatureData. Each public Reload or Set method packs its arguments into a small
 * request object, usually empties the matching table, and hands the request's Execute to the
 * inherited QueueAction with the table key and node. When the queue runs it, Execute calls an
 * abstract Request or Apply method, or WriteCommand, which derived classes implement for the
 * actual protocol. The Add*Row helpers append values to the tables.
 */
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

#region Script Methods
/// <summary>
/// Derived classes supply the protocol-specific reads, writes and message handlers, while this
/// class owns the table layout and the queuing path that leads to them.
/// </summary>
internal abstract class DynadimmerDualChannelScript : FeatureScript
{
    #region Members
    private const int DIRECT_ARC_POWER_CONTROL = -1;    // when using the direct arc power control to set the dim level, use -1 as the control index
    #endregion // Members

    #region Constructor
    protected DynadimmerDualChannelScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Six tables are created here, each keyed in FeatureData by the same name it carries.
        System.Data.DataTable channelOne = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes);
        // AddChannelOneRows fills rows by position with Fade, DimLevel, Hour, Minute and then the
        // validity flag, so these five columns must keep this order and these types or Rows.Add
        // will mismatch or fail.
        channelOne.Columns.Add(ColumnNameCodes.rk(29236), typeof(int));
        channelOne.Columns.Add(ColumnNameCodes.rk(29259), typeof(int));
        channelOne.Columns.Add(ColumnNameCodes.rk(29248), typeof(int));
        channelOne.Columns.Add(ColumnNameCodes.rk(29286), typeof(int));
        channelOne.Columns.Add(ColumnNameCodes.rk(29293), typeof(bool));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.ChannelOneScenes, channelOne);

        System.Data.DataTable channelTwo = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes);
        // Channel two gets the same five-column schema as channel one, so AddChannelTwoRows can
        // build its rows in the same positional order.
        channelTwo.Columns.Add(ColumnNameCodes.rk(29236), typeof(int));
        channelTwo.Columns.Add(ColumnNameCodes.rk(29259), typeof(int));
        channelTwo.Columns.Add(ColumnNameCodes.rk(29248), typeof(int));
        channelTwo.Columns.Add(ColumnNameCodes.rk(29286), typeof(int));
        channelTwo.Columns.Add(ColumnNameCodes.rk(29293), typeof(bool));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, channelTwo);

        System.Data.DataTable minDimLevel = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.MinDimLevel);
        minDimLevel.Columns.Add(ColumnNameCodes.rk(29253), typeof(int));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.MinDimLevel, minDimLevel);

        System.Data.DataTable timeBased = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.TimeBased);
        // Unlike the other tables, this one's single column is named after the table key itself
        // rather than a ColumnNameCodes entry.
        timeBased.Columns.Add(Utility.FeatureSet.DynadimmerDualChannel.TimeBased, typeof(bool));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.TimeBased, timeBased);

        System.Data.DataTable numberOfChannelOneScenes = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes);
        // Single-column table that holds the count of channel one scenes, appended by
        // AddNumberOfChannelOneScenesRow.
        numberOfChannelOneScenes.Columns.Add(ColumnNameCodes.rk(29241), typeof(int));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes, numberOfChannelOneScenes);

        System.Data.DataTable numberOfChannelTwoScenes = new System.Data.DataTable(Utility.FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes);
        numberOfChannelTwoScenes.Columns.Add(ColumnNameCodes.rk(29202), typeof(int));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes, numberOfChannelTwoScenes);
    }
    #endregion // Constructor

    #region Scenes
    /// <summary>
    /// Apply the channel one scenes to the given node
    /// </summary>
    /// <param name="node">node of interest</param>
    /// <param name="maxNumberOfScenes"></param>
    public abstract void ApplyChannelOneScenes(System.Collections.Generic.List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes);

    /// <summary>
    /// Apply the channel two scenes to the given node
    /// </summary>
    /// <param name="node">node of interest</param>
    /// <param name="maxNumberOfScenes"></param>
    public abstract void ApplyChannelTwoScenes(System.Collections.Generic.List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes);

    /// <summary>
    /// Set one of the dynadimmer's configured channel one scenes
    /// </summary>
    public abstract void ApplyChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes);

    /// <summary>
    /// Set one of the dynadimmer's configured channel two scenes
    /// </summary>
    public abstract void ApplyChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes);
    #endregion // Scenes

    #region Read Methods
    #region Min Dim Level
    /// <summary>
    /// Read the minimum dim level
    /// </summary>
    protected abstract void RequestMinDimLevel(NetworkLayout.NetworkNode node);
    #endregion

    #region Midnight Line
    /// <summary>
    /// Read the midnight line
    /// </summary>
    protected abstract void RequestMidnightLine(NetworkLayout.NetworkNode node);
    #endregion

    #region Time Base
    /// <summary>
    /// Read the time base
    /// </summary>
    protected abstract void RequestTimeBased(NetworkLayout.NetworkNode node);
    #endregion

    #region Scenes
    /// <summary>
    /// Read the channel one scenes
    /// </summary>
    protected abstract void RequestChannelOneScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes);

    /// <summary>
    /// Read the channel two scenes
    /// </summary>
    protected abstract void RequestChannelTwoScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes);
    #endregion

    #endregion // Read Methods

    #region Final Write Methods
    #region Midnight Line
    /// <summary>
    /// DO NOT CALL THIS METHOD DIRECTLY! Call the public method instead.
    /// Write the midnight line.
    /// midnightLine: the desired midnight line
    /// node: the node to write the command to
    /// </summary>
    protected abstract void ApplyMidnightLine(int midnightLine, NetworkLayout.NetworkNode node);
    #endregion

    #region Time Based
    /// <summary>
    /// DO NOT CALL THIS METHOD DIRECTLY! Call the public method instead.
    /// Write if scenes are to be relative by time.
    /// timeBased: relative by time flag
    /// node: the node to write the command to
    /// </summary>
    protected abstract void ApplyTimeBased(bool timeBased, NetworkLayout.NetworkNode node);
    #endregion

    #endregion // Final Write Methods

    #region Response Handlers
    /// <summary>
    /// Abstract handlers for incoming communication messages. Nothing in this class calls them, and
    /// the protected Add*Row helpers below are what this class offers for storing values into the
    /// tables.
    /// </summary>
    protected abstract void HandleCommandResponse(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node);

    protected abstract void OnMinDimLevelMessage(CommLayerInterface.CommunicationMessage message);

    protected abstract void OnMidnightLineMessage(CommLayerInterface.CommunicationMessage message);

    protected abstract void OnChannelOneScenesMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes);

    protected abstract void OnChannelTwoScenesMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes);
    #endregion

    #region Queued Reads
    /// <summary>
    /// The read is only queued here. The node and scene limit are captured in the request so the
    /// later Execute call sees the values given now.
    /// </summary>
    public void ReloadChannelOneScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ChannelOneRequest request = new ChannelOneRequest();
        request.Owner = this;
        request.node = node;
        request.maxNumberOfScenes = maxNumberOfScenes;
        // AddChannelOneRows only appends, so emptying the table first keeps reloaded scenes from
        // landing after stale ones.
        base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Clear();
        // Every queued read passes the status from NumberSource.rn(0), and every queued write
        // passes rn(4).
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)NumberSource.rn(0), request.node);
    }

    public void ReloadChannelTwoScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ChannelTwoRequest request = new ChannelTwoRequest();
        request.Owner = this;
        request.node = node;
        request.maxNumberOfScenes = maxNumberOfScenes;
        base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Clear();
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)NumberSource.rn(0), request.node);
    }

    /// <summary>
    /// Same reload pattern as the scene tables, without a scene limit.
    /// </summary>
    public void ReloadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        MinDimLevelRequest request = new MinDimLevelRequest();
        request.Owner = this;
        request.node = node;
        base.FeatureData[FeatureSet.DynadimmerDualChannel.MinDimLevel].Clear();
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)NumberSource.rn(0), request.node);
    }

    /// <summary>
    /// Queues a read of the midnight line. Unlike the other reloads, the table is emptied after the
    /// action is queued rather than before.
    /// </summary>
    public void ReloadMidnightLine(NetworkLayout.NetworkNode node)
    {
        MidnightLineRequest request = new MidnightLineRequest();
        request.node = node;
        request.Owner = this;
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.MidnightLine, (ReadWriteStatus)NumberSource.rn(0), request.node);
        base.FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Clear();
    }

    /// <summary>
    /// Empties the time-based table and queues RequestTimeBased for the node.
    /// </summary>
    public void ReloadTimeBased(NetworkLayout.NetworkNode node)
    {
        TimeBasedRequest request = new TimeBasedRequest();
        request.Owner = this;
        request.node = node;
        base.FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)NumberSource.rn(0), request.node);
    }
    #endregion // Queued Reads

    #region Queued Writes
    /// <summary>
    /// Writes a light level directly and touches no table. The byte parameter limits the level to
    /// 0–255 before anything is queued.
    /// </summary>
    public void SetLightLevel(byte lightLevel, NetworkLayout.NetworkNode node)
    {
        LightLevelRequest request = new LightLevelRequest();
        request.lightLevel = lightLevel;
        request.node = node;
        request.Owner = this;
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.LightLevel, (ReadWriteStatus)NumberSource.rn(4), request.node);
    }

    /// <summary>
    /// Virtual so a derived class can change how the mode update is queued. The table is emptied
    /// first so it holds no flag that could disagree with the value being written.
    /// </summary>
    public virtual void UpdateTimeBasedMode(bool timeBased, NetworkLayout.NetworkNode node)
    {
        TimeBasedModeRequest request = new TimeBasedModeRequest();
        request.timeBased = timeBased;
        request.node = node;
        request.Owner = this;
        base.FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Rows.Clear();
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)NumberSource.rn(4), request.node);
    }

    /// <summary>
    /// The rows are cleared before the range check, so a rejected value still leaves the
    /// midnight-line table empty and queues nothing.
    /// </summary>
    public void SetMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
        MidnightLineValueRequest request = new MidnightLineValueRequest();
        request.Owner = this;
        request.midnightLine = midnightLine;
        request.node = node;
        base.FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Rows.Clear();
        int maxMidnightLine = NumberSource.rn(83);
        int minMidnightLine = NumberSource.rn(84);
        // Both bounds are inclusive, because the test uses strict > and <. A value equal to the
        // maximum passes, while one past it throws.
        if (request.midnightLine > maxMidnightLine || request.midnightLine < minMidnightLine)
        {
            // The exception is thrown synchronously to the caller, before any action reaches the
            // queue.
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ColumnNameCodes.rk(29195), ColumnNameCodes.rk(29688)));
        }
        base.QueueAction(new Action(request.Execute), FeatureSet.DynadimmerDualChannel.MidnightLine, (ReadWriteStatus)NumberSource.rn(4), request.node);
    }
    #endregion // Queued Writes

    #region Rows
    /// <summary>
    /// Add a list of scene configuration data to the channel one scenes table.
    /// </summary>
    public void AddChannelOneRows(System.Collections.Generic.List<DynadimmerDualChannelScriptScene> scenes, bool configurationValid)
    {
        // The one configurationValid flag is stamped on every row from this list. An empty list
        // adds no rows, and a null list throws when foreach starts.
        foreach (var item in scenes)
        {
            base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Add(new object[] { item.Fade, item.DimLevel, item.Hour, item.Minute, configurationValid });
        }
    }

    /// <summary>
    /// Add a list of scene configuration data to the channel two scenes table.
    /// </summary>
    public void AddChannelTwoRows(System.Collections.Generic.List<DynadimmerDualChannelScriptScene> scenes, bool configurationValid)
    {
        // Same as AddChannelOneRows, but rows go into the channel two table.
        foreach (var item in scenes)
        {
            base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Add(new object[] { item.Fade, item.DimLevel, item.Hour, item.Minute, configurationValid });
        }
    }

    /// <summary>
    /// Set the minimum dim level
    /// </summary>
    /// <param name="minDimLevel"></param>
    protected void AddMinDimLevelRow(int minDimLevel)
    {
        // Appends rather than replaces, so the table holds one row only if it was emptied before
        // this call.
        base.FeatureData[FeatureSet.DynadimmerDualChannel.MinDimLevel].Rows.Add(new object[] { minDimLevel });
    }

    /// <summary>
    /// Set the midnight line
    /// </summary>
    /// <param name="midnightLine"></param>
    protected void AddMidnightLineRow(int midnightLine)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.MidnightLine].Rows.Add(new object[] { midnightLine });
    }

    /// <summary>
    /// Appends one row to the time-based table. UpdateTimeBasedMode and ReloadTimeBased empty it
    /// beforehand.
    /// </summary>
    protected void AddTimeBasedRow(bool timeBased)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Rows.Add(new object[] { timeBased });
    }

    /// <summary>
    /// Set the number of channel one scenes
    /// </summary>
    /// <param name="numberOfScenes"></param>
    protected void AddNumberOfChannelOneScenesRow(int numberOfScenes)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.NumberOfChannelOneScenes].Rows.Add(new object[] { numberOfScenes });
    }

    /// <summary>
    /// Appends the channel two scene count as a single-column row.
    /// </summary>
    protected void AddNumberOfChannelTwoScenesRow(int numberofscenesTwo)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.NumberOfChannelTwoScenes].Rows.Add(new object[] { numberofscenesTwo });
    }
    #endregion // Rows

    #region Requests
    /// <summary>
    /// Each request class stores its call's arguments in fields so a parameterless Action can carry
    /// them through the queue. Being nested, it can reach the protected members of Owner, which the
    /// queuing method sets to this.
    /// </summary>
    private sealed class ChannelOneRequest
    {
        public DynadimmerDualChannelScript Owner;
        public NetworkLayout.NetworkNode node;
        public int maxNumberOfScenes;

        /// <summary>
        /// Runs whenever the queue invokes it and forwards the captured node and scene limit to the
        /// derived implementation.
        /// </summary>
        internal void Execute()
        {
            Owner.RequestChannelOneScenes(node, maxNumberOfScenes);
        }
    }

    private sealed class ChannelTwoRequest
    {
        public DynadimmerDualChannelScript Owner;
        public NetworkLayout.NetworkNode node;
        public int maxNumberOfScenes;

        internal void Execute()
        {
            Owner.RequestChannelTwoScenes(node, maxNumberOfScenes);
        }
    }

    /// <summary>
    /// Carries only the node, since the minimum dim level read takes no other argument.
    /// </summary>
    private sealed class MinDimLevelRequest
    {
        public DynadimmerDualChannelScript Owner;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            Owner.RequestMinDimLevel(node);
        }
    }

    /// <summary>
    /// Forwards to RequestMidnightLine when the queued action runs.
    /// </summary>
    private sealed class MidnightLineRequest
    {
        public DynadimmerDualChannelScript Owner;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            Owner.RequestMidnightLine(node);
        }
    }

    /// <summary>
    /// Forwards to RequestTimeBased when the queued action runs.
    /// </summary>
    private sealed class TimeBasedRequest
    {
        public DynadimmerDualChannelScript Owner;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            Owner.RequestTimeBased(node);
        }
    }

    /// <summary>
    /// Captures the level as a single byte, which becomes the whole payload of the direct write.
    /// </summary>
    private sealed class LightLevelRequest
    {
        public DynadimmerDualChannelScript Owner;
        public byte lightLevel;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            // The control index of -1 selects the direct arc power path, and the payload is the
            // one level byte.
            Owner.WriteCommand(DIRECT_ARC_POWER_CONTROL, new byte[] { lightLevel }, node);
        }
    }

    /// <summary>
    /// Carries the mode flag that UpdateTimeBasedMode validated nothing about, since any bool is
    /// accepted.
    /// </summary>
    private sealed class TimeBasedModeRequest
    {
        public DynadimmerDualChannelScript Owner;
        public bool timeBased;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            // This is the route by which the public UpdateTimeBasedMode reaches the protected
            // ApplyTimeBased, whose summary forbids calling it directly.
            Owner.ApplyTimeBased(timeBased, node);
        }
    }

    /// <summary>
    /// Carries a midnight line value that has already passed the range check in SetMidnightLine.
    /// </summary>
    private sealed class MidnightLineValueRequest
    {
        public DynadimmerDualChannelScript Owner;
        public int midnightLine;
        public NetworkLayout.NetworkNode node;

        internal void Execute()
        {
            // Reaches the protected ApplyMidnightLine only through the range-checked
            // SetMidnightLine, which queues this request.
            Owner.ApplyMidnightLine(midnightLine, node);
        }
    }
    #endregion // Requests
}
#endregion // Script Methods
