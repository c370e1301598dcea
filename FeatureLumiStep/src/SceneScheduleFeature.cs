/*
 * Reads and writes a node's time-based dimming scenes through memory-bank commands. A read starts
 * with ReadSceneHeader, which resets the shared counters, flag and scene list, then fetches a
 * scene count. The count's callback queues flag reads and one scene read per expected scene. Each
 * flag callback narrows ScenesEnabled, and the last scene reply passes the collected scenes to
 * NightMode. A write goes through _SceneDefinition, which validates the scenes from GetScenes,
 * then queues override, select and midnight-line writes followed by one 15-byte block per scene in
 * hour order.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;

using Utility;

internal class SceneScheduleFeature : FeatureBaseComponent
{
    internal SceneScheduleFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Starts with an empty list so the later Clear and Add calls never meet null.
        Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    /// Holds scenes parsed from replies since the last ReadSceneHeader; entries whose hour or
    /// minute is 24 are left out.
    /// </summary>
    protected List<DynadimScriptScene> Scenes { get; set; }

    /// <summary>
    /// Set from the count reply; the scene reads finish when ReceivedSceneCount reaches this value.
    /// </summary>
    protected int ExpectedSceneCount { get; set; }

    protected int ReceivedSceneCount { get; set; }

    /// <summary>
    /// Set true in ReadSceneHeader and otherwise only AND-ed by the flag callbacks, so one failing
    /// check keeps it false until the next header read.
    /// </summary>
    protected bool ScenesEnabled { get; set; }

    #region Scripting

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)MemoryBank.Bank8
        };
    }

    protected override void ReadDimmerSettings(NetworkNode node)
    {
        // Reads one byte of Bank6 and hands it to ReceiveLightGuardThreshold.
        ReadMemoryBank((ushort)MemoryBank.Bank6, 0x14, (byte)0x01, (message) => ReceiveLightGuardThreshold(message), node);
    }

    protected override void ReadSceneHeader(NetworkNode node)
    {
        // Resets state before the count read, because the scene callbacks add to these counters
        // and the list rather than replacing them.
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        ScenesEnabled = true;
        Scenes.Clear();
        GetSceneCount(node);
    }

    protected override void _SceneDefinition(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var scriptSegment = new List<Action>();

        List<DynadimScriptScene> scenes = GetScenes(dimPeriod, dimLevel);

        // Every scene is checked before anything is queued, so one bad value throws
        // ArgumentException and no write is queued.
        foreach (DynadimScriptScene dynadimScriptScene in scenes)
        {
            if (dynadimScriptScene.Fade != 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "FadeTime", "0 minutes"));
            }

            // Accepts 0 to 100 inclusive.
            if (dynadimScriptScene.DimLevel > 100 || dynadimScriptScene.DimLevel < 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel", "A positive number within 5% and 100%"));
            }

            if (dynadimScriptScene.Hour != 15 && dynadimScriptScene.Hour != 0 && dynadimScriptScene.Hour != 9)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "0, 9 or 15"));
            }

            if (dynadimScriptScene.Minute != 0)
            {
                throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "0 minutes"));
            }
        }

        scriptSegment.Add(() => _SceneOverrides(false, node));
        scriptSegment.Add(() => SendTimeBasedSelect(false, node));
        scriptSegment.Add(() => SendMidnightLine(0, node));

        // Sorts by hour so scene numbers follow time; e.g. hours 15, 0, 9 become 0, 9, 15 and get
        // scene numbers 0, 1, 2.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < scenes.Count; i++)
        {
            // Copies the index because the lambdas run later; capturing i itself would leave every
            // action reading scenes[scenes.Count] once the loop has ended.
            int tempj = i;
            scriptSegment.Add(() => ReceiveScene(scenes[tempj], tempj, node));

        }

        QueueActions(scriptSegment, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        var formattedList = new byte[2];
        formattedList[0] = (byte)(enabled ? 0x01 : 0x00);
        formattedList[1] = (byte)0x13;
        WriteCommandEntry((ushort)MemoryBank.Bank7, 0x01, formattedList, node, true);
    }

    private void SendMidnightLine(int midnightLine, NetworkNode node)
    {
        // Splits the low 16 bits big-endian; e.g. 0x0102 gives bytes 0x01, 0x02, and the 0 sent by
        // _SceneDefinition gives two zero bytes.
        byte highByte = (byte)((midnightLine >> 8) & 0XFF);

        byte lowByte = (byte)midnightLine;

        var formattedList = new byte[2];
        formattedList[0] = highByte;
        formattedList[1] = lowByte;

        WriteCommandEntry((ushort)MemoryBank.Bank7, 0x32, formattedList, node, true);
    }

    private void SendTimeBasedSelect(bool timeBased, NetworkNode node)
    {
        var writeByte = timeBased ? new byte[] { 1 } : new byte[] { 0 };

        WriteCommandEntry((ushort)MemoryBank.Bank7, 0x14, writeByte, node, true);

    }

    private void _SceneOverrides(bool overrideEnabled, NetworkNode node)
    {
        // The value is inverted: false writes 0x01 and true writes 0x00.
        var formattedValue = new byte[] { (byte)(overrideEnabled ? 0x00 : 0x01) };
        WriteCommandEntry((ushort)MemoryBank.Bank7, 0x15, formattedValue, node, true);
    }

    #endregion

    #region Feature Variables

    private void GetLightGuardThreshold(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Bank8, 0x13, (byte)0x01, (message) => UpdateSceneFlag(message), node);
    }

    private void GetTimeBasedDimming(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Bank8, 0x06, 0x02, (message) => UpdateEnabledFlag(message), node);
    }

    private void GetSceneOverrides(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Bank8, 0x15, (byte)0x01, (message) => ReceiveSceneOverrides(message), node);
    }

    private void GetSceneDefinition(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Bank8, 0x08, (byte)0x0F, (message) => ReceiveNightModeSetup(message), node);
    }

    private void GetSceneCount(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.Bank8, 0x0F, (byte)0x01, (message) => ReceiveSceneConfiguration(message, node), node);
    }

    #endregion

    #region Reception

    protected void UpdateEnabledFlag(CommunicationMessage message)
    {
        // Keeps the flag only when the two bytes, read as a big-endian value, are zero; e.g. 0x00,
        // 0x05 gives 5 and clears it.
        ScenesEnabled &= (message.Data[0] << 8 | message.Data[1]) == 0x00;
    }

    protected void ReceiveSceneOverrides(CommunicationMessage message)
    {
        bool overrideEnabled = Convert.ToBoolean(message.Data[0]);
        // Keeps the flag only when the byte is zero.
        ScenesEnabled &= (overrideEnabled == true ? 0x01 : 0x00) == 0x00;
    }

    protected void UpdateSceneFlag(CommunicationMessage message)
    {
        bool midnightLineSelection = Convert.ToBoolean(message.Data[0]);
        // The two comparisons cancel out: a nonzero byte makes this false, the next line then
        // compares 0 with 0 and keeps the flag, while a zero byte clears it.
        bool timeBasedDimmingVerify = (midnightLineSelection == true ? 1 : 0) == (0x00);

        ScenesEnabled &= (timeBasedDimmingVerify == true ? 0x01 : 0x00) == 0x00;

    }

    private void ReceiveLightGuardThreshold(CommunicationMessage message)
    {
        // Reports night mode as on when any bit of the mask 36 is set in the byte.
        NightMode((message.Data[0] & 36) > 0x0);
    }

    private void ReceiveNightModeSetup(CommunicationMessage message)
    {
        // Counted before the hour check, so a skipped entry still moves the count toward
        // ExpectedSceneCount.
        ReceivedSceneCount++;

        int sceneNumber = message.Data[0];
        int hour = message.Data[1];
        int minute = message.Data[2];
        // Little-endian value in hundredths, truncated; e.g. 0x10 at byte 6 and 0x27 at byte 7
        // give 10000, so a dim level of 100.
        int dimLevel = ((message.Data[0x07] << 8) + message.Data[0x06]) / 100;
        int fade = (message.Data[0x0E] << 8) + message.Data[0x09];

        // Adds the scene only when neither hour nor minute is 24.
        if (hour != 24 && minute != 24)
        {
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));
        }

        // Completion depends on exactly ExpectedSceneCount replies arriving.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            NightMode(Scenes, ScenesEnabled);
        }
    }

    private void ReceiveScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Writes a 15-byte block to Bank7 at 0x3F, despite the method's name; bytes not set here
        // stay zero.
        byte[] sceneDefinition = new byte[15];

        sceneDefinition[0x09] = (byte)((sceneNumber) & 0XFF);
        sceneDefinition[0x00] = (byte)((scene.Fade >> 8) & 0XFF);
        sceneDefinition[0x01] = (byte)(scene.Fade & 0XFF);
        // Dim level is sent in hundredths split over two bytes, low at 7 and high at 2; e.g. 100
        // gives 10000 = 0x2710, so 0x10 and 0x27.
        sceneDefinition[0x07] = (byte)(scene.DimLevel * 100 & 0XFF);
        sceneDefinition[0x06] = (byte)((scene.Minute) & 0XFF);
        sceneDefinition[0x02] = (byte)((scene.DimLevel * 100 >> 8) & 0XFF);
        sceneDefinition[0x0E] = (byte)((scene.Hour) & 0XFF);

        WriteCommandEntry((ushort)MemoryBank.Bank7, 0x3F, sceneDefinition, node, true);
    }

    private void ReceiveSceneConfiguration(CommunicationMessage message, NetworkNode node)
    {
        List<Action> scriptSegment = new List<Action>();

        ExpectedSceneCount = (int)message.Data[0];

        // Follow-up reads are queued only when the count is exactly 2; for any other count nothing
        // more is read and NightMode with the scene list is not called.
        if (message.Data[0] == 0x02)
        {
            scriptSegment.Add(() => GetLightGuardThreshold(node));
            scriptSegment.Add(() => GetSceneOverrides(node));
            scriptSegment.Add(() => GetTimeBasedDimming(node));

            // Each pass queues the same read at Bank8 0x08; replies are told apart only by the
            // order they arrive in, and each one counts toward ExpectedSceneCount.
            for (int i = 0; i < ExpectedSceneCount; i++)
            {
                scriptSegment.Add(() => GetSceneDefinition(node));
            }

            // Appends to the existing Scenes sub-queue with Verify status rather than starting a
            // new queue.
            QueueActionsToExistingSubQueue(scriptSegment, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Verify, node);
        }
    }

    #endregion

}
