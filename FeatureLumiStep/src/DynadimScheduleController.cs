using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads a stored dimming schedule into Scenes and writes a validated one back. Reads and writes
/// are queued, and results arrive through callbacks.
/// </summary>
internal class DynadimScheduleController : DynadimCommandBase
{
    protected List<FeatureDynadimmer.DynadimScriptScene> Scenes { get; set; }
    protected int TotalSceneCount { get; set; }
    protected int ReceivedSceneCount { get; set; }
    protected bool FlagsVerified { get; set; }

    internal DynadimScheduleController(CommLayer.ICommunicationManager commManager) : base(commManager) {
        Scenes = new List<FeatureDynadimmer.DynadimScriptScene>();
    }

    #region Properties

    public override List<ushort> UsedMemoryBanks()
    {
        // The same bank that the scene, bank and flag reads below use.
        return new List<ushort> { (ushort)ConstantTable.oo(8) };
    }

    #endregion

    #region Application methods

    /// <summary>
    /// Reads the dimming header from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    protected override void ReadDimmingHeader(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(9), (byte)ConstantTable.oo(10), (byte)ConstantTable.oo(0), OnDimmingHeaderReceived, node);
    }

    /// <summary>
    /// Resets the received state and starts reading the scene definitions.
    /// </summary>
    /// <param name="node">Node address information.</param>
    protected override void ProcessScheduleRead(NetworkNode node)
    {
        // Resets the counters and the list so that a repeated read does not append to earlier
        // scenes or see a stale total.
        ReceivedSceneCount = ConstantTable.oo(1);
        TotalSceneCount = ConstantTable.oo(1);
        FlagsVerified = ConstantTable.oo(0) != 0;
        Scenes.Clear();
        RequestSceneBank(node);
    }

    /// <summary>
    /// Validates the scenes for the given period and level and queues writing them to the device.
    /// </summary>
    /// <param name="dimPeriod">Dimming period.</param>
    /// <param name="dimLevel">Dimming level.</param>
    /// <param name="node">Node address information.</param>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<FeatureDynadimmer.DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);
        List<Action> initialAction = new List<Action>();

        // Every scene is checked before anything is queued, so one invalid scene throws
        // ArgumentException and nothing is written.
        foreach (FeatureDynadimmer.DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(29997), StringTable.ok(30040)));
            }

            if (scene.DimLevel > ConstantTable.oo(5) || scene.DimLevel < ConstantTable.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(30046), StringTable.ok(30026)));
            }

            if (scene.Hour != ConstantTable.oo(11))
            {
                if (scene.Hour != 0 && scene.Hour != ConstantTable.oo(4))
                {
                    throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(30064), StringTable.ok(30075)));
                }
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ok(30059), StringTable.ok(30040)));
            }
        }

        // Override, time-based mode and the midnight line are queued ahead of every scene write,
        // in this order.
        initialAction.Add(() => WriteOverrideEnabled(ConstantTable.oo(1) != 0, node));
        initialAction.Add(() => WriteTimeBased(ConstantTable.oo(1) != 0, node));
        initialAction.Add(() => WriteMidnightLine(ConstantTable.oo(1), node));

        // Sorted after validation, so the index passed to WriteScene is the scene's position in
        // time order, not in the order given.
        scenes = scenes.OrderBy(item => item.Hour).ThenBy(item => item.Minute).ToList();

        for (int sceneNumber = ConstantTable.oo(1); sceneNumber < scenes.Count; sceneNumber += ConstantTable.oo(0))
        {
            // Copy the loop variable, because a lambda capturing sceneNumber itself would see its
            // final value once the queued actions run later.
            int sceneIndex = sceneNumber;
            initialAction.Add(() => WriteScene(scenes[sceneIndex], sceneIndex, node));
        }

        QueueActions(initialAction, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(3), node);
    }

    /// <summary>
    /// Writes the enabled state to the device.
    /// </summary>
    /// <param name="enabled">Enabled true or false.</param>
    /// <param name="node">Node address information.</param>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Enabled maps to the opposite constant from the one WriteOverrideEnabled uses for true.
        byte state = (byte)(enabled ? ConstantTable.oo(0) : ConstantTable.oo(1));

        byte[] messageData = new byte[ConstantTable.oo(2)];
        messageData[ConstantTable.oo(1)] = state;
        messageData[ConstantTable.oo(0)] = (byte)ConstantTable.oo(12);
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(0), messageData, node, ConstantTable.oo(0) != 0);
    }

    #endregion

    #region Call back methods

    /// <summary>
    /// Callback function when the verification flag is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    protected void CheckFlagMessage(CommunicationMessage message)
    {
        // Two response bytes form one value, with the first shifted up. Because of &=, one failed
        // check keeps FlagsVerified false until ProcessScheduleRead resets it.
        FlagsVerified &= (message.Data[ConstantTable.oo(1)] << ConstantTable.oo(14) | message.Data[ConstantTable.oo(0)]) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Callback function when the override flag is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    protected void CheckOverrideFlagMessage(CommunicationMessage message)
    {
        bool convertedValue = Convert.ToBoolean(message.Data[ConstantTable.oo(1)]);
        // Convert.ToBoolean on a byte is true for any nonzero value.
        FlagsVerified &= (convertedValue ? 1 : 0) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Callback function when the toggle flag is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    protected void CheckToggleFlagMessage(CommunicationMessage message)
    {
        bool convertedValue = (Convert.ToBoolean(message.Data[ConstantTable.oo(1)]) ? 1 : 0) == ConstantTable.oo(1);
        FlagsVerified &= (convertedValue ? 1 : 0) == ConstantTable.oo(1);
    }

    /// <summary>
    /// Writes one scene to the device.
    /// </summary>
    /// <param name="scene">Scene to write.</param>
    /// <param name="sceneNumber">Scene number to write.</param>
    /// <param name="node">Node address information.</param>
    private void WriteScene(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] messageData = new byte[ConstantTable.oo(15)];

        messageData[ConstantTable.oo(1)] = (byte)(scene.Fade >> ConstantTable.oo(14) & ConstantTable.oo(16));
        messageData[ConstantTable.oo(0)] = (byte)(scene.Fade & ConstantTable.oo(16));
        // The level is scaled by the same factor used as its upper bound in validation, then split
        // into two bytes.
        messageData[ConstantTable.oo(2)] = (byte)(scene.DimLevel * ConstantTable.oo(5) >> ConstantTable.oo(14) & ConstantTable.oo(16));
        messageData[ConstantTable.oo(7)] = (byte)(scene.DimLevel * ConstantTable.oo(5) & ConstantTable.oo(16));
        messageData[ConstantTable.oo(3)] = (byte)(scene.Minute & ConstantTable.oo(16));
        messageData[ConstantTable.oo(17)] = (byte)(scene.Hour & ConstantTable.oo(16));
        messageData[ConstantTable.oo(4)] = (byte)(sceneNumber & ConstantTable.oo(16));

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(18), messageData, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Writes the midnight line to the device.
    /// </summary>
    /// <param name="midnightLine">Line number for midnight.</param>
    /// <param name="node">Node address information.</param>
    private void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        byte shiftRegister = (byte)(midnightLine >> ConstantTable.oo(14) & ConstantTable.oo(16));
        // The cast to byte keeps only the low 8 bits. The higher bits go in the other byte.
        byte second = (byte)midnightLine;

        byte[] messageData = new byte[ConstantTable.oo(2)];
        messageData[ConstantTable.oo(1)] = shiftRegister;
        messageData[ConstantTable.oo(0)] = second;
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(19), messageData, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Writes the time based state to the device.
    /// </summary>
    /// <param name="timeBased">AutoTimer true or false.</param>
    /// <param name="node">Node address information.</param>
    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] messageData = new byte[ConstantTable.oo(0)];
        // When timeBased is false, the byte stays at the zero that new byte[] gives it.
        if (timeBased)
        {
            messageData[ConstantTable.oo(1)] = (byte)ConstantTable.oo(0);
        }

        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(20), messageData, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Writes the timer override state to the device.
    /// </summary>
    /// <param name="overrideEnabled">AutoTimer true or false.</param>
    /// <param name="node">Node address information.</param>
    private void WriteOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        byte[] messageData = new byte[ConstantTable.oo(0)];
        messageData[ConstantTable.oo(1)] = (byte)(overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(0));
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(21), messageData, node, ConstantTable.oo(0) != 0);
    }

    /// <summary>
    /// Reads the toggle flag from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    private void RequestToggleFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(22), (byte)ConstantTable.oo(0), CheckToggleFlagMessage, node);
    }

    /// <summary>
    /// Reads the override flag from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    private void RequestOverrideFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(23), (byte)ConstantTable.oo(0), CheckOverrideFlagMessage, node);
    }

    /// <summary>
    /// Reads the verification flag from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    private void RequestFlagVerification(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(2), CheckFlagMessage, node);
    }

    #endregion

    #region General methods

    /// <summary>
    /// Callback function when the dimming header is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    private void OnDimmingHeaderReceived(CommunicationMessage message)
    {
        ds(((message.Data[ConstantTable.oo(1)] & ConstantTable.oo(24)) > ConstantTable.oo(1)));
    }

    /// <summary>
    /// Callback function when the scene bank is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    /// <param name="node">Node address information.</param>
    private void OnSceneBankReceived(CommunicationMessage message, NetworkNode node)
    {
        // Stored before the check. When the byte does not match, no flag or entry reads are queued
        // and this class raises no result.
        TotalSceneCount = message.Data[ConstantTable.oo(1)];

        if (message.Data[ConstantTable.oo(1)] != ConstantTable.oo(2))
        {
            return;
        }

        List<Action> initialAction = new List<Action>();
        initialAction.Add(() => RequestToggleFlag(node));
        initialAction.Add(() => RequestOverrideFlag(node));
        initialAction.Add(() => RequestFlagVerification(node));

        // The loop starts from the same value ProcessScheduleRead resets ReceivedSceneCount to,
        // and OnSceneEntryReceived reports once that counter equals TotalSceneCount; both must
        // keep the same start and step or the result never fires.
        for (int count = ConstantTable.oo(1); count < TotalSceneCount; count += ConstantTable.oo(0))
        {
            initialAction.Add(() => RequestSceneEntries(node));
        }

        QueueActionsToExistingSubQueue(initialAction, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }

    /// <summary>
    /// Callback function when a scene entry is received.
    /// </summary>
    /// <param name="message">Communication information.</param>
    private void OnSceneEntryReceived(CommunicationMessage message)
    {
        // The counter advances before the entry is parsed, so entries skipped by the marker check
        // below still count toward completion.
        int requestIndex = ReceivedSceneCount;
        ReceivedSceneCount = requestIndex + ConstantTable.oo(0);

        int minute = message.Data[ConstantTable.oo(1)];
        int second = message.Data[ConstantTable.oo(0)];
        int hour = message.Data[ConstantTable.oo(2)];
        // Reverses the scaling in WriteScene: two bytes form one value, which is divided by the
        // same factor the write multiplies by. Integer division drops any remainder.
        int scriptCount = ((message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)]) / ConstantTable.oo(5);
        int id = (message.Data[ConstantTable.oo(17)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(4)];

        // An entry whose second or hour byte equals this marker value is counted but not added to
        // Scenes.
        if (second != ConstantTable.oo(25) && hour != ConstantTable.oo(25))
        {
            Scenes.Add(new FeatureDynadimmer.DynadimScriptScene(id, scriptCount, second, hour, minute));
        }

        // Reports only when the counter equals the total exactly. Responses after that point add
        // scenes without reporting again.
        if (ReceivedSceneCount == TotalSceneCount) ds(Scenes, FlagsVerified);
    }

    /// <summary>
    /// Reads the scene entries from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    private void RequestSceneEntries(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(15), OnSceneEntryReceived, node);
    }

    /// <summary>
    /// Reads the scene bank from the device.
    /// </summary>
    /// <param name="node">Node address information.</param>
    private void RequestSceneBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), message => OnSceneBankReceived(message, node), node);
    }

    #endregion
}
