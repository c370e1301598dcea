/*
 * Stores Dynadim settings for a DALI device and turns them into queued memory-bank reads and
 * command writes, then decodes the replies back into feature data. Writes are built as byte
 * arrays, with 16-bit values split high byte first, and queued as actions per node and FeatureSet
 * subqueue. Reads are queued the same way, and their callbacks hand decoded values to base-class
 * methods. Scene retrieval is a chain: BeginSceneRetrieval resets shared counters, the scene-count
 * reply queues one entry read per scene, and the last entry reply sorts the collected scenes and
 * reports them. BatchWriteDynadimSettings queues a reset followed by at least four scene writes.
 */
using Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using FeatureGenerics;
using System.Data;
using DeviceLayerInterface.Dali;
using DynadimScriptScene = FeatureDynadimmer.DynadimScriptScene;

internal class DynadimFeature2 : DaliDeviceFeature
{
    #region Constructor

    /// <summary>
    /// Registers the Enabled table (one bool column) and the MidnightLine table (one int column) in
    /// FeatureData; OnEnabledRead later appends rows to the Enabled table.
    /// </summary>
    public DynadimFeature2(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dynadimMidnightLineTable;
        DataTable dynadimEnabledTable;

        dynadimEnabledTable = new DataTable(FeatureSet.Dynadim.Enabled);
        dynadimEnabledTable.Columns.Add(Strings.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.Dynadim.Enabled, dynadimEnabledTable);

        dynadimMidnightLineTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
        dynadimMidnightLineTable.Columns.Add(Strings.Value, typeof(int));
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, dynadimMidnightLineTable);
    }

    #endregion

    /* =================================== __LIGHT SCRIPT API__ =================================== */
    #region Light Script API

    public override List<ushort> UsedMemoryBanks()
    {
        // The one bank returned here is the same bank that the dim-level, time-based, scene-count
        // and scene-entry reads use.
        return new List<ushort>() { (ushort)ConstantProvider.vc(99) };
    }

    /// <summary>
    /// Clears the cached scenes, then queues a reset followed by one write per scene in time order.
    /// Validation runs while the action list is built, so an out-of-range scene throws before
    /// anything is queued, but the Scenes rows have already been cleared by then.
    /// </summary>
    public override void BatchWriteDynadimSettings(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        /* Erase all the current scenes */
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        List<Action> actionSet = new List<Action>();

        /* Reset the scenes on the device */
        actionSet.Add(() => ResetScenes(node));

        // Slots follow time of day: scenes at 22:30 and 06:00 go to slot 0 (06:00) and slot 1
        // (22:30).
        List<DynadimScriptScene> sorted = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        int index = 0;

        foreach (DynadimScriptScene scene in sorted)
        {
            ValidateScene(scene);

            //for lambda expression
            DynadimScriptScene sceneToWrite = scene;
            // index keeps changing, so each lambda needs its own copy; without it every queued
            // write would see the final value.
            int sceneIndex = index;

            actionSet.Add(() => BatchWriteDynadimScenes(sceneToWrite, sceneIndex, node, maxNumberOfScenes));
            index++;
        }

        /* Fill the remaining slots with empty scenes */
        while (index < 4)
        {
            // Padding runs only while fewer than four slots are filled. With two scenes, slots 2
            // and 3 get a placeholder scene built from 0, 0, 255, 255; with five scenes no padding
            // is added.
            int sceneIndex = index;

            actionSet.Add(() => BatchWriteDynadimScenes(new DynadimScriptScene(0, 0, 255, 255), sceneIndex, node, maxNumberOfScenes));
            index++;
        }

        /* Add all the actions to their proper subqueue and node. */
        QueueActions(actionSet, FeatureSet.Dynadim.Scenes, ReadWriteStatus.WriteNotStarted, node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Packs the scene into a 15-byte entry, and unset bytes stay zero. For Fade 300 (0x012C),
        // bytes 0 and 1 are 0x01 and 0x2C. For DimLevel 50, the value 5000 (0x1388) puts its high
        // byte 0x13 at index 2 and its low byte 0x88 at index 6. The ranges ValidateScene checks
        // keep both values within 16 bits.
        byte[] dataToBeWritten = new byte[15];

        dataToBeWritten[0] = (byte)((scene.Fade >> 8) & 0xFF);
        dataToBeWritten[1] = (byte)(scene.Fade & 0xFF);
        dataToBeWritten[2] = (byte)(((scene.DimLevel * 100) >> 8) & 0xFF);
        dataToBeWritten[6] = (byte)((scene.DimLevel * 100) & 0xFF);
        dataToBeWritten[3] = (byte)(scene.Minute & 0xFF);
        dataToBeWritten[4] = (byte)(scene.Hour & 0xFF);
        dataToBeWritten[13] = (byte)(sceneNumber & 0xFF);

        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(101), dataToBeWritten, node, true);
    }

    internal void ClearEnabledState(NetworkNode node)
    {
        // Drops the cached rows before queuing the read whose reply, handled by OnEnabledRead,
        // appends a fresh row.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();

        /* Add the action to its proper subqueue and node. */
        QueueAction(() => ReadEnabledState(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.ReadNotStarted, node);
    }

    internal void QueueEnabledState(bool enabled, NetworkNode node)
    {
        // Only the cache is cleared here; the write adds no row, so Enabled stays empty until it
        // is read again.
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();

        /* Add the action to its proper subqueue and node. */
        QueueAction(() => WriteEnabledState(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.WriteNotStarted, node);
    }

    #endregion
    /* ---------- helpers ---------- */
    #region Helpers

    /// <summary>
    /// Checks if a Dynadimmer script scene is within legal values.
    /// Throws an exception if the values are too high or low.
    /// </summary>
    /// <param name="scene">The scene to check the values on.</param>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // Each limit matches the width used when writing: Fade up to 65535 fits two bytes,
        // DimLevel times 100 stays at or below 10000, and hour and minute fit one byte each.
        if (scene.Fade < 0 || scene.Fade > 65535)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.Fade, Strings.S));

        if (scene.DimLevel < 0 || scene.DimLevel > 100)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.DimLevel, Strings.Percent));

        if (scene.Hour < 0 || scene.Hour > 23)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.Hour, Strings.Hours));

        if (scene.Minute < 0 || scene.Minute > 59)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Strings.Minute, Strings.Minutes));
    }

    protected void AppendEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new Object[1] { enabled });
    }

    #endregion
    /* ========================================== __DALI FUNCTIONS__ ========================================== */
    #region Dali

    #region Reading

    protected virtual void ReadEnabledState(NetworkNode node)
    {
        // OnEnabledRead takes bit 3 of the single returned byte.
        ReadMemoryBank((ushort)ConstantProvider.vc(102), (byte)4, (byte)1, OnEnabledRead, node);
    }

    protected override void ReadSceneHeader(NetworkNode node)
    {
        // The reply goes to OnMinDimLevelRead, which falls back to ReadMinDimLevel when the
        // command response reports a result other than 1.
        ReadCommand(ConstantProvider.vc(98), (message) =>
        {
            OnMinDimLevelRead(message, node);
        }, node);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)3, (byte)2, OnDimLevelRead, node);
    }

    protected override void ReadTimeBased(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(26), (byte)1, OnTimeBasedRead, node);
    }

    /// <summary>
    /// Must run before a scene read, because it resets the list and both counters that
    /// OnSceneCountRead and OnScenesRead share across callbacks.
    /// </summary>
    protected override void BeginSceneRetrieval(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = 0;
        _numberOfScenes = 0;

        ReadSceneCount(node, maxNumberOfScenes);
    }

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(106), (byte)ConstantProvider.vc(107), (byte)1, (message) =>
        {
            OnMinDimLevelRead(message, node);
        }, node);
    }

    protected virtual void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)15, (byte)1, (message) =>
        {
            OnSceneCountRead(message, node, maxNumberOfScenes);
        }, node);
    }

    protected virtual void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // Every queued call issues the same read; OnScenesRead counts replies instead of tracking
        // which entry arrived.
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)8, (byte)15, (message) =>
        {
            OnScenesRead(message, maxNumberOfScenes);
        }, node);
    }

    #endregion
    #region Writing

    protected virtual void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte[] dataToBeWritten = new byte[2] { (byte)(enabled ? 1 : 0), 6 };
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)1, dataToBeWritten, node, true);
    }

    protected override void WriteDynadimMidnightLine(int midnightLine, NetworkNode node)
    {
        byte[] dataToBeWritten;

        /* Separate into the 2 bytes so they can be written in the network as a 16 bit value */
        byte eight = (byte)((midnightLine >> 8) & 0xFF);
        // For example, 600 (0x0258) is sent as 0x02 then 0x58, and OnDimLevelRead reverses this
        // order.
        byte zero = (byte)(midnightLine & 0xFF);

        dataToBeWritten = new byte[] { eight, zero };
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(103), dataToBeWritten, node, true);
    }

    protected override void WriteDynadimTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] dataToBeWritten = new byte[1] { (byte)(timeBased ? 1 : 0) };

        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(104), dataToBeWritten, node, true);
    }

    protected void ResetScenes(NetworkNode node)
    {
        // Sends a single zero byte; BatchWriteDynadimSettings queues this ahead of the scene
        // writes.
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(108), new byte[1], node, true);
    }

    #endregion
    #region Responses

    protected virtual void OnEnabledRead(CommunicationMessage message)
    {
        // Only bit 3 matters: a byte of 0x0A gives true and 0x07 gives false.
        AppendEnabledRow((message.Data[0] & 8) > 0);
    }

    protected override void OnDimLevelRead(CommunicationMessage message)
    {
        // The bytes are swapped so that BitConverter, on a little-endian machine, reads Data[0] as
        // the high byte, so 0x02, 0x58 gives 600. Values above 32767 come back negative because
        // the result is a signed 16-bit value.
        ReadDynadimMidnightLine((int)BitConverter.ToInt16(new byte[2] { message.Data[1], message.Data[0] }, 0));
    }

    protected override void OnTimeBasedRead(CommunicationMessage message)
    {
        ReadDynadimTimeBased(Convert.ToBoolean(message.Data[0]));
    }

    protected override void OnScenesRead(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Counts every reply, including skipped ones, so completion is detected even when some
        // slots are empty.
        _numberOfScenesRetrieved += 1;

        int hour = ((message.Data[6] << 8) + message.Data[3]) / 100,
            minute = (message.Data[4] << 8) + message.Data[13],
            scene = message.Data[2],
            blend = message.Data[1],
            fade = message.Data[0];

        // Slots with 0xFF in the blend or scene byte are treated as empty and are not added.
        if (!(blend == 0xFF || scene == 0xFF))
            _scenes.Add(new DynadimScriptScene(minute, hour, blend, scene, fade));

        // Only the last expected reply reports the scenes; if the count was zero, no entry reads
        // are queued and this never runs.
        if (_numberOfScenesRetrieved == _numberOfScenes)
        {
            /* Sort the data we received in our internal memory */
            _scenes = (_scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute)).ToList();
            bool scenesInSequence = true;
            int sceneNumber = 0;

            // Checks that, after sorting by time, the SceneIndex values run 0, 1, 2 and so on
            // without gaps; an empty list counts as in sequence.
            foreach (DynadimScriptScene scn in _scenes)
            {
                if (scn.SceneIndex != sceneNumber)
                {
                    scenesInSequence = false;
                    break;
                }

                sceneNumber++;
            }

            ReadDynadimScenes(_scenes, scenesInSequence);
        }
    }

    protected virtual void OnSceneCountRead(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // The count is a single byte, so between 0 and 255 entry reads can be queued.
        _numberOfScenes = message.Data[0];
        SetNumberOfScenes(_numberOfScenes);

        List<Action> actionSet = new List<Action>();
        int index = 0;

        while (index < _numberOfScenes)
        {
            // The actions go onto the existing Scenes subqueue instead of a new one, so they
            // belong to the same retrieval.
            actionSet.Add(() => ReadSceneEntries(node, 4));
            index++;
        }

        /* Add all the actions to their proper subqueue and node. */
        QueueActionsToExistingSubQueue(actionSet, FeatureSet.Dynadim.Scenes, ReadWriteStatus.ReadNotStarted, node);
    }

    protected override void OnMinDimLevelRead(CommunicationMessage message, NetworkNode node)
    {
        // A command response with a result other than 1 switches to the memory-bank read on the
        // MinDimLevel subqueue. That read reports back here, so the same check applies to its
        // reply.
        if ((int)message.Result != 1 && message.Type == MessageType.Response)
        {
            SetReadWriteStatus(true);
            QueueActionsToExistingSubQueue(new List<Action>() { () => ReadMinDimLevel(node) }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.ReadNotStarted, node);
            return;
        }

        int result = message.Data[0];

        // Only Response messages are converted from arc power to a light level; messages of other
        // types pass the raw byte on.
        if (message.Type == MessageType.Response)
            result = Utility.Dali.ArcPowerToLightLevel(result);

        ReadDynadimMinDim(result);
    }

    #endregion
    #endregion
}
