/*
 * Reads and writes a dimming schedule kept as a list of scenes in one configuration memory bank on
 * a network node. On the write side, __n5af0acca57065538ce20fc86 checks the scenes built by ds and
 * queues WriteSortedScenes, which unlocks the bank, writes settings, the count and the sorted
 * entries, then locks it. On the read side, ApplySchedule resets the shared counters and Scenes
 * list and reads the scene count. HandleSceneCount then queues a settings read and one read per
 * scene, and HandleSceneData gathers the replies and passes the finished list to ds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using FeatureGenerics;

using utility = Utility.FeatureSet.LumiStep;

#pragma warning disable 1591

/// <summary>
/// Class to handle reading/writing messages to/from the device.
/// </summary>
internal class DynadimScenesFeature : DynadimScheduleFeature
{
    /// <summary>
    /// Bank address and offsets are looked up from ConstantTable on every access rather than stored
    /// in fields.
    /// </summary>
    private static ushort LuminaireConfigurationMemoryBankAddress { get { return (ushort)ConstantTable.oo(26); } }
    private static byte LuminaireConfigurationScenes { get { return (byte)ConstantTable.oo(27); } }
    private static int LuminaireConfigurationStart { get { return ConstantTable.oo(28); } }
    /// <summary>
    /// Scene n starts at Start + n * SizeOfScene; WriteSceneEntry, ReadSceneAt and HandleSceneData
    /// all rely on this same layout.
    /// </summary>
    private static int LuminaireConfigurationSizeOfScene { get { return ConstantTable.oo(17); } }
    private static byte LuminaireConfigurationMidnight { get { return (byte)ConstantTable.oo(3); } }
    private static byte LuminaireConfigurationMidnightLength { get { return (byte)ConstantTable.oo(2); } }
    private static byte LuminaireConfigurationOverrideEnabled { get { return (byte)ConstantTable.oo(14); } }
    private static byte LuminaireConfigurationTimeReference { get { return (byte)ConstantTable.oo(4); } }
    private static int LuminaireConfigurationDimLevelParameter { get { return ConstantTable.oo(2); } }
    private static int LuminaireConfigurationFadeParameter { get { return ConstantTable.oo(7); } }
    private static int LuminaireConfigurationMaxScenes { get { return ConstantTable.oo(2); } }

    internal DynadimScenesFeature(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Only the luminaire configuration bank is reported, since every read and write here targets
    /// it.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>()
        {
            LuminaireConfigurationMemoryBankAddress,
        };
    }

    // write values to device
    #region Write

    protected override void ApplySchedule(NetworkNode node)
    {
        // Clearing the counters and Scenes first means HandleSceneData counts replies from zero
        // and never mixes in entries from an earlier read.
        CurrentSceneIndex = 0;
        ExpectedSceneCount = 0;
        AllChecksPassed = true;
        Scenes.Clear();

        ReadSceneCount(node);
    }

    /// <summary>
    /// Checks every scene from ds and throws ArgumentException at the first bad value, so nothing
    /// is queued unless all scenes pass. Fade and minute must be zero, dim level must lie within
    /// the low and high limits, and hour must equal one of three allowed values.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        int legalDimPeriodHigh = ConstantTable.oo(11);
        int legalDimPeriod2Low = ConstantTable.oo(4), legalDimPeriod2High = 0;
        int legalDimLevelLow = 0, legalDimLevelHigh = ConstantTable.oo(5);

        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(28762), StringLookup.ok(28783)));
            if (scene.DimLevel > legalDimLevelHigh || scene.DimLevel < legalDimLevelLow) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(28777), StringLookup.ok(28797)));
            if (scene.Hour != legalDimPeriodHigh && scene.Hour != legalDimPeriod2High && scene.Hour != legalDimPeriod2Low) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(28679), StringLookup.ok(28684)));
            if (scene.Minute != 0) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(28700), StringLookup.ok(28783)));
        }

        // The write is deferred through the queue under the Scenes feature set, and the lambda
        // captures the checked list.
        QueueAction(() => WriteSortedScenes(scenes, node), utility.Scenes, ReadWriteStatus.Write, node);
    }

    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // All writes below sit between unlocking and locking the configuration bank.
        UnlockMemoryBank(LuminaireConfigurationMemoryBankAddress, node);

        WriteScheduleSettings(0, false, false, node);
        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // Entries go out in hour-then-minute order, so slot 0 holds the earliest scene whatever
        // the input order. OrderBy is stable, so scenes with equal times keep their input order.
        var sortedScenes = scenes.OrderBy(x => x.Hour)
                                   .ThenBy(x => x.Minute)
                                   .ToList();
        for (int i = 0; i < sortedScenes.Count; ++i)
            WriteSceneEntry(sortedScenes[i], i, node);

        LockMemoryBank(LuminaireConfigurationMemoryBankAddress, node);
    }

    protected virtual void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The cast keeps only the low 16 bits, which are then written as two big-endian bytes at
        // the midnight offset.
        UInt16 midnightLineLSB = (UInt16)midnightLine;

        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, LuminaireConfigurationMidnight, Conversion.ToBigEndianByteArray(midnightLineLSB), node);
        // Convert.ToByte maps true to 1 and false to 0.
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, LuminaireConfigurationTimeReference, new Byte[1] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, LuminaireConfigurationOverrideEnabled, new Byte[1] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The byte cast keeps only the low 8 bits of the count.
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, LuminaireConfigurationScenes, new[] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // The offset is cast to byte when passed, so any value above 255 wraps around.
        int address = LuminaireConfigurationSizeOfScene * sceneNumber + LuminaireConfigurationStart;

        //Write: We need to take endianness into account
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, (byte)address, new[] { (byte)scene.Hour }, node);
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, (byte)(address + 1), new[] { (byte)scene.Minute }, node);
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, (byte)(address + LuminaireConfigurationDimLevelParameter), new[] { (byte)scene.DimLevel }, node);
        WriteMemoryBank(LuminaireConfigurationMemoryBankAddress, (byte)(address + LuminaireConfigurationFadeParameter), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    #endregion

    // read out a acket and then handle the datas
    #region Read

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // The reply is handled by HandleSceneCount, which drives the rest of the read.
        ReadMemoryBank(
            LuminaireConfigurationMemoryBankAddress,
            LuminaireConfigurationScenes,
            1,
            message => HandleSceneCount(message, node),
            node);
    }

    protected virtual void ReadScheduleSettings(NetworkNode node)
    {
        // Reads three settings separately, each handled by its own callback.
        ReadMemoryBank(
            LuminaireConfigurationMemoryBankAddress,
            LuminaireConfigurationOverrideEnabled,
            1,
            message => UpdateFlagFromBoolMask(message), node);

        ReadMemoryBank(
            LuminaireConfigurationMemoryBankAddress,
            LuminaireConfigurationTimeReference,
            1,
            message => __n5af0acca57065538ce20fc86(message), node);

        ReadMemoryBank(
            LuminaireConfigurationMemoryBankAddress,
            LuminaireConfigurationMidnight,
            LuminaireConfigurationMidnightLength,
            message => UpdateFeatureEnabled(message), node);
    }

    protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        // Reads a whole scene block in one request, using the same address formula as
        // WriteSceneEntry.
        int address = LuminaireConfigurationSizeOfScene * sceneIndex + LuminaireConfigurationStart;
        ReadMemoryBank(LuminaireConfigurationMemoryBankAddress,
                        (byte)address,
                        (byte)LuminaireConfigurationSizeOfScene,
                        message => HandleSceneData(message),
                        node);
    }

    private void HandleSceneCount(CommunicationMessage message, NetworkNode node)
    {
        // The first data byte is the count. If it exceeds the maximum, no scene reads are queued,
        // so HandleSceneData never runs and ds is not called.
        ExpectedSceneCount = message.Data[0];
        if (ExpectedSceneCount > LuminaireConfigurationMaxScenes)
            return;

        List<Action> actionList = new List<Action>();
        // The settings read is queued ahead of the scene reads.
        actionList.Add(() => ReadScheduleSettings(node));

        for (int sceneIndex = 0; sceneIndex < ExpectedSceneCount; ++sceneIndex)
        {
            // A for loop shares one variable across all iterations, so without this copy every
            // lambda would read ExpectedSceneCount instead of its own index.
            var innerSceneIndex = sceneIndex;
            actionList.Add(() => ReadSceneAt(innerSceneIndex, node));
        }

        // The reads are appended to the existing sub-queue under Scenes and Read.
        QueueActionsToExistingSubQueue(actionList, utility.Scenes, ReadWriteStatus.Read, node);
    }

    private void HandleSceneData(CommunicationMessage message)
    {
        // CurrentSceneIndex counts replies, while the slot index is recovered from the reply
        // address. For example, an address of Start + 2 * SizeOfScene gives index 2.
        CurrentSceneIndex = CurrentSceneIndex + 1;

        int index = (message.Addr - LuminaireConfigurationStart) / LuminaireConfigurationSizeOfScene;
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[LuminaireConfigurationDimLevelParameter];
        // Fade combines two reply bytes: one is shifted left and the other is added.
        int fade = (message.Data[LuminaireConfigurationFadeParameter] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));

        // When the number of replies reaches the expected count, the collected list and
        // AllChecksPassed are passed to ds. A count of zero queues no scene reads, so this point
        // is never reached.
        if (CurrentSceneIndex == ExpectedSceneCount)
            ds(Scenes, AllChecksPassed);
    }

    #endregion


}
