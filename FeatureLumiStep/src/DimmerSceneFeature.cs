/*
 * Reads and writes a node's schedule of timed scenes through memory-bank reads and command-entry
 * writes, with every bank, offset, length and mask taken from AddressMap. Reading starts at
 * BeginSceneReading, which resets the shared counters, flag and scene list. It then runs a header
 * read, three flag reads and one record read per scene. Each flag handler can only clear
 * ScheduleEnabled, and the last record handler passes the list and the flag on. Writing checks the
 * scenes from DetermineScenes, then queues override, enabler and midnight-line writes ahead of one
 * write per scene, sorted by time.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;
using System;
using System.Collections.Generic;
using System.Linq;

internal class DimmerSceneFeature : DimmerFeatureBase
{
    #region Constructor and properties

    internal DimmerSceneFeature(ICommunicationManager commManager) : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    protected List<DynadimScriptScene> Scenes
    {
        get
        {
            return sceneList;
        }
        set
        {
            sceneList = value;
        }
    }

    protected int ExpectedSceneCount
    {
        get
        {
            return numberOfScenes;
        }
        set
        {
            numberOfScenes = value;
        }
    }

    /// <summary>
    /// Counts record replies handled in the current read, including records skipped as empty, and
    /// is compared with ExpectedSceneCount to find the last reply.
    /// </summary>
    protected int ReceivedSceneCount
    {
        get
        {
            return demoCurrentSceneIndex;
        }
        set
        {
            demoCurrentSceneIndex = value;
        }
    }

    /// <summary>
    /// Set true at the start of each read and only ANDed down by the flag handlers, so a single
    /// disagreeing reply leaves it false.
    /// </summary>
    protected bool ScheduleEnabled
    {
        get
        {
            return demoSceneOrder;
        }
        set
        {
            demoSceneOrder = value;
        }
    }
    #endregion


    #region Communication Handlers

    #region First Stage

    /// <summary>
    /// Only bank AddressMap.Get(8) is listed, while ReadSceneSchedule reads from bank
    /// AddressMap.Get(9).
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)AddressMap.Get(8) };
    }

    protected override void ReadSceneSchedule(NetworkNode node)
    {
        // Reads one byte, which DetermineNumberOfScenes reduces to a yes/no for
        // HandleDemoProcessCompletion.
        ReadMemoryBank((ushort)AddressMap.Get(9), (byte)AddressMap.Get(10), 1, DetermineNumberOfScenes, node);
    }

    protected override void BeginSceneReading(NetworkNode node)
    {
        // The reset must come before the header read because BuildScheduleScene compares these
        // counts and appends to Scenes; values left from an earlier read would end it early or mix
        // in old scenes.
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        ScheduleEnabled = true;
        Scenes.Clear();
        ReadSceneHeader(node);
    }

    protected override void DynadimScriptBuilder(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<Action> list = new List<Action>();

        List<DynadimScriptScene> allScenes = DetermineScenes(dimPeriod, dimLevel);

        //Error Checking
        foreach (DynadimScriptScene scene in allScenes)
        {
            if (scene.Fade != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Fade), $"{SchedulesFieldValues.MINIMUM_FADE}-{SchedulesFieldValues.MAXIMUM_FADE}"));
            if (scene.DimLevel > AddressMap.Get(5) || scene.DimLevel < 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.DimLevel), $"{SchedulesFieldValues.MINIMUM_DIMLVL}-{SchedulesFieldValues.MAXIMUM_DIMLVL}"));
            if (scene.Hour != AddressMap.Get(11) && scene.Hour != 0 && scene.Hour != AddressMap.Get(4))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Hour), $"{SchedulesFieldValues.MINIMUM_HOUR}-{SchedulesFieldValues.MAXIMUM_HOUR}"));
            if (scene.Minute != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(scene.Minute), $"{SchedulesFieldValues.MINIMUM_FADE}-{SchedulesFieldValues.MAXIMUM_FADE}"));
        }

        list.Add(() => DynadimScriptOverrideBuilder(false, node));
        list.Add(() => DynadimScriptEnablerBuilder(false, node));
        list.Add(() => DynadimScriptMidnightLineBuilder(0, node));


        // The position after ordering by hour, then minute, becomes the scene number written, so a
        // scene at hour 0 gets number 0 ahead of any later one.
        allScenes = allScenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < allScenes.Count; i++)
        {
            // The copy is needed because the lambda captures the variable; capturing i would make
            // every action see i equal to Count when it runs and index past the list.
            int tempj = i;
            list.Add(() => DynadimScriptSceneBuilder(allScenes[tempj], tempj, node));
        }

        QueueActions(list, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte state = (byte)(enabled ? 1 : 0);
        // The buffer has AddressMap.Get(2) bytes, and only the first two are set, so any others
        // stay zero.
        byte[] content = new byte[AddressMap.Get(2)];
        content[0] = state;
        content[1] = (byte)AddressMap.Get(12);
        WriteCommandEntry((ushort)AddressMap.Get(13), 1, content, node, true);
    }

    #endregion First Stage
    #region
    protected void ApplyEnabledResponse(CommunicationMessage message)
    {
        // Combines the two reply bytes and keeps the flag only when both are zero; bytes 0,0 keep
        // it and bytes 0,1 clear it.
        ScheduleEnabled &= ((message.Data[0] << AddressMap.Get(14)) | message.Data[1]) == 0;
    }

    protected void DecodeOverrideEnabled(CommunicationMessage message)
    {
        bool isOverrideEnabled = Convert.ToBoolean(message.Data[0]);
        // The flag survives only when the reply byte is 0.
        ScheduleEnabled &= isOverrideEnabled == false;
    }

    protected void ApplyBoolResponse(CommunicationMessage message)
    {
        // The two negations cancel, so the flag survives only when the reply byte is nonzero.
        bool expected = Convert.ToBoolean(message.Data[0]) == false;
        ScheduleEnabled &= expected == false;
    }
    #endregion

    #region FOURTH LAYER
    /// <summary>
    /// Builds and writes the record of a single scene.
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="sceneNumber"></param>
    /// <param name="node"></param>
    private void DynadimScriptSceneBuilder(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Fade and the scaled dim level are each split into a part shifted by AddressMap.Get(14)
        // and a part masked by AddressMap.Get(16); for example, DimLevel 50 is first multiplied by
        // AddressMap.Get(5). Hour, minute and the sort index each fill one byte, in a layout that
        // differs from the record BuildScheduleScene decodes.
        byte[] content = new byte[AddressMap.Get(15)];
        content[0] = (byte)(scene.Fade >> AddressMap.Get(14) & AddressMap.Get(16));
        content[1] = (byte)(scene.Fade & AddressMap.Get(16));
        content[AddressMap.Get(2)] = (byte)((scene.DimLevel * AddressMap.Get(5) >> AddressMap.Get(14)) & AddressMap.Get(16));
        content[AddressMap.Get(7)] = (byte)(scene.DimLevel * AddressMap.Get(5) & AddressMap.Get(16));
        content[AddressMap.Get(3)] = (byte)(scene.Minute & AddressMap.Get(16));
        content[AddressMap.Get(17)] = (byte)(scene.Hour & AddressMap.Get(16));
        content[AddressMap.Get(4)] = (byte)(sceneNumber & AddressMap.Get(16));

        WriteCommandEntry((ushort)AddressMap.Get(13), (byte)AddressMap.Get(18), content, node, true);
    }

    private void DynadimScriptMidnightLineBuilder(int midnightLine, NetworkNode node)
    {
        byte[] content = null;
        // Only 0 is passed in, so both bytes are 0, and low is a plain cast that keeps the bottom
        // bits.
        byte high = (byte)((midnightLine >> AddressMap.Get(14)) & AddressMap.Get(16));
        byte low = (byte)midnightLine;

        content = new byte[AddressMap.Get(2)];
        content[0] = high;
        content[1] = low;
        WriteCommandEntry((ushort)AddressMap.Get(13), (byte)AddressMap.Get(19), content, node, true);
    }

    private void DynadimScriptEnablerBuilder(bool timeBased, NetworkNode node)
    {
        byte[] content = timeBased == true ? new byte[] { 1 } : new byte[] { 0 };
        WriteCommandEntry((ushort)AddressMap.Get(13), (byte)AddressMap.Get(20), content, node, true);
    }

    private void DynadimScriptOverrideBuilder(bool overrideEnabled, NetworkNode node)
    {
        // false maps to 0x01 and true to 0x00, the reverse of the enabler's mapping.
        byte[] content = new byte[] { (byte)(overrideEnabled == true ? 0x00 : 0x01) };
        WriteCommandEntry((ushort)AddressMap.Get(13), (byte)AddressMap.Get(21), content, node, true);
    }

    private void FirstStageConfirmMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.Get(8), (byte)AddressMap.Get(22), 1, ApplyBoolResponse, node);
    }

    private void FirstStageConfirmOverrrideEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.Get(8), (byte)AddressMap.Get(23), 1, DecodeOverrideEnabled, node);
    }

    private void FirstStageConfirmDynadimEnabled(NetworkNode node)
    {
        // Reads AddressMap.Get(2) bytes, which are the two bytes ApplyEnabledResponse combines.
        ReadMemoryBank((ushort)AddressMap.Get(8), (byte)AddressMap.Get(3), (byte)AddressMap.Get(2), ApplyEnabledResponse, node);
    }

    #endregion

    #region FIFTH LAYER
    /// <summary>
    /// Reports whether the device holds a schedule.
    /// </summary>
    /// <param name="message"></param>
    private void DetermineNumberOfScenes(CommunicationMessage message)
    {
        // Only the first byte's bits under mask AddressMap.Get(24) count, and any set bit gives
        // true.
        HandleDemoProcessCompletion((message.Data[0] & AddressMap.Get(24)) > 0);
    }

    /// <summary>
    /// Stores the number of scenes on the device and queues the reads of the flags and of every scene record.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="node"></param>
    private void BuildReadScene(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[0];
        // Any count is stored, but reads are queued only when it equals AddressMap.Get(2);
        // otherwise nothing follows, and HandleSceneReadCompletion is not reached from this path.
        if (message.Data[0] != AddressMap.Get(2))
        {
            return;
        }

        // Flag reads come before record reads in the list, so if the sub-queue runs in order,
        // their replies shape ScheduleEnabled before the last record ends the read.
        List<Action> messages = new List<Action>();
        messages.Add(() => FirstStageConfirmMidnightLine(node));
        messages.Add(() => FirstStageConfirmOverrrideEnabled(node));
        messages.Add(() => FirstStageConfirmDynadimEnabled(node));
        for (int i = 0; i < ExpectedSceneCount; i++)
        {
            // Every record read is the same request, so records are told apart only by the order
            // their replies arrive.
            messages.Add(() => ReadSceneRecord(node));
        }

        QueueActionsToExistingSubQueue(messages, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Decodes a scene record read from the device and adds it to the scene list.  Once all scenes are read, the list is handed on.
    /// </summary>
    /// <param name="message"></param>
    private void BuildScheduleScene(CommunicationMessage message)
    {
        // Counted before the empty check, so a skipped record still moves the read toward
        // completion.
        ReceivedSceneCount += 1;

        int sceneType = message.Data[0];
        int hour = message.Data[1];
        int minute = message.Data[AddressMap.Get(2)];
        // Reverses the write-side scaling by dividing the combined value by AddressMap.Get(5), and
        // integer division drops any remainder.
        int dimLevel = ((message.Data[AddressMap.Get(7)] << AddressMap.Get(14)) + message.Data[AddressMap.Get(3)]) / AddressMap.Get(5);
        int fade = (message.Data[AddressMap.Get(17)] << AddressMap.Get(14)) + message.Data[AddressMap.Get(4)];

        // A record is kept only when both hour and minute differ from AddressMap.Get(25); if
        // either matches, it is treated as empty.
        if (hour != AddressMap.Get(25) && minute != AddressMap.Get(25))
        {
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneType));
        }

        // Uses equality, so completion fires once, and replies past the expected count do not fire
        // it again.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            HandleSceneReadCompletion(Scenes, ScheduleEnabled);
        }
    }

    private void ReadSceneRecord(NetworkNode node)
    {
        // Reads AddressMap.Get(15) bytes at offset AddressMap.Get(14), the span that
        // BuildScheduleScene indexes into.
        ReadMemoryBank((ushort)AddressMap.Get(8), (byte)AddressMap.Get(14), (byte)AddressMap.Get(15), BuildScheduleScene, node);
    }

    private void ReadSceneHeader(NetworkNode node)
    {
        // The node is captured in the lambda because BuildReadScene needs it to queue the
        // follow-up reads.
        ReadMemoryBank((ushort)AddressMap.Get(8), (byte)AddressMap.Get(15), 1, message => BuildReadScene(message, node), node);
    }
    #endregion
    #endregion

}
