/*
 * Reads and writes a node's dimming schedule, its enabled, time-based and override flags and its
 * midnight line through the base controller's memory-bank read, write, unlock and lock calls.
 * Reads are asynchronous: each one passes a callback that parses the reply and hands the result
 * on. Loading scenes is a chain: LoadScenes resets the list and count, the count reply stores
 * SceneCount and queues the scene-data read, and ParseSceneData decodes one slot per scene. The
 * time-based and override settings share one flag byte, so each write of either one first queues a
 * read of that byte into buffer fields, then a write that merges the new value with the buffered
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;

using FeatureDynadimmer;

using FeatureGenerics;

using NetworkLayout;

using Utility;

internal class DynadimmerSceneSync : DynadimOverrideController
{
    internal DynadimmerSceneSync(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Number of scenes the node reported. It also sets the byte length of the scene-data read
    /// (slot size times this count), so the count reply must set it before ReadSceneData runs.
    /// </summary>
    protected int SceneCount
    {
        get
        {
            return lb;
        }

        set
        {
            lb = value;
        }
    }

    /// <summary>
    /// Defers the whole write to the node's Scenes queue, so it runs in order with that node's
    /// other queued work. The caller's list is later padded in place by WriteSortedScenes.
    /// </summary>
    public override void WriteScenes(
        List<DynadimScriptScene> scenes,
        NetworkNode node,
        int maxNumberOfScenes)
    {
        base.QueueAction(
            () => WriteSortedScenes(scenes, node, maxNumberOfScenes),
            FeatureSet.Dynadim.Scenes,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Clears cached time-based rows, then queues the flag read ahead of the write. The write
    /// lambda reads _overrideModeBuffer when it runs, not when it is queued, so it sees the node's
    /// current override flag and keeps it.
    /// </summary>
    public override void QueueTimeBasedWrite(
        bool timeBased,
        NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dynadim.TimeBased].Clear();

        List<Action> actions = new List<Action>();
        actions.Add(() => ReadTimeAndOverrideFlags(node));
        actions.Add(() => WriteTimeBasedFlags(node, timeBased, _overrideModeBuffer));

        base.QueueActions(
            actions,
            FeatureSet.Dynadim.TimeBased,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Each scene has a fixed-size slot at the scene-area start plus sceneNumber times the slot
    /// size. The sum is cast to a byte, so large scene numbers wrap around. Unlike the other
    /// writes, this method does not unlock or lock the bank itself.
    /// </summary>
    public override void WriteSceneToMemory(
        DynadimScriptScene scene,
        int sceneNumber,
        NetworkNode node,
        int maxNumberOfScenes)
    {
        byte address = (byte)(ConstantLookup.vc(18) + sceneNumber * ConstantLookup.vc(4));

        byte[] data = new byte[ConstantLookup.vc(4)];
        data[ConstantLookup.vc(1)] = (byte)(scene.Hour & ConstantLookup.vc(90));
        data[ConstantLookup.vc(0)] = (byte)(scene.Minute & ConstantLookup.vc(90));
        data[ConstantLookup.vc(2)] = (byte)(scene.DimLevel & ConstantLookup.vc(90));
        // Fade takes two bytes: the shifted, masked upper part here and the masked lower part
        // below. ParseSceneData rebuilds it with the same shift.
        data[ConstantLookup.vc(6)] = (byte)(scene.Fade >> ConstantLookup.vc(14) & ConstantLookup.vc(90));
        data[ConstantLookup.vc(3)] = (byte)(scene.Fade & ConstantLookup.vc(90));

        base.WriteMemoryBank((ushort)ConstantLookup.vc(99), address, data, node);
    }

    /// <summary>
    /// Mirrors QueueTimeBasedWrite. The flag read runs first, so _timeBasedBuffer holds the node's
    /// current time-based setting when the write merges it with the new override value.
    /// </summary>
    internal override void WriteOverrideState(
        bool overrideEnabled,
        NetworkNode node)
    {
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();

        List<Action> actions = new List<Action>();
        actions.Add(() => ReadTimeAndOverrideFlags(node));
        actions.Add(() => WriteTimeBasedFlags(node, _timeBasedBuffer, overrideEnabled));

        base.QueueActions(
            actions,
            FeatureSet.Dynadim.Override,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// The write happens only between unlocking and relocking the bank, the same pattern used by
    /// the other bank writes here.
    /// </summary>
    protected override void WriteEnabledState(
        bool enabled,
        NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantLookup.vc(99), node);

        byte[] data = new byte[ConstantLookup.vc(0)];
        data[ConstantLookup.vc(1)] = Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(3), data, node);

        base.LockMemoryBank((ushort)ConstantLookup.vc(99), node);
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(3),
            (byte)ConstantLookup.vc(0),
            HandleEnabledReply,
            node);
    }

    /// <summary>
    /// Reads from a different bank than the other calls. The node is captured in the callback
    /// because HandleMinDimLevelReply needs it.
    /// </summary>
    protected override void ReadMinDimLevel(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(110),
            (byte)ConstantLookup.vc(3),
            (byte)ConstantLookup.vc(0),
            message => HandleMinDimLevelReply(message, node),
            node);
    }

    /// <summary>
    /// Starts the load chain with an empty list and a reset count, so scenes from an earlier load
    /// are dropped. The data itself arrives later through HandleSceneMessage and ParseSceneData.
    /// </summary>
    protected override void LoadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        SceneCount = ConstantLookup.vc(1);
        ReadSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// The value is narrowed to a short and split into two bytes by GetShortBytes. ReadMidnightLine
    /// reads the same address.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantLookup.vc(99), node);
        base.WriteMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(4),
            GetShortBytes((short)midnightLine),
            node);
        base.LockMemoryBank((ushort)ConstantLookup.vc(99), node);
    }

    /// <summary>
    /// The read length is the slot size times SceneCount, cast to a byte.
    /// </summary>
    protected override void ReadSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(18),
            (byte)(ConstantLookup.vc(4) * SceneCount),
            message => ParseSceneData(message, maxNumberOfScenes),
            node);
    }

    /// <summary>
    /// Reads the same flag byte as ReadSceneFlag and ReadTimeAndOverrideFlags; only the reply
    /// handler differs.
    /// </summary>
    protected override void ReadOverrideMemory(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(15),
            (byte)ConstantLookup.vc(0),
            OnOverrideReadCompleted,
            node);
    }

    protected override void ReadSceneFlag(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(15),
            (byte)ConstantLookup.vc(0),
            HandleSceneFlagReply,
            node);
    }

    protected override void HandleEnabledReply(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[ConstantLookup.vc(1)]));
    }

    protected override void ReadMidnightLine(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(4),
            (byte)ConstantLookup.vc(2),
            HandleMidnightLineReply,
            node);
    }

    protected override void ReadSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(14),
            (byte)ConstantLookup.vc(0),
            message => HandleSceneMessage(message, maxNumberOfScenes),
            node);
    }

    protected override void HandleSceneFlagReply(CommunicationMessage message)
    {
        ib(Convert.ToBoolean(message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(0)));
    }

    /// <summary>
    /// Masks the override bit out of the shared flag byte, the same test HandleTimeAndOverrideFlags
    /// uses.
    /// </summary>
    protected override void OnOverrideReadCompleted(CommunicationMessage message)
    {
        StoreOverrideValue(
            Convert.ToBoolean((message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(2)) == ConstantLookup.vc(1)));
    }

    /// <summary>
    /// Takes the count from the reply, then adds the data read to the existing Scenes sub-queue.
    /// That keeps the read inside the same load rather than starting a separate queued operation.
    /// </summary>
    protected void HandleSceneMessage(
        CommunicationMessage message,
        int maxNumberOfScenes)
    {
        SceneCount = message.Data[ConstantLookup.vc(1)];
        id(SceneCount);

        List<Action> actions = new List<Action>();
        actions.Add(() => ReadSceneData(message.Node, maxNumberOfScenes));

        base.QueueActionsToExistingSubQueue(
            actions,
            FeatureSet.Dynadim.Scenes,
            ReadWriteStatus.Read,
            message.Node);
    }

    /// <summary>
    /// Decodes consecutive fixed-size slots, moving offset by one slot per scene. A slot becomes a
    /// scene, numbered by its slot index, only when both its hour and minute differ from the marker
    /// value that WriteSortedScenes pads with. Slots are decoded only when countAccepted holds, and
    /// the list and that flag are passed on even when nothing was parsed.
    /// </summary>
    protected override void ParseSceneData(CommunicationMessage message, int maxNumberOfScenes)
    {
        bool countAccepted = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantLookup.vc(1);
        int offset = ConstantLookup.vc(1);

        if (countAccepted)
        {
            for (int index = ConstantLookup.vc(1); index < SceneCount; index += ConstantLookup.vc(0))
            {
                int hour = message.Data[offset];
                int minute = message.Data[ConstantLookup.vc(0) + offset];
                int dimLevel = message.Data[ConstantLookup.vc(2) + offset];
                // Reverses the split in WriteSceneToMemory: the upper byte is shifted back and
                // added to the lower byte.
                int fade = (message.Data[ConstantLookup.vc(6) + offset] << ConstantLookup.vc(14))
                           + message.Data[ConstantLookup.vc(3) + offset];

                if (hour != ConstantLookup.vc(105) && minute != ConstantLookup.vc(105))
                {
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));
                }

                offset += ConstantLookup.vc(4);
            }
        }

        ib(_scenes, countAccepted);
    }

    /// <summary>
    /// Splits the value into its shifted upper byte and its low byte, the layout ReadMidnightLine
    /// reads back.
    /// </summary>
    private static byte[] GetShortBytes(short value)
    {
        byte[] bytes = new byte[ConstantLookup.vc(2)];
        bytes[ConstantLookup.vc(1)] = (byte)(value >> ConstantLookup.vc(14));
        bytes[ConstantLookup.vc(0)] = (byte)value;
        return bytes;
    }

    /// <summary>
    /// Builds the shared flag byte as the sum of one term chosen by timeReference and one chosen by
    /// overrideEnabled. Both settings are therefore always written together, and callers pass the
    /// buffered value for the one they are not changing.
    /// </summary>
    private void WriteTimeBasedFlags(
        NetworkNode node,
        bool timeReference = false,
        bool overrideEnabled = false)
    {
        int flags = timeReference ? ConstantLookup.vc(0) : ConstantLookup.vc(1);
        flags = flags + (overrideEnabled ? ConstantLookup.vc(1) : ConstantLookup.vc(2));

        base.UnlockMemoryBank((ushort)ConstantLookup.vc(99), node);

        byte[] data = new byte[ConstantLookup.vc(0)];
        data[ConstantLookup.vc(1)] = (byte)flags;
        base.WriteMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(15), data, node);

        base.LockMemoryBank((ushort)ConstantLookup.vc(99), node);
    }

    private void ReadTimeAndOverrideFlags(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)ConstantLookup.vc(99),
            (byte)ConstantLookup.vc(15),
            (byte)ConstantLookup.vc(0),
            HandleTimeAndOverrideFlags,
            node);
    }

    /// <summary>
    /// The buffers change only when the reply comes from the flag address. Otherwise they keep
    /// their earlier values, which the queued write then uses.
    /// </summary>
    private void HandleTimeAndOverrideFlags(CommunicationMessage message)
    {
        if (message.Addr == ConstantLookup.vc(15))
        {
            _timeBasedBuffer
                = (message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(0)) == ConstantLookup.vc(0);

            _overrideModeBuffer
                = (message.Data[ConstantLookup.vc(1)] & ConstantLookup.vc(2)) == ConstantLookup.vc(1);
        }
    }

    /// <summary>
    /// Does not unlock or lock the bank itself; WriteSortedScenes calls it between its own unlock
    /// and lock.
    /// </summary>
    private void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ConstantLookup.vc(0)];
        data[ConstantLookup.vc(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)ConstantLookup.vc(99), (byte)ConstantLookup.vc(14), data, node);
    }

    /// <summary>
    /// Validates every scene before touching the node, then unlocks the bank and writes the count.
    /// It pads the list, clears cached scene rows, writes the scenes sorted by hour then minute,
    /// and locks the bank. Padding entries carry marker hour and minute values and are sorted by
    /// them like any other scene.
    /// </summary>
    protected virtual void WriteSortedScenes(
        List<DynadimScriptScene> scenes,
        NetworkNode node,
        int maxNumberOfScenes)
    {
        foreach (DynadimScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }

        base.UnlockMemoryBank((ushort)ConstantLookup.vc(99), node);

        int number = scenes.Count;
        this.WriteSceneCount(number, node);

        // The count was written before this loop, so the padded entries are not included in it.
        // The loop pads the caller's own list, not a copy.
        for (; number < ConstantLookup.vc(4); number += ConstantLookup.vc(0))
        {
            scenes.Add(new DynadimScriptScene(
                ConstantLookup.vc(1),
                ConstantLookup.vc(1),
                ConstantLookup.vc(105),
                ConstantLookup.vc(105)));
        }

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        List<DynadimScriptScene> sortedScenes =
            scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute)
                .ToList();

        for (int i = ConstantLookup.vc(1); i < sortedScenes.Count; i += ConstantLookup.vc(0))
        {
            int sceneNumber = i;
            id(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
        }

        base.LockMemoryBank((ushort)ConstantLookup.vc(99), node);
    }

    /// <summary>
    /// Adds the same marker scenes as the loop in WriteSortedScenes and returns the new count. It
    /// adds nothing when scenesCount already reaches the slot total.
    /// </summary>
    protected virtual int PadScenesToCount(
        int scenesCount,
        List<DynadimScriptScene> scenes)
    {
        while (scenesCount < ConstantLookup.vc(4))
        {
            scenes.Add(new DynadimScriptScene(
                ConstantLookup.vc(1),
                ConstantLookup.vc(1),
                ConstantLookup.vc(105),
                ConstantLookup.vc(105)));
            scenesCount = scenesCount + ConstantLookup.vc(0);
        }

        return scenesCount;
    }
}
