/*
 * Reads and writes a dimmer's time-clock scene schedule, which is held in one memory bank of a
 * network node. A load starts in LoadScriptScenes, which resets the shared record state and reads
 * the scene count. Its callback queues reads of the dimmer settings and of each scene record, and
 * ReadScene gathers the replies into Scenes until every one has arrived. A write starts in
 * RepopulateScenes, which checks the scenes built from a dim period and level, then queues
 * SortAndWriteScenes to unlock the bank, write the settings, the count and the time-ordered
 * records, and lock the bank again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using FeatureGenerics;
using CommLayerInterface;
using Utility;


internal class DimmerScheduleController : DynadimScriptWriter
{
    /// <summary>
    /// Positions and limits inside the scenes bank, each read once from ConstantProvider. Every
    /// scene record starts at SceneOffset plus its index times SceneLength.
    /// </summary>
    private static readonly UInt16 ScenesMemoryBank = (UInt16)ConstantProvider.GetValue(26);
    private static readonly int MidnightLineOffset = ConstantProvider.GetValue(3);
    private static readonly int MidnightLineLength = ConstantProvider.GetValue(2);
    private static readonly int TimeReferenceOffset = ConstantProvider.GetValue(4);
    private static readonly int OverrideEnabledOffset = ConstantProvider.GetValue(14);
    private static readonly int NumberOfScenesOffset = ConstantProvider.GetValue(27);
    private static readonly int SceneOffset = ConstantProvider.GetValue(28);
    private static readonly int SceneLength = ConstantProvider.GetValue(17);
    private static readonly int SceneDimLevelOffset = ConstantProvider.GetValue(2);
    private static readonly int SceneFadeOffset = ConstantProvider.GetValue(7);
    private static readonly int MaxSceneCount = ConstantProvider.GetValue(2);
    private static readonly int MaxDimLevel = ConstantProvider.GetValue(5);
    /// <summary>
    /// Hour and minute sit in the first two bytes of a scene record, which is why ReadScene takes
    /// them from Data[0] and Data[1].
    /// </summary>
    private const int SceneHourOffset = 0;
    private const int SceneMinuteOffset = 1;

    internal DimmerScheduleController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { ScenesMemoryBank };
    }

    /// <summary>
    /// The counters and the list are cleared first so that data from an earlier load cannot satisfy
    /// the RecordIndex == RecordCount completion check in ReadScene.
    /// </summary>
    protected override void LoadScriptScenes(NetworkLayout.NetworkNode node)
    {
        RecordIndex = 0;
        RecordCount = 0;
        IsEnabled = true;
        Scenes.Clear();
        ReadHour(node);
    }

    protected override void RepopulateScenes(int dimPeriod, int dimLevel, NetworkLayout.NetworkNode node)
    {
        List<FeatureDynadimmer.DynadimScriptScene> scenes = this.BuildSceneList(dimPeriod, dimLevel);

        foreach (FeatureDynadimmer.DynadimScriptScene scene in scenes)
        {
            // Each scene must have zero fade and zero minute, a dim level from 0 to MaxDimLevel,
            // and an hour of 0 or one of two configured values. The first scene that breaks a rule
            // throws, and nothing is queued.
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(9046), StringTable.Get(9053)));
            }

            if (scene.DimLevel > MaxDimLevel || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(9063), StringTable.Get(9075)));
            }

            if (scene.Hour != ConstantProvider.GetValue(11) && scene.Hour != 0 && scene.Hour != ConstantProvider.GetValue(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(9077), StringTable.Get(8960)));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.Get(8976), StringTable.Get(9053)));
            }
        }

        QueueAction(() => SortAndWriteScenes(scenes, node), FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.GetValue(3), node);
    }

    protected void SortAndWriteScenes(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank(ScenesMemoryBank, node);
        WriteDimmerSettings(0, false, false, node);
        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // Records are written in time order, so slot 0 holds the earliest scene whatever order
        // BuildSceneList returned.
        List<FeatureDynadimmer.DynadimScriptScene> scrambledScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < scrambledScenes.Count; i++)
        {
            WriteSceneData(scrambledScenes[i], i, node);
        }

        LockMemoryBank(ScenesMemoryBank, node);
    }

    protected virtual void WriteDimmerSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        // The midnight line takes two bytes, most significant byte first, and each flag takes one
        // byte written as 0 or 1.
        WriteMemoryBank(ScenesMemoryBank, (byte)MidnightLineOffset, Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        WriteMemoryBank(ScenesMemoryBank, (byte)TimeReferenceOffset, new byte[] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank(ScenesMemoryBank, (byte)OverrideEnabledOffset, new byte[] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        // protocol timeclock write number of scenes
        WriteMemoryBank(ScenesMemoryBank, (byte)NumberOfScenesOffset, new byte[] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneData(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node)
    {
        // protocol timeclock write scene number
        int offset = SceneOffset + (sceneNumber * SceneLength);
        WriteMemoryBank(ScenesMemoryBank, (byte)(offset + SceneHourOffset), new byte[] { (byte)scene.Hour }, node);
        WriteMemoryBank(ScenesMemoryBank, (byte)(offset + SceneMinuteOffset), new byte[] { (byte)scene.Minute }, node);
        WriteMemoryBank(ScenesMemoryBank, (byte)(offset + SceneDimLevelOffset), new byte[] { (byte)scene.DimLevel }, node);
        WriteMemoryBank(ScenesMemoryBank, (byte)(offset + SceneFadeOffset), Conversion.ToBigEndianByteArray((UInt16)scene.Fade), node);
    }

    protected virtual void ReadHour(NetworkLayout.NetworkNode node)
    {
        // Only the count byte is read here. The rest of the reading is chained from the callback
        // below, once the count is known.
        ReadMemoryBank(ScenesMemoryBank, (byte)NumberOfScenesOffset, 1, (message) => ReadHour(message, node), node);
    }

    protected virtual void ReadMidnightLine(NetworkLayout.NetworkNode node)
    {
        // protocol timeclock read midnight line
        ReadMemoryBank(ScenesMemoryBank, (byte)OverrideEnabledOffset, 1, ApplyEnabledBoolFlag, node);
        ReadMemoryBank(ScenesMemoryBank, (byte)TimeReferenceOffset, 1, ReadTimeReference, node);
        ReadMemoryBank(ScenesMemoryBank, (byte)MidnightLineOffset, (byte)MidnightLineLength, ApplyEnabledBits, node);
    }

    protected virtual void ReadSceneEntry(int sceneIndex, NetworkLayout.NetworkNode node)
    {
        // protocol timeclock read scene
        int offset = SceneOffset + (sceneIndex * SceneLength);
        // The whole record is read in one request, and ReadScene splits it into its fields.
        ReadMemoryBank(ScenesMemoryBank, (byte)offset, (byte)SceneLength, ReadScene, node);
    }

    private void ReadHour(CommLayerInterface.CommunicationMessage message, NetworkNode node)
    {
        RecordCount = message.Data[0];

        // If the count is above MaxSceneCount, nothing more is read and BuildSceneList is not
        // called for this load.
        if (RecordCount > MaxSceneCount)
        {
            return;
        }

        List<System.Action> codegenReadActions = new List<Action>();

        // The settings read is queued ahead of the scene reads.
        codegenReadActions.Add(() => ReadMidnightLine(node));

        for (int i = 0; i < RecordCount; ++i)
        {
            // The object is made inside the loop body, so each closure holds its own index. If the
            // closures captured the loop variable i directly, they would all see its final value.
            var codegenTemp = new
            {
                MyBase = this,
                SceneIndex = i
            };

            codegenReadActions.Add(() => codegenTemp.MyBase.ReadSceneEntry(codegenTemp.SceneIndex, node));
        }

        QueueActionsToExistingSubQueue(codegenReadActions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.GetValue(2), node);
    }

    private void ReadScene(CommLayerInterface.CommunicationMessage message)
    {
        int recordIndex = RecordIndex;
        RecordIndex = recordIndex + 1;

        // The scene index comes from the reply address. An address of SceneOffset + 2 *
        // SceneLength gives index 2.
        int sceneIndex = (message.Addr - SceneOffset) / SceneLength;
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[SceneDimLevelOffset];
        // The fade value joins the byte at SceneFadeOffset, shifted left, with a second byte of
        // the record.
        int fade = (message.Data[SceneFadeOffset] << ConstantProvider.GetValue(14)) + message.Data[ConstantProvider.GetValue(3)];

        Scenes.Add(new FeatureDynadimmer.DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // Replies are counted rather than matched. Once as many have arrived as the count byte
        // announced, the collected scenes and the enabled flag are passed on. With a count of zero
        // this point is never reached.
        if (RecordIndex == RecordCount)
        {
            BuildSceneList(Scenes, IsEnabled);
        }
    }
}
