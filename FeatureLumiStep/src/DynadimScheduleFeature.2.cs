using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Loads the scene count first, then the enable flags and one scene per count, and reports
/// everything once the last scene reply arrives. Writing checks every scene before anything is
/// queued.
/// </summary>
internal class DynadimScheduleFeature : FeatureBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimScheduleFeature"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    internal DynadimScheduleFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    #region Inner objects / classes.
    protected List<DynadimScriptScene> Scenes
    {
        get { return ef; }
        set { ef = value; }
    }

    protected int SceneCount
    {
        get { return eg; }
        set { eg = value; }
    }

    protected int SceneIndex
    {
        get { return eh; }
        set { eh = value; }
    }

    protected bool AllEnabled
    {
        get { return ei; }
        set { ei = value; }
    }

    #endregion Inner objects / classes.

    /// <summary>
    /// Provides a superset list of the memory banks used by this model type.
    /// </summary>
    /// <returns>
    /// A list of Memory Banks used.
    /// </returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.oo(8) };
    }

    /// <summary>
    /// Reads the initial state from the device.
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void ReadDimmerConfig(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(9), (byte)ConstantLookup.oo(10), (byte)ConstantLookup.oo(0), ReceiveFixedVariable, node);
    }

    /// <summary>
    /// Gets the initial settings from the device.
    /// </summary>
    /// <param name="node">The node.</param>
    private void GetInitialSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(15), (byte)ConstantLookup.oo(0), message => HandleGetInitialSettings(message, node), node);
    }

    /// <summary>
    /// Reads the scenes.
    /// </summary>
    /// <param name="node">The node.</param>
    protected override void LoadScenes(NetworkNode node)
    {
        // Counters, flags and the list are reset before each load. Otherwise a reload would add to
        // the previous scenes and carry an old false flag forward.
        SceneIndex = ConstantLookup.oo(1);
        SceneCount = ConstantLookup.oo(1);
        AllEnabled = ConstantLookup.oo(0) != 0;
        Scenes.Clear();
        GetInitialSettings(node);
    }

    /// <summary>
    /// Writes the scenes.
    /// </summary>
    /// <param name="dimPeriod">The time.</param>
    /// <param name="dimLevel">The percent.</param>
    /// <param name="node">The node.</param>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<Action> writeActions = new List<Action>();

        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        //// Validate scene parameters.
        foreach (var scene in scenes)
        {
            // Every check throws before anything is queued. A single invalid scene therefore
            // writes nothing to the device.
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(27779), StringLookup.ok(27832)));
            }

            // The upper dim level limit is the same constant that WriteScene multiplies by and
            // ParseLumiStepScenes divides by.
            if (scene.DimLevel > ConstantLookup.oo(5) || scene.DimLevel < ConstantLookup.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(27826), StringLookup.ok(27822)));
            }

            if (scene.Hour != ConstantLookup.oo(11) && scene.Hour != 0 && scene.Hour != ConstantLookup.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(27808), StringLookup.ok(27869)));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(27853), StringLookup.ok(27832)));
            }
        }

        // Schedule settings are queued ahead of the scenes, so they reach the device first.
        writeActions.Add(() => WriteOverrideEnabled(ConstantLookup.oo(1) != 0, node));
        writeActions.Add(() => WriteTimeBased(ConstantLookup.oo(1) != 0, node));
        writeActions.Add(() => WriteMidnightLine(ConstantLookup.oo(1), node));

        // Scenes are sorted by hour, then minute, so the scene numbers passed to WriteScene follow
        // time order.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int j = ConstantLookup.oo(1); j < scenes.Count; j += ConstantLookup.oo(0))
        {
            // The loop variable is copied so each lambda keeps its own index. Capturing j directly
            // would give every queued write the index j holds when the loop ends.
            int tempj = j;
            writeActions.Add(() => WriteScene(scenes[tempj], tempj, node));
        }

        QueueActions(writeActions, LumiStep.Scenes, (ReadWriteStatus)ConstantLookup.oo(3), node);
    }

    /// <summary>
    /// Writes the enabled state.
    /// </summary>
    /// <param name="enabled">If set to <c>true</c> enabled.</param>
    /// <param name="node">The node.</param>
    protected override void SetDimmerEnabled(bool enabled, NetworkNode node)
    {
        byte recordNumber = (byte)(enabled ? ConstantLookup.oo(0) : ConstantLookup.oo(1));

        byte[] data = null;

        data = new byte[ConstantLookup.oo(2)];
        data[ConstantLookup.oo(1)] = recordNumber;
        data[ConstantLookup.oo(0)] = (byte)ConstantLookup.oo(12);

        WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(0), data, node, ConstantLookup.oo(0) != 0);
    }

    /// <summary>
    /// Handles the receive time based.
    /// </summary>
    /// <param name="message">The message.</param>
    protected void ApplyStatusReply(CommunicationMessage message)
    {
        // Two reply bytes are joined, one shifted above the other, and compared as a single value.
        // AllEnabled stays false once any flag reply clears it, until the next LoadScenes.
        AllEnabled &= ((message.Data[ConstantLookup.oo(1)] << ConstantLookup.oo(14)) | message.Data[ConstantLookup.oo(0)]) == ConstantLookup.oo(1);
    }

    /// <summary>
    /// Handles the receive override enabled.
    /// </summary>
    /// <param name="message">The message.</param>
    protected void ReceiveOverrideEnabled(CommunicationMessage message)
    {
        bool overrideEnabled = Convert.ToBoolean(message.Data[ConstantLookup.oo(1)]);

        AllEnabled &= (overrideEnabled ? 1 : 0) == ConstantLookup.oo(1);
    }

    /// <summary>
    /// Receives the script enabled.
    /// </summary>
    /// <param name="message">The message.</param>
    protected void ApplyEnabledStateReply(CommunicationMessage message)
    {
        bool scriptEnabled = (Convert.ToBoolean(message.Data[ConstantLookup.oo(1)]) ? 1 : 0) == ConstantLookup.oo(1);

        AllEnabled &= (scriptEnabled ? 1 : 0) == ConstantLookup.oo(1);
    }

    /// <summary>
    /// Writes the scene.
    /// </summary>
    /// <param name="scene">The scene.</param>
    /// <param name="sceneNumber">The scene number.</param>
    /// <param name="node">The node.</param>
    private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] data = new byte[ConstantLookup.oo(15)];

        data[ConstantLookup.oo(3)] = (byte)(scene.Minute & ConstantLookup.oo(16));

        // The scaled dim level is split into two bytes, with the upper part taken by the shift.
        data[ConstantLookup.oo(2)] = (byte)((scene.DimLevel * ConstantLookup.oo(5) >> ConstantLookup.oo(14)) & ConstantLookup.oo(16));
        data[ConstantLookup.oo(7)] = (byte)((scene.DimLevel * ConstantLookup.oo(5)) & ConstantLookup.oo(16));
        data[ConstantLookup.oo(4)] = (byte)(sceneNumber & ConstantLookup.oo(16));

        data[ConstantLookup.oo(17)] = (byte)(scene.Hour & ConstantLookup.oo(16));

        data[ConstantLookup.oo(0)] = (byte)(scene.Fade & ConstantLookup.oo(16));
        data[ConstantLookup.oo(1)] = (byte)((scene.Fade >> ConstantLookup.oo(14)) & ConstantLookup.oo(16));

        WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(18), data, node, ConstantLookup.oo(0) != 0);
    }

    /// <summary>
    /// Writes the midnight line.
    /// </summary>
    /// <param name="midnightLine">The time.</param>
    /// <param name="node">The node.</param>
    private void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // Casting to byte keeps only the low byte of midnightLine for the hour.
        byte minute = (byte)(midnightLine >> ConstantLookup.oo(14) & ConstantLookup.oo(16));
        byte hour = (byte)midnightLine;

        byte[] data = new byte[ConstantLookup.oo(2)];

        data[ConstantLookup.oo(1)] = minute;
        data[ConstantLookup.oo(0)] = hour;

        WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(19), data, node, ConstantLookup.oo(0) != 0);
    }

    /// <summary>
    /// Writes the time based.
    /// </summary>
    /// <param name="timeBased">If set to <c>true</c> time based.</param>
    /// <param name="node">The node.</param>
    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] data = new byte[ConstantLookup.oo(0)];

        // When timeBased is false, the entry is sent with the array's default zero bytes.
        if (timeBased)
        {
            data[ConstantLookup.oo(1)] = (byte)ConstantLookup.oo(0);
        }

        WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(20), data, node, ConstantLookup.oo(0) != 0);
    }

    /// <summary>
    /// Writes the override enabled.
    /// </summary>
    /// <param name="overrideEnabled">If set to <c>true</c> override enabled.</param>
    /// <param name="node">The node.</param>
    private void WriteOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[ConstantLookup.oo(0)];
        data[ConstantLookup.oo(1)] = (byte)(overrideEnabled ? ConstantLookup.oo(1) : ConstantLookup.oo(0));

        WriteCommandEntry((ushort)ConstantLookup.oo(13), (byte)ConstantLookup.oo(21), data, node, ConstantLookup.oo(0) != 0);
    }

    /// <summary>
    /// Reads the time based mode.
    /// </summary>
    /// <param name="node">The node.</param>
    private void ReadTimeBased(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(3), (byte)ConstantLookup.oo(2), ApplyStatusReply, node);
    }

    /// <summary>
    /// Reads the override enabled.
    /// </summary>
    /// <param name="node">The node.</param>
    private void ReadOverrideEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(23), (byte)ConstantLookup.oo(0), ReceiveOverrideEnabled, node);
    }

    /// <summary>
    /// Reads the script enabled.
    /// </summary>
    /// <param name="node">The node.</param>
    private void ReadScriptEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(22), (byte)ConstantLookup.oo(0), ApplyEnabledStateReply, node);
    }

    /// <summary>
    /// Receives the dimmer mode.
    /// </summary>
    /// <param name="message">The message.</param>
    private void ReceiveFixedVariable(CommunicationMessage message)
    {
        ds((message.Data[ConstantLookup.oo(1)] & ConstantLookup.oo(24)) > ConstantLookup.oo(1));
    }

    /// <summary>
    /// Handles the get initial settings.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="node">The node.</param>
    private void HandleGetInitialSettings(CommunicationMessage message, NetworkNode node)
    {
        // SceneCount is stored before the check. If the reply fails it, no reads are queued,
        // SceneIndex never reaches SceneCount, and the scenes are not reported for this load.
        SceneCount = message.Data[ConstantLookup.oo(1)];

        if (message.Data[ConstantLookup.oo(1)] != ConstantLookup.oo(2))
        {
            return;
        }

        List<Action> readActions = new List<Action>();

        // Flag reads are queued before the scene reads. If the queue runs in order, AllEnabled is
        // settled before the last scene reply reports it.
        readActions.Add(() => ReadScriptEnabled(node));
        readActions.Add(() => ReadOverrideEnabled(node));
        readActions.Add(() => ReadTimeBased(node));

        // One read is queued per counted scene. Every read targets the same bank location, and
        // replies are counted through SceneIndex.
        for (int i = ConstantLookup.oo(1); i < SceneCount; i += ConstantLookup.oo(0))
        {
            readActions.Add(() => ReadScenes(node));
        }

        QueueActionsToExistingSubQueue(readActions, LumiStep.Scenes, (ReadWriteStatus)ConstantLookup.oo(2), node);
    }

    /// <summary>
    /// Handle Get Scenes in responses.
    /// </summary>
    /// <param name="message">A successful response to Get Scenes request that will have scene information.</param>
    private void ParseLumiStepScenes(CommunicationMessage message)
    {
        // Every reply is counted, including ones skipped below. Without this, a skipped entry
        // would stop the report from ever firing.
        SceneIndex += ConstantLookup.oo(0);

        byte address8 = message.Data[ConstantLookup.oo(1)];
        byte address0 = message.Data[ConstantLookup.oo(0)];
        byte pointer = message.Data[ConstantLookup.oo(2)];

        // The two bytes are combined and then divided by the factor WriteScene multiplies by,
        // which turns the stored value back into a dim level.
        int dimLevel = ((message.Data[ConstantLookup.oo(7)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(3)]) / ConstantLookup.oo(5);
        int dimPeriod = (message.Data[ConstantLookup.oo(17)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(4)];

        // An entry is added only when both address0 and pointer differ from the marker value. If
        // either one matches, the entry is left out.
        if (address0 != ConstantLookup.oo(25) && pointer != ConstantLookup.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(dimPeriod, dimLevel, address0, pointer, address8));
        }

        // The report fires only when the reply count equals SceneCount. If a reply never arrives,
        // nothing is reported.
        if (SceneIndex == SceneCount)
        {
            ds(Scenes, AllEnabled);
        }
    }

    /// <summary>
    /// Reads a scene.
    /// </summary>
    /// <param name="node">The node.</param>
    private void ReadScenes(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(8), (byte)ConstantLookup.oo(14), (byte)ConstantLookup.oo(15), ParseLumiStepScenes, node);
    }
}
