using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Represents a Dynadimmer Feature which is used for controling and scheduling DALI lighting groups based on time of day.
/// </summary>
internal class DynadimFeature : FeatureBase
{
    private static readonly ushort FeatureMemoryBank = (ushort)ConstantTable.ug(96);
    private static readonly ushort StatusMemoryBank = (ushort)ConstantTable.ug(99);
    private static readonly ushort MinDimLevelMemoryBank = (ushort)ConstantTable.ug(103);
    private static readonly byte MinDimLevelAddress = (byte)ConstantTable.ug(104);
    private static readonly byte TimeBasedAddress = (byte)ConstantTable.ug(25);
    private static readonly ushort DynadimCommand = (ushort)ConstantTable.ug(97);
    private static readonly byte WriteSceneCommand = (byte)ConstantTable.ug(98);
    private static readonly byte MidnightLineCommand = (byte)ConstantTable.ug(100);
    private static readonly byte TimeBasedCommand = (byte)ConstantTable.ug(101);
    private static readonly byte ClearScenesCommand = (byte)ConstantTable.ug(105);
    private static readonly int SceneCountCommand = ConstantTable.ug(95);
    private static readonly int EmptySceneValue = ConstantTable.ug(102);

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">The communication manager used to communicate with the device.</param>
    public DynadimFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable enabledTable = new DataTable(Utility.FeatureSet.Dynadim.Enabled);
        DataTable midnightTable = new DataTable(Utility.FeatureSet.Dynadim.MidnightLine);


        enabledTable.Columns.Add(DynadimResourceStrings.Dynadim_TimeBased, typeof(bool));
        midnightTable.Columns.Add(DynadimResourceStrings.Dynadim_MidnightLine, typeof(int));


        FeatureData.Add(Utility.FeatureSet.Dynadim.Enabled, enabledTable);
        FeatureData.Add(Utility.FeatureSet.Dynadim.MidnightLine, midnightTable);
    }

    /// <summary>
    /// The memory banks where data for this feature is stored.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            FeatureMemoryBank
        };
    }

    /// <summary>
    /// Writes a list of scenes to the device.
    /// </summary>
    /// <param name="scenes">The scenes to write to the device.</param>
    /// <param name="node">The device to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes the device, or node, supports.</param>
    public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> writes = new List<Action>();
        // Cached scene rows are cleared up front, so no stale rows stay visible while the write is
        // pending.
        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
        // The clear command is queued first, so the device is emptied before any slot is written.
        writes.Add(() => { ClearScenes(node); });

        // Create a list of actions to write the scenes.
        int i = 0;
        // Scenes are sorted by hour, then minute, before slot numbers are given, so slot 0 always
        // holds the earliest time. ParseSceneMessage relies on this when it decides whether a
        // device is time-based.
        foreach (DynadimScriptScene scene in scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList())
        {
            // Validation runs while the list is being built, so a bad scene throws before anything
            // is queued to the device.
            ValidateScene(scene);
            // Local copy gives each queued write its own scene reference.
            DynadimScriptScene sceneToWrite = scene;
            // Copy the loop counter into a local so each queued write keeps its own slot number.
            // Capturing i directly would make every lambda see its final value when the queue
            // runs.
            int sceneIndex = i;
            writes.Add( () => { hu(sceneToWrite, sceneIndex, node, maxNumberOfScenes); } );
            i++;
        }

        // Clear remaining scenes that were not updated.
        while (i < maxNumberOfScenes)
        {
            int index = i;
            // An EmptySceneValue in both dim level and fade marks a slot as unused. The read side
            // skips such slots.
            writes.Add(() => { hu(new DynadimScriptScene(0, 0, EmptySceneValue, EmptySceneValue), index, node, maxNumberOfScenes); });

            i++;
        }

        // All writes go out as one queued batch under the Scenes key, in the order they were
        // added.
        QueueActions(writes, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Writes a single scene to the device.
    /// </summary>
    /// <param name="scene">The scene to write to the device.</param>
    /// <param name="sceneNumber">The scene number to use.</param>
    /// <param name="node">The device to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes the device, or node, supports.</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // The payload is 14 bytes. Bytes that are not set stay zero.
        byte[] data = new byte[14];
        // Fade is stored low byte first. Because ValidateScene limits fade to 0-255, data[1] is
        // always 0 for validated scenes.
        data[0] = (byte)(scene.Fade & 0xFFFF); ;
        data[1] = (byte)((scene.Fade >> 8) & 0xFFFF); ;
        // The dim level is scaled by 100 and split across two bytes. For example, 55 becomes 5500
        // = 0x157C, which puts 0x15 in data[2] and 0x7C in data[4].
        data[2] = (byte)(((scene.DimLevel * 100) >> 8) & 0xFFFF);
        data[4] = (byte)((scene.DimLevel * 100) & 0xFFFF);
        data[11] = (byte)(scene.Hour & 0xFFFF);
        // Byte 12 carries the slot number. The cast keeps only the low 8 bits.
        data[12] = (byte)(sceneNumber & 0xFFFF);
        data[3] = (byte)(scene.Minute & 0xFFFF);

        WriteCommandEntry(DynadimCommand, WriteSceneCommand, data, node, true);
    }

    /// <summary>
    /// Internal method for clearing and re-reading the enabled state of the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        // The table is cleared before the read is queued, so an empty table means the read has not
        // completed yet.
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() => { ReadEnabledBank(node); }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Internal method for setting the enabled or disabled on the device.
    /// </summary>
    /// <param name="enabled">The flag for enabled or disabled</param>
    /// <param name="node">The device to communicate with.</param>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        // Cached rows are dropped because they no longer reflect the value being written.
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() => { WriteEnabledCommand(enabled, node); }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Checks that the values of a scene are within their allowed ranges.
    /// </summary>
    /// <param name="scene">The scene to check.</param>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // All bounds are inclusive. The first field out of range throws an ArgumentException, and
        // the remaining fields are not checked.
        if (scene.Fade > 255 || scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, DynadimResourceStrings.Scene_Fade, "[0-255]"));
        }

        if (scene.DimLevel > 100 || scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, DynadimResourceStrings.Scene_DimLevel, "[0-100%]"));
        }

        if (scene.Hour > 23 || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, DynadimResourceStrings.Scene_Hour, "[0-23]"));
        }

        if (scene.Minute > 59 || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, DynadimResourceStrings.Scene_Minute, "[0-59]"));
        }
    }

    /// <summary>
    /// Adds the enabled state to the feature data.
    /// </summary>
    /// <param name="enabled">The enabled state.</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Internal method for reading the enabled state.
    /// </summary>
    /// <param name="node">The device to the communicate with.</param>
    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        // Reads one byte at offset 11 of the status bank. OnEnabledBankRead takes the enabled flag
        // from bit 3 of that byte.
        base.ReadMemoryBank(StatusMemoryBank, (byte)11, (byte)1, OnEnabledBankRead, node);
    }

    /// <summary>
    /// Internal method for reading the scene count from the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    protected override void ReadSceneCount(NetworkNode node)
    {
        ReadCommand(SceneCountCommand, message => { HandleMinDimLevelResponse(message, node); }, node);
    }

    /// <summary>
    /// Internal method for reading the device midnight line value.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    protected override void ReadMidnightLineBank(NetworkNode node)
    {
        ReadMemoryBank(FeatureMemoryBank, (byte)3, (byte)2, OnMidnightLineRead, node);
    }

    /// <summary>
    /// Internal method for reading whether or not the device is time-based or not.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    protected override void ReadTimeBasedBank(NetworkNode node)
    {
        ReadMemoryBank(FeatureMemoryBank, TimeBasedAddress, (byte)1, __nbc07fdc0d074166add6118ab, node);
    }

    /// <summary>
    /// Internal method for reading the scene list from the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes for the device.</param>
    protected override void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The list and both counters are reset before reading, so the completion check in
        // ParseSceneMessage counts this read only.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = 0;
        _numberOfScenes = 0;
        ReadSceneBank(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Internal method for writing the enabled state to the device.
    /// </summary>
    /// <param name="enabled">The flag for enabled or disabled</param>
    /// <param name="node">The device to communicate with.</param>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = 4;
        data[1] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry(DynadimCommand, (byte)1, data, node, true);
    }

    /// <summary>
    /// Internal method for setting the device midnight line value.
    /// </summary>
    /// <param name="midnightLine">The midnight line value to set in seconds.</param>
    /// <param name="node">The device to communicate with.</param>
    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
    {
        // The value is sent high byte first. For example, 300 seconds (0x012C) is sent as 0x01,
        // 0x2C. Bits above 16 are dropped.
        byte data1 = (byte)((midnightLine >> 8) & 0xFFFF);
        byte data2 = (byte)(midnightLine);

        byte[] data = new byte[] { data1, data2 };

        WriteCommandEntry(DynadimCommand, MidnightLineCommand, data, node, true);
    }

    /// <summary>
    /// Internal method for setting whether or not the device is time-based or not.
    /// </summary>
    /// <param name="timeBased">The flag for time based or not.</param>
    /// <param name="node">The device to communicate with.</param>
    protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkNode node)
    {
        byte[] data;

        if (timeBased)
        {
            // A time-based write sends the single byte 1. Otherwise the byte is 0.
            data = new byte[] { 1 };
        }
        else
        {
            data = new byte[1];
        }

        WriteCommandEntry(DynadimCommand, TimeBasedCommand, data, node, true);
    }

    /// <summary>
    /// Internal method used to handle the read response for reading the enabled state.
    /// </summary>
    /// <param name="message">The message received.</param>
    protected virtual void OnEnabledBankRead(CommunicationMessage message)
    {
        // Only bit 3 of the status byte is tested. For example, 0x08 or 0x0C reads as enabled, and
        // 0x04 reads as disabled.
        AddEnabledRow((message.Data[0] & 8) > 0);
    }

    /// <summary>
    /// Internal method used to handle the read response for reading the midnight line.
    /// </summary>
    /// <param name="message">The message received.</param>
    protected override void OnMidnightLineRead(CommunicationMessage message)
    {
        // The device sends the value high byte first. The bytes are swapped here so that
        // BitConverter, which reads little-endian on the usual platforms, yields the right number,
        // e.g. 0x01, 0x2C gives 300. Because the result is an Int16, values above 32767 come out
        // negative.
        byte[] data = new byte[] { message.Data[1], message.Data[0] };
        ht(BitConverter.ToInt16(data, 0));
    }

    /// <summary>
    /// Internal method used to handle the read response for reading the time based value.
    /// </summary>
    /// <param name="message">The message received.</param>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        hs(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Internal method used to handle the read response for reading a scene.
    /// </summary>
    /// <param name="message">The message received.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes for the device.</param>
    protected override void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Every reply is counted, empty slots included, so the completion check matches the scene
        // count reported by the device.
        _numberOfScenesRetrieved++;

        int sceneIndex = message.Data[0];
        int dimLevel = message.Data[1];
        int fade = message.Data[2];
        int hour = (message.Data[11] << 8) + message.Data[12];
        // Bytes 4 and 3 are combined and divided by 100. For example, 0x01 and 0x2C give 300 / 100
        // = 3.
        int minute = ((message.Data[4] << 8) + message.Data[3]) / 100;

        // Slots holding the empty marker in dim level or fade are left out of the result.
        if (dimLevel != EmptySceneValue && fade != EmptySceneValue)
        {
            _scenes.Add(new DynadimScriptScene(hour, minute, dimLevel, fade, sceneIndex));
        }

        // The collected list is only published after the last expected reply has arrived.
        if (_numberOfScenesRetrieved == _numberOfScenes)
        {
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            int sceneNum = 0;
            bool isTimeBased = true;

            // The scenes count as time-based only when, in time order, their slot indexes are
            // exactly 0, 1, 2 and so on. A gap or a different order makes this false, and an empty
            // list leaves it true.
            foreach (var scene in _scenes)
            {
                if (scene.SceneIndex != sceneNum)
                {
                    isTimeBased = false;
                    break;
                }
                sceneNum++;
            }

            hs(_scenes, isTimeBased);
        }
    }

    /// <summary>
    /// Internal method used to handle the read response for reading the number of scenes. (this will also read all scenes.)
    /// </summary>
    /// <param name="message">The message received.</param>
    /// <param name="node">The node to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes for the device.</param>
    protected virtual void HandleSceneQueryResponse(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // The scene count comes from one byte, so it ranges from 0 to 255.
        _numberOfScenes = message.Data[0];
        hu(_numberOfScenes);

        var actions = new List<Action>();

        // One read is queued per reported scene. Each reply carries its own slot number in byte 0.
        for (int i = 0; i < _numberOfScenes; i++)
        {
            actions.Add(() => { ReadSceneDataBank(node, maxNumberOfScenes); } );
        }

        // These reads are added to the sub-queue that is already running, so they follow the count
        // read within the same operation.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Internal method used to handle the read response for reading the light level.
    /// </summary>
    /// <param name="message">The message received</param>
    /// <param name="node">The node to communicate with</param>
    protected override void HandleMinDimLevelResponse(CommunicationMessage message, NetworkNode node)
    {
        // A Response whose Result is not 1 falls back to reading the value from its memory bank.
        // The reply to that read comes back through this same method.
        if ((int)message.Result != 1 && message.Type == MessageType.Response)
        {
            SetReadWriteStatus(true);

            QueueActionsToExistingSubQueue(new List<Action>() { () => { ReadMinDimLevelBank(node); } }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);

            return;
        }

        int data = message.Data[0];

        // Only Response messages are converted from arc power to a light level. Other message
        // types keep the raw byte.
        if (message.Type == MessageType.Response)
        {
            data = Dali.ArcPowerToLightLevel(data);
        }

        hs(data);
    }

    /// <summary>
    /// Internal method for reading the minimum light level value from the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    protected virtual void ReadMinDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank(MinDimLevelMemoryBank, MinDimLevelAddress, (byte)1, message => { HandleMinDimLevelResponse(message, node); }, node);
    }

    /// <summary>
    /// Internal method for reading the number of scenes from the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes for the device.</param>
    protected virtual void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // The scene count is stored as one byte at offset 14 of the feature bank.
        ReadMemoryBank(FeatureMemoryBank, (byte)14, (byte)1, message => { HandleSceneQueryResponse(message, node, maxNumberOfScenes); }, node);
    }

    /// <summary>
    /// Internal method for reading a scene from the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes for the device.</param>
    protected virtual void ReadSceneDataBank(NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene occupies 14 bytes starting at offset 8. Every queued read uses this same
        // offset and length.
        ReadMemoryBank(FeatureMemoryBank, (byte)8, (byte)14, message => { ParseSceneMessage(message, maxNumberOfScenes); }, node);
    }

    /// <summary>
    /// Clears all scenes on the device.
    /// </summary>
    /// <param name="node">The device to communicate with.</param>
    protected void ClearScenes(NetworkNode node)
    {
        // The clear command sends a single zero byte.
        WriteCommandEntry(DynadimCommand, ClearScenesCommand, new byte[1], node, true);
    }
}
