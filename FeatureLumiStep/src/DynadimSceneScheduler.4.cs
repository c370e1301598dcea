/*
 * Reads and writes a node's scene schedule through memory-bank reads and command-entry writes,
 * with each step queued as an action. Reading starts in ReadSceneHeader, which resets the counters
 * and the Scenes list and then reads the script case count. HandleScriptCaseResponse stores that
 * count and queues three configuration reads plus one read per remaining scene. Each configuration
 * reply can only clear AllConditionsMet, and each scene reply advances SceneNumber until it equals
 * SceneTotal, when the collected scenes and the flag are handed to ds. Writing checks every scene
 * from ds, then queues the configuration commands followed by the scenes in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimSceneScheduler : CommandFeatureBase
{
    /// <summary>
    /// Scenes collected from read replies; cleared at the start of each header read and filled by
    /// ConvertResponseValues_AndBuildScriptScenePageCollection.
    /// </summary>
    private List<DynadimScriptScene> _scriptScenes;
    /// <summary>
    /// Scene count taken from the script case reply; the read sequence finishes when SceneNumber
    /// reaches it.
    /// </summary>
    private int _totalLumiStepScenes;
    /// <summary>
    /// Counter advanced once per scene reply, whether or not that scene is kept.
    /// </summary>
    private int _totalLumiStepScenesLoaded;
    /// <summary>
    /// Combined result of the configuration reads; it is only ANDed after a reset, so one failing
    /// reply keeps it false until ReadSceneHeader runs again.
    /// </summary>
    private bool _validateIngestedData;

    protected List<DynadimScriptScene> Scenes
    {
        get { return _scriptScenes; }
        set { _scriptScenes = value; }
    }
    protected int SceneTotal
    {
        get { return _totalLumiStepScenes; }
        set { _totalLumiStepScenes = value; }
    }
    protected int SceneNumber
    {
        get { return _totalLumiStepScenesLoaded; }
        set { _totalLumiStepScenesLoaded = value; }
    }
    protected bool AllConditionsMet
    {
        get { return _validateIngestedData; }
        set { _validateIngestedData = value; }
    }

    internal DynadimSceneScheduler(ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> usedBanks = new List<ushort>();
        usedBanks.Add((ushort)ValueLookup.oo(8));
        return usedBanks;
    }

    protected override void ReadSceneCount(NetworkNode node)
    {
        // The reply goes to HandleScriptCaseCountResponse, which passes ds a boolean derived from
        // one masked byte.
        ReadMemoryBank((ushort)ValueLookup.oo(9), (byte)ValueLookup.oo(10), (byte)ValueLookup.oo(0), HandleScriptCaseCountResponse, node);
    }

    protected override void ReadSceneHeader(NetworkNode node)
    {
        // SceneNumber and SceneTotal both start from the same looked-up value, so a reply that
        // reports no further scenes leaves them equal.
        SceneNumber = ValueLookup.oo(1);
        SceneTotal = ValueLookup.oo(1);
        AllConditionsMet = ValueLookup.oo(0) != 0;
        // Clearing here keeps scenes from an earlier read out of the new result.
        Scenes.Clear();
        ReadScriptCases(node);
    }

    protected override void WriteSceneSchedule(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // Every scene is checked before any action is queued, so one out-of-range scene throws
        // ArgumentException and nothing is sent to the node.
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);
        List<Action> actions = new List<Action>();

        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6737), StringLookup.ok(6730)));
            }
            if ((scene.DimLevel > ValueLookup.oo(5) ||
                 scene.DimLevel < ValueLookup.oo(1)))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6720), StringLookup.ok(6772)));
            }
            if ((scene.Hour != ValueLookup.oo(11) && scene.Hour != 0 && scene.Hour != ValueLookup.oo(4)))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6770), StringLookup.ok(6759)));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ok(6679), StringLookup.ok(6730)));
            }
        }
        // These three configuration commands are added before the scene actions, so the queue
        // sends them first.
        actions.Add(() => SetDynadimScriptOverride(ValueLookup.oo(1) != 0, node));
        actions.Add(() => SendTimeBasedLumiStepMethodConfiguration(ValueLookup.oo(1) != 0, node));
        actions.Add(() => SendMidnightLine(ValueLookup.oo(1), node));
        // Sorting happens after validation, and the index each scene is sent with is its position
        // in this time-ordered list, not its position in the list from ds.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = ValueLookup.oo(1); i < scenes.Count; i += ValueLookup.oo(0))
        {
            // The loop variable is copied into a local so that each lambda captures its own index
            // instead of the shared loop variable.
            int scene = i;
            actions.Add(() => SendLumiStepScene(scenes[scene], scene, node));
        }
        QueueActions(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(3), node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        byte state = (byte)(enabled ? ValueLookup.oo(0) : ValueLookup.oo(1));
        // The payload holds a looked-up command value and the state byte derived from enabled.
        byte[] DATA = new byte[ValueLookup.oo(2)];
        DATA[ValueLookup.oo(1)] = state;
        DATA[ValueLookup.oo(0)] = (byte)ValueLookup.oo(12);
        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(0), DATA, node, ValueLookup.oo(0) != 0);
    }

    protected void UpdateScheduleFlag(CommunicationMessage message)
    {
        // Rebuilds a word from two reply bytes by shifting one byte and ORing in the other, and
        // keeps the flag true only if the word equals the expected looked-up value.
        AllConditionsMet &= (message.Data[ValueLookup.oo(1)] << ValueLookup.oo(14) | message.Data[ValueLookup.oo(0)]) == ValueLookup.oo(1);
    }

    protected void HandleYesNoResponseAsBool(CommunicationMessage message)
    {
        // Any nonzero byte becomes true, and the flag survives only if that converts to the
        // expected looked-up value.
        bool configValue = Convert.ToBoolean(message.Data[ValueLookup.oo(1)]);
        AllConditionsMet &= System.Convert.ToInt32(configValue) == ValueLookup.oo(1);
    }

    protected void ApplyBoolStatus(CommunicationMessage message)
    {
        bool configValue = Convert.ToBoolean(message.Data[ValueLookup.oo(1)]);
        // The reply byte is converted to a bool and back to an int, and that result is what gets
        // ANDed into the flag.
        bool ackMessage = (System.Convert.ToInt32(configValue) == ValueLookup.oo(1));
        AllConditionsMet &= System.Convert.ToInt32(ackMessage) == ValueLookup.oo(1);
    }

    private void SendLumiStepScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] DATA = new byte[ValueLookup.oo(15)];
        // Multi-byte values are split into high and low bytes by shifting and masking; the dim
        // level is multiplied by a looked-up scale factor first, the same one that bounds DimLevel
        // in WriteSceneSchedule.
        DATA[ValueLookup.oo(1)] = (byte)((scene.Fade >> ValueLookup.oo(14)) & ValueLookup.oo(16));
        DATA[ValueLookup.oo(0)] = (byte)(scene.Fade & ValueLookup.oo(16));
        DATA[ValueLookup.oo(2)] = (byte)(((scene.DimLevel * ValueLookup.oo(5)) >> ValueLookup.oo(14)) & ValueLookup.oo(16));
        DATA[ValueLookup.oo(7)] = (byte)((scene.DimLevel * ValueLookup.oo(5)) & ValueLookup.oo(16));
        DATA[ValueLookup.oo(3)] = (byte)(scene.Minute & ValueLookup.oo(16));
        DATA[ValueLookup.oo(17)] = (byte)(scene.Hour & ValueLookup.oo(16));
        DATA[ValueLookup.oo(4)] = (byte)(sceneNumber & ValueLookup.oo(16));
        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(18), DATA, node, ValueLookup.oo(0) != 0);
    }

    private void SendMidnightLine(int midnightLine, NetworkNode node)
    {
        byte hiValue = (byte)((midnightLine >> ValueLookup.oo(14)) & ValueLookup.oo(16));
        // Casting to byte keeps only the low eight bits, so no mask is needed here.
        byte lowValue = (byte)midnightLine;
        byte[] DATA = new byte[ValueLookup.oo(2)];
        DATA[ValueLookup.oo(1)] = hiValue;
        DATA[ValueLookup.oo(0)] = lowValue;

        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(19), DATA, node, ValueLookup.oo(0) != 0);
    }

    private void SendTimeBasedLumiStepMethodConfiguration(bool timeBased, NetworkNode node)
    {
        byte[] DATA = new byte[ValueLookup.oo(0)];
        if (timeBased)
        {
            DATA[ValueLookup.oo(1)] = (byte)ValueLookup.oo(0);
        }
        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(20), DATA, node, ValueLookup.oo(0) != 0);
    }

    private void SetDynadimScriptOverride(bool overrideEnabled, NetworkNode node)
    {
        byte[] DATA = new byte[ValueLookup.oo(0)];
        DATA[ValueLookup.oo(1)] = (byte)(overrideEnabled ? ValueLookup.oo(1) : ValueLookup.oo(0));
        WriteCommandEntry((ushort)ValueLookup.oo(13), (byte)ValueLookup.oo(21), DATA, node, ValueLookup.oo(0) != 0);
    }

    private void SendReadLumiStepConfig(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(22), (byte)ValueLookup.oo(0), ApplyBoolStatus, node);
    }

    private void SendReadScriptOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(23), (byte)ValueLookup.oo(0), HandleYesNoResponseAsBool, node);
    }

    private void SendReadTimebasedConfig(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(2), UpdateScheduleFlag, node);
    }

    private void HandleScriptCaseCountResponse(CommunicationMessage message)
    {
        ds((message.Data[ValueLookup.oo(1)] & ValueLookup.oo(24)) > ValueLookup.oo(1));
    }

    private void HandleScriptCaseResponse(CommunicationMessage message, NetworkNode node)
    {
        List<Action> actions;

        // SceneTotal is stored before the check, so it is updated even when the method returns
        // without queuing any reads.
        SceneTotal = (int)message.Data[ValueLookup.oo(1)];
        if (message.Data[ValueLookup.oo(1)] != ValueLookup.oo(2))
        {
            return;
        }

        actions = new List<Action>();
        // Queued into the existing sub-queue so these reads follow the current read sequence; the
        // three configuration reads run before the scene reads.
        actions.Add(() => SendReadLumiStepConfig(node));
        actions.Add(() => SendReadScriptOverride(node));
        actions.Add(() => SendReadTimebasedConfig(node));

        // Starts from the same looked-up value that ReadSceneHeader gives SceneNumber, so the
        // number of scene reads queued matches the replies needed to bring SceneNumber up to
        // SceneTotal.
        int readCount = ValueLookup.oo(1);
        while (readCount < SceneTotal)
        {
            actions.Add(() => ReadScriptScene(node));
            readCount += ValueLookup.oo(0);
        }
        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(2), node);
    }

    private void ConvertResponseValues_AndBuildScriptScenePageCollection(CommunicationMessage message)
    {
        int currentScene = SceneNumber;
        // Advanced before any filtering, so skipped scenes still count toward completion.
        SceneNumber = currentScene + ValueLookup.oo(0);

        int thByte = message.Data[ValueLookup.oo(1)];
        int firstByte = message.Data[ValueLookup.oo(0)];
        int secondByte = message.Data[ValueLookup.oo(2)];
        // The dim level is rebuilt from a high and a low byte and divided by the same scale factor
        // that SendLumiStepScene multiplies by.
        int dimLevel = ((message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)]) / ValueLookup.oo(5);
        int wordValue = (message.Data[ValueLookup.oo(17)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(4)];

        // A scene is dropped if either of the two bytes equals the looked-up marker value; it is
        // kept only when both differ from it.
        if (firstByte != ValueLookup.oo(25) && secondByte != ValueLookup.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(wordValue, dimLevel, firstByte, secondByte, thByte));
        }

        // Completion is an equality test, so the handoff to ds happens once, on the reply that
        // brings SceneNumber exactly to SceneTotal.
        if (SceneNumber == SceneTotal)
        {
            ds(Scenes, AllConditionsMet);
        }
    }

    private void ReadScriptScene(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(15), ConvertResponseValues_AndBuildScriptScenePageCollection, node);
    }

    private void ReadScriptCases(NetworkNode node)
    {
        // The lambda captures node because HandleScriptCaseResponse needs it to queue follow-up
        // reads, while the read callback receives only the message.
        ReadMemoryBank((ushort)ValueLookup.oo(8), (byte)ValueLookup.oo(15), (byte)ValueLookup.oo(0), message => HandleScriptCaseResponse(message, node), node);
    }
}
