/*
 * Keeps ten lighting settings for a network node, each in its own single-column DataTable inside
 * the inherited FeatureData collection, keyed by its FeatureSet.Zenmetix name. Callers use the
 * QueueRead/QueueWrite pairs, which empty the setting's table and hand a closure to the inherited
 * QueueAction, tagged with that key, a Read or Write status and the node. When the queued closure
 * runs, it calls an abstract Read or Write method that a subclass implements. Subclasses also
 * implement a Handle…Response method per setting and can use the Add…Row helpers to put decoded
 * values into the matching table.
 */
using System;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Leaves all device traffic to subclasses: the ten Read, ten Write and ten Handle…Response methods
/// are abstract, while this class owns the table layout and the queuing pattern.
/// </summary>
internal abstract class LightingFeatureScript : FeatureScript
{
    /// <summary>
    /// Registers one table per setting before any queue or row call can run, since every later
    /// member looks its table up by key and relies on it being there.
    /// </summary>
    protected LightingFeatureScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Each table and its only column share the setting's key, so FeatureData[key].Columns[key]
        // is how a consumer reads the value back.
        var tmpEnabledTable = new System.Data.DataTable( FeatureSet.Zenmetix.Enabled );
        // Enabled and EnableOutputOff get Boolean columns; the other eight settings get Int32
        // columns, and the Add…Row helpers match these types.
        tmpEnabledTable.Columns.Add( FeatureSet.Zenmetix.Enabled, typeof( System.Boolean ) );
        // FeatureData.Add is called once per key here; the keys are the ten distinct
        // FeatureSet.Zenmetix names used throughout the class.
        FeatureData.Add( FeatureSet.Zenmetix.Enabled, tmpEnabledTable );

        var tmpModeTable = new System.Data.DataTable( FeatureSet.Zenmetix.Mode );
        tmpModeTable.Columns.Add( FeatureSet.Zenmetix.Mode, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.Mode, tmpModeTable );

        var tmpActiveDimLevelTable = new System.Data.DataTable( FeatureSet.Zenmetix.ActiveDimLevel );
        tmpActiveDimLevelTable.Columns.Add( FeatureSet.Zenmetix.ActiveDimLevel, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.ActiveDimLevel, tmpActiveDimLevelTable );

        var tmpInactiveDimLevelTable = new System.Data.DataTable( FeatureSet.Zenmetix.InactiveDimLevel );
        tmpInactiveDimLevelTable.Columns.Add( FeatureSet.Zenmetix.InactiveDimLevel, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.InactiveDimLevel, tmpInactiveDimLevelTable );

        var tmpPolarityTable = new System.Data.DataTable( FeatureSet.Zenmetix.Polarity );
        tmpPolarityTable.Columns.Add( FeatureSet.Zenmetix.Polarity, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.Polarity, tmpPolarityTable );

        var tmpFadeOnTimeTable = new System.Data.DataTable( FeatureSet.Zenmetix.FadeOnTime );
        tmpFadeOnTimeTable.Columns.Add( FeatureSet.Zenmetix.FadeOnTime, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.FadeOnTime, tmpFadeOnTimeTable );

        var tmpHoldOffDelayTable = new System.Data.DataTable( FeatureSet.Zenmetix.HoldOffDelay );
        tmpHoldOffDelayTable.Columns.Add( FeatureSet.Zenmetix.HoldOffDelay, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.HoldOffDelay, tmpHoldOffDelayTable );

        var tmpFadeOffTimeTable = new System.Data.DataTable( FeatureSet.Zenmetix.FadeOffTime );
        tmpFadeOffTimeTable.Columns.Add( FeatureSet.Zenmetix.FadeOffTime, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.FadeOffTime, tmpFadeOffTimeTable );

        var tmpSwitchOffDelayTable = new System.Data.DataTable( FeatureSet.Zenmetix.SwitchOffDelay );
        tmpSwitchOffDelayTable.Columns.Add( FeatureSet.Zenmetix.SwitchOffDelay, typeof( System.Int32 ) );
        FeatureData.Add( FeatureSet.Zenmetix.SwitchOffDelay, tmpSwitchOffDelayTable );

        var tmpEnableOutputOffTable = new System.Data.DataTable( FeatureSet.Zenmetix.EnableOutputOff );
        // EnableOutputOff is the second Boolean setting, so its row helper and write method take
        // bool rather than int.
        tmpEnableOutputOffTable.Columns.Add( FeatureSet.Zenmetix.EnableOutputOff, typeof( System.Boolean ) );
        FeatureData.Add( FeatureSet.Zenmetix.EnableOutputOff, tmpEnableOutputOffTable );
    }

    /// <summary>
    /// Schedules a read rather than doing it; the node is captured in the closure and passed again
    /// to QueueAction so the queue can associate the action with it.
    /// </summary>
    internal void QueueReadEnabled(NetworkLayout.NetworkNode node)
    {
        // Clearing happens at queue time, not when the action runs, so the table stays empty from
        // this call until a subclass adds a row for the new result.
        FeatureData[FeatureSet.Zenmetix.Enabled].Clear();
        // The key and ReadWriteStatus.Read travel with the action, so the queue can tell which
        // setting and which direction each pending item concerns.
        QueueAction(() => ReadEnabled(node), FeatureSet.Zenmetix.Enabled, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The value to send is captured by the lambda when it is created; since the parameter is not
    /// reassigned, the later call to WriteEnabled sees the value given here.
    /// </summary>
    internal void QueueWriteEnabled(bool enabled,NetworkLayout.NetworkNode node)
    {
        // Writes also empty the table, so a value read before the write is not shown as current
        // after it.
        FeatureData[FeatureSet.Zenmetix.Enabled].Clear();
        // Same shape as the read, with ReadWriteStatus.Write; each of the other nine settings
        // repeats this clear-then-queue pair with its own key.
        QueueAction(() => WriteEnabled(enabled,node), FeatureSet.Zenmetix.Enabled, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadMode(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.Mode].Clear();
        QueueAction(() => ReadMode(node), FeatureSet.Zenmetix.Mode, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Mode is an int here and goes straight into the Write call; no range check happens at this
    /// level.
    /// </summary>
    internal void QueueWriteMode(int mode,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.Mode].Clear();
        QueueAction(() => WriteMode(mode,node), FeatureSet.Zenmetix.Mode, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadActiveDimLevel(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.ActiveDimLevel].Clear();
        QueueAction(() => ReadActiveDimLevel(node), FeatureSet.Zenmetix.ActiveDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Dim levels, like all int settings in this class, are passed unchanged to the abstract write;
    /// any limits on their range are left to the subclass.
    /// </summary>
    internal void QueueWriteActiveDimLevel(int activeDimLevel,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.ActiveDimLevel].Clear();
        QueueAction(() => WriteActiveDimLevel(activeDimLevel,node), FeatureSet.Zenmetix.ActiveDimLevel, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadInactiveDimLevel(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.InactiveDimLevel].Clear();
        QueueAction(() => ReadInactiveDimLevel(node), FeatureSet.Zenmetix.InactiveDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void QueueWriteInactiveDimLevel(int inactiveDimLevel,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.InactiveDimLevel].Clear();
        QueueAction(() => WriteInactiveDimLevel(inactiveDimLevel,node), FeatureSet.Zenmetix.InactiveDimLevel, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadPolarity(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.Polarity].Clear();
        QueueAction(() => ReadPolarity(node), FeatureSet.Zenmetix.Polarity, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Polarity is an Int32 setting, not a bool, so it is not limited to two values by this layer.
    /// </summary>
    internal void QueueWritePolarity(int polarity,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.Polarity].Clear();
        QueueAction(() => WritePolarity(polarity,node), FeatureSet.Zenmetix.Polarity, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadFadeOnTime(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.FadeOnTime].Clear();
        QueueAction(() => ReadFadeOnTime(node), FeatureSet.Zenmetix.FadeOnTime, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Fade and delay values are plain ints; this class does not check their units or range.
    /// </summary>
    internal void QueueWriteFadeOnTime(int fadeOnTime,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.FadeOnTime].Clear();
        QueueAction(() => WriteFadeOnTime(fadeOnTime,node), FeatureSet.Zenmetix.FadeOnTime, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadHoldOffDelay(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.HoldOffDelay].Clear();
        QueueAction(() => ReadHoldOffDelay(node), FeatureSet.Zenmetix.HoldOffDelay, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void QueueWriteHoldOffDelay(int holdOffDelay,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.HoldOffDelay].Clear();
        QueueAction(() => WriteHoldOffDelay(holdOffDelay,node), FeatureSet.Zenmetix.HoldOffDelay, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadFadeOffTime(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.FadeOffTime].Clear();
        QueueAction(() => ReadFadeOffTime(node), FeatureSet.Zenmetix.FadeOffTime, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void QueueWriteFadeOffTime(int fadeOffTime,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.FadeOffTime].Clear();
        QueueAction(() => WriteFadeOffTime(fadeOffTime,node), FeatureSet.Zenmetix.FadeOffTime, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadSwitchOffDelay(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.SwitchOffDelay].Clear();
        QueueAction(() => ReadSwitchOffDelay(node), FeatureSet.Zenmetix.SwitchOffDelay, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void QueueWriteSwitchOffDelay(int switchOffDelay,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.SwitchOffDelay].Clear();
        QueueAction(() => WriteSwitchOffDelay(switchOffDelay,node), FeatureSet.Zenmetix.SwitchOffDelay, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void QueueReadEnableOutputOff(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.EnableOutputOff].Clear();
        QueueAction(() => ReadEnableOutputOff(node), FeatureSet.Zenmetix.EnableOutputOff, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Last of the ten pairs; adding a new setting needs a table in the constructor, a queue pair,
    /// a row helper and the three abstract methods.
    /// </summary>
    internal void QueueWriteEnableOutputOff(bool enableOutputOff,NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Zenmetix.EnableOutputOff].Clear();
        QueueAction(() => WriteEnableOutputOff(enableOutputOff,node), FeatureSet.Zenmetix.EnableOutputOff, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Appends rather than replaces: if called twice without a queue call in between, the Enabled
    /// table holds two rows, and only the next QueueRead or QueueWrite empties it.
    /// </summary>
    protected void AddEnabledRow(System.Boolean enabled)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.Enabled].Rows;
        // DataRowCollection.Add with an object array builds a new row and fills columns in order;
        // one element fills the table's single column.
        object[] values = new object[1];
        values[0] = enabled;
        // The value must fit the column type set in the constructor, Boolean here.
        rows.Add(values);
    }

    /// <summary>
    /// Same pattern for an Int32 setting: one boxed int per row, appended to the table cleared by
    /// the last QueueReadMode or QueueWriteMode.
    /// </summary>
    protected void AddModeRow(System.Int32 mode)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.Mode].Rows;
        object[] values = new object[1];
        values[0] = mode;
        rows.Add(values);
    }

    protected void AddActiveDimLevelRow(System.Int32 activeDimLevel)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.ActiveDimLevel].Rows;
        object[] values = new object[1];
        values[0] = activeDimLevel;
        rows.Add(values);
    }

    protected void AddInactiveDimLevelRow(System.Int32 inactiveDimLevel)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.InactiveDimLevel].Rows;
        object[] values = new object[1];
        values[0] = inactiveDimLevel;
        rows.Add(values);
    }

    protected void AddPolarityRow(System.Int32 polarity)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.Polarity].Rows;
        object[] values = new object[1];
        values[0] = polarity;
        rows.Add(values);
    }

    protected void AddFadeOnTimeRow(System.Int32 fadeOnTime)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.FadeOnTime].Rows;
        object[] values = new object[1];
        values[0] = fadeOnTime;
        rows.Add(values);
    }

    protected void AddHoldOffDelayRow(System.Int32 holdOffDelay)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.HoldOffDelay].Rows;
        object[] values = new object[1];
        values[0] = holdOffDelay;
        rows.Add(values);
    }

    protected void AddFadeOffTimeRow(System.Int32 fadeOffTime)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.FadeOffTime].Rows;
        object[] values = new object[1];
        values[0] = fadeOffTime;
        rows.Add(values);
    }

    protected void AddSwitchOffDelayRow(System.Int32 switchOffDelay)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.SwitchOffDelay].Rows;
        object[] values = new object[1];
        values[0] = switchOffDelay;
        rows.Add(values);
    }

    /// <summary>
    /// Last row helper; like the other nine, it writes only to its own table and leaves the others
    /// unchanged.
    /// </summary>
    protected void AddEnableOutputOffRow(System.Boolean enableOutputOff)
    {
        System.Data.DataRowCollection rows = FeatureData[FeatureSet.Zenmetix.EnableOutputOff].Rows;
        object[] values = new object[1];
        values[0] = enableOutputOff;
        rows.Add(values);
    }

    /// <summary>
    /// Called later by the queued closure, not by the Queue method itself; an implementation sends
    /// the request for this setting to the node.
    /// </summary>
    protected abstract void ReadEnabled(NetworkLayout.NetworkNode node);
    protected abstract void ReadMode(NetworkLayout.NetworkNode node);
    protected abstract void ReadActiveDimLevel(NetworkLayout.NetworkNode node);
    protected abstract void ReadInactiveDimLevel(NetworkLayout.NetworkNode node);
    protected abstract void ReadPolarity(NetworkLayout.NetworkNode node);
    protected abstract void ReadFadeOnTime(NetworkLayout.NetworkNode node);
    protected abstract void ReadHoldOffDelay(NetworkLayout.NetworkNode node);
    protected abstract void ReadFadeOffTime(NetworkLayout.NetworkNode node);
    protected abstract void ReadSwitchOffDelay(NetworkLayout.NetworkNode node);
    protected abstract void ReadEnableOutputOff(NetworkLayout.NetworkNode node);
    /// <summary>
    /// Receives the value captured at queue time; the queue-time clear has already emptied this
    /// setting's table.
    /// </summary>
    protected abstract void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node);
    protected abstract void WriteMode(int mode, NetworkLayout.NetworkNode node);
    protected abstract void WriteActiveDimLevel(int activeDimLevel, NetworkLayout.NetworkNode node);
    protected abstract void WriteInactiveDimLevel(int inactiveDimLevel, NetworkLayout.NetworkNode node);
    protected abstract void WritePolarity(int polarity, NetworkLayout.NetworkNode node);
    protected abstract void WriteFadeOnTime(int fadeOnTime, NetworkLayout.NetworkNode node);
    protected abstract void WriteHoldOffDelay(int holdOffDelay, NetworkLayout.NetworkNode node);
    protected abstract void WriteFadeOffTime(int fadeOffTime, NetworkLayout.NetworkNode node);
    protected abstract void WriteSwitchOffDelay(int switchOffDelay, NetworkLayout.NetworkNode node);
    protected abstract void WriteEnableOutputOff(bool enableOutputOff, NetworkLayout.NetworkNode node);
    /// <summary>
    /// Takes a CommunicationMessage from the communication layer; an implementation can decode it
    /// and store the result with the matching Add…Row helper.
    /// </summary>
    protected abstract void HandleEnabledResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleModeResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleActiveDimLevelResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleInactiveDimLevelResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandlePolarityResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleFadeOnTimeResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleHoldOffDelayResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleFadeOffTimeResponse(CommLayerInterface.CommunicationMessage message);
    protected abstract void HandleSwitchOffDelayResponse(CommLayerInterface.CommunicationMessage message);
    /// <summary>
    /// Last of the response handlers: each of the ten settings has exactly one Read, one Write and
    /// one Handle method here.
    /// </summary>
    protected abstract void HandleEnableOutputOffResponse(CommLayerInterface.CommunicationMessage message);
}
