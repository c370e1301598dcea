/*
 * Reads and writes a node's dimmer scene table, mode flags, enabled flag and midnight line by
 * calling the base class's ReadMemoryBank and WriteMemoryBank, bracketing multi-step writes with
 * UnlockMemoryBank and LockMemoryBank. Reading scenes is a chain: InitializeSceneRequest resets
 * _scenes and reads the count, HandleSceneMessage stores it in SceneCount and queues
 * RequestSceneCount, and ReceiveSceneEntry parses that response into _scenes. Mode flags are
 * changed read-modify-write: ReadModeFlags fills _timeBasedBuffer and _overrideModeBuffer, then
 * WriteModeFlags writes both, so changing one flag keeps the other. Public setters only queue
 * actions, which run later.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimmerSceneController : DynadimOverrideFeature
{
    internal DynadimmerSceneController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Set from the device by HandleSceneMessage; RequestSceneCount uses it to size the record read
    /// and ReceiveSceneEntry uses it to bound the parse.
    /// </summary>
    protected int SceneCount
    {
        get { return ih; }
        set { ih = value; }
    }

    public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // WriteScenes runs when the queue reaches it, and it pads the very list passed in with
        // placeholder scenes, so the caller's list grows.
        QueueAction(() => WriteScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, (ReadWriteStatus) ConstantProvider.jz(3), node);
    }

    public override void QueueTimeBasedState(bool timeBased, NetworkNode node)
    {
        List<Action> actions;
        actions = new List<Action>();
        actions.Add(() => ReadModeFlags(node));
        // The lambda reads _overrideModeBuffer when the action runs, not when it is queued, so it
        // picks up whatever OnModeFlagsRead stored.
        actions.Add(() => WriteModeFlags(node, timeBased, _overrideModeBuffer));
        QueueActions(actions, FeatureSet.Dynadim.TimeBased, (ReadWriteStatus) ConstantProvider.jz(3), node);
        // Cached rows for this feature are dropped right after queuing, before the queued read and
        // write have run.
        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
    }

    internal override void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        List<Action> actions;
        actions = new List<Action>();
        actions.Add(() => ReadModeFlags(node));
        // Same read-then-write pattern as QueueTimeBasedState, here keeping the buffered
        // time-based flag and replacing the override flag.
        actions.Add(() => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled));
        QueueActions(actions, FeatureSet.Dynadim.Override, (ReadWriteStatus) ConstantProvider.jz(3), node);
        FeatureData[FeatureSet.Dynadim.Override].Clear();
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene has a fixed-size record whose stride equals the data length, so scene n
        // starts n strides past the first record.
        byte address = (byte) (ConstantProvider.jz(17) + sceneNumber * ConstantProvider.jz(11));
        byte[] data;
        data = new byte[ConstantProvider.jz(11)];
        data[ConstantProvider.jz(0)] = (byte) (scene.Minute & ConstantProvider.jz(86));
        data[ConstantProvider.jz(1)] = (byte) (scene.Hour & ConstantProvider.jz(86));
        data[ConstantProvider.jz(3)] = (byte) (scene.Fade & ConstantProvider.jz(86));
        // Fade is split into a low and a high byte; ReceiveSceneEntry rebuilds it from the same
        // two offsets by shifting the high byte back and adding the low one.
        data[ConstantProvider.jz(4)] = (byte) (scene.Fade >> ConstantProvider.jz(13) & ConstantProvider.jz(86));
        data[ConstantProvider.jz(2)] = (byte) (scene.DimLevel & ConstantProvider.jz(86));
        WriteMemoryBank((ushort) ConstantProvider.jz(94), address, data, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort) ConstantProvider.jz(94), node);
        byte[] data = new byte[ConstantProvider.jz(0)];
        // SetEnabledFromMessage reads this byte back with Convert.ToBoolean, so any nonzero value
        // counts as enabled.
        data[ConstantProvider.jz(1)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(3), data, node);
        LockMemoryBank((ushort) ConstantProvider.jz(94), node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(3), (byte) ConstantProvider.jz(0), SetEnabledFromMessage, node);
    }

    protected override void ReadCommandFromDevice(NetworkNode node)
    {
        // Reads a different bank from the others and passes the node through to
        // HandleSceneReadResponse.
        ReadMemoryBank((ushort) ConstantProvider.jz(105), (byte) ConstantProvider.jz(3), (byte) ConstantProvider.jz(0), m => HandleSceneReadResponse(m, node), node);
    }

    protected override void InitializeSceneRequest(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        RequestSceneEntries(node, maxNumberOfScenes);
        // Set after the count request is issued; HandleSceneMessage overwrites it with the
        // device's value.
        SceneCount = ConstantProvider.jz(1);
    }

    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort) ConstantProvider.jz(94), node);
        // The Int16 cast keeps only the low 16 bits, which ToBytes splits into two bytes;
        // ReadMidnightLineBank reads the same address and length.
        WriteMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(11), ToBytes((Int16)midnightLine), node);
        LockMemoryBank((ushort) ConstantProvider.jz(94), node);
    }

    protected override void RequestSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // Despite the name, this reads the scene records themselves, so SceneCount must already
        // hold the device's count.
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(17), (byte) (ConstantProvider.jz(11) * SceneCount), m => ReceiveSceneEntry(m, maxNumberOfScenes), node);
    }

    protected override void ReadOverride(NetworkNode node)
    {
        // ReadOverride, ReadMinDimBank and ReadModeFlags all read the same mode byte; each handler
        // tests different bits of it.
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(14), (byte) ConstantProvider.jz(0), OnOverrideRead, node);
    }

    protected override void ReadMinDimBank(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(14), (byte) ConstantProvider.jz(0), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void SetEnabledFromMessage(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[ConstantProvider.jz(1)]));
    }

    protected override void ReadMidnightLineBank(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(11), (byte) ConstantProvider.jz(2), ApplyMidnightLineMessage, node);
    }

    protected override void RequestSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(13), (byte) ConstantProvider.jz(0), m => HandleSceneMessage(m, maxNumberOfScenes), node);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        // Tests one bit of the mode byte, the same bit OnModeFlagsRead uses for the time-based
        // flag, and passes the result to fj.
        fj(Convert.ToBoolean(message.Data[ConstantProvider.jz(1)] & ConstantProvider.jz(0)));
    }

    protected override void OnOverrideRead(CommunicationMessage message)
    {
        // Same mask and comparison as the override bit in OnModeFlagsRead.
        AddOverrideRow(Convert.ToBoolean((message.Data[ConstantProvider.jz(1)] & ConstantProvider.jz(2)) == ConstantProvider.jz(1)));
    }

    protected void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        List<Action> actions;
        SceneCount = message.Data[ConstantProvider.jz(1)];
        fl(SceneCount);
        actions = new List<Action>();
        actions.Add(() => RequestSceneCount(message.Node, maxNumberOfScenes));
        // Added to the existing Scenes sub-queue so the record read follows the count read within
        // the same operation.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, (ReadWriteStatus) ConstantProvider.jz(2), message.Node);
    }

    protected override void ReceiveSceneEntry(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Records are parsed only when this comparison of SceneCount against maxNumberOfScenes
        // holds; fj is called with the list and the flag either way.
        bool valid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantProvider.jz(1);
        int start = ConstantProvider.jz(1);
        if (valid)
        {
            for (int i = ConstantProvider.jz(1); i < SceneCount; i += ConstantProvider.jz(0))
            {
                int hour = message.Data[start];
                // A record whose hour or minute equals this marker is skipped; WriteScenes pads
                // with placeholders carrying the same marker in both fields.
                if (hour != ConstantProvider.jz(100))
                {
                    int minute = message.Data[ConstantProvider.jz(0) + start];
                    if (minute != ConstantProvider.jz(100))
                    {
                        int dimLevel = message.Data[ConstantProvider.jz(2) + start];
                        int fadeRate = (message.Data[ConstantProvider.jz(4) + start] << ConstantProvider.jz(13)) + message.Data[ConstantProvider.jz(3) + start];
                        _scenes.Add(new DynadimScriptScene(fadeRate, dimLevel, hour, minute, i));
                    }
                }
                // start advances on every iteration, skipped records included, so scene index i
                // always matches its record position.
                start += ConstantProvider.jz(11);
            }
        }
        fj(_scenes, valid);
    }

    private static byte[] ToBytes(Int16 value)
    {
        byte[] data = new byte[ConstantProvider.jz(2)];
        // The shift gives the high byte and the truncating cast gives the low byte.
        data[ConstantProvider.jz(1)] = (byte) (value >> ConstantProvider.jz(13));
        data[ConstantProvider.jz(0)] = (byte) value;
        return data;
    }

    private void WriteModeFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Each flag picks one of two parts and the sum forms the mode byte; OnModeFlagsRead
        // decodes the same bits.
        int status = timeReference ? ConstantProvider.jz(0) : ConstantProvider.jz(1);
        status += overrideEnabled ? ConstantProvider.jz(1) : ConstantProvider.jz(2);
        UnlockMemoryBank((ushort) ConstantProvider.jz(94), node);
        byte[] data = new byte[ConstantProvider.jz(0)];
        data[ConstantProvider.jz(1)] = (byte) status;
        WriteMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(14), data, node);
        LockMemoryBank((ushort) ConstantProvider.jz(94), node);
    }

    private void ReadModeFlags(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(14), (byte) ConstantProvider.jz(0), OnModeFlagsRead, node);
    }

    private void OnModeFlagsRead(CommunicationMessage message)
    {
        // Responses for any other address are ignored and leave both buffers unchanged.
        if (message.Addr == ConstantProvider.jz(14))
        {
            _timeBasedBuffer = (message.Data[ConstantProvider.jz(1)] & ConstantProvider.jz(0)) == ConstantProvider.jz(0);
            _overrideModeBuffer = (message.Data[ConstantProvider.jz(1)] & ConstantProvider.jz(2)) == ConstantProvider.jz(1);
        }
    }

    private void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ConstantProvider.jz(0)];
        data[ConstantProvider.jz(1)] = (byte) scenesCount;
        WriteMemoryBank((ushort) ConstantProvider.jz(94), (byte) ConstantProvider.jz(13), data, node);
    }

    private void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            // Every scene is checked before the bank is unlocked or anything is written.
            ValidateScene(scene);
        }
        int scenesCount;
        UnlockMemoryBank((ushort) ConstantProvider.jz(94), node);
        scenesCount = scenes.Count;
        // The count written is the real number of scenes, taken before placeholders are added.
        WriteSceneCount(scenesCount, node);
        // Pads the list with marker placeholders up to the table size, so every slot gets
        // rewritten.
        for (; scenesCount < ConstantProvider.jz(11); scenesCount += ConstantProvider.jz(0))
        {
            scenes.Add(new DynadimScriptScene(ConstantProvider.jz(1), ConstantProvider.jz(1), ConstantProvider.jz(100), ConstantProvider.jz(100)));
        }
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        List<DynadimScriptScene> sortedScenes;
        // Sorted by hour, then minute; OrderBy is stable, so scenes with equal times keep their
        // input order.
        sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = ConstantProvider.jz(1); i < sortedScenes.Count; i += ConstantProvider.jz(0))
        {
            int index = i;
            // Each sorted scene goes to fl with its position in the sorted list, which is used as
            // its slot index.
            fl(sortedScenes[index], index, node, maxNumberOfScenes);
        }
        LockMemoryBank((ushort) ConstantProvider.jz(94), node);
    }
}
