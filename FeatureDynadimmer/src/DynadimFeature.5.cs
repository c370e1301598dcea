/*
 * Reads and writes a node's time-based dimming schedule by turning scenes, flags and levels into
 * command entries and memory-bank reads that are put on the feature's action queues. Writes turn
 * values into fixed byte layouts, and reads hand reply handlers that decode bytes and raise the
 * On...Read callbacks. Reading scenes is a chain: InitializeSceneCount resets the shared scene
 * fields, ReadSceneBank gets the scene count, QueueSceneReads queues one list read per scene, and
 * ParseSceneListReply collects the replies until the count is reached. The constructor sets up the
 * in-memory tables for the enabled flag and the midnight line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureDynadimmer.Properties;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using DeviceLayerInterface;

internal class DynadimFeature : FeatureBase
{
    #region Constructors

    public DynadimFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        #region Set up all DataTables that will hold the feature's data in memory

        // Setup DataTable for 'Enabled' property
        DataTable enabled = new DataTable(FeatureSet.Dynadim.Enabled);
        // The table has one boolean column, and AddEnabledRow fills it after each enabled-state
        // read.
        enabled.Columns.Add(Resources.lDataEnabled, typeof(bool));

        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabled);

        DataTable midnight = new DataTable(FeatureSet.Dynadim.MidnightLine);
        midnight.Columns.Add(Resources.lDataMidnightLine, typeof(int));

        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnight);

        #endregion
    }

    #endregion

    #region Method overrides

    public override List<ushort> UsedMemoryBanks()
    {
        // Only the start address of the main bank is reported, although some reads below use other
        // start addresses.
        return new List<ushort>() { (ushort)EriData.DynadimMemStart };
    }

    public override void WriteAllScenes(List<DynadimScriptScene> scenes, NetworkNode node,
        int maxNumberOfScenes)
    {
        // Old scene rows are cleared before the new writes are queued.
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        var actions = new List<Action>();

        // The all-scenes drive command goes first in the list, so it is sent before any scene
        // entry.
        actions.Add(() => WriteAllScenesDrive(node));

        var sceneCounter = 0;

        // Scenes are written in time order, and each gets its place in that order as its scene
        // number. Scenes at 06:30, 01:00 and 22:15 become numbers 0, 1 and 2.
        foreach (var sceneToWrite in scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList())
        {
            // Ensure that the scene's value are within bounds
            ValidateScene(sceneToWrite);

            // The counter is declared outside the loop, so a lambda that captured it would see its
            // final value. This copy gives each queued write its own number.
            var sceneNumber = sceneCounter;

            // Write the scene itself
            actions.Add(() => WriteSceneCommand(sceneToWrite, sceneNumber, node, maxNumberOfScenes));

            sceneCounter++;
        }

        // Add any extra scenes that are needed to max the number.
        for (; sceneCounter < 4; sceneCounter++)
        {
            var sceneNumber = sceneCounter;

            actions.Add(() => WriteSceneCommand(new DynadimScriptScene(0, EriData.DynadimMaxDimLevel, EriData.DynadimUnusedTime, EriData.DynadimUnusedTime), sceneNumber, node, maxNumberOfScenes));
        }

        // All actions go on one queue only after every scene has passed ValidateScene, so a bad
        // scene throws before anything is sent.
        QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.PeekPokeWrite, node);
    }

    public override void WriteSceneCommand(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Bytes that are not set below stay zero.
        byte[] dataBytes = new byte[15];
        // The fade is written high byte first, so a fade of 200 gives 0x00 then 0xC8.
        dataBytes[0] = (byte)((scene.Fade >> 8) & 0xFF);
        dataBytes[1] = (byte)(scene.Fade & 0xFF);
        // The dim level is scaled by the maximum dim level. Its high byte goes in byte 2 and its
        // low byte in byte 6, so a product of 0x1234 puts 0x12 in byte 2 and 0x34 in byte 6.
        dataBytes[2] = (byte)((scene.DimLevel * EriData.DynadimMaxDimLevel) >> 8 & 0xFF);
        dataBytes[6] = (byte)((scene.DimLevel * EriData.DynadimMaxDimLevel) & 0xFF);
        dataBytes[3] = (byte)(scene.Minute & 0xFF);
        dataBytes[4] = (byte)(scene.Hour & 0xFF);
        dataBytes[13] = (byte)(sceneNumber & 0xFF);

        WriteCommandEntry((ushort)EriData.DynadimPid, (byte)EriData.DynadimPidScene, dataBytes, node, true);
    }

    protected override void WriteMidnightLineSetting(int midnightLine, NetworkNode node)
    {
        // The cast keeps the low byte. The value is sent high byte first, so 300 becomes { 0x01,
        // 0x2C }.
        byte oneByte = (byte)midnightLine;
        byte secondByte = (byte)((midnightLine >> 8) & 0xFF);
        byte[] dataBytes = { secondByte, oneByte };

        WriteCommandEntry((ushort)EriData.DynadimPid, (byte)EriData.DynadimPidMidnightLine, dataBytes, node, true);
    }

    protected override void WriteTimeBasedSetting(bool timeBased, NetworkNode node)
    {
        // The setting is one byte: 0x01 for true and 0x00 for false.
        byte[] dataBytes = timeBased ? new byte[] { 0x01 } : new byte[1];

        WriteCommandEntry((ushort)EriData.DynadimPid, (byte)EriData.DynadimPidTimeBased, dataBytes, node, true);
    }

    #endregion

    #region Private / Protected methods

    internal void ResetEnabledState(NetworkNode node)
    {
        // The old value is dropped before the read, so the table holds only the row that
        // HandleEnabledReply adds.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();

        QueueAction(() => ReadEnabledState(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.PeekPokeRead, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.PeekPokeWrite, node);
    }

    /// <summary>
    /// Checks each field against its range and throws an ArgumentException naming the first field
    /// that fails. Fade 0–255, dim level 0 up to the maximum, hour 0–23 and minute 0–59 all pass.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // Range check some of the values
        if (scene.Fade > 255 || scene.Fade < 0)
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.msgScriptDataFade, FeatureSet.Dynadim.FriendlyName));

        if (scene.DimLevel > EriData.DynadimMaxDimLevel || scene.DimLevel < 0)
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.msgScriptDataDimLevel, FeatureSet.Dynadim.FriendlyName));

        if (scene.Hour > 23
            || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.msgScriptDataHour, FeatureSet.Dynadim.FriendlyName));
        }

        if (scene.Minute > 59
            || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.msgScriptDataMinute, FeatureSet.Dynadim.FriendlyName));
        }
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    #endregion

    #region Action's

    protected virtual void ReadEnabledState(NetworkNode node)
    {
        // Reads from the enabled-state bank, and HandleEnabledReply decodes the reply.
        ReadMemoryBank((ushort)EriData.DynadimEnabledMemStart, (byte)4, (byte)0x01,
            HandleEnabledReply,
            node);
    }

    protected override void ReadScheduleState(NetworkNode node)
    {
        ReadCommand(EriData.DynadimQueryCommand, (message) => HandleScheduleReply(message, node), node);
    }

    protected override void ReadMinimumLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)EriData.DynadimMemStart, (byte)3, (byte)0x02, HandleMinimumLevelReply, node);
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)EriData.DynadimMemStart, (byte)EriData.DynadimSupportLen, (byte)0x01, HandleEnabledFlagReply, node);
    }

    protected override void InitializeSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // These three fields are shared by the whole read chain and must be reset before the first
        // read, because ParseSceneListReply compares the retrieved count with the expected count.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = 0;
        _numberOfScenes = 0;

        ReadSceneBank(node, maxNumberOfScenes);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The first byte is the flag, and 0x06 is always sent after it.
        WriteCommandEntry((ushort)EriData.DynadimPid, (byte)0x01, new byte[] { (byte)(enabled ? 0x01 : 0x00), 0x06 }, node, true);
    }

    protected void WriteAllScenesDrive(NetworkNode node)
    {
        WriteCommandEntry((ushort)EriData.DynadimPid, (byte)EriData.DynadimPidAllScenesDrive, new byte[1], node, true);
    }

    protected virtual void HandleEnabledReply(CommunicationMessage message)
    {
        // Only bit 3 of the first byte counts: 0x08 or 0x0F mean enabled, and 0x07 means disabled.
        AddEnabledRow((message.Data[0] & 0x08) > 0);
    }

    protected override void HandleMinimumLevelReply(CommunicationMessage message)
    {
        // The bytes are swapped so that, on a little-endian host, BitConverter reads the reply as
        // big-endian: Data[0] = 0x01 and Data[1] = 0x2C give 300.
        var dataBytes = new[] { message.Data[1], message.Data[0] };

        OnMinimumLevelRead(BitConverter.ToInt16(dataBytes, 0));
    }

    protected override void HandleEnabledFlagReply(CommunicationMessage message)
    {
        // Any non-zero first byte means true.
        OnEnabledFlagRead(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ParseSceneListReply(CommunicationMessage message, int maxNumberOfScenes)
    {
        int hour = 0;
        int min = 0;
        int fade = 0;
        int dimLevel = 0;
        int sceneIndex = 0;
        int index = 0;
        bool scenesInOrder = false;

        // Each reply is counted, even when its scene is skipped below, so the completion check
        // still fires.
        _numberOfScenesRetrieved++;

        fade = message.Data[0];
        hour = message.Data[1];
        min = message.Data[2];
        sceneIndex = (message.Data[4] << 8) + message.Data[13];
        dimLevel = ((message.Data[6] << 8) + message.Data[3]) / EriData.DynadimMaxDimLevel;

        // Scenes whose hour and minute hold the unused-time marker (the padding written by
        // WriteAllScenes) are left out of the list.
        if (hour != EriData.DynadimUnusedTime && min != EriData.DynadimUnusedTime)
            _scenes.Add(new DynadimScriptScene(sceneIndex, dimLevel, hour, min, fade));

        // If we have all of the scenes
        if (this._numberOfScenesRetrieved == this._numberOfScenes)
        {
            // Sort the script's scenes by time
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            index = 0;
            scenesInOrder = true;

            // The scenes are in order only when their stored indices run 0, 1, 2 … after sorting
            // by time. Indices 0, 1, 2 give true, and 0, 2 or 1, 0 give false.
            foreach (var scene in _scenes)
            {
                if (scene.SceneIndex != index)
                {
                    scenesInOrder = false;

                    break;
                }

                index++;
            }

            OnScenesRead(_scenes, scenesInOrder);
        }
    }

    protected virtual void QueueSceneReads(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // The first byte of the bank reply is the number of scenes. With zero, no list reads are
        // queued and OnScenesRead is not raised by this chain.
        _numberOfScenes = message.Data[0];

        OnSceneCountRead(_numberOfScenes);

        var actions = new List<Action>();

        int index = 0;

        // The same action is queued once per scene. Each read passes 4 as the maximum, and its
        // reply goes to ParseSceneListReply.
        Action readSceneList = () => ReadSceneList(node, 4);

        for (; index < _numberOfScenes; index++)
        {
            actions.Add(readSceneList);
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.PeekPokeRead, node);
    }

    protected override void HandleScheduleReply(CommunicationMessage message, NetworkNode node)
    {
        // A failed reply to a received message makes the code fall back to reading the dim limits.
        // That read's reply comes back into this same handler.
        if (message.Result != CommMessageResult.Success && message.Type == MessageType.MessageReceived)
        {
            SetReadWriteStatus(true);
            QueueActionsToExistingSubQueue(new List<Action>() { () => ReadDimLimits(node) }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.PeekPokeRead, node);

            return;
        }

        int level = message.Data[0];

        // Only received messages are converted from a DALI arc power value to a light level, and
        // other message types pass the raw byte on.
        if (message.Type == MessageType.MessageReceived)
            level = Dali.ArcPowerToLightLevel(level);

        OnScheduleRead(level);
    }

    protected virtual void ReadDimLimits(NetworkNode node)
    {
        ReadMemoryBank((ushort)EriData.DynadimMemStart2, (byte)EriData.DynadimMemLen2, (byte)0x01, (message) => HandleScheduleReply(message, node), node);
    }

    protected virtual void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads 15 bytes from the main bank, and QueueSceneReads takes the count from the reply.
        ReadMemoryBank((ushort)EriData.DynadimMemStart, (byte)15, (byte)0x01,
            (message) => QueueSceneReads(message, node, maxNumberOfScenes),
            node);
    }

    protected virtual void ReadSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)EriData.DynadimMemStart, (byte)8, (byte)0x0f,
            (message) => ParseSceneListReply(message, maxNumberOfScenes),
            node);
    }

    #endregion
}
