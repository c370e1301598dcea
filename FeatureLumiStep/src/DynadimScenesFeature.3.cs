/*
 * Reads and writes a LumiStep dimming schedule kept in memory bank 0x1A of a network node. Loading
 * resets the scene state and reads the scene count at 0x1C. That reply queues a read of the
 * schedule settings and one read per scene entry. Each entry reply becomes a scene, and once
 * SceneIndex reaches SceneCount the collected scenes are logged. Writing first validates the
 * script scenes, then queues one action that unlocks the bank, writes fixed schedule settings, the
 * count and the time-sorted entries, and locks the bank again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using Languages;
using NetworkLayout;
using Utility;

class DynadimScenesFeature : DynadimScheduleFeature
{
    internal DynadimScenesFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 0x1A };
    }

    /// <summary>
    /// The counters and list are reset before reading, so entry replies from an earlier load do not
    /// add to Scenes and the SceneIndex count starts again from zero.
    /// </summary>
    protected override void LoadScenes(NetworkNode node)
    {
        SceneIndex = 0;
        SceneCount = 0;
        AllEnabled = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void SetScriptScenesOnNode(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var scriptables = GetScriptScenes(dimPeriod, dimLevel);
        foreach (var scene in scriptables)
        {
            // Only fade 0, dim level 0 to 5, hour 0, 4 or 11 and minute 0 are accepted. Any other
            // scene throws before the write is queued, so nothing is sent to the node.
            if (scene.Fade != 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LumiStepStrings.Script_Fade, LumiStepStrings.Script_Level));
            if (scene.DimLevel > 5 || scene.DimLevel < 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LumiStepStrings.Script_DimLevel, LumiStepStrings.Script_DimLevelRange));
            if (scene.Hour != 11 && scene.Hour != 0 && scene.Hour != 4) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LumiStepStrings.Script_Hour, LumiStepStrings.Script_HourRange));
            if (scene.Minute != 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LumiStepStrings.Script_Minute, LumiStepStrings.Script_Level));
        }
        QueueAction(() => WriteScenesToBank(scriptables, node),
            FeatureSet.LumiStep.Scenes, ReadWriteStatus.WriteOperation, node);
    }

    protected void WriteScenesToBank(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        var sceneCount = scenes.Count;
        UnlockMemoryBank(0x1A, node);
        WriteScheduleSettings(0, false, false, node);
        WriteSceneCount(sceneCount, node);
        // Entries are stored in time-of-day order. For example, hours 11, 0 and 4 go to slots 0, 1
        // and 2 as 0, 4 and 11.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (var i = 0; i < sortedScenes.Count; i += 1)
            WriteSceneEntry(sortedScenes[i], i, node);

        LockMemoryBank(0x1A, node);
    }

    protected virtual void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        WriteMemoryBank(0x1A, 0x03, Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        WriteMemoryBank(0x1A, 0x04, new byte[1] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank(0x1A, 0x0E, new byte[1] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        WriteMemoryBank(0x1A, 0x1C, new byte[1] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each entry takes 0x11 bytes from 0x1E. For example, sceneNumber 1 starts at 0x2F, its
        // dim level is at 0x31, and its fade is written big-endian at 0x36 and 0x37.
        var sceneStartAddress = 0x1E + 0x11 * sceneNumber;
        WriteMemoryBank(0x1A, (byte)sceneStartAddress, new byte[1] { (byte)scene.Hour }, node);
        WriteMemoryBank(0x1A, (byte)(sceneStartAddress + 0x01), new byte[1] { (byte)scene.Minute }, node);
        WriteMemoryBank(0x1A, (byte)(sceneStartAddress + 0x02), new byte[1] { (byte)scene.DimLevel }, node);
        WriteMemoryBank(0x1A, (byte)(sceneStartAddress + 0x07), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x1C, 1, message => ApplySceneCount(message, node), node);
    }

    protected virtual void ReadScheduleSettings(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x0E, 1, ApplyEnabledStateReply, node);
        ReadMemoryBank(0x1A, 0x04, 1, ApplyTimeReferenceReply, node);
        ReadMemoryBank(0x1A, 0x03, 2, ApplyStatusReply, node);
    }

    protected virtual void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        var sceneStartAddress = 0x1E + sceneIndex * 0x11;
        ReadMemoryBank(0x1A, (byte)sceneStartAddress, 0x11, ApplySceneEntryReply, node);
    }

    private void ApplySceneCount(CommunicationMessage message, NetworkNode node)
    {
        SceneCount = message.Data[0];
        // A count above 2 ends the load here, so neither the settings nor any entries are read.
        if (SceneCount > 2)
            return;
        var actionsToQueue = new List<Action>();
        actionsToQueue.Add(() => ReadScheduleSettings(node));
        for (var i = 0; i < SceneCount; i += 1)
        {
            // Copying the index gives each closure its own value instead of the single shared loop
            // variable.
            var sceneIndex = i;
            actionsToQueue.Add(() => ReadSceneEntry(sceneIndex, node));
        }
        // The reads join the subqueue that is already running, so they are processed as part of
        // the current scenes read.
        QueueActionsToExistingSubQueue(actionsToQueue, FeatureSet.LumiStep.Scenes, ReadWriteStatus.ReadOperation, node);
    }

    private void ApplySceneEntryReply(CommunicationMessage message)
    {
        var currentIndex = SceneIndex;
        SceneIndex = currentIndex + 1;
        // The slot comes from the reply address, for example 0x2F gives (0x2F - 0x1E) / 0x11 = 1.
        // SceneIndex only counts replies.
        var sceneIndex = (message.Addr - 0x1E) / 0x11;
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[2];
        var fade = (message.Data[7] << 14) + message.Data[3];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
        // Logging happens once, when the last expected entry arrives. With a count of 0 there is
        // no entry reply, so it never runs from here.
        if (SceneIndex == SceneCount)
            GetScriptScenesAndLog(Scenes, AllEnabled);
    }
}
