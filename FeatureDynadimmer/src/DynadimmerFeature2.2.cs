/*
 * Reads and writes a node's dimming schedule by queuing memory-bank reads and command writes, then
 * handling each response in a callback. Writes pack values high byte first into small payloads.
 * The scene read runs as a chain: a count read queues one entry read per scene. Each entry is
 * decoded into the shared _scenes list and counted, and the last response sorts the list and
 * decides whether the scenes are time based. ResetSceneState must zero those counters before the
 * chain starts, because ApplySceneEntry compares them to detect the last response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerFeature2 : FeatureBase
{
    public DynadimmerFeature2(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table holds one column, which the read callbacks fill with one row per response.
        DataTable enabled = new DataTable(FeatureSet.Dynadim.Enabled);
        DataTable midnightLine = new DataTable(FeatureSet.Dynadim.MidnightLine);

        enabled.Columns.Add("IsEnabled", typeof(Boolean));
        midnightLine.Columns.Add("Power", typeof(int));

        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabled);
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLine);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>{MemoryBanks.Control};
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Empties the table so that the row ApplyEnabledFlag adds after the read is the only one.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() => ReadEnabledStatus(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite(Boolean enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    #region SendScenes

    /// <summary>
    /// Clears the scenes on the node, writes the given scenes in time order and fills the remaining slots with default scenes
    /// </summary>
    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) 
    {
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        List<Action> actions = new List<Action>();
        actions.Add(() => ClearAllScenesInternalCallback(node));

        var index = 0;
        // Slots are assigned in time-of-day order. For example, scenes at 22:00 and 06:30 get
        // slots 0 and 1 respectively, and with maxNumberOfScenes 4 the slots 2 and 3 get filler
        // scenes.
        foreach (var scene in scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList())
        {
            // Validation throws before QueueActions runs, so one bad scene queues nothing. The
            // scenes table has already been cleared by then.
            ValidateScene(scene);

            // The lambda must capture a per-iteration copy. Capturing index would make every
            // queued write use its final value.
            var sceneNumber = index;
            actions.Add(() => WriteSceneEntry(scene, sceneNumber, node, maxNumberOfScenes));

            index += 1;
        }

        // Fills the unused slots up to the maximum with a fixed filler scene, which is not
        // validated. When the scene count reaches or exceeds the maximum, this loop adds nothing.
        while (index < maxNumberOfScenes)
        {
            var sceneNumber = index;
            actions.Add(() => WriteSceneEntry(new DynadimScriptScene(0, 0, 100, 100), sceneNumber, node, maxNumberOfScenes));

            index += 1;
        }

        QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    #endregion

    #region WriteScenes

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] payload = new byte[7];

        // Payload layout is fade (bytes 0–1), scaled dim level (2–3), minute (4), hour (5) and
        // slot number (6), with each 16-bit value high byte first.
        payload[0] = (byte)(scene.Fade >> 8 & 0xff);
        payload[1] = (byte)(scene.Fade & 0xff);

        // This is unlikely to be precise, but it might be good enough for most systems
        payload[2] = (byte)(scene.DimLevel * 85 >> 8 & 0xff);
        // For example, DimLevel 50 gives 4250 = 0x109A, so byte 2 is 0x10 and byte 3 is 0x9A.
        // ApplySceneEntry divides by 85 to recover 50.
        payload[3] = (byte)(scene.DimLevel * 85 & 0xff);

        payload[6] = (byte)(sceneNumber & 0xff);
        payload[4] = (byte)(scene.Minute & 0xff);

        payload[5] = (byte)(scene.Hour & 0xff);

        WriteCommandEntry(MemoryBanks.Scripting, (byte) ScriptingMemoryLocations.TrueScene, payload, node, true);
    }

    /// <summary>
    /// Accepts fade 0–255, dim level 0–85, hour 0–23 and minute 0–59. It throws ArgumentException
    /// on the first value out of range.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        if (scene.Fade > 255)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade", "360"));
        }

        if (scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade", "360"));
        }

        if (scene.DimLevel > 85)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimAmount", "85"));
        }

        if (scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimAmount", "85"));
        }

        if (scene.Hour > 23)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "34"));
        }

        if (scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "34"));
        }

        if (scene.Minute > 59)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "77"));
        }

        if (scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "77"));
        }
    }

    protected void AddEnabledRow(Boolean enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Writes Dynadim IsEnabled value to the memory bank
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected virtual void WriteEnabledCommand(Boolean enabled, NetworkNode node)
    {
        var payload = new Byte[2];

        payload[1] = 3;
        // Byte 0 carries the flag as 1 or 0, and byte 1 is a fixed value.
        payload[0] = (byte)(enabled == true ? 1 : 0);

        WriteCommandEntry(MemoryBanks.Scripting, (byte)ScriptingMemoryLocations.FeatureEnables, payload, node, true);
    }

    protected override void SetMidnigLineInternal(int midnightLine, NetworkNode node)
    {
        // Splits the value high byte first, and the byte cast keeps only the low 8 bits. For
        // example, 300 becomes 0x01, 0x2C.
        byte midnigLineHigh = (byte)(midnightLine >> 8 & 0xff);
        byte midnigLineLow = (byte)midnightLine;

        byte[] payload = {midnigLineHigh, midnigLineLow};

        WriteCommandEntry(MemoryBanks.Scripting, (byte)ScriptingMemoryLocations.MinDimLevelMidnightLineWrite, payload, node, true);
    }

    protected override void ClearAllScenesInternal(Boolean timeBased, NetworkNode node)
    {
        // A one-byte flag tells the device whether the clear is time based.
        var payload = timeBased ? new byte[] { 0x01 } : new byte[] { 0x00 };
        WriteCommandEntry(MemoryBanks.Scripting, (byte)ScriptingMemoryLocations.ClearScenes, payload, node, true);
    }

    #endregion

    #region GetDynadimIsEnabled

    protected virtual void ReadEnabledStatus(NetworkNode node)
    {
        // The response goes to ApplyEnabledFlag, which adds a row to the Enabled table.
        ReadMemoryBank(MemoryBanks.Scripting, (byte) ScriptingMemoryLocations.FeatureEnables, 0x00, (message) => ApplyEnabledFlag(message), node);
    }

    #endregion

    #region GetMinDimLevel
    protected override void RequestReadCommand(NetworkNode node)
    {
        // The response goes to ApplyReadResponse, which may fall back to a status-bank read.
        ReadCommand((int)CommandReadOffsets.ReadDaliMinDimLevel, (message) => ApplyReadResponse(message, node), node);
    }
    #endregion

    #region GetMaximumNumberOfScenes

    /// <summary>
    /// Clearing the list and both counters first lets ApplySceneEntry detect the final response of
    /// this run. The chain then runs RequestSceneList, QueueSceneReads, and one RequestSceneEntry
    /// per scene, each of which calls ApplySceneEntry.
    /// </summary>
    protected override void ResetSceneState(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenes = 0;
        _numberOfScenesRetreived = 0;
        RequestSceneList(node, maxNumberOfScenes);
    }

    #endregion

    #region Callbacks
    protected virtual void ApplyEnabledFlag(CommunicationMessage message)
    {
        // Tests bit 3 of the first byte. For example, 0x0A gives true and 0x02 gives false.
        AddEnabledRow((message.Data[0] & 8) > 0);
    }

    protected override void ApplyMidnightLine(CommunicationMessage message)
    {
        // Swaps the two bytes so that BitConverter on a little-endian host reads them high byte
        // first. For example, {0x01, 0x2C} becomes 300. ToInt16 is signed, so values from 0x8000
        // upward come out negative.
        var data = new byte[2];
        data[0] = message.Data[1];
        data[1] = message.Data[0];
        ReadMidnightLine(BitConverter.ToInt16(data, 0));
    }

    protected override void ReadMidnightLineInternalCallback(CommunicationMessage message)
    {
        // Any nonzero first byte counts as true.
        ReadDtMidnightLine(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ApplySceneEntry(CommunicationMessage message, int maxNumberOfScenes)
    {
        var scene = 0;
        var hour = 0;
        var minute = 0;
        var fade = 0;
        var dimLevel = 0;
        var timeBased = false;

        // Counted before the skip check, so skipped entries still move the run toward completion.
        _numberOfScenesRetreived += 1;

        scene = message.Data[0];
        hour = message.Data[1];
        minute = message.Data[2];
        // The read layout differs from the write layout: scene index, hour, minute, then dim
        // level, then fade, with each 16-bit value high byte first.
        fade = (message.Data[5] << 8) + message.Data[6];
        dimLevel = ((message.Data[3] << 8) + message.Data[4]) / 85;

        // An entry is dropped if either its hour or its minute equals 100.
        if (hour != 100 && minute != 100)
        {
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, scene));
        }

        // Only the response that brings the retrieved count up to the expected count goes on to
        // sort and classify the scenes.
        if (_numberOfScenesRetreived != _numberOfScenes) return;

        _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // If we are the last in line, and no scene is condisdered time based, set all scenes as time based
        timeBased = true;
        // The scenes count as time based only when the sorted scenes' indices run 0, 1, 2, …
        // without a gap. For example, 0, 1, 2 keeps true, and 0, 2 turns false at the second
        // scene. An empty list stays true.
        byte sceneIndex = 0x00;
        foreach (var occupiedScene in _scenes)
        {
            if (occupiedScene.SceneIndex != sceneIndex)
            {
                timeBased = false;
                break;
            }

            sceneIndex += 1;
        }

        SetTimeBased(_scenes, timeBased);
    }

    protected virtual void QueueSceneReads(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        var actions = new List<Action>();
        Byte index = 0;

        // The scene count comes from the first response byte. If it is zero, no entry reads are
        // queued, so ApplySceneEntry and SetTimeBased never run for this read.
        _numberOfScenes = message.Data[0];
        ReadNumberOfScenes(_numberOfScenes);

        while (index < _numberOfScenes)
        {
            // Every queued action issues the same read. Each response identifies its own scene in
            // byte 0.
            actions.Add(() => RequestSceneEntry(node, maxNumberOfScenes));

            index += 1;
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Handles the minimum dim level response
    /// </summary>
    protected override void ApplyReadResponse(CommunicationMessage message, NetworkNode node)
    {
        int result;
        Action requestStatusReadCallBack = () => RequestStatusRead(node);

        // If the query failed, read the level from the status instead
        if (message.Result != SCIResultCode.OK && message.Type == MessageType.ack)
        {
            QueueActionsToExistingSubQueue(new List<Action>() { requestStatusReadCallBack }, FeatureSet.Dynadim.MinDimLevel,
                ReadWriteStatus.Read, node);
            SetReadWriteStatus(true);
            return;
        }

        result = message.Data[0];

        // Only ack replies go through the DALI arc-power conversion. Other message types report
        // the raw byte.
        if (message.Type == MessageType.ack)
        {
            result = Dali.ArcPowerToLightLevel(result);
        }

        ReadMinDimLevel(result);
    }

    protected virtual void RequestSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(MemoryBanks.Control, (byte)ScriptingMemoryLocations.DaliSceneCount, 0x00,
            (message) => QueueSceneReads(message, node, maxNumberOfScenes), node);
    }

    protected virtual void RequestStatusRead(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.Status, (byte)StatusMemoryLocations.DaliMinDimLevel, 0x00,
            (message) => ApplyReadResponse(message, node), node);
    }

    protected virtual void RequestSceneEntry(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(MemoryBanks.Control, (byte)ScriptingMemoryLocations.TrueSceneDateTime, 0x07,
            (message) => ApplySceneEntry(message, maxNumberOfScenes), node);
    }

    protected override void RequestMidnightLine(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.Control, (byte)ScriptingMemoryLocations.MinDimLevelMidnightLine, (byte)0x02,
            (message) => ApplyMidnightLine(message), node);
    }

    protected override void RequestTimeBased(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.Control, (byte)ScriptingMemoryLocations.TimeBasedScenes, (byte)0x00,
            (message) => ReadMidnightLineInternalCallback(message), node);
    }

    protected void ClearAllScenesInternalCallback(NetworkNode node) 
    {
        // Sent with an empty payload. WriteScenes queues this before any scene entry, so the clear
        // reaches the node before the new scenes.
        WriteCommandEntry(MemoryBanks.Scripting, (byte) ScriptingMemoryLocations.ScenesHaveBeenCancelled, new byte[] {}, node, true);
    }

    #endregion
}
