/*
 * Reads and writes a LumiStep scene schedule held in a single device memory bank. A read begins at
 * StartSceneUpload, which resets the shared SceneIndex, SceneCount, EnabledFlag and SceneList and
 * then reads the scene count. On that reply it queues the schedule property reads and one read per
 * scene. Each scene reply is decoded into SceneList, and the list is logged once the number of
 * replies reaches SceneCount. A write validates the scenes from CalculateScenes, then queues one
 * action that unlocks the bank, clears the dimmer settings, writes the count and the sorted
 * scenes, and locks the bank again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmer;
using Utility;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Class that encapsulates the scene schedule device commands for LumiStep
/// </summary>
internal class SceneScheduleFeature : DynadimScriptUploader
{
    #region Constants

    /// <summary>
    /// Addresses, sizes and offsets come from ParameterMap on every access and are not stored; the
    /// scene offsets are relative to a scene's start address.
    /// </summary>
    private static ushort MemoryBank => (ushort)ParameterMap.ev(26);
    private static int MidnightAddress => ParameterMap.ev(3);
    private static int MidnightBytes => ParameterMap.ev(2);
    private static int TimeReferenceAddress => ParameterMap.ev(4);
    private static int OverrideEnableAddress => ParameterMap.ev(14);
    private static int ScenesCountAddress => ParameterMap.ev(27);
    private static int BaseScenesAddress => ParameterMap.ev(28);
    private static int SceneArrayBytes => ParameterMap.ev(17);
    private static int MaxScenes => ParameterMap.ev(2);
    private static int DimValueIndex => ParameterMap.ev(2);
    private static int FadeIndex => ParameterMap.ev(7);
    private static int FadeLowIndex => ParameterMap.ev(3);
    private static int BitsInByte => ParameterMap.ev(14);

    #endregion

    internal SceneScheduleFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { MemoryBank };
    }

    #region Methods

    protected override void StartSceneUpload(NetworkNode node)
    {
        // HandleReadScenesCount and HandleReadScene rely on these fields, so they must be reset
        // before the count read is issued; EnabledFlag starts true and is later passed to
        // WriteSceneLog.
        SceneIndex = 0;
        SceneCount = 0;
        EnabledFlag = true;
        SceneList.Clear();

        ReadScenesCount(node);
    }

    protected override void WriteScheduleParamsWithOverride(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var scenes = CalculateScenes(dimPeriod, dimLevel);

        #region Validation

        // Every scene must have no fade, a dim level from 0 to 100, an hour of 0, 4 or 11, and a
        // minute of 0. The first scene that fails throws ArgumentException, and nothing is queued.
        foreach (var scene in scenes)
        {
            var sceneFaded = scene.Fade != 0;
            if (sceneFaded)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneFade", "0"));
            }

            if (scene.DimLevel > 100 || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneDimLevel", "0 - 100 *0.1%"));
            }

            if (scene.Hour != 11 && scene.Hour != 00 && scene.Hour != 04)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneLight_On_Off_Hour", "0, 11, 04"));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneLight_On_Off_Minute", "0"));
            }
        }

        #endregion

        // The write is deferred: the lambda captures the validated list and runs when the queue
        // reaches it.
        QueueAction(() => WriteSortedScenes(scenes, node), Utility.FeatureSet.LumiStep.Scenes, ReadWriteStatus.Unset, node);
    }

    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // Every write to the bank happens between this unlock and the lock at the end.
        UnlockMemoryBank(MemoryBank, node);

        // The midnight line is set to 0 and the time reference and override to false, whatever the
        // device held before.
        WriteDimmerSettings(0, false, false, node);

        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // Slots are filled in time order, so the earliest hour goes to slot 0. OrderBy is stable,
        // so scenes with equal times keep their CalculateScenes order.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (var t = 0; t < sortedScenes.Count; t++)
        {
            WriteSceneEntry(sortedScenes[t], t, node);
        }

        LockMemoryBank(MemoryBank, node);
    }

    protected virtual void WriteDimmerSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // midnightLine is cast to ushort and sent big-endian; each flag becomes a single byte, 1
        // for true and 0 for false.
        WriteMemoryBank(MemoryBank, (byte)MidnightAddress, Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        WriteMemoryBank(MemoryBank, (byte)TimeReferenceAddress, new byte[] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank(MemoryBank, (byte)OverrideEnableAddress, new byte[] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The cast keeps only the low byte of the count.
        WriteMemoryBank(MemoryBank, (byte)ScenesCountAddress, new byte[] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene takes SceneArrayBytes consecutive bytes, so sceneNumber 2 starts at
        // BaseScenesAddress + 2 * SceneArrayBytes. Hour is at offset 0, minute at offset 1, and
        // the fade is written as two big-endian bytes starting at FadeIndex.
        int sceneStartAddress = BaseScenesAddress + (sceneNumber * SceneArrayBytes);

        WriteMemoryBank(MemoryBank, (byte)sceneStartAddress, new byte[] { (byte)scene.Hour }, node);
        WriteMemoryBank(MemoryBank, (byte)(sceneStartAddress + 1), new byte[] { (byte)scene.Minute }, node);
        WriteMemoryBank(MemoryBank, (byte)(sceneStartAddress + DimValueIndex), new byte[] { (byte)scene.DimLevel }, node);
        WriteMemoryBank(MemoryBank, (byte)(sceneStartAddress + FadeIndex), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    #endregion

    #region Read-Handling

    protected virtual void ReadScenesCount(NetworkNode node)
    {
        // The reply handler captures node so it can queue the follow-up reads for the same device.
        ReadMemoryBank(MemoryBank, (byte)ScenesCountAddress, 1, message => HandleReadScenesCount(message, node), node);
    }

    protected virtual void ReadScheduleProperties(NetworkNode node)
    {
        // Each of these reads passes its data to its own handler.
        ReadMemoryBank(MemoryBank, (byte)OverrideEnableAddress, 1, ApplyEnabledCompare, node);
        ReadMemoryBank(MemoryBank, (byte)TimeReferenceAddress, 1, HandleTimeReferenceProperty, node);
        ReadMemoryBank(MemoryBank, (byte)MidnightAddress, (byte)MidnightBytes, UpdateEnabledFlag, node);
    }

    protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        int sceneStartAddress = BaseScenesAddress + (sceneIndex * SceneArrayBytes);

        // Reads the whole scene record in one request; HandleReadScene works out which scene it
        // was from the reply address.
        ReadMemoryBank(MemoryBank, (byte)sceneStartAddress, (byte)SceneArrayBytes, HandleReadScene, node);
    }
    #endregion

    #region Write-Handling

    private void HandleReadScenesCount(CommunicationMessage message, NetworkNode node)
    {
        var actions = new List<Action>();

        SceneCount = message.Data[0];

        // If the count exceeds MaxScenes, no further reads are queued and no log is produced.
        // Otherwise the property read is queued ahead of the per-scene reads.
        if (SceneCount <= MaxScenes)
        {
            actions.Add(() => ReadScheduleProperties(node));

            for (var i = 0; i < SceneCount; i++)
            {
                // Copies the loop variable so that each lambda reads its own scene.
                int index = i;
                actions.Add(() => ReadSceneAt(index, node));
            }

            QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
        }
    }

    private void HandleReadScene(CommunicationMessage message)
    {
        // SceneIndex counts the scene replies received so far, not the position of the scene.
        int sceneIndex = SceneIndex;
        SceneIndex = sceneIndex + 1;

        // The scene number comes from the reply address: an address of BaseScenesAddress + 3 *
        // SceneArrayBytes gives 3.
        int currentScene = (message.Addr - BaseScenesAddress) / SceneArrayBytes;

        var hour = message.Data[0];
        var minute = message.Data[1];
        var dimLevel = message.Data[DimValueIndex];
        // The byte at FadeIndex is shifted left by BitsInByte and added to the byte at
        // FadeLowIndex.
        var fade = (message.Data[FadeIndex] << BitsInByte) + message.Data[FadeLowIndex];

        SceneList.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, currentScene));

        // The log is written only when the reply count equals SceneCount; with a count of zero, no
        // scene reads run and this point is never reached.
        if (SceneIndex == SceneCount)
        {
            WriteSceneLog(SceneList, EnabledFlag);
        }
    }
    #endregion
}
