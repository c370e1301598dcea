using FeatureDynadimmer;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads and writes the dynadim schedule in a single memory bank, using the same bank number for
/// every access.
/// </summary>
internal class DynadimmerSceneNode : DynadimScheduleSender
{
    internal DynadimmerSceneNode(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gets the memorybanks that hold the dynadim scenes
    /// </summary>
    /// <returns>A list containing the used memorybank</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.oo(26) };
    }

    /// <summary>
    /// Clears the already retreived scenes and starts reading the number of scenes stored in memorybank
    /// </summary>
    /// <param name="node">The node that we are communicating with</param>
    protected override void ReadSceneSchedule(NetworkLayout.NetworkNode node)
    {
        // Resets the reply counter and the collected scenes so that a new read never mixes with
        // replies from an earlier read.
        SceneIndex = 0;
        TotalScenes = 0;
        ValidationPassed = true;
        Scenes.Clear();
        ReadDynadimNumberOfScenes(node);
    }

    /// <summary>
    /// Gets the number of scenes stored in memorybank
    /// </summary>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void ReadDynadimNumberOfScenes(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(27), 1, message => FinishedReadDynadimData(message, node), node);
    }

    /// <summary>
    /// Collects the retreived number of scenes and queues the reads of the dynadim settings and of each scene
    /// </summary>
    /// <param name="message">message received from SerialCommunication</param>
    /// <param name="node">The node that we are communicating with</param>
    private void FinishedReadDynadimData(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        TotalScenes = message.Data[0];
        // If the count is above the limit, no further reads are queued and no scenes are handed
        // on.
        if (TotalScenes > ConstantLookup.oo(2))
        {
            return;
        }

        List<Action> additionalReadsForDynadimmerOverwrite = new List<Action>();
        // The settings read is queued before the scene reads. With a count of zero, only this read
        // is queued, so no scenes are handed on.
        additionalReadsForDynadimmerOverwrite.Add(() => ReadDynadimData(node));
        for (int scenesIndex = 0; scenesIndex < TotalScenes; scenesIndex++)
        {
            // The loop variable is copied because the variable of a for loop is shared across
            // iterations. Without the copy, every queued read would see the final value.
            int sceneNumber = scenesIndex;
            additionalReadsForDynadimmerOverwrite.Add(() => ReadSceneAt(sceneNumber, node));
        }
        QueueActionsToExistingSubQueue(additionalReadsForDynadimmerOverwrite, Utility.FeatureSet.LumiStep.Scenes, CommLayerInterface.ReadWriteStatus.ReadRequest, node);
    }

    /// <summary>
    /// Gets the general dynadim settings
    /// </summary>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void ReadDynadimData(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(14), 1, CheckFlagPayload, node);
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(4), 1, CheckTimeReference, node);
        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(3), (byte)ConstantLookup.oo(2), CheckDataFlag, node);
    }

    /// <summary>
    /// Reads the scene with the given sequence number from memory space
    /// </summary>
    /// <param name="sceneIndex">The sequence number of the scene that is read</param>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void ReadSceneAt(int sceneIndex, NetworkLayout.NetworkNode node)
    {
        // This must match the address formula in WriteSceneEntry. Scene n starts n record lengths
        // after the first scene address, and the result must fit in a byte.
        int sceneAddress = ConstantLookup.oo(28) + sceneIndex * ConstantLookup.oo(17);

        ReadMemoryBank((ushort)ConstantLookup.oo(26), (byte)sceneAddress, (byte)ConstantLookup.oo(17), FinshedReadDynadimScenes, node);
    }

    /// <summary>
    /// Collects the retreived dynadim scene and appends it to the list of already retreived scenes. Once all scenes
    /// have been retreived the collected scenes are handed on
    /// </summary>
    /// <param name="message">message received from SerialCommunication</param>
    private void FinshedReadDynadimScenes(CommLayerInterface.CommunicationMessage message)
    {
        // SceneIndex counts replies, not positions. The position of the scene comes from the reply
        // address below.
        int sceneRetreived = SceneIndex;
        SceneIndex = sceneRetreived + 1;

        // This reverses the address formula in ReadSceneAt, so the index is correct even when
        // replies arrive out of order.
        int sceneIndex = (message.Addr - ConstantLookup.oo(28)) / ConstantLookup.oo(17);

        int scenesHours = message.Data[0];
        int scenesMinutes = message.Data[1];
        int scenesDimLevel = message.Data[ConstantLookup.oo(2)];
        // The byte at offset oo(7) forms the high part of the fade and the byte at offset oo(3)
        // forms the low part.
        int scenesFade = (message.Data[ConstantLookup.oo(7)] << ConstantLookup.oo(14)) + message.Data[ConstantLookup.oo(3)];

        Scenes.Add(new DynadimScriptScene(scenesFade, scenesDimLevel, scenesHours, scenesMinutes, sceneIndex));

        // Equality means the scenes are handed on exactly once, when the last expected reply
        // arrives.
        if (SceneIndex == TotalScenes)
        {
            GenerateDynadimScriptScenes(Scenes, ValidationPassed);
        }
    }

    /// <summary>
    /// Validates the scenes created from the dim settings and queues writing them
    /// </summary>
    /// <param name="dimPeriod">The current dim period</param>
    /// <param name="dimLevel">The current dim level</param>
    /// <param name="node">The node that we are communicating with</param>
    protected override void ReadDynadimScriptScenes(int dimPeriod, int dimLevel, NetworkLayout.NetworkNode node)
    {
        var scenes = CreateScenes(dimPeriod, dimLevel);

        // Every scene is checked before anything is queued. A single invalid scene throws, and
        // nothing is written.
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Dynadim Scene",
                        "Fade time should equal 0 for all scenes with software versions 1.4 and earlier")
                    );
            }
            // Both bounds are inclusive.
            if (scene.DimLevel > ConstantLookup.oo(5) || scene.DimLevel < 0)
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Dynadim Scene",
                        $"DimLevel should be equal or less than {MaxDimLevel} and equal or greater than {MinDimLevel}")
                    );
            }
            // Only these three hour values are accepted.
            if (scene.Hour != ConstantLookup.oo(11) && scene.Hour != 0 && scene.Hour != ConstantLookup.oo(4))
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Dynadim Scene",
                        $"Hour should be equal or less than {MaxHourInDay} and equal or greater than {MinHourInDay}")
                    );
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        "Dynadim Scene",
                        $"Minute should be equal or less than {MaxMinuteInHour} and equal or greater than {MinMinuteInHour}")
                    );
            }
        }

        //Schedule all Scenes for writing
        QueueAction(() => WriteScenes(scenes, node), Utility.FeatureSet.LumiStep.Scenes, CommLayerInterface.ReadWriteStatus.WriteRequest, node);
    }

    /// <summary>
    /// Writes the time settings, the number of scenes and the scenes to the memory of the device
    /// </summary>
    /// <param name="scenes">List of all scenes that are supposed to be written</param>
    /// <param name="node">The node that we are communicating with</param>
    protected void WriteScenes(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node)
    {
        //Unlock MemoryBank
        UnlockMemoryBank((ushort)ConstantLookup.oo(26), node);

        WriteTimeSettings(0, false, false, node);

        // The count is taken before sorting. Sorting does not change the number of scenes.
        int scenesCount = scenes.Count;

        //Order scenes chronologically
        var ScenesToWrite = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        //Write number of scenes
        WriteSceneCount(scenesCount, node);

        //Write Scenes
        for (int i = 0; i < ScenesToWrite.Count; i++)
        {
            // Each slot follows time order, not input order. OrderBy is stable, so scenes with
            // equal times keep their input order.
            WriteSceneEntry(ScenesToWrite[i], i, node);
        }

        //Lock MemoryBank
        LockMemoryBank((ushort)ConstantLookup.oo(26), node);
    }

    /// <summary>
    /// Writes the midnight line, the time reference and whether the override is enabled
    /// </summary>
    /// <param name="midnightLine">The midnight line</param>
    /// <param name="timeReference">The time reference</param>
    /// <param name="overrideEnabled">Whether the override is enabled</param>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void WriteTimeSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        // The midnight line is written as two big-endian bytes. Values above ushort range are
        // truncated by the cast.
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(3), Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        // Convert.ToByte writes 1 for true and 0 for false.
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(4), new byte[1] { Convert.ToByte(timeReference) }, node);

        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(14), new byte[1] { Convert.ToByte(overrideEnabled) }, node);
    }

    /// <summary>
    /// Writes the number of scenes
    /// </summary>
    /// <param name="scenesCount">The number of scenes</param>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        // Only one byte holds the count, so counts above 255 wrap.
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)ConstantLookup.oo(27), new byte[1] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// Write data inside a scene
    /// </summary>
    /// <param name="scene">The scene that needs to be written</param>
    /// <param name="sceneNumber">The scene's sequence number when sorted chronologically</param>
    /// <param name="node">The node that we are communicating with</param>
    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node)
    {
        // This must match the address formula in ReadSceneAt so that written scenes are read back
        // from the same slots.
        var sceneAddress = ConstantLookup.oo(28) + sceneNumber * ConstantLookup.oo(17);

        //Write Hours
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)sceneAddress, new byte[1] { (byte)scene.Hour }, node);

        //Write Minutes
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(sceneAddress + 1), new byte[1] { (byte)scene.Minute }, node);

        //Write DimLevel
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(sceneAddress + ConstantLookup.oo(2)), new byte[1] { (byte)scene.DimLevel }, node);

        //Write Fade
        WriteMemoryBank((ushort)ConstantLookup.oo(26), (byte)(sceneAddress + ConstantLookup.oo(7)), Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }
}
