/*
 * Reads and writes a node's dimming scene schedule through memory bank reads and command entries.
 * A read starts in ProcessSceneCommands, which resets shared state and queues a header read. The
 * header callback stores the scene count and, only when its first byte matches an expected value,
 * queues three status reads and one read per scene. Each scene response is collected, and the last
 * one triggers SendScenesMessage with the scenes and IsEnabled. A write validates the scenes, then
 * queues command writes that reset the schedule settings and write each scene in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;

internal class DynadimFeatureBase2 : DynadimFeatureBase
{
    internal DynadimFeatureBase2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    /// Scenes collected from read responses during one read cycle; cleared at the start of each
    /// cycle.
    /// </summary>
    protected List<DynadimScriptScene> Scenes { get; set; }

    /// <summary>
    /// Scene count taken from the header response; ProcessScene compares SceneIndex against it to
    /// detect the last response.
    /// </summary>
    protected int SceneCount { get; set; }

    protected int SceneIndex { get; set; }

    /// <summary>
    /// Starts true on each read cycle and is only ever ANDed by the three status callbacks, so any
    /// one of them can clear it and none can set it again.
    /// </summary>
    protected bool IsEnabled { get; set; }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueLookup.oo(8) };
    }

    protected override void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(9), (byte)ValueLookup.oo(10), 1, ProcessLumiStepState, node);
    }

    protected override void ProcessSceneCommands(NetworkNode node)
    {
        // Must be reset before the header read is queued: leftover scenes would be sent twice, and
        // a nonzero SceneIndex would never equal SceneCount, so no scenes message would be sent.
        SceneIndex = 0;
        SceneCount = 0;
        IsEnabled = true;
        Scenes.Clear();

        QueueReadSceneHeader(node);
    }

    protected override void QueueWriteScenes(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var writeActions = new List<Action>();

        var scenes = GetSceneList(dimPeriod, dimLevel);

        //Ensure that transition delays are valid.
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.ok(15560), TextLookup.ok(15555)));

            if (scene.DimLevel > ValueLookup.oo(5) || scene.DimLevel < 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.ok(15609), TextLookup.ok(15597)));

            if (scene.Hour != ValueLookup.oo(11))
                if (scene.Hour != 0 && scene.Hour != ValueLookup.oo(4))
                    throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.ok(15595), TextLookup.ok(15646)));

            if (scene.Minute != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextLookup.ok(15630), TextLookup.ok(15555)));
        }

        // Queued in this order, so the settings and a scene count of zero are written before any
        // scene entry.
        writeActions.Add(() => WriteMidnightLineEnabled(false, node));
        writeActions.Add(() => WriteUseTimeBased(false, node));
        writeActions.Add(() => WriteNumberOfScenes(0, node));

        // Sorting makes the index passed to WriteScene, which becomes the scene number, follow
        // time order: the earliest hour gets number 0.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < scenes.Count; i++)
        {
            // Copies the loop variable because every lambda would otherwise capture the same i,
            // which equals scenes.Count when the actions run and would index past the end.
            int tempi = i;
            writeActions.Add(() => WriteScene(scenes[tempi], tempi, node));
        }

        QueueActions(writeActions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(3), node);
    }

    protected override void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        byte state = (byte)(enabled ? 1 : 0);

        byte[] data = new byte[] { state, (byte)ValueLookup.oo(12) };

        WriteCommandEntry((ushort)ValueLookup.oo(13), 1, data, node, true);
    }

    private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] sceneData = new byte[ValueLookup.oo(15)];

        // Fade is split into a high byte and a low byte.
        sceneData[0] = (byte)(scene.Fade >> ValueLookup.oo(14) & ValueLookup.oo(16));
        sceneData[1] = (byte)(scene.Fade & ValueLookup.oo(16));

        // DimLevel is multiplied by the same factor that bounds it in the range check, then split
        // into two bytes; ProcessScene divides by that factor to reverse this.
        sceneData[ValueLookup.oo(2)] = (byte)(scene.DimLevel * ValueLookup.oo(5) >> ValueLookup.oo(14) & ValueLookup.oo(16));
        sceneData[ValueLookup.oo(7)] = (byte)(scene.DimLevel * ValueLookup.oo(5) & ValueLookup.oo(16));

        sceneData[ValueLookup.oo(3)] = (byte)(scene.Minute & ValueLookup.oo(16));
        sceneData[ValueLookup.oo(17)] = (byte)(scene.Hour & ValueLookup.oo(16));

        sceneData[ValueLookup.oo(4)] = (byte)(sceneNumber & ValueLookup.oo(16));

        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(18), sceneData, node, true);
    }

    private void WriteNumberOfScenes(int midnightLine, NetworkNode node)
    {
        byte msb = (byte)(midnightLine >> ValueLookup.oo(14) & ValueLookup.oo(16));
        // For non-negative values, modulo 256 gives the same low byte as masking.
        byte lsb = (byte)(midnightLine % (byte.MaxValue + 1));
        byte[] data = new byte[ValueLookup.oo(2)];
        data[0] = msb;
        data[1] = lsb;

        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(19), data, node, true);
    }

    private void WriteUseTimeBased(bool timeBased, NetworkNode node)
    {
        // new byte[1] gives a single zero byte for false.
        byte[] data = timeBased ? new byte[] { 1 } : new byte[1];

        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(20), data, node, true);
    }

    private void WriteMidnightLineEnabled(bool overrideEnabled, NetworkNode node)
    {
        // The value is inverted: passing false writes 1 and passing true writes 0.
        byte[] data = new byte[] { (byte)(overrideEnabled ? 0 : 1) };

        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(21), data, node, true);
    }

    #region Memory Bank Attributes

    private void QueueReadDynadimState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(2), UpdateEnabledFromBit, node);
    }

    private void QueueReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(23), 1, ProcessMidnightLineEnabled, node);
    }

    private void QueueReadSchedule(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(22), 1, UpdateEnabledFromBoolCompare, node);
    }

    #endregion

    #region Response Processor

    private void ProcessLumiStepState(CommunicationMessage message)
    {
        SetUseLumiStep((message.Data[0] & ValueLookup.oo(24)) > 0);
    }

    protected void UpdateEnabledFromBit(CommunicationMessage message)
    {
        // The two bytes are combined high byte first, and IsEnabled survives only when the result
        // is zero; e.g. {0,0} keeps it and {0,1} clears it.
        IsEnabled &= (message.Data[0] << ValueLookup.oo(14) | message.Data[1]) == 0;
    }

    protected void ProcessMidnightLineEnabled(CommunicationMessage message)
    {
        bool midnightLineEnabled = Convert.ToBoolean(message.Data[0]);

        // Any nonzero first byte clears IsEnabled.
        IsEnabled &= midnightLineEnabled == false;
    }

    protected void UpdateEnabledFromBoolCompare(CommunicationMessage message)
    {
        // The two negations cancel out, so IsEnabled survives only when the first byte is nonzero
        // and is cleared by a zero.
        bool disabled = Convert.ToBoolean(message.Data[0]) == false;

        IsEnabled &= disabled == false;
    }

    #endregion

    #region Scenes Read Write Callbacks

    private void QueueReadSceneHeader(NetworkNode node)
    {
        // The lambda captures node so the header callback can queue the follow-up reads for the
        // same node.
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(15), 1, message => ProcessSceneHeader(message, node), node);
    }

    private void ReadScene(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(15), ProcessScene, node);
    }

    private void ProcessSceneHeader(CommunicationMessage message, NetworkNode node)
    {
        // SceneCount is stored even when the check below returns early.
        SceneCount = message.Data[0];

        if (message.Data[0] != ValueLookup.oo(2))
            return;

        var readActions = new List<Action>();
        readActions.Add(() => QueueReadSchedule(node));
        readActions.Add(() => QueueReadMidnightLine(node));
        readActions.Add(() => QueueReadDynadimState(node));

        for (int i = 0; i < SceneCount; i++)
        {
            readActions.Add(() => ReadScene(node));
        }

        // Added to the existing sub-queue for this feature, so the follow-up reads run within the
        // sequence the header read belongs to.
        QueueActionsToExistingSubQueue(readActions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(2), node);
    }

    private void ProcessScene(CommunicationMessage message)
    {
        // Advanced for every response, including skipped entries, so the completion check counts
        // reads rather than kept scenes.
        int index = SceneIndex;
        SceneIndex = index + 1;

        int sceneNumber = message.Data[0];
        int hour = message.Data[1];
        int minute = message.Data[ValueLookup.oo(2)];
        // Rebuilds the two-byte value and reverses the scaling from WriteScene; integer division
        // truncates any remainder.
        int dimLevel = ((message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)]) / ValueLookup.oo(5);
        int fade = (message.Data[ValueLookup.oo(17)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(4)];

        // An entry whose hour or minute equals the marker value is not added but is still counted
        // toward completion.
        if (hour != ValueLookup.oo(25) && minute != ValueLookup.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));
        }

        // Fires once, after the response for the last queued scene read.
        if (SceneIndex == SceneCount)
        {
            SendScenesMessage(Scenes, IsEnabled);
        }
    }

    #endregion
}
