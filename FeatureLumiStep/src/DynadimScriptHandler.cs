using System;
using Utility;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;

/// <summary>
/// Manages LumiStep module logic over the communications protocol.
/// </summary>
internal class DynadimScriptHandler : DimmerSceneController
{
    #region Construction
    /// <summary>
    /// Initializes a new instance of the LumiStep handler.
    /// </summary>
    /// <param name="commManager">The communications manager to use with this feature manager.</param>
    internal DynadimScriptHandler(ICommunicationManager commManager)
        : base(commManager)
    { }
    #endregion
    #region Public methods
    /// <summary>
    ///  Indicates which memory banks are used by this feature.
    /// </summary>
    /// <returns>List of the memory bank ID's used by this feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Every read, write, unlock and lock in this class uses this same bank ID, so a change
        // here has to be made everywhere it appears.
        return new List<ushort> { (ushort)ByteConstants.oo(26) };
    }
    #endregion

    #region Protected operations - feature property setters

    /// <summary>
    /// Resets the scene read state and starts reading the scene table of the LumiStep module.
    /// </summary>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected override void ParseSceneData(NetworkNode node)
    {
        // The counters are reset before the read starts, because HandleSceneEntry compares the
        // incremented SceneIndex with ExpectedSceneCount to decide when the table is complete.
        SceneIndex = ByteConstants.oo(1);
        ExpectedSceneCount = ByteConstants.oo(1);
        ValidationPassed = ByteConstants.oo(0) != 0;

        // Clear scene collection
        Scenes.Clear();
        // Scenes is cleared first because HandleSceneEntry appends each response to it.
        ReadSceneTable(node);
    }

    /// <summary>
    /// Validates the generated scene table and queues writing it to the LumiStep module.
    /// </summary>
    /// <param name="dimPeriod">The dim period used to generate the scenes.</param>
    /// <param name="dimLevel">The dim level used to generate the scenes.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected override void SaveScenes(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // All scenes are validated before the write is queued, so a single invalid scene throws
        // and nothing is written to the device.
        var scenes = CreateScenes(dimPeriod, dimLevel);

        // Validate scene data:
        foreach (var item in scenes)
        {
            // Data validity
            if (item.Fade != 0)
                throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade", "0"));

            if (item.DimLevel > ByteConstants.oo(5) || item.DimLevel < ByteConstants.oo(1))
                throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "1-5"));

            // Non-short-circuit & evaluates all three comparisons, and the scene is rejected only
            // when Hour matches none of the three allowed values.
            if (item.Hour != ByteConstants.oo(11) & item.Hour != 0 & item.Hour != ByteConstants.oo(4))
                throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "0 - 11"));

            if (item.Minute != 0)
                throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "0"));
        }

        // Queue write action
        QueueAction(
            new Action(() => WriteSortedScenes(scenes, node)),
            FeatureSet.LumiStep.Scenes, ReadWriteStatus.CheckAndQueue, node);
    }

    /// <summary>
    /// Writes the settings, the scene count and the scenes sorted by time to the LumiStep module.
    /// </summary>
    /// <param name="scenes">The scenes to be written.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // All writes in this method happen between this unlock and the lock at the end.
        UnlockMemoryBank((ushort)ByteConstants.oo(26), node);

        // The settings and the scene count are written before any scene entry.
        WriteDimmerSettings(ByteConstants.oo(1), ByteConstants.oo(1) != 0, ByteConstants.oo(1) != 0, node);

        var scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // OrderBy and ThenBy are stable sorts, so scenes with the same hour and minute keep the
        // order CreateScenes produced them in. Each entry's slot therefore follows its time of
        // day.
        var scriptScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // The loop index is passed as the scene number, so the memory address comes from the
        // sorted position and not from the scene's original order.
        for (var i = ByteConstants.oo(1); i < scriptScenes.Count; i += ByteConstants.oo(0))
        {
            WriteSceneEntry(scriptScenes[i], i, node);
        }

        LockMemoryBank((ushort)ByteConstants.oo(26), node);
    }

    /// <summary>
    /// Updates the midnight line, time reference and override settings of the LumiStep module.
    /// </summary>
    /// <param name="midnightLine">The midnight line.</param>
    /// <param name="timeReference">The time reference setting.</param>
    /// <param name="overrideEnabled">The override setting.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void WriteDimmerSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // Write MidnightLine
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)ByteConstants.oo(3), Conversion.ToBigEndianByteArray((UInt16)midnightLine), node);

        // Write TimeReference
        var timeReferenceData = new byte[ByteConstants.oo(0)];
        timeReferenceData[ByteConstants.oo(1)] = Convert.ToByte(timeReference);
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)ByteConstants.oo(4), timeReferenceData, node);

        // Write OverrideEnabled
        var overrideData = new byte[ByteConstants.oo(0)];
        overrideData[ByteConstants.oo(1)] = Convert.ToByte(overrideEnabled);
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)ByteConstants.oo(14), overrideData, node);
    }

    /// <summary>
    /// Updates the value of the scenes count property.
    /// </summary>
    /// <param name="scenesCount">The number of scenes in the LumiStep scene table.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // Write ScenesCount
        var data = new byte[ByteConstants.oo(0)];
        // The byte cast keeps only the low eight bits of the count.
        data[ByteConstants.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)ByteConstants.oo(27), data, node);
    }

    /// <summary>
    /// Updates the scene data in the specified scene of the LumiStep scene table.
    /// </summary>
    /// <param name="scene">The scene data to be set in the specified scene of the LumiStep scene table.</param>
    /// <param name="sceneNumber">Index of scene is to be modified.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Entries are stored in fixed-size chunks after the scene table start address.
        var entryAddress = ByteConstants.oo(28) + (sceneNumber * ByteConstants.oo(17));

        // Write Hour
        var hourData = new byte[ByteConstants.oo(0)];
        hourData[ByteConstants.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)entryAddress, hourData, node);

        // Write Minute
        var minuteData = new byte[ByteConstants.oo(0)];
        minuteData[ByteConstants.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)(entryAddress + ByteConstants.oo(0)), minuteData, node);

        // Write DimLevel
        var dimLevelData = new byte[ByteConstants.oo(0)];
        dimLevelData[ByteConstants.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)(entryAddress + ByteConstants.oo(2)), dimLevelData, node);

        // Write Fade
        WriteMemoryBank((ushort)ByteConstants.oo(26), (byte)(entryAddress + ByteConstants.oo(7)),
            Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }
    #endregion

    #region Protected operations - feature property getters
    /// <summary>
    /// Reads the scene count of the LumiStep scene table.
    /// </summary>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void ReadSceneTable(NetworkNode node)
    {
        // The callback captures node so that HandleSceneCount can queue follow-up reads on the
        // same node.
        ReadMemoryBank((ushort)ByteConstants.oo(26),
            (byte)ByteConstants.oo(27), (byte)ByteConstants.oo(0),
            (commMessage) => HandleSceneCount(commMessage, node), node);
    }

    /// <summary>
    /// Reads the override, time reference and midnight line settings of the LumiStep module.
    /// </summary>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void ReadDimmerSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ByteConstants.oo(26),
            (byte)ByteConstants.oo(14), (byte)ByteConstants.oo(0),
            new Action<CommunicationMessage>(ValidateSwitchFlag), node);

        ReadMemoryBank((ushort)ByteConstants.oo(26),
            (byte)ByteConstants.oo(4), (byte)ByteConstants.oo(0),
            new Action<CommunicationMessage>(ValidateTimeReference), node);

        ReadMemoryBank((ushort)ByteConstants.oo(26),
            (byte)ByteConstants.oo(3), (byte)ByteConstants.oo(2),
            new Action<CommunicationMessage>(ValidateFlag), node);
    }

    /// <summary>
    /// Reads the scene data in the specified scene of the LumiStep scene table.
    /// </summary>
    /// <param name="sceneIndex">Index of scene to retrieve.</param>
    /// <param name="node">The node upon which to perform the operation.</param>
    protected virtual void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        // Entries are stored in fixed-size chunks after the scene table start address.
        var sceneAddress = ByteConstants.oo(28) + (sceneIndex * ByteConstants.oo(17));

        ReadMemoryBank((ushort)ByteConstants.oo(26), (byte)sceneAddress, (byte)ByteConstants.oo(17),
            new Action<CommunicationMessage>(HandleSceneEntry), node);
    }
    #endregion
    #region Feature property response handlers 
    /// <summary>
    /// Queues reads of the settings and of each stored scene after the device reports its scene
    /// count.
    /// </summary>
    private void HandleSceneCount(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = (int)message.Data[ByteConstants.oo(1)];

        // When the count is above this limit, nothing further is read and ApplyScenes is never
        // called for this read.
        if (ExpectedSceneCount > ByteConstants.oo(2))
            return;

        List<Action> actions = new List<Action>();

        // The settings read is queued ahead of the scene entry reads.
        actions.Add(new Action(() => ReadDimmerSettings(node)));

        for (var i = ByteConstants.oo(1); i < ExpectedSceneCount; i += ByteConstants.oo(0))
        {
            // The index is copied because a for-loop variable is shared across iterations, so
            // every lambda would otherwise see its final value.
            var sceneIndex = i;
            actions.Add(new Action(() => ReadSceneEntry(sceneIndex, node)));
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.AsyncResponse, node);
    }

    /// <summary>
    /// Handles one scene entry response and applies the table once every expected entry has
    /// arrived.
    /// </summary>
    private void HandleSceneEntry(CommunicationMessage message)
    {
        // SceneIndex only counts responses. The entry's position comes from the response address
        // below.
        Int32 sceneNumber = SceneIndex;
        SceneIndex = sceneNumber + ByteConstants.oo(0);

        // This reverses the write address formula with integer division, so the index does not
        // depend on the order responses arrive in.
        Int32 sceneIndex = (message.Addr - ByteConstants.oo(28)) / ByteConstants.oo(17);
        Int32 hour = message.Data[ByteConstants.oo(1)];
        Int32 minute = message.Data[ByteConstants.oo(0)];
        Int32 dimLevel = message.Data[ByteConstants.oo(2)];
        // The fade value is rebuilt from two response bytes by shifting one and adding the other.
        Int32 fade = (message.Data[ByteConstants.oo(7)] << ByteConstants.oo(14)) + message.Data[ByteConstants.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // Scenes are applied only when the count matches exactly. If any expected response is
        // missing, ApplyScenes is not called.
        if (SceneIndex == ExpectedSceneCount)
            ApplyScenes(Scenes, ValidationPassed);
    }

    #endregion
}
