/*
 * Reads and writes a LumiStep dimming schedule kept in one memory bank of a network node. On the
 * write path, the validation method checks each scene and queues WriteScenes, which unlocks the
 * bank, writes the settings, the scene count and each scene block, then locks it again. On the
 * read path, ReadSceneHeader resets the shared counters and the Scenes list and requests the
 * count. HandleSceneCount then queues the configuration read and one block read per scene, and
 * HandleSceneData decodes each reply. SceneNumber, SceneTotal and Scenes are shared across these
 * callbacks, so ReadSceneHeader must run before each new read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;

using FeatureDynadimmer;

using FeatureGenerics;

using NetworkLayout;

using Utility;

internal class DynadimScenesFeature : DynadimSceneScheduler
{

    #region method

    internal DynadimScenesFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Every read and write below targets this same bank, so it is the only one reported.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueLookup.oo(26) };
    }

    /// <summary>
    /// Resets the read state and starts reading the scenes.
    /// </summary>
    protected override void ReadSceneHeader(NetworkNode node)
    {
        // HandleSceneData compares SceneNumber with SceneTotal, so leftover values from an earlier
        // read would end the new read too early or never.
        SceneNumber = ValueLookup.oo(1);
        SceneTotal = ValueLookup.oo(1);
        AllConditionsMet = ValueLookup.oo(0) != 0;
        // Clearing keeps scenes from an earlier read out of the new list.
        Scenes.Clear();
        ReadSceneCount(node);
    }

    /// <summary>
    /// Validates the scenes of the dim period and queues writing them.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // A single failing scene throws ArgumentException before anything is queued, so a partly
        // invalid list writes nothing to the node.
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6666), StringLookup.ok(6719)));

            if (scene.DimLevel > ValueLookup.oo(5) || scene.DimLevel < ValueLookup.oo(1))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6709), StringLookup.ok(6697)));

            if (scene.Hour != ValueLookup.oo(11) && scene.Hour != 0 && scene.Hour != ValueLookup.oo(4))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6695), StringLookup.ok(7128)));

            if (scene.Minute != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(7112), StringLookup.ok(6719)));
        }

        // The write is deferred through the queue, and the lambda captures the list that was just
        // validated.
        QueueAction(() => WriteScenes(scenes, node), FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(3), node);
    }

    /// <summary>
    /// Writes the settings, the scene count and the scenes sorted by time.
    /// </summary>
    protected void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // All scene writes go between this unlock and the LockMemoryBank call at the end.
        UnlockMemoryBank((ushort)ValueLookup.oo(26), node);

        WriteMidnightSettings(ValueLookup.oo(1), ValueLookup.oo(1) != 0, ValueLookup.oo(1) != 0, node);

        int sceneCount = scenes.Count;
        WriteSceneCount(sceneCount, node);

        // Entries are stored in chronological order, first by hour and then by minute; the count
        // written above has the same length as this sorted list.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        for (int sceneNumber = ValueLookup.oo(1); sceneNumber < sortedScenes.Count; sceneNumber += ValueLookup.oo(0))
        {
            WriteSceneEntry(sortedScenes[sceneNumber], sceneNumber, node);
        }

        LockMemoryBank((ushort)ValueLookup.oo(26), node);
    }

    protected virtual void WriteMidnightSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The midnight line is stored as a two-byte big-endian value.
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        byte[] timeReferenceData = new byte[ValueLookup.oo(0)];
        // Convert.ToByte turns true into 1 and false into 0.
        timeReferenceData[ValueLookup.oo(1)] = Convert.ToByte(timeReference);
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(4), timeReferenceData, node);

        byte[] overrideData = new byte[ValueLookup.oo(0)];
        overrideData[ValueLookup.oo(1)] = Convert.ToByte(overrideEnabled);
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), overrideData, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ValueLookup.oo(0)];
        // The cast keeps only the low byte of the count.
        data[ValueLookup.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(27), data, node);
    }

    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene occupies a fixed-size block at base plus index times stride. ReadSceneAt and
        // HandleSceneData use the same formula, so all three must change together.
        int address = ValueLookup.oo(28) + sceneNumber * ValueLookup.oo(17);

        byte[] hourData = new byte[ValueLookup.oo(0)];
        hourData[ValueLookup.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)address, hourData, node);

        byte[] minuteData = new byte[ValueLookup.oo(0)];
        minuteData[ValueLookup.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(address + ValueLookup.oo(0)), minuteData, node);

        byte[] dimLevelData = new byte[ValueLookup.oo(0)];
        dimLevelData[ValueLookup.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(address + ValueLookup.oo(2)), dimLevelData, node);

        // Fade is stored big-endian, and HandleSceneData rebuilds it from the same two bytes.
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(address + ValueLookup.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // The node is captured so HandleSceneCount can queue the follow-up reads for it.
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(27), (byte)ValueLookup.oo(0), message => HandleSceneCount(message, node), node);
    }

    protected virtual void ReadSceneConfiguration(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(0), new Action<CommunicationMessage>(ApplyBoolStatus), node);
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(4), (byte)ValueLookup.oo(0), new Action<CommunicationMessage>(__n5af0acca57065538ce20fc86), node);
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(2), new Action<CommunicationMessage>(UpdateScheduleFlag), node);
    }

    protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        int address = ValueLookup.oo(28) + sceneIndex * ValueLookup.oo(17);
        // One request reads a whole scene block; the reply's address is what lets HandleSceneData
        // recover the index.
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)address, (byte)ValueLookup.oo(17), new Action<CommunicationMessage>(HandleSceneData), node);
    }

    /// <summary>
    /// Stores the scene count and queues reading the settings and every scene.
    /// </summary>
    private void HandleSceneCount(CommunicationMessage message, NetworkNode node)
    {
        SceneTotal = message.Data[ValueLookup.oo(1)];

        // Above the limit, nothing is queued, so HandleSceneData never runs and Scenes stays
        // empty.
        if (SceneTotal > ValueLookup.oo(2))
            return;

        List<Action> scenesSubQueue = new List<Action>();
        scenesSubQueue.Add(() => ReadSceneConfiguration(node));

        for (int sceneIndex = ValueLookup.oo(1); sceneIndex < SceneTotal; sceneIndex += ValueLookup.oo(0))
        {
            // The copy gives each lambda its own index; the shared for-loop variable would
            // otherwise be read at its final value.
            int sceneIndexTemp = sceneIndex;
            scenesSubQueue.Add(() => ReadSceneAt(sceneIndexTemp, node));
        }

        // Appending to the existing sub-queue makes these reads part of the read that is already
        // in progress.
        QueueActionsToExistingSubQueue(scenesSubQueue, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(2), node);
    }

    /// <summary>
    /// Stores a single scene and rebuilds the schedule once all scenes are read.
    /// </summary>
    private void HandleSceneData(CommunicationMessage message)
    {
        // Completion is judged by the number of replies, not by scene index, so the order in which
        // replies arrive does not matter.
        SceneNumber += ValueLookup.oo(0);

        // This inverts the address formula of ReadSceneAt.
        int sceneNumber = (message.Addr - ValueLookup.oo(28)) / ValueLookup.oo(17);
        int sceneHour = message.Data[ValueLookup.oo(1)];
        int sceneMinute = message.Data[ValueLookup.oo(0)];
        int sceneDimLevel = message.Data[ValueLookup.oo(2)];
        // The high byte is shifted back up and added to the low byte, matching the big-endian
        // layout written by WriteSceneEntry.
        int sceneFade = (message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)];

        Scenes.Add(new DynadimScriptScene(sceneFade, sceneDimLevel, sceneHour, sceneMinute, sceneNumber));

        // Once every expected reply has arrived, the collected list and AllConditionsMet are
        // handed to ds.
        if (SceneNumber == SceneTotal)
            ds(Scenes, AllConditionsMet);
    }

    #endregion method
}
