/*
 * Reads and writes a node's dimming scenes through one memory bank, which is the same bank
 * UsedMemoryBanks reports. A read begins at ReadSceneHeader: it resets the shared counters, asks
 * for the scene count, and the count reply queues a header read and one read per scene. Each scene
 * reply is counted, and the last expected one hands the collected Scenes to DynadimSortScenes. A
 * write checks every generated scene first, then queues one action that unlocks the bank, writes
 * the header, count and scenes, and locks it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DimmerSceneFeature : SceneScheduleFeature
{
    internal DimmerSceneFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)AddressTable.oo(26) };
    }

    /// <summary>
    /// Must run before every read cycle, because HandleResult_Scenes compares ReceivedSceneCount
    /// with ExpectedSceneCount. Old counts or scenes would make that check fire early, or never.
    /// </summary>
    protected override void ReadSceneHeader(NetworkNode node)
    {
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        ScenesEnabled = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    /// <summary>
    /// Every scene is checked before anything is queued, so a single bad scene throws
    /// ArgumentException and nothing reaches the device. Fade and minute must be zero. Hour must be
    /// zero or one of two table values. DimLevel must lie between zero and a table maximum.
    /// </summary>
    protected override void WriteDimSchedule(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<DynadimScriptScene> scenes = DynadimCreateScenes(dimPeriod, dimLevel);
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Fade),
                        nameof(DynadimScriptScene)));
            }

            if (scene.DimLevel > AddressTable.oo(5) || scene.DimLevel < 0)
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.DimLevel),
                        nameof(DynadimScriptScene)));
            }

            if (scene.Hour != AddressTable.oo(11) && scene.Hour != 0 && scene.Hour != AddressTable.oo(4))
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Hour),
                        nameof(DynadimScriptScene)));
            }

            if (scene.Minute != 0)
            {
                throw new System.ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Minute),
                        nameof(DynadimScriptScene)));
            }
        }

        QueueAction(() => { WriteSortedScenes(scenes, node); }, FeatureSet.LumiStep.Scenes,
            ReadWriteStatus.WRITING,
            node);
    }

    /// <summary>
    /// Uploads scenes to the device
    /// </summary>
    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        UnlockMemoryBank((ushort)AddressTable.oo(26), node);
        WriteDimmerHeader(0, false, false, node);
        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int sceneNumber = 0; sceneNumber < sortedScenes.Count; sceneNumber++)
        {
            WriteScene(sortedScenes[sceneNumber], sceneNumber, node);
        }

        LockMemoryBank((ushort)AddressTable.oo(26), node);
    }

    protected virtual void WriteDimmerHeader(int midnightLine, bool timeReference,
        bool overrideEnabled, NetworkNode node)
    {
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(3), Conversion.ToBigEndianByteArray((ushort)midnightLine),
            node);
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(4),
            new[] { System.Convert.ToByte(timeReference) }, node);
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(14),
            new[] { System.Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(27), new[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// A slot starts at a base address plus sceneNumber times a fixed stride, so slot 2 starts two
    /// strides past the base. Hour goes at offset 0 and minute at offset 1. DimLevel and the
    /// big-endian fade follow at further table offsets.
    /// </summary>
    protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        int sceneIndex =
            AddressTable.oo(28) + (sceneNumber * AddressTable.oo(17));

        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneIndex), new[] { (byte)scene.Hour }, node);
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneIndex + 1), new[] { (byte)scene.Minute },
            node);
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneIndex + AddressTable.oo(2)),
            new[] { (byte)scene.DimLevel }, node);
        WriteMemoryBank((ushort)AddressTable.oo(26), (byte)(sceneIndex + AddressTable.oo(7)),
            Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    //Ask size of scenes buffer
    protected virtual void ReadSceneCount(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(27), 1,
            message => { HandleResult_ScenesCountRequest(message, node); }, node);
    }

    //Ask override, time reference and midnight line
    protected virtual void ReadDimmerHeader(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(14), 1, UpdateSceneFlag, node);
        ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(4), 1, UpdateTimeReference, node);
        ReadMemoryBank((ushort)AddressTable.oo(26), (byte)AddressTable.oo(3), (byte)AddressTable.oo(2),
            UpdateEnabledFlag, node);
    }

    //Ask scene at specific index
    protected virtual void ReadScene(int sceneIndex, NetworkNode node)
    {
        int nextSceneAddress = AddressTable.oo(28) + (sceneIndex * AddressTable.oo(17));
        ReadMemoryBank((ushort)AddressTable.oo(26), (byte)nextSceneAddress, (byte)AddressTable.oo(17),
            HandleResult_Scenes,
            node);
    }

    //Handles scene count
    private void HandleResult_ScenesCountRequest(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[0];

        // If the count is over the table limit, the read stops here. No header or scene reads are
        // queued, and Scenes stays empty.
        if (ExpectedSceneCount > AddressTable.oo(2))
        {
            return;
        }

        List<Action> queueActions = new List<Action>();

        // The header read is queued ahead of the scene reads. These actions join the sub-queue
        // that is already running, rather than starting a new one.
        queueActions.Add(() =>
        {
            ReadDimmerHeader(node);
        });

        int sceneIndex = 0;
        while (sceneIndex < ExpectedSceneCount)
        {
            // Copies the counter for each lambda. Without this copy, every queued read would see
            // the final value of sceneIndex.
            int index = sceneIndex;
            queueActions.Add(() => { ReadScene(index, node); });
            sceneIndex += 1;
        }

        QueueActionsToExistingSubQueue(queueActions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.READING,
            node);
    }

    /// <summary>
    /// With an expected count of zero, this handler never runs, so DynadimSortScenes is not called
    /// for that cycle.
    /// </summary>
    private void HandleResult_Scenes(CommunicationMessage message)
    {
        ReceivedSceneCount += 1;

        // Reverses the address formula in ReadScene, so a reply for the third slot gives index 2.
        int sceneindex = (message.Addr - AddressTable.oo(28)) / AddressTable.oo(17);
        int scenehr = message.Data[0];
        int sceneminute = message.Data[1];
        int dimlevel = message.Data[AddressTable.oo(2)];
        // Rebuilds fade from two bytes of the reply.
        int fade = (message.Data[AddressTable.oo(7)] << AddressTable.oo(14)) + message.Data[AddressTable.oo(3)];
        Scenes.Add(new DynadimScriptScene(fade, dimlevel, scenehr, sceneminute, sceneindex));

        // Sorting happens only once every expected reply has arrived. If a reply is missing,
        // Scenes stays unsorted.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            DynadimSortScenes(Scenes, ScenesEnabled);
        }
    }
}
