using System;
using FeatureGenerics;
using System.Linq;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using FeatureDynadimmer;

/// <summary>
/// Feature for a driver's daily dim schedule, its on/off flag, midnight reference and minimum dim
/// level; read results land in the FeatureData tables, writes go through queued bus commands.
/// </summary>
internal class DynadimmerScriptFeature : NetworkFeatureBase
{
    public DynadimmerScriptFeature(ICommunicationManager commManager) : base(commManager)
    {
        //init enable datatable
        DataTable al = new DataTable(Utility.FeatureSet.Dynadim.Enabled);
        FeatureData.Add(Utility.FeatureSet.Dynadim.Enabled, al);
        al.Columns.Add("Enabled", typeof(bool));

        //init midnight datatable
        DataTable mn = new DataTable(Utility.FeatureSet.Dynadim.MidnightLine);
        FeatureData.Add(Utility.FeatureSet.Dynadim.MidnightLine, mn);
        mn.Columns.Add("MidnightHour", typeof(int));
    }

    /// <summary>
    /// get relevant bank numbers
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantProvider.jz(94) };
    }

    /// <summary>
    /// Queue the read of the enabled state
    /// </summary>
    /// <param name="node">the LED node</param>
    internal void RequestEnabledState(NetworkNode node)
    {
        // The old result is cleared first, so the table holds only the state from the latest read.
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Queue the write of the enabled state
    /// </summary>
    /// <param name="enabled">Bool to Write</param>
    /// <param name="node">the LED node</param>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        // Cleared on write as well, so the table does not show a value the device may no longer
        // hold.
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Queue the actions to replace all scenes on the unit
    /// </summary>
    /// <param name="scenes">scenes to write</param>
    /// <param name="node">the LED node</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes allowed</param>
    public override void DoWriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();

        List<Action> queuedActions = new List<Action>();
        // The delete-all command is queued first so old entries are cleared before the new ones
        // are written.
        queuedActions.Add(() => DoDeleteAllScenes(node));

        // Scenes are written in time-of-day order, so the slot index sent with each entry follows
        // the clock, not the caller's list order.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        int sceneNumber = 0;
        foreach (DynadimScriptScene scene in sortedScenes)
        {
            // Validation runs while the queue is being built, so one bad scene throws before
            // anything is queued and the device is left untouched.
            ValidateScene(scene);
            // Copy the counter into a local so each queued lambda captures its own slot number
            // instead of the final value of sceneNumber.
            int index = sceneNumber;
            queuedActions.Add(() => WriteScene(scene, index, node, maxNumberOfScenes));
            sceneNumber += 1;
        }

        // fill the remaining slots with empty scenes
        while (sceneNumber < maxNumberOfScenes)
        {
            // Same per-lambda capture as above.
            int index = sceneNumber;
            queuedActions.Add(() => WriteScene(new DynadimScriptScene(0, 0, ConstantProvider.jz(100), ConstantProvider.jz(100)), index, node, maxNumberOfScenes));
            sceneNumber += 1;
        }

        // All actions go into one queue under the Scenes feature, so they run in the order they
        // were added.
        QueueActions(queuedActions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    #region private workers

    /// <summary>
    /// Queue the action to add a new scene to the unit.
    /// </summary>
    /// <param name="scene">Scene parameters</param>
    /// <param name="sceneNumber">Scene to add</param>
    /// <param name="node">the LED node</param>
    /// <param name="maxNumberOfScenes">Maximum number of scenes allowed</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data = new byte[ConstantProvider.jz(14)];

        // scene params
        data[ConstantProvider.jz(4)] = (byte)((scene.DimLevel * ConstantProvider.jz(85)) & ConstantProvider.jz(86));
        // The scaled dim level is split across two bytes, high byte here and low byte in the line
        // above.
        data[2] = (byte)((scene.DimLevel * ConstantProvider.jz(85)) >> ConstantProvider.jz(13) & ConstantProvider.jz(86));

        // time of day index
        data[ConstantProvider.jz(12)] = (byte)(sceneNumber & ConstantProvider.jz(86));

        // time
        data[ConstantProvider.jz(3)] = (byte)(scene.Minute & ConstantProvider.jz(86));
        data[ConstantProvider.jz(11)] = (byte)(scene.Hour & ConstantProvider.jz(86));
        // Fade is sent high byte first, then low byte.
        data[0] = (byte)(scene.Fade >> ConstantProvider.jz(13) & ConstantProvider.jz(86));
        data[1] = (byte)(scene.Fade & ConstantProvider.jz(86));

        // write entry
        WriteCommandEntry((ushort)ConstantProvider.jz(95), (byte)ConstantProvider.jz(96), data, node, true);
    }

    /// <summary>
    /// Throws ArgumentException on the first field outside its range. Fields are checked in this
    /// order: fade, dim level, hour, minute.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        if (scene.Fade > ConstantProvider.jz(86) || scene.Fade < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Dali.Fade.ToLower(), Utility.DisplayStringData.fadeRange));

        if (scene.DimLevel > ConstantProvider.jz(85) || scene.DimLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Dali.Dim_Level_Abbreviated.ToLower(), Utility.DisplayStringData.dimLevelRange));

        if (scene.Hour > ConstantProvider.jz(34) || scene.Hour < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Dali.Hour.ToLower(),Utility.DisplayStringData.hourRange));

        if (scene.Minute > ConstantProvider.jz(77) || scene.Minute < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Dali.Minutes.ToLower(), Utility.DisplayStringData.minuteRange));
    }

    /// <summary>
    /// Write enabled Boolean property for dynadim unit
    /// </summary>
    /// <param name="enabled">Bool to Write</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Read the enabled state from the unit
    /// </summary>
    /// <param name="node"></param>
    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(97), (byte)ConstantProvider.jz(11), 1, (message) => SetEnabledFromMessage(message), node);
    }

    /// <summary>
    /// Do command to get the Arc Power level on startup
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadCommandFromDevice(NetworkNode node)
    {
        ReadCommand(ConstantProvider.jz(93), (message) => HandleSceneReadResponse(message, node), node);
    }

    /// <summary>
    /// Do Get Command
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadMidnightLineBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(94), (byte)ConstantProvider.jz(3), 2, (message) => ApplyMidnightLineMessage(message), node);
    }

    /// <summary>
    /// Read the memory bank holding the enabled flag
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadMinDimBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(94), (byte)ConstantProvider.jz(25), 1, (message) => DoEnabledResponse(message), node);
    }

    /// <summary>
    /// Do number of scenes query
    /// </summary>
    /// <param name="node"></param>
    protected override void InitializeSceneRequest(NetworkNode node, int maxNumberOfScenes)
    {
        // The counters and list are reset before each new read, so results from an earlier read
        // cannot mix into this one.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetreived = 0;
        _numberOfScenes = 0;
        RequestSceneEntries(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Write the enabled state to the unit
    /// </summary>
    /// <param name="enabled">Bool to Write</param>
    /// <param name="node"></param>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] items = new byte[2];
        items[1] = (byte)ConstantProvider.jz(4);
        items[0] = (byte)(enabled ? 1 : 0);
        WriteCommandEntry((ushort)ConstantProvider.jz(95), 1, items, node, true);
    }

    /// <summary>
    /// Do Set Command
    /// </summary>
    /// <param name="midnightLine"></param>
    /// <param name="node"></param>
    protected override void DoSetMidnightLine(int midnightLine, NetworkNode node)
    {
        // The midnight reference is sent as two bytes, high byte first, so only the low 16 bits of
        // midnightLine reach the device.
        byte third = (byte)(midnightLine >> ConstantProvider.jz(13) & ConstantProvider.jz(86));
        byte fourth = (byte)midnightLine;
        byte[] items = new byte[2];
        items[0] = third;
        items[1] = fourth;

        WriteCommandEntry((ushort)ConstantProvider.jz(95), (byte)ConstantProvider.jz(98), items, node, true);

    }

    protected override void DoTimeBased(bool timeBased, NetworkNode node)
    {


        int value;
        if (timeBased == true) { value = 1; }

        else { value = 0; };
        byte[] items = new byte[] { (byte)value };
        WriteCommandEntry((ushort)ConstantProvider.jz(95), (byte)ConstantProvider.jz(99), items, node, true);

    }

    /// <summary>
    /// Check to see if a scene has been written to
    /// </summary>
    /// <param name="message">message to check</param>
    protected virtual void SetEnabledFromMessage(CommunicationMessage message)
    {
        // Only a single bit of the first data byte is tested; the other bits do not affect the
        // enabled state.
        if ((message.Data[0] & ConstantProvider.jz(13)) > 0)
        {
            AddEnabledRow(true);
        }
        else
        {
            AddEnabledRow(false);
        }
    }

    /// <summary>
    /// Handle response for get midnight line
    /// </summary>
    protected override void ApplyMidnightLineMessage(CommunicationMessage message)
    {
        // The device sends the value high byte first. The bytes are swapped into BitConverter's
        // little-endian order before being read as a signed 16-bit value.
        byte[] line = new byte[2];
        line[1] = message.Data[0];
        line[0] = message.Data[1];
        WriteMidnightLine((int)BitConverter.ToInt16(line, 0));
    }

    /// <summary>
    /// Handle response for get enabled
    /// </summary>
    /// <param name="message">message received</param>
    protected override void DoEnabledResponse(CommunicationMessage message)
    {
        // Any nonzero byte counts as true.
        WriteEnabled(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// parse a scene read from the unit
    /// </summary>
    /// <param name="message"></param>
    protected override void ReceiveSceneEntry(CommunicationMessage message, int maxNumberOfScenes)
    {
        // track response in case query came back in multiple responses
        _numberOfScenesRetreived += 1;

        byte fade = message.Data[0];
        byte DimLevel = message.Data[1];
        int sceneIndex = message.Data[2];
        int hour = (message.Data[ConstantProvider.jz(11)] << ConstantProvider.jz(13)) + message.Data[ConstantProvider.jz(12)];
        // The two minute bytes are combined and then divided by the same factor used when scaling,
        // to get back minutes.
        int minute = ((message.Data[ConstantProvider.jz(4)] << ConstantProvider.jz(13)) + message.Data[ConstantProvider.jz(3)]) / ConstantProvider.jz(85);

        // Entries holding the marker value in either the dim level or the index are treated as
        // empty slots and skipped.
        if (DimLevel != ConstantProvider.jz(100) && sceneIndex != ConstantProvider.jz(100))
        {
            _scenes.Add(new DynadimScriptScene(hour, minute, DimLevel, sceneIndex, fade));
        }

        // Nothing is published until the last expected entry has arrived.
        if (_numberOfScenesRetreived != _numberOfScenes)
        {
            return;
        }

        // The list is sorted by time so the slot check below can compare against consecutive
        // indices.
        _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // last stays true only if the sorted scenes carry indices 0, 1, 2… with no gap. An empty
        // list also leaves it true.
        bool last = true;
        int lastindex = 0;
        foreach (DynadimScriptScene sc in _scenes)
        {
            if (sc.SceneIndex != lastindex)
            {
                last = false;
                break;
            }

            lastindex += 1; // next scene should follow on
        }

        WriteScenes(_scenes, last);
    }

    #region workers

    /// <summary>
    /// store the number of scenes and queue a read for each scene
    /// </summary>
    /// <param name="message"></param>
    /// <param name="node"></param>
    protected virtual void QueueSceneReads(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // The first data byte gives the scene count. A count of zero queues no reads, so
        // ReceiveSceneEntry is never called and no scene list is written.
        _numberOfScenes = message.Data[0];
        WriteNumberOfScenes(_numberOfScenes);
        List<Action> QueuedActions = new List<Action>();
        for (int i = 0; i < _numberOfScenes; ++i)
        {
            // Each queued read returns one entry. The count of responses, not the loop index,
            // decides when reading is finished.
            QueuedActions.Add(() => this.RequestSceneCount(node, maxNumberOfScenes));

        }
        QueueActionsToExistingSubQueue(QueuedActions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);


    }

    /// <summary>
    /// check response for the light level, fall back to the memory bank when the query fails
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleSceneReadResponse(CommunicationMessage message, NetworkNode node)
    {
        // A failed read query does not write a level. The status is set and a memory-bank read is
        // queued instead, and its result comes back through this same handler.
        if ((message.Type == MessageType.Read) && (message.Result != Result.Success))
        {
            SetReadWriteStatus(true);
            QueueActionsToExistingSubQueue(new List<Action> { () => this.ReadMinDimLevel(node) }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read,node);
            return;
        }

        int level = message.Data[0];
        // Only read-type messages hold an arc power value that needs converting to a light level.
        // Other message types are stored as received.
        if (message.Type == MessageType.Read)
        {
            level = Utility.Dali.ArcPowerToLightLevel(level);
        }
        WriteMinDimLevel(level);
    }
    #endregion

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(101), (byte)ConstantProvider.jz(102), 1, (message) => HandleSceneReadResponse(message, node), node);
    }

    /// <summary>
    /// search used bank to get scenes (may take a while)
    /// </summary>
    /// <param name="node"></param>
    protected virtual void RequestSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(94), (byte)ConstantProvider.jz(14), 1, (message) => QueueSceneReads(message, node, maxNumberOfScenes), node);
    }

    /// <summary>
    /// query a scene
    /// </summary>
    /// <param name="node"></param>
    protected virtual void RequestSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantProvider.jz(94), (byte)ConstantProvider.jz(13), (byte)ConstantProvider.jz(14), (message) => ReceiveSceneEntry(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Create command entry to delete all scenes
    /// </summary>
    /// <param name="node"></param>
    protected void DoDeleteAllScenes(NetworkNode node)
    {
        WriteCommandEntry((ushort)ConstantProvider.jz(95), (byte)ConstantProvider.jz(103), new byte[1], node, true);

    }


    #endregion
}
