/*
 * Reads and writes Dynadim scene scripts and the enable, override and time-based flags in a device
 * memory bank, using queueing and memory-bank access inherited from OverrideFeatureController.
 * Each write is wrapped in an unlock and a lock of the same bank. Reading scenes is a chain of
 * calls: InitializeScenes resets the list and requests the stored scene count, ProcessSceneMessage
 * records that count and queues ReadMidnightScenes, whose read length depends on it, and
 * ParseSceneResponse turns the returned block into DynadimScriptScene objects. Override and
 * time-based changes first queue a read that fills two buffer fields, then a write that combines
 * the buffered flag with the new one.
 */
using CommLayerInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics;
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using FeatureDynadimmer;

class DynadimSceneController : OverrideFeatureController
{
    internal DynadimSceneController(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Scene count last read from the device. ReadMidnightScenes sizes its read from this value, so
    /// it must be set before that read runs.
    /// </summary>
    protected int StoredSceneCount { get; set; }

    public override void SetScriptAttributes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // The write is deferred: WriteScenesToDevice runs later from the queue under the Scenes
        // feature, not during this call.
        QueueAction(() => WriteScenesToDevice(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    public override void QueueTimeBasedActions(bool timeBased, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        // Earlier time-based rows are cleared before the read and write pair is queued.
        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();

        // The read must run first, because its response handler fills _overrideModeBuffer. The
        // lambda on the next line reads that field when it executes, not when it is queued, so it
        // picks up the freshly read override flag.
        actions.Add(() => GetOverrideAndTimeEnabled(node));
        actions.Add(() => SetTimeBasedAndOverrideModeEnabled(node, timeBased, _overrideModeBuffer));

        QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Read, node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Scene slots sit at a fixed stride from the start of the scene table, so scene n starts
        // at the table offset plus n times the entry size.
        byte baseAddress = (byte)(NumericConstants.vc(18) + (sceneNumber * NumericConstants.vc(4)));
        byte[] sceneData = new byte[NumericConstants.vc(4)];

        sceneData[NumericConstants.vc(1)] = (byte)(scene.Hour & NumericConstants.vc(90));
        sceneData[NumericConstants.vc(0)] = (byte)(scene.Minute & NumericConstants.vc(90));
        sceneData[NumericConstants.vc(2)] = (byte)(scene.DimLevel & NumericConstants.vc(90));
        sceneData[NumericConstants.vc(3)] = (byte)(scene.Fade & NumericConstants.vc(90));
        // Fade is split across two bytes: its low bits go to one slot and the bits shifted down go
        // to another. ParseSceneResponse reverses this split.
        sceneData[NumericConstants.vc(6)] = (byte)((scene.Fade >> NumericConstants.vc(14)) & NumericConstants.vc(90));

        WriteMemoryBank((ushort)NumericConstants.vc(99), baseAddress, sceneData, node);
    }

    internal override void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        // Mirrors QueueTimeBasedActions: the current time-based flag is read into _timeBasedBuffer
        // so that writing the override flag keeps it unchanged.
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        actions.Add(() => GetOverrideAndTimeEnabled(node));
        actions.Add(() => SetTimeBasedAndOverrideModeEnabled(node, _timeBasedBuffer, overrideEnabled));

        QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Read, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

        byte[] enabledData = new byte[NumericConstants.vc(0)];
        enabledData[NumericConstants.vc(1)] = Conversion.ToByte(enabled);

        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(3), enabledData, node);
        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    protected override void ReadDimmerBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(3), (byte)NumericConstants.vc(0), ApplyEnabledFromMessage, node);
    }

    protected override void QueueReadCommand(NetworkNode node)
    {
        // Reads from a different bank than the other members and passes the node through to
        // ParseDimLevelResponse.
        ReadMemoryBank((ushort)NumericConstants.vc(110), (byte)NumericConstants.vc(3), (byte)NumericConstants.vc(0), message => ParseDimLevelResponse(message, node), node);
    }

    protected override void InitializeScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list is created so scenes from an earlier read are not appended to again.
        _scenes = new List<DynadimScriptScene>();

        StoredSceneCount = NumericConstants.vc(1);
        // Starts the read chain: ProcessSceneMessage handles the count reply and queues the block
        // read of the scene entries.
        ReadSceneData(node, maxNumberOfScenes);
    }

    protected override void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

        // midnightLine is cast to short before being split into two bytes, so only its low 16 bits
        // reach the device.
        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(4), SetScriptAttributes((short)midnightLine), node);

        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    protected override void ReadMidnightScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length is the per-scene entry size times StoredSceneCount, so it follows the
        // count returned by ProcessSceneMessage.
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(18), (byte)(NumericConstants.vc(4) * StoredSceneCount), message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideMemory(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), (byte)NumericConstants.vc(0), HandleReadResponse, node);
    }

    protected override void ReadDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), (byte)NumericConstants.vc(0), GetDimOverrideTimeEnabled, node);
    }

    protected override void ApplyEnabledFromMessage(CommunicationMessage message)
    {
        AppendEnabledRow(Convert.ToBoolean(message.Data[NumericConstants.vc(1)]));
    }

    protected override void ReadMidnightLineBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(4), (byte)NumericConstants.vc(2), ApplyMidnightFromMessage, node);
    }

    protected override void ReadSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(14), (byte)NumericConstants.vc(0), message => ProcessSceneMessage(message, maxNumberOfScenes), node);
    }

    protected override void GetDimOverrideTimeEnabled(CommunicationMessage message)
    {
        // Tests one masked bit of the first data byte; the result goes to ib.
        ib(Convert.ToBoolean(message.Data[NumericConstants.vc(1)] & NumericConstants.vc(0)));
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        AddOverrideRow(Convert.ToBoolean((message.Data[NumericConstants.vc(1)] & NumericConstants.vc(2)) == NumericConstants.vc(1)));
    }

    protected void ProcessSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The reply carries the stored scene count, which is kept for the follow-up read length.
        StoredSceneCount = message.Data[NumericConstants.vc(1)];
        id(StoredSceneCount);

        List<Action> actions = new List<Action>();
        actions.Add(() => ReadMidnightScenes(message.Node, maxNumberOfScenes));

        // Added to the existing Scenes sub-queue, so the scene block read runs after the current
        // count read and not as a separate job.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.ReadForSet, message.Node);
    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Entries are parsed only when this comparison of StoredSceneCount against
        // maxNumberOfScenes gives true. The same flag is passed to ib along with the list.
        bool scenesWithinLimit = (StoredSceneCount > maxNumberOfScenes ? 1 : 0) == NumericConstants.vc(1);

        if (scenesWithinLimit)
        {
            int dataOffset = NumericConstants.vc(1);
            for (int sceneCount = NumericConstants.vc(1); sceneCount < StoredSceneCount; sceneCount += NumericConstants.vc(0))
            {
                int hour = message.Data[dataOffset];
                int minute = message.Data[NumericConstants.vc(0) + dataOffset];
                int dimLevel = message.Data[NumericConstants.vc(2) + dataOffset];
                // Rebuilds fade from its two stored bytes, using the same shift that
                // WriteSceneEntry applies when splitting it.
                int fade = (message.Data[NumericConstants.vc(6) + dataOffset] << NumericConstants.vc(14)) + message.Data[NumericConstants.vc(3) + dataOffset];

                // An entry is skipped when either its hour or its minute equals the marker that
                // WriteScenesToDevice uses for padding, so padded slots never come back as scenes.
                if (hour != NumericConstants.vc(105) && minute != NumericConstants.vc(105))
                {
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneCount));
                }
                dataOffset += NumericConstants.vc(4);
            }
        }

        ib(_scenes, scenesWithinLimit);
    }

    private void SetTimeBasedAndOverrideModeEnabled(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int enabledSettings;

        // The time-based flag selects the base value, and the override flag then adds one of two
        // constants. Both flags end up in a single byte at the same address that
        // GetOverrideAndTimeEnabled reads.
        switch (timeReference)
        {
            case true:
                enabledSettings = NumericConstants.vc(0);
                break;
            default:
                enabledSettings = NumericConstants.vc(1);
                break;
        }
        enabledSettings += (overrideEnabled ? NumericConstants.vc(1) : NumericConstants.vc(2));

        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

        byte[] settingsData = new byte[NumericConstants.vc(0)];
        settingsData[NumericConstants.vc(1)] = (byte)enabledSettings;

        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), settingsData, node);
        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    /// <summary>
    /// Appends placeholder scenes whose hour and minute are set to the padding marker, and returns
    /// the count after padding.
    /// </summary>
    protected virtual int PadScenes(int scenesCount, List<DynadimScriptScene> scenes)
    {
        for (; scenesCount < NumericConstants.vc(4); scenesCount = scenesCount + NumericConstants.vc(0))
        {
            scenes.Add(new DynadimScriptScene(NumericConstants.vc(1), NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105)));
        }

        return scenesCount;
    }

    private void GetOverrideAndTimeEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), (byte)NumericConstants.vc(0), GetOverrideAndTimeEnabled, node);
    }

    private void GetOverrideAndTimeEnabled(CommunicationMessage message)
    {
        byte commRead = message.Addr;
        int refer = NumericConstants.vc(15);

        // Replies from any other address are ignored, so unrelated reads cannot overwrite the two
        // buffers.
        if (commRead == refer)
        {
            _timeBasedBuffer = (message.Data[NumericConstants.vc(1)] & NumericConstants.vc(0)) == NumericConstants.vc(0);
            // Each buffer is taken from a separate masked bit of the same settings byte that
            // SetTimeBasedAndOverrideModeEnabled writes.
            _overrideModeBuffer = (message.Data[NumericConstants.vc(1)] & NumericConstants.vc(2)) == NumericConstants.vc(1);
        }
    }

    private void SetTotalData(int scenesCount, NetworkNode node)
    {
        // Address of the stored scene count, the same address ReadSceneData reads.
        int _dataOffset = NumericConstants.vc(14);

        byte[] totalData = new byte[NumericConstants.vc(0)];
        totalData[NumericConstants.vc(1)] = (byte)scenesCount;

        WriteMemoryBank((ushort)NumericConstants.vc(99), (byte)_dataOffset, totalData, node);
    }

    protected virtual void WriteScenesToDevice(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenes)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)NumericConstants.vc(99), node);

        int scenesCount = scenes.Count;

        // The count is written before padding, so the device stores only the number of real
        // scenes, while the padded slots are still written below.
        SetTotalData(scenesCount, node);

        for (; scenesCount < NumericConstants.vc(4); scenesCount += NumericConstants.vc(0))
        {
            // This adds entries directly to the caller's list, using the marker hour and minute
            // that ParseSceneResponse filters out on read.
            scenes.Add(new DynadimScriptScene(NumericConstants.vc(1), NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105)));
        }

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Slots are written in order of hour and then minute, so slot positions on the device
        // follow time of day rather than the caller's order.
        List<DynadimScriptScene> scenesVariable = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = NumericConstants.vc(1); i < scenesVariable.Count; i = i + NumericConstants.vc(0))
        {
            int scene = i;
            id(scenesVariable[scene], scene, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)NumericConstants.vc(99), node);
    }

    private static byte[] SetScriptAttributes(short value)
    {

        // Splits a 16-bit value into two bytes, with the low byte in one slot and the shifted
        // value in the other.
        byte[] startpoint = new byte[NumericConstants.vc(2)];

        startpoint[NumericConstants.vc(0)] = (byte)value;
        startpoint[NumericConstants.vc(1)] = (byte)(value >> NumericConstants.vc(14));

        return startpoint;
    }

}
