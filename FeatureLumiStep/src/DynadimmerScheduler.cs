using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Keeps the step schedule in a single memory bank and reads it back in stages: the count first,
/// then the header and one read per scene.
/// </summary>
internal class DynadimmerScheduler : DynadimSceneController
{
    internal DynadimmerScheduler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {(ushort) ConstantTable.oo(26)};
    }

    /// <summary>
    /// Reads the script details from the device.
    /// </summary>
    /// <param name="node">The network node.</param>
    protected override void LoadSceneSchedule(NetworkNode node)
    {
        // Resets counters and the scene list so values from an earlier load can't mix into this
        // one. ValidationPassed starts true and nothing in this class sets it false.
        this.CurrentSceneIndex = 0;
        this.TotalSceneCount = 0;
        this.ValidationPassed = true;
        this.Scenes.Clear();
        this.ReadScriptScenes(node);
    }

    /// <summary>
    /// Writes the script details to the device.
    /// </summary>
    /// <param name="dimPeriod">The dimPeriod to apply at the start of the script in minutes.</param>
    /// <param name="dimLevel">The dimLevel to apply before first minute of the script.</param>
    /// <param name="node">The network node.</param>
    protected override void OnWriteScript(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<DynadimScriptScene> scenes = this.GenerateScriptScenes(dimPeriod, dimLevel);
        // Every scene is checked before anything is queued, so one bad scene throws and nothing is
        // written to the device.
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.LightLevelStep.Scenes, Property.Fade));
            }
            // Allowed levels run from 0 to ConstantTable.oo(5) inclusive. WriteSceneEntry stores
            // the level as one byte.
            if (scene.DimLevel > ConstantTable.oo(5)
                || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.LightLevelStep.Scenes, Properties.Settings.Default.DimLevelName));
            }
            if (scene.Hour != ConstantTable.oo(11) && scene.Hour != 0 && scene.Hour != ConstantTable.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.LightLevelStep.Scenes, Property.Hour));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    FeatureSet.LightLevelStep.Scenes, Property.Fade));
            }
        }

        // The lambda captures the same list that passed validation, so the write uses exactly
        // these scenes.
        base.QueueAction(() => this.WriteSortedScenes(scenes, node), FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Writes all script scene details.
    /// </summary>
    /// <param name="scenes">The dynadimmer scenes to write to the device.</param>
    /// <param name="node">The network node.</param>
    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        int scenesCount;

        // The bank is unlocked before the header, count and scene writes and locked again only
        // after the last scene is written.
        this.UnlockMemoryBank((ushort) ConstantTable.oo(26), node);

        // Every write resets the header to a zero midnight line with time reference and override
        // both off, whatever the device held before.
        this.WriteDimmerSettings(0, false, false, node);
        scenesCount = scenes.Count;
        this.WriteSceneCount(scenesCount, node);
        // Scenes go into consecutive slots by hour, then minute. Slot 0 gets the earliest scene.
        // OrderBy is stable, so equal times keep their input order.
        List<DynadimScriptScene> scenes2 = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < scenes2.Count; i++)
        {
            this.WriteSceneEntry(scenes2[i], i, node);
        }

        this.LockMemoryBank((ushort) ConstantTable.oo(26), node);
    }

    /// <summary>
    /// Writes the midnight line and time and override references.
    /// </summary>
    /// <param name="midnightLine">The midnight line.</param>
    /// <param name="timeReference">The time reference.</param>
    /// <param name="overrideEnabled">The override reference.</param>
    /// <param name="node">The network node.</param>
    protected virtual void WriteDimmerSettings(int midnightLine, bool timeReference, bool overrideEnabled,
        NetworkNode node)
    {
        // The midnight line is cast to ushort and sent big-endian, so values outside 0..65535
        // wrap.
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(3),
            Conversion.ToBigEndianByteArray((ushort) midnightLine), node);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(4),
            new[] {Convert.ToByte(timeReference)}, node);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(14),
            new[] {Convert.ToByte(overrideEnabled)}, node);
    }

    /// <summary>
    /// Writes the amount of scenes the script has stored on the device.
    /// </summary>
    /// <param name="scenesCount">The amount of scenes.</param>
    /// <param name="node">The network node.</param>
    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The count is stored in a single byte, so counts above 255 wrap.
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(27),
            new[] {(byte) scenesCount}, node);
    }

    /// <summary>
    /// Writes a dynadimmer scene.
    /// </summary>
    /// <param name="scene">The scene to write.</param>
    /// <param name="sceneNumber">The zero-based index of the scene.</param>
    /// <param name="node">The network node.</param>
    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene has a fixed-stride slot. ReadSceneEntry uses the same formula, and
        // ReadScriptScene inverts it to recover the index.
        int offset = ConstantTable.oo(28) + sceneNumber * ConstantTable.oo(17);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) offset,
            new[] {(byte) scene.Hour}, node);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) (offset + 1),
            new[] {(byte) scene.Minute}, node);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) (offset + ConstantTable.oo(2)),
            new[] {(byte) scene.DimLevel}, node);
        this.WriteMemoryBank((ushort) ConstantTable.oo(26), (byte) (offset + ConstantTable.oo(7)),
            Conversion.ToBigEndianByteArray((ushort) scene.Fade), node);
    }

    /// <summary>
    /// Reads the amount of scenes stored on the device.
    /// </summary>
    /// <param name="node">The network node.</param>
    protected virtual void ReadScriptScenes(NetworkNode node)
    {
        this.ReadMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(27), 1,
            message => this.ReadScenesCount(message, node), node);
    }

    /// <summary>
    /// Reads the override reference, the time reference and the midnight line.
    /// </summary>
    /// <param name="node">The network node.</param>
    protected virtual void ReadScriptHeader(NetworkNode node)
    {
        this.ReadMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(14), 1, this.ReadOverrideEnabled,
            node);
        this.ReadMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(4), 1, this.ReadTimeReference,
            node);
        this.ReadMemoryBank((ushort) ConstantTable.oo(26), (byte) ConstantTable.oo(3), (byte) ConstantTable.oo(2),
            this.ReadMidnightLine, node);
    }

    /// <summary>
    /// Reads a scene from the device.
    /// </summary>
    /// <param name="sceneIndex">The zero-based index of the scene.</param>
    /// <param name="node">The network node.</param>
    protected virtual void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        int offset = ConstantTable.oo(28) + sceneIndex * ConstantTable.oo(17);
        this.ReadMemoryBank((ushort) ConstantTable.oo(26), (byte) offset, (byte) ConstantTable.oo(17),
            this.ReadScriptScene, node);
    }

    /// <summary>
    /// Reads and stores the amount of scenes stored on the device and queues the reading of the header and the scenes.
    /// </summary>
    /// <param name="message">The response message.</param>
    /// <param name="node">The network node.</param>
    private void ReadScenesCount(CommunicationMessage message, NetworkNode node)
    {
        this.TotalSceneCount = message.Data[0];
        // A stored count above this limit stops loading here. No header or scene reads are queued,
        // and the schedule is never rebuilt.
        if (this.TotalSceneCount > ConstantTable.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        // The header read is added before the scene reads.
        actions.Add(() => this.ReadScriptHeader(node));
        for (int i = 0; i < this.TotalSceneCount; i++)
        {
            // A per-iteration copy is needed because the for loop variable is shared across
            // iterations. Each lambda would otherwise see the final value of i.
            int sceneIndex = i;
            actions.Add(() => this.ReadSceneEntry(sceneIndex, node));
        }

        base.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reads and stores a scene.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void ReadScriptScene(CommunicationMessage message)
    {
        // Completion counts responses, not distinct indexes. The rebuild runs once TotalSceneCount
        // replies have arrived.
        this.CurrentSceneIndex++;
        var sceneIndex = (message.Addr - ConstantTable.oo(28)) / ConstantTable.oo(17);
        // The field positions mirror WriteSceneEntry: hour at the slot start, minute one byte
        // later, then the level.
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[ConstantTable.oo(2)];
        int fadeTime = (message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)];
        this.Scenes.Add(new DynadimScriptScene(fadeTime, dimLevel, hour, minute, sceneIndex));
        if (this.CurrentSceneIndex == this.TotalSceneCount)
        {
            this.InterpolateScriptScenes(this.Scenes, this.ValidationPassed);
        }
    }
}
