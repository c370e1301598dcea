using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class DynadimFeature2 : DynadimDevice
{
    private bool _timeBasedBuffer;
    private bool _overrideModeBuffer;

    /// <summary>
    /// Constructor
    /// </summary>
    internal DynadimFeature2(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    protected int SceneCount { get; set; }

    /// <summary>
    /// Queues the writing of the given scenes to the given node.
    /// </summary>
    /// <param name="scenes">A list of <see cref="DynadimScriptScene"/> objects
    /// to write to the device.</param>
    /// <param name="node">The node of the device to write the scenes to.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes of the device.</param>
    public override void ScriptScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => WriteScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes,
            (ReadWriteStatus)ConstantSource.Get(3), node);
    }

    /// <summary>
    ///     Reads the mode flags of the given node and writes them back
    ///     with the given time based state.
    /// </summary>
    /// <param name="timeBased">The value to set the time based mode to.</param>
    /// <param name="node">The node whose mode will be set.</param>
    public override void QueueTimeBasedSettings(bool timeBased, NetworkNode node)
    {
        // Earlier results for this feature are cleared so that only the outcome of this queued
        // read and write is stored.
        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();

        var actions = new List<Action>();

        actions.Add(() => RequestGetTimeBased(node));
        // This lambda reads _overrideModeBuffer when it runs, not when it is queued, so the
        // override flag it writes back is whatever the read queued just before it stored. Writing
        // first would overwrite the device's override flag with a stale value.
        actions.Add(() => WriteModeFlags(node, timeBased, _overrideModeBuffer));

        QueueActions(actions, FeatureSet.Dynadim.TimeBased, (ReadWriteStatus)ConstantSource.Get(3), node);
    }

    #region Scripting
    /// <summary>
    ///     Writes information about a single scene to the given
    ///     scene number on the given device node.
    /// </summary>
    /// <param name="scene">The scene to write.</param>
    /// <param name="sceneNumber">The scene number.</param>
    /// <param name="node">The node of the device to write the scene
    /// to.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes
    /// on the device.</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber,
        NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene has a fixed-size record after a base offset, so the record address grows in
        // equal steps with the scene number. The result is cast to a byte, so large scene numbers
        // wrap around.
        byte sceneAddress = (byte)(ConstantSource.Get(18) + sceneNumber * ConstantSource.Get(4));
        byte[] data = new byte[ConstantSource.Get(4)];
        // Each field is masked to one byte before the cast, so higher bits of out-of-range values
        // are dropped rather than carried into the next field.
        data[ConstantSource.Get(0)] = (byte)(scene.Minute & ConstantSource.Get(90));
        data[ConstantSource.Get(1)] = (byte)(scene.Hour & ConstantSource.Get(90));
        data[ConstantSource.Get(2)] = (byte)(scene.DimLevel & ConstantSource.Get(90));
        data[ConstantSource.Get(3)] = (byte)(scene.Fade & ConstantSource.Get(90));
        // Fade is split into a low byte and a high byte. ParseSceneResponse joins them back
        // together with the same shift.
        data[ConstantSource.Get(6)] = (byte)(scene.Fade >> ConstantSource.Get(14) & ConstantSource.Get(90));

        WriteMemoryBank((ushort)ConstantSource.Get(99), sceneAddress, data,
            node);
    }

    /// <summary>
    ///     Reads the mode flags of the given node and writes them back
    ///     with the given override state.
    /// </summary>
    /// <param name="overrideEnabled">The value to set the override mode to.</param>
    /// <param name="node">The node whose mode will be set.</param>
    internal override void ApplyOverrideState(bool overrideEnabled, NetworkNode node)
    {
        // Earlier override results are cleared so that only the outcome of this queued read and
        // write is stored.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        var actions = new List<Action>();

        // The flags share one byte, so they are read first and the write then rebuilds that whole
        // byte.
        actions.Add(() => RequestGetTimeBased(node));
        // This lambda reads _timeBasedBuffer when it runs, after the preceding read has refreshed
        // it, so the time-based flag on the device is kept while only the override flag changes.
        actions.Add(() => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled));

        QueueActions(actions, FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantSource.Get(3), node);
    }

    /// <summary>
    ///     Writes the enabled state to the given node.
    /// </summary>
    /// <param name="enabled">The value to write.</param>
    /// <param name="node">The node to write to.</param>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The write to the bank sits between an unlock and a lock, and the bank is left locked
        // afterwards.
        UnlockMemoryBank((ushort)ConstantSource.Get(99), node);
        byte[] data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(3), data, node);
        LockMemoryBank((ushort)ConstantSource.Get(99), node);
    }

    protected override void ReadEnabledStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(3),
            (byte)ConstantSource.Get(0), HandleEnabledResponse, node);
    }

    protected override void ReadStatusCommand(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(110), (byte)ConstantSource.Get(3),
            (byte)ConstantSource.Get(0), message => HandleMinDimLevelResponse(message, node), node);
    }

    /// <summary>
    ///     Starts the process of loading the scenes on the given
    ///     node's device.
    /// </summary>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to load scenes of.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes on
    /// the device.</param>
    protected override void RetrieveSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        // SceneCount and the scene list are reset before the count is read, so a load never reuses
        // scenes from an earlier read.
        SceneCount = ConstantSource.Get(1);
        ReadSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Writes the midnight line to the given node.
    /// </summary>
    /// <param name="midnightLine">Determines how the hour of scenes 
    /// whose hours are between 0 and the midnight line will be interpreted.</param>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to write to.</param>
    protected override void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantSource.Get(99), node);
        // The int midnight line is cast to short before it is encoded, so values outside the short
        // range wrap.
        WriteMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(4), ConvertMidnightLineToByteArray(
           (short)midnightLine), node);
        LockMemoryBank((ushort)ConstantSource.Get(99), node);
    }

    /// <summary>
    ///     Reads the scene records of the given node.
    /// </summary>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to load scenes of.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes on
    /// the device.</param>
    protected override void ReadSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length is the record size times SceneCount, cast to a byte, so the scene count
        // must have been read into SceneCount before this runs.
        ReadMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(18),
            (byte)(ConstantSource.Get(4) * SceneCount), message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99),
            (byte)ConstantSource.Get(15), (byte)ConstantSource.Get(0),
            OnOverrideReadReply, node);
    }

    /// <summary>
    ///     Request the override status from the device.
    /// </summary>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to get override mode of.</param>
    protected override void ReadBooleanSetting(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99),
            (byte)ConstantSource.Get(15), (byte)ConstantSource.Get(0),
            ProcessLoadOverride, node);
    }

    protected override void HandleEnabledResponse(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[ConstantSource.Get(1)]));
    }

    /// <summary>
    ///     Requests the midnight line for the dynadimmer on the given device
    ///     node.
    /// </summary>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to get information about.</param>
    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99),
            (byte)ConstantSource.Get(4), (byte)ConstantSource.Get(2),
            HandleMidnightLineResponse, node);
    }

    /// <summary>
    ///     Requests the number of loaded scenes from the given node.
    /// </summary>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to fetch from.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes on
    /// the device.</param>
    protected override void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99),
            (byte)ConstantSource.Get(14),
            (byte)ConstantSource.Get(0),
            message => ProcessSceneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    ///  Processes the response to the request for the override status.
    /// </summary>
    /// <param name="message">The <see cref="CommunicationMessage"/>
    /// with the information about the status.</param>
    protected override void ProcessLoadOverride(CommunicationMessage message)
    {
        SetOverrideOutput(Convert.ToBoolean(message.Data[ConstantSource.Get(1)] & ConstantSource.Get(0)));
    }

    protected override void OnOverrideReadReply(CommunicationMessage message)
    {
        AddOverrideRow(Convert.ToBoolean((message.Data[ConstantSource.Get(1)] & ConstantSource.Get(2)) == ConstantSource.Get(1)));
    }

    /// <summary>
    ///     Processes the response to the request for the number of scenes
    ///     and queues the reading of the scenes.
    /// </summary>
    /// <param name="message">The <see cref="CommunicationMessage"/>
    /// with the data about the number of programmed scenes.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes on the
    /// dynadimmer.</param>
    protected void ProcessSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        List<Action> actions;

        // SceneCount stores the device's count here so that the bank read queued below knows how
        // many bytes to request.
        SceneCount = message.Data[ConstantSource.Get(1)];
        SetScenesCount(SceneCount);

        actions = new List<Action>();

        actions.Add(() => ReadSceneBank(message.Node, maxNumberOfScenes));

        // The bank read is added to the Scenes queue that is already running, so it follows the
        // count read as one operation rather than starting a separate one.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantSource.Get(2),
            message.Node);
    }

    /// <summary>
    /// Processes the response to the request for dynadimmer scenes.
    /// </summary>
    /// <param name="message">The <see cref="CommunicationMessage"/> with the
    /// data about the scenes.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes on the
    /// dynadimmer.</param>
    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        int i;
        bool scriptDefaultScene;
        int hour;
        int minute;
        int dim;
        int fade;
        int currentByte;

        scriptDefaultScene = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantSource.Get(1);
        currentByte = ConstantSource.Get(1);

        if (scriptDefaultScene)
        {
            for (i = ConstantSource.Get(1); i < SceneCount; i += ConstantSource.Get(0))
            {
                minute = message.Data[currentByte];
                hour = message.Data[ConstantSource.Get(0) + currentByte];
                dim = message.Data[ConstantSource.Get(2) + currentByte];
                // The high byte is shifted up and added to the low byte, which reverses the split
                // made in WriteSceneEntry.
                fade = (message.Data[ConstantSource.Get(6) + currentByte] << ConstantSource.Get(14)) + message.Data[ConstantSource.Get(3) + currentByte];

                // Records whose minute or hour holds the padding value are skipped, but the slot
                // index i still advances, so real scenes keep their slot numbers.
                if (minute != ConstantSource.Get(105) && hour != ConstantSource.Get(105))
                {
                    _scenes.Add(new DynadimScriptScene(fade, dim, minute, hour, i));
                }

                // The next record starts one fixed record length further on, whether or not this
                // record was kept.
                currentByte += ConstantSource.Get(4);
            }
        }
        // This is called even when no scenes were parsed, so the result is stored on every
        // response.
        SetDefaultScenes(_scenes, scriptDefaultScene);
    }

    private static byte[] ConvertMidnightLineToByteArray(short value)
    {
        byte[] buffer;
        buffer = new byte[ConstantSource.Get(2)];

        // The low byte is stored first and the high byte second. ReadMidnightLine reads back the
        // same two-byte length.
        buffer[ConstantSource.Get(0)] = (byte)value;
        buffer[ConstantSource.Get(1)] = (byte)(value >> ConstantSource.Get(14));

        return buffer;
    }

    /// <summary>
    ///     Writes the time based and override flags to the given node.
    /// </summary>
    /// <param name="node">The node to write to.</param>
    /// <param name="timeReference">The time based state.</param>
    /// <param name="overrideEnabled">The override state.</param>
    private void WriteModeFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Each flag adds its own constant, so both states are combined into the single byte
        // written below.
        int modeFlags = timeReference ? ConstantSource.Get(0) : ConstantSource.Get(1);
        modeFlags += overrideEnabled ? ConstantSource.Get(1) : ConstantSource.Get(2);

        // The write to the bank sits between an unlock and a lock, and the bank is left locked
        // afterwards.
        UnlockMemoryBank((ushort)ConstantSource.Get(99), node);
        byte[] data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = (byte)modeFlags;
        WriteMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(15), data, node);
        LockMemoryBank((ushort)ConstantSource.Get(99), node);
    }

    /// <summary>
    ///     Writes the given number of saved scenes to the
    ///     given node.
    /// </summary>
    /// <param name="scenesCount">How many scenes are 
    /// loaded on the node.</param>
    /// <param name="node">The <see cref="NetworkNode"/>
    /// representing the device to write.</param>
    private void WriteScenesCountBase(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ConstantSource.Get(0)];
        data[ConstantSource.Get(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(14), data, node);
    }

    /// <summary>
    /// Writes the given scenes to the given node, sorted by hour and minute.
    /// </summary>
    /// <param name="scenes">A list of <see cref="DynadimScriptScene"/> objects
    /// to write to the device.</param>
    /// <param name="node">The node of the device to write the scenes to.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes of the device.</param>
    protected virtual void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node,
        int maxNumberOfScenes)
    {
        int scenesCount;
        List<DynadimScriptScene> sortedScenes;

        foreach (DynadimScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }
        // The bank stays unlocked for the count write and every scene write, and it is locked
        // again only once the last scene has been written.
        UnlockMemoryBank((ushort)ConstantSource.Get(99), node);
        // The count is taken and written before the padding is added, so the device's scene count
        // covers only the caller's scenes.
        scenesCount = scenes.Count;
        WriteScenesCountBase(scenesCount, node);

        // Padding is added to the caller's list itself, so the caller sees the extra entries after
        // this call.
        for (; scenesCount < ConstantSource.Get(4); scenesCount += ConstantSource.Get(0))
        {
            // These padding scenes use the same minute and hour value that ParseSceneResponse
            // skips, so they are written to the device but are never read back as real scenes.
            scenes.Add(new DynadimScriptScene(ConstantSource.Get(1), ConstantSource.Get(86), ConstantSource.Get(105), ConstantSource.Get(105)));
        }
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Scenes are written in time order, with the padding entries placed by their own hour and
        // minute values.
        sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        // The position in the sorted list sets the scene slot, so the slot order on the device
        // follows the time order.
        for (int i = ConstantSource.Get(1); i < sortedScenes.Count; i += ConstantSource.Get(0))
        {
            SetScene(sortedScenes[i], i, node, maxNumberOfScenes);
        }
        LockMemoryBank((ushort)ConstantSource.Get(99), node);
    }

    /// <summary>
    ///     Populates scenes with default scenes until it
    ///     reaches the default scene count.
    /// </summary>
    /// <param name="scenesCount">The current number of scenes.</param>
    /// <param name="scenes">The list of <see cref="DynadimScriptScene"/> objects
    /// to add the scenes to.</param>
    /// <returns>The number of scenes after the population complete.</returns>
    protected virtual int PadScenes(int scenesCount, List<DynadimScriptScene> scenes)
    {
        // This method uses the same padding scene and target count as the loop in WriteScenes.
        while (scenesCount < ConstantSource.Get(4))
        {
            scenes.Add(new DynadimScriptScene(ConstantSource.Get(1), ConstantSource.Get(86), ConstantSource.Get(105), ConstantSource.Get(105)));
            scenesCount += ConstantSource.Get(0);
        }

        return scenesCount;
    }
    #endregion

    #region Requests
    /// <summary>
    ///     Requests the time based and override flags of the given device node.
    /// </summary>
    /// <param name="node">The node to request the flags of.</param>
    private void RequestGetTimeBased(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.Get(99), (byte)ConstantSource.Get(15), (byte)ConstantSource.Get(0), SetTimeBasedOutput, node);
    }

    /// <summary>
    ///     Processes a message containing the time based and override
    ///     flags of the dynadimmer.
    /// </summary>
    /// <param name="message">The <see cref="CommunicationMessage"/> containing
    /// the flags.</param>
    private void SetTimeBasedOutput(CommunicationMessage message)
    {
        // Only replies from the mode-flag address update the buffers, so a reply from another
        // address cannot change the stored flags.
        if (message.Addr == ConstantSource.Get(15))
        {
            _timeBasedBuffer = (message.Data[ConstantSource.Get(1)] & ConstantSource.Get(0)) == ConstantSource.Get(0);
            _overrideModeBuffer = (message.Data[ConstantSource.Get(1)] & ConstantSource.Get(2)) == ConstantSource.Get(1);
        }
    }
    #endregion
}
