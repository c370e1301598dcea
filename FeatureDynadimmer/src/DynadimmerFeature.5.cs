/*
 * Reads and writes a dimmer's schedule settings through the communication layer, using fixed
 * addresses in memory banks chosen by ConstantPool values. Entry points build action lists and
 * hand them to the inherited queue. Queued writes unlock a bank, write to it and lock it again,
 * and queued reads send their replies to handler methods. The time-based and override settings
 * share one mode byte, so each update reads that byte into _timeBasedBuffer and
 * _overrideModeBuffer first and then rewrites both bits. Scenes are read in two steps: first a
 * count byte, then a block whose size depends on SceneCount.
 */
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class DynadimmerFeature : OverrideFeatureDevice {
    internal DynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager){}
    /// <summary>
    /// ApplySceneMessage sets this from the device's count byte, and ReadSceneList uses it to size
    /// its block read, so it must be set before that read runs.
    /// </summary>
    protected int SceneCount {
        get {
            return lb;
        }

        set {
            lb = value;
        }
    }

    /// <summary>
    /// The queued lambda holds the caller's list, and SyncScenes appends padding entries to that
    /// same list when the lambda runs.
    /// </summary>
    public override void __n5af0acca57065538ce20fc86(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {QueueAction(() => SyncScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The read is queued before the write so that HandleModeReply can refresh _overrideModeBuffer.
    /// The write lambda reads that field when it runs, not when it is queued, so the override bit
    /// is kept as the reply left it.
    /// </summary>
    public override void QueueTimeBasedUpdate(bool timeBased, NetworkNode node) {List<Action> actions = default;FeatureData[FeatureSet.Dynadim.TimeBased].Clear();actions = new List<Action>();
        actions.Add(() => ReadModeByte(node));actions.Add(() => WriteModeByte(node, timeBased, _overrideModeBuffer));QueueActions(actions, FeatureSet.Dynadim.TimeBased, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Each scene takes a slot of ConstantPool.vc(4) bytes after base address vc(18). Fade is
    /// stored high byte first, at offset vc(6), with the low byte at vc(3), which matches how
    /// ParseSceneListReply rebuilds it.
    /// </summary>
    public override void WriteSceneCommand(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {byte[] msg = default;byte startAddress = (byte)(ConstantPool.vc(18) + sceneNumber * ConstantPool.vc(4));msg = new byte[ConstantPool.vc(4)];msg[0] = (byte)(scene.Hour & ConstantPool.vc(90));msg[1] = (byte)(scene.Minute & ConstantPool.vc(90));msg[2] = (byte)(scene.DimLevel & ConstantPool.vc(90));msg[ConstantPool.vc(6)] = (byte)(scene.Fade >> 8 & ConstantPool.vc(90));msg[ConstantPool.vc(3)] = (byte)(scene.Fade & ConstantPool.vc(90));WriteMemoryBank((ushort)ConstantPool.vc(99), startAddress, msg, node);
    }

    /// <summary>
    /// This mirrors QueueTimeBasedUpdate: the current time-based bit from _timeBasedBuffer is
    /// written back unchanged next to the new override bit.
    /// </summary>
    internal override void WriteOverride(bool overrideEnabled, NetworkNode node) {List<Action> actions = default;FeatureData[FeatureSet.Dynadim.Override].Clear();actions = new List<Action>();
        actions.Add(() => ReadModeByte(node));actions.Add(() => WriteModeByte(node, _timeBasedBuffer, overrideEnabled));QueueActions(actions, FeatureSet.Dynadim.Override, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node) {UnlockMemoryBank((ushort)ConstantPool.vc(99), node);WriteMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(3), new byte[] { Conversion.ToByte(enabled) }, node);LockMemoryBank((ushort)ConstantPool.vc(99), node);
    }

    protected override void ReadEnabledState(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(3), 1, HandleEnabledReply, node);
    }

    protected override void ReadScheduleState(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(110), (byte)ConstantPool.vc(3), 1, message => HandleScheduleReply(message, node), node);
    }

    protected override void InitializeSceneCount(NetworkNode node, int maxNumberOfScenes) {_scenes = new List<FeatureDynadimmer.DynadimScriptScene>();SceneCount = 0;ReadSceneBank(node, maxNumberOfScenes);
    }

    /// <summary>
    /// midnightLine is written low byte first (see ToBytes) to the same two bytes that
    /// ReadMinimumLevel reads.
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node) {UnlockMemoryBank((ushort)ConstantPool.vc(99), node);WriteMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(4), ToBytes((short)midnightLine), node);LockMemoryBank((ushort)ConstantPool.vc(99), node);
    }

    protected override void ReadSceneList(NetworkNode node, int maxNumberOfScenes) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(18), (byte)(ConstantPool.vc(4) * SceneCount), message => ParseSceneListReply(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(15), 1, OnOverrideReadResponse, node);
    }

    /// <summary>
    /// Reads the same mode-byte address as ReadOverrideBank, and its handler takes bit 0 instead of
    /// bit 1.
    /// </summary>
    protected override void ReadEnabledFlag(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(15), 1, __nbc07fdc0d074166add6118ab, node);
    }

    protected override void HandleEnabledReply(CommLayerInterface.CommunicationMessage message) {AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ReadMinimumLevel(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(4), 2, HandleMinimumLevelReply, node);
    }

    protected override void ReadSceneBank(NetworkNode node, int maxNumberOfScenes) {ReadMemoryBank((ushort)ConstantPool.vc(99), 8, 1, message => ApplySceneMessage(message, maxNumberOfScenes), node);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message) {ib(Convert.ToBoolean(message.Data[0] & 1));
    }

    /// <summary>
    /// A cleared bit 1 means override is on, the inverse of how WriteModeByte encodes it.
    /// </summary>
    protected override void OnOverrideReadResponse(CommLayerInterface.CommunicationMessage message) {AddOverrideRow(Convert.ToBoolean((message.Data[0] & 2) == 0));
    }

    /// <summary>
    /// ReadSceneList is queued only after the count arrives, and into the existing Scenes read
    /// sub-queue, because its read length depends on SceneCount.
    /// </summary>
    protected void ApplySceneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes) {List<Action> actions = default;SceneCount = message.Data[0];id(SceneCount);
        actions = new List<Action>();
        actions.Add(() => ReadSceneList(message.Node, maxNumberOfScenes));QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, CommLayerInterface.ReadWriteStatus.Read, message.Node);
    }

    /// <summary>
    /// If SceneCount is greater than maxNumberOfScenes, nothing is parsed and flag is passed as
    /// false. A slot whose hour or minute equals ConstantPool.vc(105) is skipped, which drops the
    /// padding entries that SyncScenes writes, while i still gives each kept scene its slot number.
    /// </summary>
    protected override void ParseSceneListReply(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes) {int hour = default, minute = default, fade = default, dim = default;bool flag = SceneCount <= maxNumberOfScenes;int startIndex = 0;if (flag) {for (int i = 0; i < SceneCount; i += 1) {hour = message.Data[startIndex];minute = message.Data[1 + startIndex];dim = message.Data[2 + startIndex];fade = (message.Data[ConstantPool.vc(6) + startIndex] << 8) + message.Data[ConstantPool.vc(3) + startIndex];if (hour != ConstantPool.vc(105) && minute != ConstantPool.vc(105)) {_scenes.Add(new FeatureDynadimmer.DynadimScriptScene(fade, dim, hour, minute, i));}startIndex += ConstantPool.vc(4);}}ib(_scenes, flag);
    }

    /// <summary>
    /// Little-endian: 300 gives { 0x2C, 0x01 } and -1 gives { 0xFF, 0xFF }.
    /// </summary>
    private static byte[] ToBytes(short value) {byte[] bytes = default;bytes = new byte[2];bytes[0] = (byte)value;bytes[1] = (byte)(value >> 8);return bytes;
    }

    /// <summary>
    /// Bit 0 holds the time reference, and bit 1 is set when override is off. For example,
    /// time-based with override on gives 1, and neither gives 2.
    /// </summary>
    private void WriteModeByte(NetworkNode node, bool timeReference = false, bool overrideEnabled = false) {int modeValue = ((timeReference) ? (1) : (0)) + ((overrideEnabled) ? (0) : (2));UnlockMemoryBank((ushort)ConstantPool.vc(99), node);WriteMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(15), new byte[] { (byte)modeValue }, node);LockMemoryBank((ushort)ConstantPool.vc(99), node);
    }

    private void ReadModeByte(NetworkNode node) {ReadMemoryBank((ushort)ConstantPool.vc(99), (byte)ConstantPool.vc(15), 1, HandleModeReply, node);
    }

    /// <summary>
    /// Only a reply from the mode-byte address updates the buffers; any other reply leaves them as
    /// they were.
    /// </summary>
    private void HandleModeReply(CommLayerInterface.CommunicationMessage message) {if (message.Addr == ConstantPool.vc(15)) {_timeBasedBuffer = (message.Data[0] & 1) == 1;_overrideModeBuffer = (message.Data[0] & 2) == 0;}
    }

    /// <summary>
    /// Does no unlock or lock of its own, so it relies on SyncScenes having unlocked the bank
    /// already.
    /// </summary>
    private void WriteSceneCount(int scenesCount, NetworkNode node) {WriteMemoryBank((ushort)ConstantPool.vc(99), 8, new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// Every scene passes through ValidateScene before the bank is unlocked. The count written is
    /// the caller's count before padding, so scenes at 18:00 and 06:30 write 2 and then get padding
    /// up to ConstantPool.vc(4) entries.
    /// </summary>
    protected virtual void SyncScenes(List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {int startingIndex = default;foreach (FeatureDynadimmer.DynadimScriptScene sceneToSave in scenes) {ValidateScene(sceneToSave);}UnlockMemoryBank((ushort)ConstantPool.vc(99), node);startingIndex = scenes.Count;WriteSceneCount(startingIndex, node);
        // OrderBy is stable, so scenes with the same hour and minute keep their input order. In
        // the example, 06:30 becomes index 0 and 18:00 becomes index 1.
        for (; startingIndex < ConstantPool.vc(4); startingIndex += 1) {scenes.Add(new FeatureDynadimmer.DynadimScriptScene(0, ConstantPool.vc(86), ConstantPool.vc(105), ConstantPool.vc(105)));}FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();List<FeatureDynadimmer.DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();for (int i = 0; i < sortedScenes.Count; i += 1) {int index = i;id(sortedScenes[index], index, node, maxNumberOfScenes);}LockMemoryBank((ushort)ConstantPool.vc(99), node);
    }

    /// <summary>
    /// Pads the list up to ConstantPool.vc(4) entries and returns the new count. A count already at
    /// or above that limit comes back unchanged.
    /// </summary>
    protected virtual int AppendScenes(int scenesCount, List<FeatureDynadimmer.DynadimScriptScene> scenes) {while (scenesCount < ConstantPool.vc(4)) {scenes.Add(new FeatureDynadimmer.DynadimScriptScene(0, ConstantPool.vc(86), ConstantPool.vc(105), ConstantPool.vc(105)));scenesCount += 1;}return scenesCount;
    }
}
