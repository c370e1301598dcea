/*
 * Configures the Dynadimmer scene feature of a network node by turning schedules, the midnight
 * line, the control mode and the enabled flag into command entries and memory-bank reads that the
 * base class queues. Writes build a byte payload and hand it to WriteCommandEntry. Reads call
 * ReadMemoryBank with a callback that parses the response and passes the result to a Store method.
 * Reading scenes takes several steps that share the _scenes list and two counters: RequestScenes
 * resets them, a bank read supplies the scene count, and one read per scene is queued.
 * ParseSceneResponse gathers the results until the count is reached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using Utility;

internal class DynadimSceneFeature : NetworkFeatureBase
{
    /// <summary>
    /// Each table is created with a single column and registered in FeatureData under the same key
    /// as its name, so later code can look it up by that key.
    /// </summary>
    public DynadimSceneFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTableDynaEnabled = new DataTable(FeatureSet.Dynadim.Enabled);
        dataTableDynaEnabled.Columns.Add(TextLookup.Get(29600), typeof(bool));

        FeatureData.Add(FeatureSet.Dynadim.Enabled, dataTableDynaEnabled);

        DataTable dataTableMidnightLine = new DataTable(FeatureSet.Dynadim.MidnightLine);
        dataTableMidnightLine.Columns.Add(TextLookup.Get(29611), typeof(int));

        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, dataTableMidnightLine);
    }

    #region Implement abstract members

    #region Feature Dependencies

    /// <summary>
    /// Returns a <see cref="List{T}"/> of memory banks that this <see cref="DynadimSceneFeature"/> directly uses.
    /// </summary>
    /// <returns>A <see cref="List{T}"/> of memory banks that this <see cref="DynadimSceneFeature"/> directly uses.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This is the same bank number used by the midnight line, enabled-flag and scene reads
        // below.
        return new List<ushort> { (ushort)ConstantTable.Get(96) };
    }

    #endregion

    #region Dynadimmer Schedule

    /// <summary>
    /// Builds the full write sequence up front and hands it to QueueActions as one list. The order
    /// is: clear, then the sorted scenes, then padding entries up to maxNumberOfScenes.
    /// </summary>
    public override void WriteSchedule(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actionQueue = new List<Action>();

        // Clear data
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // ClearScenes is queued first, so the node's stored scenes are cleared before any entry is
        // written.
        actionQueue.Add(
            () => ClearScenes(node)
        );

        // Sorting by hour and then minute decides the index each scene is written under. Index
        // order therefore follows time of day, whatever order the caller passed in.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        int sceneIndex = ConstantTable.Get(1);
        foreach (var scene in scenes)
        {
            // Validation runs while the queue is being built. An invalid scene throws before
            // QueueActions is reached, so nothing is queued, but the Scenes table rows have
            // already been cleared.
            ValidateScene(scene);
            // The lambda runs later, so it gets its own copy of the current index. If it captured
            // sceneIndex directly, every queued write would see the value left after the loops.
            int index = sceneIndex;
            DynadimScriptScene sceneToWrite = scene;
            actionQueue.Add(
                () => WriteScene(sceneToWrite, index, node, maxNumberOfScenes)
            );
            sceneIndex += ConstantTable.Get(0);
        }

        // Fills the remaining slots with placeholder scenes whose fade and dim level come from the
        // same constant that ParseSceneResponse treats as "not a real scene" on read-back. If
        // scenes already reach maxNumberOfScenes, nothing is added.
        for (; sceneIndex < maxNumberOfScenes;)
        {
            int index = sceneIndex;
            actionQueue.Add(() => WriteScene(
                new DynadimScriptScene(ConstantTable.Get(1), ConstantTable.Get(1), ConstantTable.Get(102), ConstantTable.Get(102)),
                index,
                node,
                maxNumberOfScenes));
            sceneIndex += ConstantTable.Get(0);
        }
        QueueActions(actionQueue, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Packs one scene into a fixed-length payload. Each field is masked to a single byte. The
    /// 16-bit fields are split into a high part (shifted right) and a low part.
    /// </summary>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        byte[] sceneData = new byte[ConstantTable.Get(14)];

        sceneData[ConstantTable.Get(11)] = (byte)(scene.Hour & ConstantTable.Get(87));
        sceneData[ConstantTable.Get(0)] = (byte)(scene.Fade & ConstantTable.Get(87));
        sceneData[ConstantTable.Get(12)] = (byte)(sceneNumber & ConstantTable.Get(87));
        sceneData[ConstantTable.Get(3)] = (byte)(scene.Minute & ConstantTable.Get(87));
        // The dim level is scaled by the same factor that ValidateScene uses as its upper bound,
        // then split across this slot and the slot written two lines below.
        sceneData[ConstantTable.Get(2)] = (byte)(scene.DimLevel * ConstantTable.Get(85) >> ConstantTable.Get(13) & ConstantTable.Get(87));
        sceneData[ConstantTable.Get(1)] = (byte)(scene.Fade >> ConstantTable.Get(13) & ConstantTable.Get(87));
        sceneData[ConstantTable.Get(4)] = (byte)(scene.DimLevel * ConstantTable.Get(85) & ConstantTable.Get(87));

        WriteCommandEntry(
            (ushort)ConstantTable.Get(97),
            (byte)ConstantTable.Get(98),
            sceneData,
            node,
            ConstantTable.Get(0) != 0);
    }

    /// <summary>
    /// Checks fade, dim level, hour and minute against fixed bounds, in that order. It throws an
    /// ArgumentException with a localized message naming the first field that is out of range.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        if (scene.Fade > ConstantTable.Get(87) || scene.Fade < ConstantTable.Get(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.Get(29624), TextLookup.Get(29581)));
        }

        if (scene.DimLevel > ConstantTable.Get(85) || scene.DimLevel < ConstantTable.Get(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.Get(29579), TextLookup.Get(29599)));
        }

        if (scene.Hour > ConstantTable.Get(34) || scene.Hour < ConstantTable.Get(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.Get(29589), TextLookup.Get(29678)));
        }

        if (scene.Minute > ConstantTable.Get(77) || scene.Minute < ConstantTable.Get(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.Get(29669), TextLookup.Get(29688)));
        }
    }

    protected void ClearScenes(NetworkLayout.NetworkNode node)
    {
        WriteCommandEntry(
            (ushort)ConstantTable.Get(97),
            (byte)ConstantTable.Get(105),
            new byte[ConstantTable.Get(0)],
            node,
            ConstantTable.Get(0) != 0);
    }

    #endregion

    #region Midnight Line

    protected override void ReadMidnightLine(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(96), (byte)ConstantTable.Get(3), (byte)ConstantTable.Get(2), ParseMidnightLineResponse, node);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
        byte[] addData;
        // The high byte is shifted and masked. The low byte relies on the cast to byte dropping
        // the upper bits.
        byte highByte = (byte)(midnightLine >> ConstantTable.Get(13) & ConstantTable.Get(87));
        byte lowByte = (byte)midnightLine;

        addData = new byte[ConstantTable.Get(2)];
        addData[ConstantTable.Get(1)] = highByte;
        addData[ConstantTable.Get(0)] = lowByte;

        WriteCommandEntry(
            (ushort)ConstantTable.Get(97),
            (byte)ConstantTable.Get(100),
            addData,
            node,
            ConstantTable.Get(0) != 0);
    }

    protected override void ParseMidnightLineResponse(CommunicationMessage message)
    {
        // The two response bytes are copied in swapped positions so that BitConverter.ToInt16,
        // which reads in the machine's byte order, combines them into one signed 16-bit value.
        byte[] data = new byte[ConstantTable.Get(2)];
        data[ConstantTable.Get(1)] = message.Data[ConstantTable.Get(0)];
        data[ConstantTable.Get(0)] = message.Data[ConstantTable.Get(1)];

        StoreMidnightLine(BitConverter.ToInt16(data, ConstantTable.Get(1)));
    }

    #endregion

    #region Control Mode

    protected override void WriteControlMode(bool timeBased, NetworkLayout.NetworkNode node)
    {
        // A new byte array starts zeroed, so when timeBased is false the payload is sent with its
        // default content.
        byte[] addData = new byte[ConstantTable.Get(0)];

        if (timeBased)
        {
            addData[ConstantTable.Get(1)] = (byte)ConstantTable.Get(0);
        }

        WriteCommandEntry(
            (ushort)ConstantTable.Get(97),
            (byte)ConstantTable.Get(101),
            addData,
            node,
            ConstantTable.Get(0) != 0);
    }

    #endregion

    #region Enabled Flag

    protected override void ReadEnabledFlag(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(96), (byte)ConstantTable.Get(25), (byte)ConstantTable.Get(0), ParseEnabledFlagResponse, node);
    }

    protected override void ParseEnabledFlagResponse(CommunicationMessage message)
    {
        StoreEnabledFlag(Convert.ToBoolean(message.Data[ConstantTable.Get(1)]));
    }

    #endregion

    #region Dynadimmer Scenes

    protected override void RequestScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // The list and both counters must be reset before each request. ParseSceneResponse adds to
        // _scenes and compares the counters across many responses, so stale values would end a new
        // read early or merge old scenes into it.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = ConstantTable.Get(1);
        _numberOfScenes = ConstantTable.Get(1);
        ReadScenesBank(node, maxNumberOfScenes);
    }

    protected override void ReadSceneCount(NetworkLayout.NetworkNode node)
    {
        ReadCommand(ConstantTable.Get(95), msg => ParseStatusResponse(msg, node), node);
    }

    protected virtual void ReadScenesBank(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(96), (byte)ConstantTable.Get(14), (byte)ConstantTable.Get(0), msg => ReadSceneRecords(msg, node, maxNumberOfScenes), node);
    }

    protected virtual void ReadSceneRecords(CommunicationMessage message, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actionQueue = new List<Action>();

        // The first data byte of the bank read is taken as the scene count. It is stored right
        // away, before any scene records arrive.
        _numberOfScenes = message.Data[ConstantTable.Get(1)];
        StoreNumberOfScenes(_numberOfScenes);

        // Queues one record read per reported scene. With a count at or below the loop's start
        // value, nothing is queued and ParseSceneResponse never reaches StoreScenes.
        for (int index = ConstantTable.Get(1); index < _numberOfScenes; index += ConstantTable.Get(0))
        {
            actionQueue.Add(() => ReadSceneRecords(node, maxNumberOfScenes));
        }

        // The reads are added to the existing Scenes sub-queue, so they run inside the read
        // operation already in progress.
        QueueActionsToExistingSubQueue(actionQueue, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadSceneRecords(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(96), (byte)ConstantTable.Get(13), (byte)ConstantTable.Get(14), msg => ParseSceneResponse(msg, maxNumberOfScenes), node);
    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        int sceneIndex, fade, dimLevel, hour, minute;

        // Every response is counted, including those dropped below. This way the completion check
        // still matches the count reported by the device.
        _numberOfScenesRetrieved += ConstantTable.Get(0);

        sceneIndex = message.Data[ConstantTable.Get(1)];
        fade = message.Data[ConstantTable.Get(0)];
        dimLevel = message.Data[ConstantTable.Get(2)];
        // Hour and minute are each rebuilt from two bytes. The high byte is shifted left and the
        // low byte added; minute is then divided by a fixed factor.
        hour = (message.Data[ConstantTable.Get(11)] << ConstantTable.Get(13)) + message.Data[ConstantTable.Get(12)];
        minute = ((message.Data[ConstantTable.Get(4)] << ConstantTable.Get(13)) + message.Data[ConstantTable.Get(3)]) / ConstantTable.Get(85);

        // A record whose fade or dim level equals the padding marker written by WriteSchedule is
        // skipped and never reaches _scenes.
        if (fade != ConstantTable.Get(102) && dimLevel != ConstantTable.Get(102))
        {
            _scenes.Add(
                new DynadimScriptScene(
                    hour,
                    minute,
                    fade,
                    dimLevel,
                    sceneIndex));
        }

        // Only the final response goes on to sort, check and store. Earlier responses just add to
        // _scenes.
        if (_numberOfScenesRetrieved != _numberOfScenes)
            return;

        _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // The start value and step match those WriteSchedule uses to assign indices. inOrder
        // therefore tells whether the stored indices run consecutively in time order, as a
        // schedule written by this class would, and it becomes false at the first gap.
        int index = ConstantTable.Get(1);
        bool inOrder = ConstantTable.Get(0) != 0;

        foreach (DynadimScriptScene scene in _scenes)
        {
            if (scene.SceneIndex != index)
            {
                inOrder = ConstantTable.Get(1) != 0;
                break;
            }
            index += ConstantTable.Get(0);
        }

        StoreScenes(_scenes, inOrder);
    }

    #endregion

    #region Min Dim Level

    protected virtual void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(103), (byte)ConstantTable.Get(104), (byte)ConstantTable.Get(0), msg => ParseStatusResponse(msg, node), node);
    }

    /// <summary>
    /// Handles responses from both ReadSceneCount and ReadMinDimLevel. A successful message whose
    /// Result differs from the fixed value is not parsed: it sets the read/write status and queues
    /// a ReadMinDimLevel, whose response returns here.
    /// </summary>
    protected override void ParseStatusResponse(CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        int minDimLevel;

        if ((int)message.Result != ConstantTable.Get(1) && message.Type == MessageType.Success)
        {
            SetReadWriteStatus(ConstantTable.Get(0) != 0);
            QueueActionsToExistingSubQueue(
                new List<Action> { () => ReadMinDimLevel(node) }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
            return;
        }

        // Otherwise the first data byte is the minimum dim level. It is converted with
        // Dali.ArcPowerToLightLevel only when the message type is Success; any other type is
        // stored as the raw byte.
        minDimLevel = message.Data[ConstantTable.Get(1)];

        if (message.Type == MessageType.Success)
            minDimLevel = Dali.ArcPowerToLightLevel(minDimLevel);

        StoreMinDimLevel(minDimLevel);
    }

    #endregion

    #region Dyna Enabled

    internal void QueueEnabledReadback(NetworkLayout.NetworkNode node)
    {
        // Readback clears the whole table, while the write path clears only its rows. The single
        // column is kept in both cases.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() => ReadEnabledState(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    protected void AddEnabledRow(bool enabled)
    {
        // The row array length comes from the same constant used elsewhere. The value goes into
        // the slot that the other code treats as the first position.
        object[] row = new object[ConstantTable.Get(0)];
        row[ConstantTable.Get(1)] = enabled;
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(row);
    }

    protected virtual void ReadEnabledState(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(99), (byte)ConstantTable.Get(11), (byte)ConstantTable.Get(0), ParseEnabledResponse, node);
    }

    protected virtual void ParseEnabledResponse(CommunicationMessage message)
    {
        // A single bit-masked test of the first data byte decides the enabled state, so other bits
        // in that byte are ignored.
        AddEnabledRow((message.Data[ConstantTable.Get(1)] & ConstantTable.Get(13)) > ConstantTable.Get(1));
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        // One slot holds a fixed value and the other holds the flag. The flag slot uses one of two
        // constants, depending on whether the feature is being enabled or disabled.
        byte[] addData = new byte[ConstantTable.Get(2)];
        addData[ConstantTable.Get(0)] = (byte)ConstantTable.Get(4);
        addData[ConstantTable.Get(1)] = (byte)(enabled ? ConstantTable.Get(0) : ConstantTable.Get(1));

        WriteCommandEntry(
            (ushort)ConstantTable.Get(97),
            (byte)ConstantTable.Get(0),
            addData,
            node,
            ConstantTable.Get(0) != 0);
    }

    #endregion

    #endregion
}
