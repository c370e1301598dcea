using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Reads and writes the dynadimmer schedule of a network node.
/// </summary>
internal class DynadimScheduleFeature : CommandFeatureBase
{
    /// <summary>
    /// Gets or sets the list of scenes read from the active script.
    /// </summary>
    /// <returns>The list of scenes read from the active script.</returns>
    protected List<DynadimScriptScene> Scenes { get; set; }

    /// <summary>
    /// Gets or sets the number of scenes.
    /// </summary>
    /// <returns>The number of scenes.</returns>
    protected int ExpectedSceneCount { get; set; }

    /// <summary>
    /// Gets or sets the current scene number.
    /// </summary>
    /// <returns>The current scene number.</returns>
    protected int CurrentSceneIndex { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether all read checks passed.
    /// </summary>
    /// <returns>A value indicating whether all read checks passed.</returns>
    protected bool AllChecksPassed { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimScheduleFeature"/> class.
    /// </summary>
    /// <param name="commManager">Version Independent communication manager.</param>
    internal DynadimScheduleFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    /// Gets the memory banks used for reading and writing.
    /// </summary>
    /// <returns>List of memory banks used by this feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This is the bank that the scene count, flag and entry reads below all use.
        return new List<ushort>() { (ushort)ConstantTable.oo(8) };
    }

    /// <summary>
    /// Reads the scene configuration from the provided network node.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    protected override void LoadSceneConfig(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(9), (byte)ConstantTable.oo(10), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(ReadModeHandler), node);
    }

    /// <summary>
    /// Resets the read state and starts reading the active script from the device.
    /// </summary>
    /// <param name="node">The network node to read the script from.</param>
    protected override void ApplySchedule(NetworkNode node)
    {
        CurrentSceneIndex = ConstantTable.oo(1);
        ExpectedSceneCount = ConstantTable.oo(1);
        // Each flag handler ANDs its result into this value. Once one check fails, it stays false
        // for the rest of the read.
        AllChecksPassed = ConstantTable.oo(0) != 0;
        // The list is cleared so that a second read does not append to scenes left from the
        // previous one.
        Scenes.Clear();
        InternalRead_ScriptSceneCount(node);
    }

    /// <summary>
    /// Validates the scenes for the given operating times and writes them to the device.
    /// </summary>
    /// <param name="dimPeriod">The number of hours of operation.</param>
    /// <param name="dimLevel">The dim level.</param>
    /// <param name="node">The network node to write the scenes to.</param>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var scenes = ds(dimPeriod, dimLevel);
        var actions = new List<Action>();

        // All scenes are checked before anything is queued. One scene out of range throws and
        // leaves the device unwritten, rather than half-written.
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(29077), StringLookup.ok(29082)));
            }
            else if (scene.DimLevel > ConstantTable.oo(5) || scene.DimLevel < ConstantTable.oo(1))
            {
                // The upper bound here is the same constant that InternalWrite_DimSceneEntries
                // multiplies the level by before splitting it into two bytes.
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(29092), StringLookup.ok(29096)));
            }
            else if (scene.Hour != ConstantTable.oo(11) && scene.Hour != 0 && scene.Hour != ConstantTable.oo(4))
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(29106), StringLookup.ok(28743)));
            }
            else if (scene.Minute != 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(28759), StringLookup.ok(29082)));
            }
        }

        // Write override setting
        actions.Add(new Action(() => InternalWrite_Override(ConstantTable.oo(1) != 0, node)));
        // Write time based light interval setting
        actions.Add(new Action(() => InternalWrite_TimeBasedLightInterval(ConstantTable.oo(1) != 0, node)));
        // Write midnight line
        actions.Add(new Action(() => InternalWrite_MidnightLine(ConstantTable.oo(1), node)));

        // Scenes are sorted by hour, then minute, before numbering. The scene number written with
        // each entry therefore follows time order, whatever order the scenes were built in.
        scenes = scenes.OrderBy(entry => entry.Hour).ThenBy(entry => entry.Minute).ToList();

        // Write scenes
        for (int dimSceneCount = ConstantTable.oo(1); dimSceneCount < scenes.Count; dimSceneCount += ConstantTable.oo(0))
        {
            // C# for-loops share one loop variable across iterations. Without this copy, every
            // queued lambda would read the final value of dimSceneCount when it finally runs.
            var tempj = dimSceneCount;
            actions.Add(new Action(() => InternalWrite_DimSceneEntries(scenes[tempj], tempj, node)));
        }

        // The whole batch is queued together and runs in list order: override, interval, midnight
        // line, then the scene entries.
        base.QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(3), node);
    }

    /// <summary>
    /// Sends a command to the network node to turn on or off dynadimming.
    /// </summary>
    /// <param name="enabled">A value indicating whether to turn on or off dynadimming.</param>
    /// <param name="node">The network node to configure.</param>
    protected override void WriteEnableState(bool enabled, NetworkNode node)
    {
        byte[] enabledByteArr;
        byte status = (byte)(enabled ? ConstantTable.oo(0) : ConstantTable.oo(1));

        enabledByteArr = new byte[ConstantTable.oo(2)];
        enabledByteArr[ConstantTable.oo(1)] = status;
        enabledByteArr[ConstantTable.oo(0)] = (byte)ConstantTable.oo(12);

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(0), enabledByteArr, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Combines the two-byte value of the response into the check result.
    /// </summary>
    /// <param name="message">Response message from the device.</param>
    protected void UpdateFeatureEnabled(CommunicationMessage message)
    {
        // Two response bytes are joined into one value, one shifted above the other. The result
        // must equal the constant exactly for the check to pass.
        AllChecksPassed &= (message.Data[ConstantTable.oo(1)] << ConstantTable.oo(14) | message.Data[ConstantTable.oo(0)]) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Combines the boolean value of the response into the check result.
    /// </summary>
    /// <param name="message">Response message from the device.</param>
    protected void UpdateFlagFromBool(CommunicationMessage message)
    {
        // Convert.ToBoolean on a byte is true for any non-zero value, not just for one.
        bool value = Convert.ToBoolean(message.Data[ConstantTable.oo(1)]);
        AllChecksPassed &= (value ? 1 : 0) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Combines the masked boolean value of the response into the check result.
    /// </summary>
    /// <param name="message">Response message from the device.</param>
    protected void UpdateFlagFromBoolMask(CommunicationMessage message)
    {
        // Any non-zero byte counts as true here as well. The extra round trip through an int does
        // not change the result.
        bool value = (Convert.ToBoolean(message.Data[ConstantTable.oo(1)]) ? 1 : 0) == ConstantTable.oo(1);
        AllChecksPassed &= (value ? 1 : 0) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Generic interface to write a scene to the device.
    /// </summary>
    /// <param name="dynadimScriptScene">The scene to write to the device.</param>
    /// <param name="sceneNumber">The scene number.</param>
    /// <param name="node">The network node to write to.</param>
    private void InternalWrite_DimSceneEntries(DynadimScriptScene dynadimScriptScene, int sceneNumber, NetworkNode node)
    {
        byte[] DimSceneEntryArray = new byte[ConstantTable.oo(15)];

        // Fade is still encoded even though validation only lets zero through.
        DimSceneEntryArray[ConstantTable.oo(0)] = (byte)(dynadimScriptScene.Fade & ConstantTable.oo(16));
        DimSceneEntryArray[ConstantTable.oo(1)] = (byte)(dynadimScriptScene.Fade >> ConstantTable.oo(14) & ConstantTable.oo(16));
        DimSceneEntryArray[ConstantTable.oo(2)] = (byte)(dynadimScriptScene.DimLevel * ConstantTable.oo(5) >> ConstantTable.oo(14) & ConstantTable.oo(16));
        DimSceneEntryArray[ConstantTable.oo(7)] = (byte)(dynadimScriptScene.DimLevel * ConstantTable.oo(5) & ConstantTable.oo(16));
        DimSceneEntryArray[ConstantTable.oo(3)] = (byte)(dynadimScriptScene.Minute & ConstantTable.oo(16));
        // Hour and minute are masked to a single byte each. Larger values lose their high bits
        // instead of failing.
        DimSceneEntryArray[ConstantTable.oo(17)] = (byte)(dynadimScriptScene.Hour & ConstantTable.oo(16));
        // The scene number is masked to one byte as well. Numbers above the mask would wrap to a
        // lower value.
        DimSceneEntryArray[ConstantTable.oo(4)] = (byte)(sceneNumber & ConstantTable.oo(16));

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(18), DimSceneEntryArray, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Used to set midnight line.
    /// </summary>
    /// <param name="midnightLine">The line to set the device to.</param>
    /// <param name="node">The network node to write to.</param>
    private void InternalWrite_MidnightLine(int midnightLine, NetworkNode node)
    {
        // The shift and mask take the upper part of the value. The plain byte cast below keeps
        // only the low 8 bits.
        byte midnightLineFirstByte = (byte)(midnightLine >> ConstantTable.oo(14) & ConstantTable.oo(16));
        byte midnightLineSecondByte = (byte)midnightLine;

        byte[] midnightLineByteArr = new byte[ConstantTable.oo(2)];
        midnightLineByteArr[ConstantTable.oo(1)] = midnightLineFirstByte;
        midnightLineByteArr[ConstantTable.oo(0)] = midnightLineSecondByte;

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(19), midnightLineByteArr, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Assigns whether the device uses time based light intervals.
    /// </summary>
    /// <param name="timeBased">A value indicating whether time based light intervals are used.</param>
    /// <param name="node">The network node to write the setting to.</param>
    private void InternalWrite_TimeBasedLightInterval(bool timeBased, NetworkNode node)
    {
        byte[] boolArr;

        if (timeBased)
        {
            // Both branches allocate the same size. New C# byte arrays are zero-filled, so the
            // false case sends all zero bytes.
            boolArr = new byte[ConstantTable.oo(0)];
            boolArr[ConstantTable.oo(1)] = (byte)ConstantTable.oo(0);
        }
        else
        {
            boolArr = new byte[ConstantTable.oo(0)];
        }

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(20), boolArr, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Used to enable or disable overriding the device using the manual switch.
    /// </summary>
    /// <param name="overrideEnabled">A value indicating whether to enable or disable the override.</param>
    /// <param name="node">The network node to write the setting to.</param>
    private void InternalWrite_Override(bool overrideEnabled, NetworkNode node)
    {
        // The array starts zero-filled, so only the element assigned below can be non-zero.
        byte[] overrideByteArr = new byte[ConstantTable.oo(0)];
        overrideByteArr[ConstantTable.oo(1)] = (byte)(overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(0));

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(21), overrideByteArr, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Reads the enabled state from the device.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void InternalRead_EnabledState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(22), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(UpdateFlagFromBoolMask), node);
    }

    /// <summary>
    /// Reads the override state from the device.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void InternalRead_OverrideActive(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(23), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(UpdateFlagFromBool), node);
    }

    /// <summary>
    /// Reads the flags from the device.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void InternalRead_Flags(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(2), new Action<CommunicationMessage>(UpdateFeatureEnabled), node);
    }

    /// <summary>
    /// Parses the read mode response from the device.
    /// </summary>
    /// <param name="message">The response message from the device.</param>
    private void ReadModeHandler(CommunicationMessage message)
    {
        // Only the masked bits of the response decide the mode; all other bits in that byte are
        // ignored.
        ds((message.Data[ConstantTable.oo(1)] & ConstantTable.oo(24)) > ConstantTable.oo(1));
    }

    /// <summary>
    /// Handles the result of the scene count read operation and queues the remaining reads.
    /// </summary>
    /// <param name="message">Response from the device.</param>
    /// <param name="node">The network node to read from.</param>
    private void ReadNumberOfScenesHandler(CommunicationMessage message, NetworkNode node)
    {
        // The count is stored even when the check below fails. In that case no entry reads are
        // queued and the scene list is never reported.
        ExpectedSceneCount = message.Data[ConstantTable.oo(1)];

        if (message.Data[ConstantTable.oo(1)] != ConstantTable.oo(2))
        {
            return;
        }

        var actions = new List<Action>();

        actions.Add(new Action(() => InternalRead_EnabledState(node)));
        actions.Add(new Action(() => InternalRead_OverrideActive(node)));
        actions.Add(new Action(() => InternalRead_Flags(node)));

        // Every entry read uses the same bank and offset. Responses are told apart only by the
        // scene number each one carries.
        for (int sceneNumber = ConstantTable.oo(1); sceneNumber < ExpectedSceneCount; sceneNumber += ConstantTable.oo(0))
        {
            actions.Add(new Action(() => InternalRead_DimSceneEntry(node)));
        }

        // These reads are added to the sub-queue already running the count read, so they run after
        // it in the same sequence.
        base.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }

    /// <summary>
    /// Handles the result of the read scene entry operation.
    /// </summary>
    /// <param name="message">Response from the device.</param>
    private void ReadSceneEntryHandler(CommunicationMessage message)
    {
        int tempDimLevel, tempFade, tempHour, tempMinute, tempSceneNo;

        // This counts every response, including entries skipped below. The final report therefore
        // still fires when some entries are filtered out.
        CurrentSceneIndex += ConstantTable.oo(0);

        tempSceneNo = message.Data[ConstantTable.oo(1)];
        tempMinute = message.Data[ConstantTable.oo(0)];
        tempHour = message.Data[ConstantTable.oo(2)];
        // The write path multiplied the level by this same constant. Integer division recovers the
        // original level as long as the stored value was an exact multiple.
        tempDimLevel = ((message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)]) / ConstantTable.oo(5);
        tempFade = (message.Data[ConstantTable.oo(17)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(4)];

        // Entries whose minute or hour holds this marker value are dropped from the list but still
        // counted toward ExpectedSceneCount.
        if (tempMinute != ConstantTable.oo(25) && tempHour != ConstantTable.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(tempFade, tempDimLevel, tempMinute, tempHour, tempSceneNo));
        }

        // The comparison is equality, so the report is sent once, on the response that brings the
        // count up to the expected number.
        if (CurrentSceneIndex == ExpectedSceneCount)
        {
            ds(Scenes, AllChecksPassed);
        }
    }

    /// <summary>
    /// Reads a scene entry for the active script.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void InternalRead_DimSceneEntry(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(15), new Action<CommunicationMessage>(ReadSceneEntryHandler), node);
    }

    /// <summary>
    /// Reads the number of scenes from the device.
    /// </summary>
    /// <param name="node">The network node to read from.</param>
    private void InternalRead_ScriptSceneCount(NetworkNode node)
    {
        // The node is captured here because the count handler needs it to queue the follow-up
        // reads.
        base.ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(message => ReadNumberOfScenesHandler(message, node)), node);
    }
}
