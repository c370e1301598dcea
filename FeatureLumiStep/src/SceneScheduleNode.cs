/*
 * Reads and writes a node's scene schedule through the base class's memory-bank reads and
 * command-entry writes. A read starts at ReadSceneTable, which resets the shared counters, enable
 * flag and scene list, then reads the scene count. ParseSceneCount queues three state reads ahead
 * of one read per scene entry. The state callbacks can only clear IsEnabled, and ParseSceneEntry
 * collects scenes until SceneReadIndex reaches SceneTotal, then passes the list and flag to ds. A
 * write first checks every scene from ds(dimPeriod, dimLevel), then queues the override,
 * time-based and midnight-line writes, followed by each scene in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Port = CommLayerInterface.ReadWriteStatus;

internal class SceneScheduleNode : DimmerFeatureBase
{

    /// <summary>
    /// Scenes is created here so that ReadSceneTable can call Clear on it without a null check.
    /// </summary>
    internal SceneScheduleNode(ICommunicationManager commManager) : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    protected List<DynadimScriptScene> Scenes { get; set; }

    /// <summary>
    /// Set from the first byte of the count reply. ParseSceneEntry compares SceneReadIndex with it
    /// to spot the last entry.
    /// </summary>
    protected int SceneTotal { get; set; }

    protected int SceneReadIndex { get; set; }

    /// <summary>
    /// Starts true on every table read and is only ever ANDed by the Apply*Bit callbacks, so it
    /// stays true only if every state read agrees.
    /// </summary>
    protected bool IsEnabled { get; set; }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantProvider.oo(8) };
    }


    protected override void ReadSceneStatus(NetworkNode node)
    {
        // Reads one byte. ApplySceneStatus turns a masked bit of that byte into a bool.
        base.ReadMemoryBank((ushort)ConstantProvider.oo(9), (byte)ConstantProvider.oo(10), 1, ApplySceneStatus, node);
    }

    protected override void ReadSceneTable(NetworkNode node)
    {
        // The resets must come before ReadSceneCount, because its callbacks count and append from
        // these values; stale entries would otherwise remain in the list.
        SceneReadIndex = 0;
        SceneTotal = 0;
        IsEnabled = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<Action> writeActions = new List<Action>();
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        // Throws ArgumentException on the first invalid scene before anything is queued, so a bad
        // script writes nothing. Fade and minute must be zero, dim level must be 1 to oo(5), and
        // hour must be one of three allowed values.
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Pref_SceneFadeTimeDurationMenuText, FeatureGenericStrings.Script_ErrorSceneFadeTooSmall));
            }

            if (scene.DimLevel > ConstantProvider.oo(5) || scene.DimLevel < 1)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Pref_SceneDimLevelMenuText, FeatureGenericStrings.Script_ErrorSceneValueTooHigh));
            }

            if (scene.Hour != ConstantProvider.oo(11) && scene.Hour != 0 && scene.Hour != ConstantProvider.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Pref_SceneTimeOfDayMenuText, FeatureGenericStrings.Script_ErrorHoursOutOfRange));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureGenericStrings.Script_ErrorMinutesOutOfRange, FeatureGenericStrings.Script_ErrorSceneFadeTooSmall));
            }
        }

        // Passing false to WriteOverrideEnabled sends byte 1, because that method inverts the
        // flag.
        writeActions.Add(() => WriteOverrideEnabled(false, node));
        writeActions.Add(() => WriteTimeBased(false, node));
        writeActions.Add(() => WriteMidnightLine(0, node));
        // Minutes were checked to be zero, so the order depends on hour alone. The scene number
        // written is the position after this sort.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < scenes.Count; i += 1)
        {
            // The copy gives each lambda its own index. C# shares one for-loop variable across all
            // iterations, so without it every action would read scenes.Count and go out of range.
            int tempj = i;
            writeActions.Add(() => WriteScene(scenes[tempj], tempj, node));
        }

        base.QueueActions(writeActions, Utility.FeatureSet.LumiStep.Scenes, (Port)ConstantProvider.oo(3), node);
    }

    protected override void WriteScheduleEnable(bool enabled, NetworkNode node)
    {
        // Sends two bytes: the 0/1 control flag and a fixed second byte.
        byte control = enabled ? (byte)1 : (byte)0;
        byte[] data = new byte[ConstantProvider.oo(2)];
        data[0] = control;
        data[1] = (byte)ConstantProvider.oo(12);
        base.WriteCommandEntry((ushort)ConstantProvider.oo(13), 1, data, node, true);
    }

    protected void ApplyEnabledBit(CommunicationMessage message)
    {
        // Builds a value from Data[0] shifted left by oo(14) combined with Data[1]. Any nonzero
        // result clears IsEnabled.
        IsEnabled &= ((message.Data[0] << ConstantProvider.oo(14)) | message.Data[1]) == 0;
    }

    protected void ApplyOverrideBit(CommunicationMessage message)
    {
        // Any nonzero first byte means override is on, which clears IsEnabled.
        bool overrideEnabled = Convert.ToBoolean(message.Data[0]);
        IsEnabled &= overrideEnabled == false;
    }

    protected void ApplyTimeBasedBit(CommunicationMessage message)
    {
        // The double negation means a zero byte clears IsEnabled and a nonzero byte leaves it
        // unchanged.
        bool timeBasedDisabled = Convert.ToBoolean(message.Data[0]) == false;
        IsEnabled &= timeBasedDisabled == false;
    }

    private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Fade is split into a masked low byte at index 0 and a high byte at index 1. Dim level is
        // multiplied by oo(5) and then split the same way; ParseSceneEntry divides by that same
        // constant.
        byte[] writeData = new byte[ConstantProvider.oo(15)];
        writeData[1] = (byte)((scene.Fade >> ConstantProvider.oo(14)) & ConstantProvider.oo(16));
        writeData[0] = (byte)(scene.Fade & ConstantProvider.oo(16));
        writeData[2] = (byte)(((scene.DimLevel * ConstantProvider.oo(5)) >> ConstantProvider.oo(14)) & ConstantProvider.oo(16));
        writeData[ConstantProvider.oo(7)] = (byte)((scene.DimLevel * ConstantProvider.oo(5)) & ConstantProvider.oo(16));
        writeData[ConstantProvider.oo(3)] = (byte)(scene.Minute & ConstantProvider.oo(16));
        writeData[ConstantProvider.oo(17)] = (byte)(scene.Hour & ConstantProvider.oo(16));
        writeData[ConstantProvider.oo(4)] = (byte)(sceneNumber & ConstantProvider.oo(16));
        base.WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(18), writeData, node, true);
    }

    private void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        byte msb = (byte)((midnightLine >> ConstantProvider.oo(14)) & ConstantProvider.oo(16));
        // The cast keeps only the low byte; msb holds the shifted high part.
        byte line = (byte)midnightLine;
        byte[] data = new byte[ConstantProvider.oo(2)];
        data[0] = msb;
        data[1] = line;
        base.WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(19), data, node, true);
    }

    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        // A new array is zero-filled, so false sends 0 without an explicit branch.
        byte[] data = new byte[1];

        if (timeBased)
        {
            data[0] = 1;
        }

        base.WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(20), data, node, true);
    }

    private void WriteOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        byte[] data = new byte[1];
        // Inverted encoding: false sends 1 and true sends 0.
        data[0] = overrideEnabled ? (byte)0 : (byte)1;
        base.WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(21), data, node, true);
    }

    private void ReadTimeBasedState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(22), 1, ApplyTimeBasedBit, node);
    }

    private void ReadOverrideState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(23), 1, ApplyOverrideBit, node);
    }

    private void ReadEnabledState(NetworkNode node)
    {
        // Reads oo(2) bytes, because ApplyEnabledBit combines Data[0] and Data[1].
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(3), (byte)ConstantProvider.oo(2), ApplyEnabledBit, node);
    }

    private void ApplySceneStatus(CommunicationMessage message)
    {
        ds((message.Data[0] & ConstantProvider.oo(24)) > 0);
    }

    private void ParseSceneCount(CommunicationMessage message, NetworkNode node)
    {
        // SceneTotal is stored before the check. For any other count nothing more is queued, so no
        // entries are read and ds(Scenes, IsEnabled) is never reached.
        SceneTotal = message.Data[0];

        if (message.Data[0] != ConstantProvider.oo(2))
            return;

        List<Action> readActions = new List<Action>();
        readActions.Add(() => ReadTimeBasedState(node));
        readActions.Add(() => ReadOverrideState(node));
        readActions.Add(() => ReadEnabledState(node));

        // Each read takes no index and reads the same bank offset; ParseSceneEntry tracks the
        // position through SceneReadIndex.
        for (int i = 0; i < SceneTotal; i += 1)
        {
            readActions.Add(() => ReadSceneEntry(node));
        }

        base.QueueActionsToExistingSubQueue(readActions, Utility.FeatureSet.LumiStep.Scenes, (Port)ConstantProvider.oo(2), node);
    }

    private void ParseSceneEntry(CommunicationMessage message)
    {
        // The index moves forward before the entry is parsed, so skipped entries still count
        // toward SceneTotal.
        int sceneIndex = SceneReadIndex;
        SceneReadIndex = sceneIndex + 1;

        int sceneFlags = message.Data[0];
        int actionIndex = message.Data[1];
        int sceneValue = message.Data[ConstantProvider.oo(2)];
        int dimLevel = ((message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(3)]) / ConstantProvider.oo(5);
        int fadeTime = (message.Data[ConstantProvider.oo(17)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(4)];

        // An entry whose action index or value equals oo(25) is not added to the list but is still
        // counted.
        if (actionIndex != ConstantProvider.oo(25) && sceneValue != ConstantProvider.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(fadeTime, dimLevel, actionIndex, sceneValue, sceneFlags));
        }

        // Only the reply that brings the index up to SceneTotal hands over the list.
        if (SceneReadIndex == SceneTotal)
        {
            ds(Scenes, IsEnabled);
        }
    }

    private void ReadSceneEntry(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(14), (byte)ConstantProvider.oo(15), ParseSceneEntry, node);
    }

    private void ReadSceneCount(NetworkNode node)
    {
        // The lambda captures node, because the read callback receives only the message and
        // ParseSceneCount needs node to queue further reads.
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(15), 1, message => ParseSceneCount(message, node), node);
    }
}
