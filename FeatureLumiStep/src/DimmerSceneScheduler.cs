/*
 * Reads and writes a LumiStep dim schedule on a network node through memory-bank reads and
 * command-entry writes. Reading starts in ReadScenes, which resets the shared scene state and
 * requests the scene count. The reply handler in DimmerSceneSchedulerWrite then queues flag reads
 * and scene-entry reads, whose handlers narrow ScheduleValid and collect Scenes. Writing starts in
 * ApplyDimLevel, which validates every built scene before queueing a fixed sequence of setup
 * commands and then the scene writes. ReadEnabledState and WriteEnabledState handle the enabled
 * flag on their own.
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

partial class DimmerSceneScheduler : LumiStepScript
{
    /// <summary>
    /// Filled by ReadDynadimScenes and passed to AddSceneRows once SceneIndex reaches SceneCount;
    /// cleared at the start of each ReadScenes pass.
    /// </summary>
    protected List<DynadimScriptScene> Scenes { get; set; }
    protected int SceneCount { get; set; }
    protected int SceneIndex { get; set; }
    /// <summary>
    /// Narrowed with &amp;= by each flag check, so a single failing check keeps it false until
    /// ReadScenes resets it.
    /// </summary>
    protected bool ScheduleValid { get; set; }

    internal DimmerSceneScheduler(ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    #region Virtual or Abstract Functions

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.oo(8) };
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(9), (byte)ConstantTable.oo(10), (byte)ConstantTable.oo(0), ReceivedEnabledState, node);
    }

    protected override void ReadScenes(NetworkNode node)
    {
        // State is reset first because the reply handlers accumulate into it; the rest of the pass
        // continues through the reply callbacks.
        SceneIndex = ConstantTable.oo(1);
        SceneCount = ConstantTable.oo(1);
        ScheduleValid = ConstantTable.oo(0) != 0;
        Scenes.Clear();

        ReadNumberOfScenesInLumiStepMemoryBank(node);
    }

    protected override void ApplyDimLevel(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var actions = new List<Action>();
        var scenes = BuildScenes(dimPeriod, dimLevel);

        // Every scene is checked before any action is queued, so one invalid scene throws and
        // nothing is sent to the node.
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
                throw new System.ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fade", 0));

            if (scene.DimLevel > ConstantTable.oo(5) || scene.DimLevel < ConstantTable.oo(1))
                throw new System.ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange, "dimLevel", 0));

            if (scene.Hour != ConstantTable.oo(11) && scene.Hour != 0 && scene.Hour != ConstantTable.oo(4))
                throw new System.ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange, "time", "16:00, 00:00, 04:00"));

            if (scene.Minute != 0)
                throw new System.ArgumentException(
                    string.Format(
                        FeatureGenericStrings.Script_FeatureValueNotWithinRange, "minutes", 0));
        }

        // Actions are added in this order: the capability flag, time-based mode and midnight line,
        // and then the scene writes.
        actions.Add(() => SendApplyScenesImmediatelyCapabilityCommand(ConstantTable.oo(1) != 0, node));
        actions.Add(() => SendTimeBasedCommand(ConstantTable.oo(1) != 0, node));
        actions.Add(() => SetMidnightLine(ConstantTable.oo(1), node));

        // Reads scenes[sceneNumber] when it is called, not when the action runs. Because the loop
        // calls it after sorting, each write gets the sorted scene and uses that scene's sorted
        // position as its scene number.
        void ReWriteScene(int sceneNumber)
        {
            var scene = scenes[sceneNumber];

            void CreateScene() => SendDynadimScriptSceneCommand(scene, sceneNumber, node);

            actions.Add(CreateScene);
        }

        // Sorting by hour and then minute makes the written scene numbers follow time order.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = ConstantTable.oo(1); i < scenes.Count; i += ConstantTable.oo(0))
            ReWriteScene(i);

        QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(3), node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Maps the flag to one of two constant behaviour values and writes it together with a
        // fixed constant byte; the parameter defaults to true when no value is given.
        void WriteBehavioursCommand(bool value = true)
        {
            int behaviourValue = value ? ConstantTable.oo(0) : ConstantTable.oo(1);
            byte[] dataBytes = new byte[ConstantTable.oo(2)];
            dataBytes[ConstantTable.oo(1)] = (byte)behaviourValue;
            dataBytes[ConstantTable.oo(0)] = (byte)ConstantTable.oo(12);

            WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(0), dataBytes, node, ConstantTable.oo(0) != 0);
        }

        WriteBehavioursCommand(enabled);
    }

    #endregion

    #region Message Received 

    /// <summary>
    /// Joins two reply bytes into one value, with one byte shifted up and the other ORed in, and
    /// keeps the schedule valid only if the result equals the expected constant.
    /// </summary>
    protected void CheckScheduleFlags(CommunicationMessage message)
    {
        ScheduleValid &= (((message.Data[ConstantTable.oo(1)] << ConstantTable.oo(14)) | message.Data[ConstantTable.oo(0)]) == ConstantTable.oo(1));
    }
    protected void CheckOverrideFlag(CommunicationMessage message)
    {
        // Convert.ToBoolean treats any nonzero byte as true.
        bool value = Convert.ToBoolean(message.Data[ConstantTable.oo(1)]);
        ScheduleValid &= ((value ? 1 : 0) == ConstantTable.oo(1));
    }
    protected void CheckSceneOverride(CommunicationMessage message)
    {
        // Like CheckOverrideFlag, a nonzero reply byte counts as set, and only a set flag leaves
        // ScheduleValid unchanged.
        bool timeBased = ((Convert.ToBoolean(message.Data[ConstantTable.oo(1)]) ? 1 : 0) == ConstantTable.oo(1));
        ScheduleValid &= ((timeBased ? 1 : 0) == ConstantTable.oo(1));
    }

    #endregion

    #region Writing Memory Bank Data

    /// <summary>
    /// Packs fade, scaled dim level, minute, hour and scene number into one payload. Fade and dim
    /// level are each split into a high and a low byte by shifting and masking. Dim level is
    /// multiplied by the same constant that ReadDynadimScenes divides by.
    /// </summary>
    private void SendDynadimScriptSceneCommand(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] dataBytes = new byte[ConstantTable.oo(15)];

        dataBytes[ConstantTable.oo(1)] = (byte)((scene.Fade >> ConstantTable.oo(14)) & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(0)] = (byte)(scene.Fade & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(2)] = (byte)((scene.DimLevel * ConstantTable.oo(5)) >> ConstantTable.oo(14) & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(7)] = (byte)((scene.DimLevel * ConstantTable.oo(5)) & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(3)] = (byte)(scene.Minute & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(17)] = (byte)(scene.Hour & ConstantTable.oo(16));
        dataBytes[ConstantTable.oo(4)] = (byte)(sceneNumber & ConstantTable.oo(16));

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(18), dataBytes, node, ConstantTable.oo(0) != 0);
    }

    private void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        // The high byte comes from a shift and mask, and the low byte from plain truncation by the
        // byte cast.
        byte line0 = (byte)((midnightLine >> ConstantTable.oo(14)) & ConstantTable.oo(16));
        byte line1 = (byte)midnightLine;
        byte[] lineBytes = new byte[ConstantTable.oo(2)];
        lineBytes[ConstantTable.oo(1)] = line0;
        lineBytes[ConstantTable.oo(0)] = line1;

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(19), lineBytes, node, ConstantTable.oo(0) != 0);
    }

    private void SendTimeBasedCommand(bool timeBased, NetworkNode node)
    {
        byte[] dataBytes = new byte[ConstantTable.oo(0)];
        if (timeBased)
            dataBytes[ConstantTable.oo(1)] = (byte)ConstantTable.oo(0);

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(20), dataBytes, node, ConstantTable.oo(0) != 0);
    }

    private void SendApplyScenesImmediatelyCapabilityCommand(bool enabled, NetworkNode node)
    {
        byte[] dataBytes = new byte[ConstantTable.oo(0)];
        dataBytes[ConstantTable.oo(1)] = (byte)((enabled == true) ? ConstantTable.oo(1) : ConstantTable.oo(0));
        
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(21), dataBytes, node, ConstantTable.oo(0) != 0);
    }

    #endregion

    #region Read Memory Bank Functions

    private void ReadSceneOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(22), (byte)ConstantTable.oo(0), CheckSceneOverride, node);
    }

    private void ReadOverrideFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(23), (byte)ConstantTable.oo(0), CheckOverrideFlag, node);
    }

    private void ReadScheduleFlags(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(2), CheckScheduleFlags, node);
    }

    /// <summary>
    /// Masks one reply byte and reports the feature as enabled when the masked bits exceed a
    /// constant.
    /// </summary>
    private void ReceivedEnabledState(CommunicationMessage message)
    {
        AddEnabledRow((message.Data[ConstantTable.oo(1)] & ConstantTable.oo(24)) > ConstantTable.oo(1));
    }

    /// <summary>
    /// Each call reads the same address and length; the entry's own scene number arrives in the
    /// reply data.
    /// </summary>
    private void ReadSceneEntry(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(15), ReadDynadimScenes, node);
    }

    private void ReadNumberOfScenesInLumiStepMemoryBank(NetworkNode node)
    {
        // Wraps the handler so the node is captured, because ReadMemoryBank callbacks receive only
        // the message.
        void ReceivedSceneBlock(CommunicationMessage message) => ReadingDynadimScenes(message, node);

        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), ReceivedSceneBlock, node);
    }

    #endregion
}
