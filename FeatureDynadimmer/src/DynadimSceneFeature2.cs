using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Dynadimmer feature that keeps scenes, mode and scene count in the device memory banks
/// </summary>
internal class DynadimSceneFeature2 : OverrideController
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimSceneFeature2" />
    /// </summary>
    /// <param name="commManager">Communication manager</param>
    internal DynadimSceneFeature2(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Gets or sets the number of scenes stored in the dimmer
    /// </summary>
    protected int SceneCount
    {
        get { return _scenesCount; }
        set { _scenesCount = value; }
    }

    #endregion Properties

    /// <summary>
    /// Queues the writing of the scenes.
    /// </summary>
    /// <param name="scenes">The list of scenes to write</param>
    /// <param name="node">The node to write to</param>
    /// <param name="maxNumberOfScenes">maximum number of scene</param>
    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => { UploadScenes(scenes, node, maxNumberOfScenes); }, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)NumericConstants.vc(3), node);
    }

    /// <summary>
    /// Sets the time based mode
    /// </summary>
    /// <param name="timeBased">whether the mode is timebased</param>
    /// <param name="node">device/node which needs to update</param>
    public override void QueueTimeBasedActions(bool timeBased, NetworkLayout.NetworkNode node)
    {
        List<Action> actions = new List<Action>();
        // The mode is read first so the override bit, which this call does not change, is taken
        // from the device; the write then reuses it from the buffer filled by ParseMode.
        actions.Add(() => ReadMode(node));
        actions.Add(() => SetMode(node, timeBased, _overrideModeBuffer));

        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
        QueueActions(actions, FeatureSet.Dynadim.TimeBased, (ReadWriteStatus)NumericConstants.vc(3), node);
    }

    /// <summary>
    /// update scene data
    /// </summary>
    /// <param name="scene">Scene data</param>
    /// <param name="sceneNumber">Scene number</param>
    /// <param name="node">The device which need to update</param>
    /// <param name="maxNumberOfScenes">The maximum scenes allowed</param>
    public override void WriteSceneToDevice(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene occupies four bytes starting at a fixed base, e.g. scene 2 starts at base +
        // 8; the address is cast to a byte, so large scene numbers wrap.
        var calculateAddress = NumericConstants.vc(18) + sceneNumber * NumericConstants.vc(4);

        byte[] sceneData = new byte[NumericConstants.vc(4)];
        sceneData[0] = (byte)(scene.Hour & NumericConstants.vc(90));
        sceneData[1] = (byte)(scene.Minute & NumericConstants.vc(90));
        sceneData[2] = (byte)(scene.DimLevel & NumericConstants.vc(90));
        sceneData[NumericConstants.vc(3)] = (byte)(scene.Fade & NumericConstants.vc(90));
        // The high byte of the fade goes to a different index than the low byte, so fade is split
        // across two cells of the scene record rather than stored as adjacent little-endian bytes;
        // ParseSceneResponse reassembles it from the same two indices.
        sceneData[NumericConstants.vc(6)] = (byte)((scene.Fade >> 8) & NumericConstants.vc(90));

        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)calculateAddress, sceneData, node);
    }

    /// <summary>
    /// Sets the override mode
    /// </summary>
    /// <param name="overrideEnabled">whether to enable the override of lighting, use the gateway as the single point of lighting management.</param>
    /// <param name="node">The node</param>
    internal override void WriteOverrideState(bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        actions.Add(() => ReadMode(node));

        // Same read-then-write order as the time-based path: the time reference bit is preserved
        // from the preceding read.
        actions.Add(() => SetMode(node, _timeBasedBuffer, overrideEnabled));

        FeatureData[FeatureSet.Dynadim.Override].Clear();

        QueueActions(actions, FeatureSet.Dynadim.Override, (ReadWriteStatus)NumericConstants.vc(3), node);
    }

    /// <summary>
    /// Writes the enabled flag.
    /// </summary>
    /// <param name="enabled">true if enabled else false</param>
    /// <param name="node">the device which need to be updated</param>
    protected override void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);
        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(3), new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    protected override void ReadDimmingEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(3), 1, HandleEnabledReply, node);
    }

    protected override void ReadSceneCount(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(110), (byte)NumericConstants.vc(3), 1, (message) => HandleMinDimLevelReply(message, node), node);
    }

    /// <summary>
    /// Starts reading the scenes of the dimmer
    /// </summary>
    /// <param name="node">The node to read from</param>
    /// <param name="maxNumberOfScenes">maximum number of scene</param>
    protected override void InitializeSceneQuery(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // The list and count are reset before the count request so a new query never appends to
        // scenes from an earlier read.
        _scenes = new List<DynadimScriptScene>();
        SceneCount = 0;
        RequestSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Writes the midnight line
    /// </summary>
    /// <param name="midnightLine">The midnight line</param>
    /// <param name="node">The device which need to update</param>
    protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);
        // The midnight line is truncated to 16 bits before being split into two bytes.
        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(4), GetShortBytes((short)midnightLine), node);
        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    protected override void ReadSceneList(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Read length is four bytes per stored scene, so SceneCount must be set by
        // ApplySceneMessage before this runs; with a count of zero the read length is zero.
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(18), (byte)(NumericConstants.vc(4) * SceneCount), (message) => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), 1, HandleReadResponse, node);
    }

    protected override void ReadSwitchStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), 1, HandleSwitchStatusReply, node);
    }

    protected override void HandleEnabledReply(CommunicationMessage message)
    {
        AppendEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ReadDimLevelBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(4), 2, HandleDimLevelReply, node);
    }

    protected override void RequestSceneCount(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), 8, 1, (message) => ApplySceneMessage(message, maxNumberOfScenes), node);
    }

    protected override void HandleSwitchStatusReply(CommunicationMessage message)
    {
        // Only bit 0 of the mode byte is used as the switch status.
        SetSwitchStatus(Convert.ToBoolean(message.Data[0] & 0x01));
    }

    /// <summary>
    /// Parses the override mode
    /// </summary>
    /// <param name="message">The message</param>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Override is reported as on when bit 1 is clear, matching the inverted encoding used by
        // SetMode.
        AddOverrideRecord(Convert.ToBoolean((message.Data[0] & 0x02) == 0x00));
    }

    /// <summary>
    /// Parse the Scene count which store in Dimmer
    /// </summary>
    /// <param name="message">message</param>
    /// <param name="maxNumberOfScenes">maximum number of scene</param>
    protected void ApplySceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[0];
        UpdateSceneCount(SceneCount);

        List<Action> actions = new List<Action>();

        // The scene list read is queued only after the count reply arrives, because its length
        // depends on that count.
        actions.Add(() => { ReadSceneList(message.Node, maxNumberOfScenes); });

        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)2, message.Node);
    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        // When the device reports more scenes than allowed, nothing is parsed and the (still
        // empty) list is published with a false flag so the caller can tell the read was rejected.
        var scenesParsed = SceneCount <= maxNumberOfScenes;

        if (scenesParsed)
        {
            for (int j = 0, k = 0; k < SceneCount; k += 1, j += NumericConstants.vc(4))
            {
                var hour = message.Data[0 + j];
                var minute = message.Data[1 + j];
                var dimLevel = message.Data[2 + j];
                // Fade is rebuilt as high byte shifted by 8 plus low byte, mirroring the split
                // written in WriteSceneToDevice; changing either index here or there breaks
                // round-tripping of fades above 255.
                var fade = (message.Data[NumericConstants.vc(6) + j] << 8) + message.Data[NumericConstants.vc(3) + j];

                // Slots whose hour or minute holds the filler value are the padding records
                // written by UploadScenes and are skipped, but k still advances so each kept scene
                // carries its slot index.
                if (hour == NumericConstants.vc(105) || minute == NumericConstants.vc(105))
                {
                    continue;
                }

                _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, k));
            }
        }

        PublishScenes(_scenes, scenesParsed);
    }

    private static byte[] GetShortBytes(short value)
    {
        byte[] arr = new byte[2];
        // Big-endian order: high byte first, e.g. 0x0102 becomes { 0x01, 0x02 }.
        arr[0] = (byte)(value >> 8);
        arr[1] = (byte)(value);

        return arr;
    }

    /// <summary>
    /// Sets the mode.
    /// </summary>
    /// <param name="node">The node to write to</param>
    /// <param name="timeReference">Whether to use time reference of local dimmer 
    /// or use the remote server command(only support with override enabled)</param>
    /// <param name="overrideEnabled">Whether to enable the override of lighting 
    /// and to use the gateway as the single point of lighting management.</param>
    private void SetMode(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Bit 0 set means time based; bit 1 set means override off, so override enabled clears it.
        // For example time based with override on gives 0x01, and neither gives 0x02.
        byte mode = (byte)((timeReference ? 0x01 : 0x00) + (overrideEnabled ? 0x00 : 0x02));

        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);
        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), new byte[] { mode }, node);
        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    /// <summary>
    /// Reads the mode of dimmer
    /// </summary>
    /// <param name="node">node which need to read</param>
    private void ReadMode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), 1, ParseMode, node);
    }

    /// <summary>
    /// Parses the time based and override mode
    /// </summary>
    /// <param name="message">The message</param>
    private void ParseMode(CommunicationMessage message)
    {
        // Replies for other addresses are ignored so the buffers keep their previous values.
        if (message.Addr == NumericConstants.vc(15))
        {
            //bit 0 holds the time reference (0 - Real Time, 1 - Time Based)
            _timeBasedBuffer = (message.Data[0] & 0x01) == 0x01;
            //bit 1 holds the override mode (0 - On, 1 - Off)
            _overrideModeBuffer = (message.Data[0] & 0x02) == 0x00;
        }
    }

    private void WriteScenesCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        WriteMemoryBank((ushort)NumericConstants.vc(99), 8, new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// Writes the scenes to the dimmer.
    /// </summary>
    /// <param name="scenes">The list of scenes to write</param>
    /// <param name="node">The node to write to</param>
    /// <param name="maxNumberOfScenes">maximum number of scene</param>
    protected virtual void UploadScenes(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }

        // One unlock/lock pair brackets the count and all scene writes, so WriteSceneToDevice
        // itself does not unlock the bank.
        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

        int count = scenes.Count;
        // The count is written before padding so the device stores only the caller's scenes as
        // valid.
        WriteScenesCount(count, node);

        // Pads the list with filler scenes so at least the fixed number of slots is written,
        // clearing any older scenes left in the device; the count written above stays the real
        // number, not the padded one.
        for (; count < NumericConstants.vc(4); count += 1)
        {
            // This adds to the caller's list, so the caller sees the padding afterwards.
            scenes.Add(new DynadimScriptScene(0, NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105)));
        }

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Scenes are written in ascending time order, so slot indices follow the day's sequence
        // regardless of input order; the filler hour sorts padding after real scenes only if it
        // exceeds every real hour.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < sortedScenes.Count; i += 1)
        {
            WriteScene(sortedScenes[i], i, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    /// <summary>
    /// Fills the scenes list with empty scenes up to the required count
    /// </summary>
    /// <param name="scenesCount">The current scene count</param>
    /// <param name="scenes">The list of scenes</param>
    /// <returns>The new scene count</returns>
    protected virtual int FillScenesToCount(int scenesCount, List<DynadimScriptScene> scenes)
    {
        // Same padding as UploadScenes; returns the padded count, never less than the fixed slot
        // number.
        while (scenesCount < NumericConstants.vc(4))
        {
            scenes.Add(new DynadimScriptScene(0, NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105)));
            scenesCount = scenesCount + 1;
        }

        return scenesCount;
    }
}
