/*
 * Drives a dimmer's schedule settings on a network node through memory-bank reads and writes
 * issued by the base class. Writes are wrapped in UnlockMemoryBank and LockMemoryBank calls, and
 * reads answer later through callbacks that decode the returned message bytes. Mode changes are
 * read-modify-write: a queued read of the mode-flag byte refreshes two buffered flags, then a
 * queued write combines the kept flag with the new one. Loading scenes is a chain in which a first
 * read stores SceneCount, which then sizes a second read whose records are parsed into _scenes.
 * Writing scenes stores the count, pads the list with placeholders, sorts it by time and emits
 * each entry.
 */
using System.Linq;

internal class DynadimmerFeature : DynadimOverrideFeature {
    /// <summary>
    /// Last time-based and override flags decoded by OnModeFlagsRead, so a write that changes one
    /// flag keeps the other as the device last reported it.
    /// </summary>
    protected bool _timeBasedBuffer = false;
    protected bool _overrideModeBuffer = false;
    /// <summary>
    /// Starts at -1 until a scene-count read or InitializeScenes sets it.
    /// </summary>
    protected int _scenesBuffer = -1;

    internal DynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager) {

    }

    protected int SceneCount {
        get { return _scenesBuffer; }
        set { _scenesBuffer = value; }
    }

    public override void __n5af0acca57065538ce20fc86(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Defers the whole scene write to the base queue under the Scenes feature set, so it runs
        // in queue order with the node's other actions.
        base.QueueAction(() => WriteSortedScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantTable.vc(3), node);
    }

    public override void QueueTimeBasedActions(bool timeBased, NetworkLayout.NetworkNode node) {
        // Drops earlier TimeBased results before the new read and write are queued.
        base.FeatureData[Utility.FeatureSet.Dynadim.TimeBased].Clear();
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(() => ReadModeFlags(node));
        // The lambda reads _overrideModeBuffer when it runs, not when it is queued, so it sees
        // whatever the preceding read stored.
        actions.Add(() => WriteModeFlags(node, timeBased, _overrideModeBuffer));
        base.QueueActions(actions, Utility.FeatureSet.Dynadim.TimeBased, (CommLayerInterface.ReadWriteStatus)ConstantTable.vc(3), node);
    }

    public override void WriteSceneEntry(FeatureDynadimmer.DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Each scene takes a fixed-size slot, so its address is the table's base address plus
        // sceneNumber times the slot size.
        byte sceneAddr = (byte)(ConstantTable.vc(18) + sceneNumber * ConstantTable.vc(4));
        byte[] data = new byte[ConstantTable.vc(4)];
        data[ConstantTable.vc(1)] = (byte)(scene.Hour & ConstantTable.vc(90));
        data[ConstantTable.vc(0)] = (byte)(scene.Minute & ConstantTable.vc(90));
        data[ConstantTable.vc(2)] = (byte)(scene.DimLevel & ConstantTable.vc(90));
        // Fade spans two bytes: this shift keeps its high part and the next line its low part, the
        // same split ParseSceneRecords reverses.
        data[ConstantTable.vc(6)] = (byte)(scene.Fade >> ConstantTable.vc(14) & ConstantTable.vc(90));
        data[ConstantTable.vc(3)] = (byte)(scene.Fade & ConstantTable.vc(90));
        // Performs no unlock or lock of its own, unlike WriteEnabledCommand.
        base.WriteMemoryBank((ushort)ConstantTable.vc(99), sceneAddr, data, node);
    }

    internal override void ApplyOverride(bool overrideEnabled, NetworkLayout.NetworkNode node) {
        base.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(() => ReadModeFlags(node));
        // Mirror of QueueTimeBasedActions: the time-based flag comes from the buffer refreshed by
        // the read queued just before.
        actions.Add(() => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled));
        base.QueueActions(actions, Utility.FeatureSet.Dynadim.Override, (CommLayerInterface.ReadWriteStatus)ConstantTable.vc(3), node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node) {
        // The write is wrapped in unlock and lock, and the bank is locked again afterwards.
        base.UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
        byte[] data = new byte[ConstantTable.vc(0)];
        data[ConstantTable.vc(1)] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(3), data, node);
        base.LockMemoryBank((ushort)ConstantTable.vc(99), node);
    }

    protected override void ReadEnabledBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(3), (byte)ConstantTable.vc(0), ApplyEnabledMessage, node);
    }

    protected override void ReadSceneCommand(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.vc(110), (byte)ConstantTable.vc(3), (byte)ConstantTable.vc(0), delegate(CommLayerInterface.CommunicationMessage message) { HandleReadStatus(message, node); }, node);
    }

    protected override void InitializeScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Resets the parsed list so scenes from an earlier load are not kept.
        _scenes = new System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene>();
        SceneCount = ConstantTable.vc(1);
        // Starts the load chain: the callback stores the count, then queues the read that fetches
        // the records.
        ReadSceneBanks(node, maxNumberOfScenes);
    }

    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
        // The midnight line is written as the two bytes produced by EncodeMidnightLine.
        base.WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(4), EncodeMidnightLine((short)midnightLine), node);
        base.LockMemoryBank((ushort)ConstantTable.vc(99), node);
    }

    protected override void ReadSceneCountBank(NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Read length is the per-scene slot size times SceneCount, so it depends on
        // ProcessSceneMessage having stored the count first.
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(18), (byte)(ConstantTable.vc(4) * SceneCount), delegate(CommLayerInterface.CommunicationMessage message) { ParseSceneRecords(message, maxNumberOfScenes); }, node);
    }

    protected override void RequestOverrideRead(NetworkLayout.NetworkNode node) {
        // Reads the same mode-flag address as ReadModeFlags and ReadEnabledFlagBank, each with its
        // own decoder.
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), OnOverrideRead, node);
    }

    protected override void ReadEnabledFlagBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ApplyEnabledMessage(CommLayerInterface.CommunicationMessage message) {
        AddEnabledRow(System.Convert.ToBoolean(message.Data[ConstantTable.vc(1)]));
    }

    protected override void ReadMidnightLine(NetworkLayout.NetworkNode node) {
        // Reads back the address that the midnight-line write fills.
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(4), (byte)ConstantTable.vc(2), ApplyMidnightMessage, node);
    }

    protected override void ReadSceneBanks(NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Despite its name, this reads the scene count; ProcessSceneMessage then requests the
        // records.
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(14), (byte)ConstantTable.vc(0), delegate(CommLayerInterface.CommunicationMessage message) { ProcessSceneMessage(message, maxNumberOfScenes); }, node);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message) {
        ib(System.Convert.ToBoolean(message.Data[ConstantTable.vc(1)] & ConstantTable.vc(0)));
    }

    protected override void OnOverrideRead(CommLayerInterface.CommunicationMessage message) {
        // Uses the same mask test that OnModeFlagsRead applies for _overrideModeBuffer.
        AppendOverrideRow((message.Data[ConstantTable.vc(1)] & ConstantTable.vc(2)) == ConstantTable.vc(1));
    }

    protected void ProcessSceneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes) {
        // Stored before the follow-up read is queued, because ReadSceneCountBank uses it to size
        // its request.
        SceneCount = message.Data[ConstantTable.vc(1)];
        id(SceneCount);
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(() => ReadSceneCountBank(message.Node, maxNumberOfScenes));
        // Joins the existing Scenes sub-queue, so the record read follows inside the same scene
        // operation.
        base.QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantTable.vc(2), message.Node);
    }

    protected override void ParseSceneRecords(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes) {
        // Compares the over-limit test with a table constant; records are parsed only when the two
        // match, and the flag is reported to ib in every case.
        bool isValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantTable.vc(1);
        if (isValid) {
            // i counts scenes while offset steps one slot per record, the same stride
            // WriteSceneEntry uses.
            for (int i = ConstantTable.vc(1), offset = ConstantTable.vc(1); i < SceneCount; i += ConstantTable.vc(0), offset += ConstantTable.vc(4)) {
                int hour = message.Data[offset];
                int minute = message.Data[ConstantTable.vc(0) + offset];
                // Rebuilds fade from its two stored bytes, the inverse of the split in
                // WriteSceneEntry.
                int fade = (message.Data[ConstantTable.vc(6) + offset] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(3) + offset];
                int dimLevel = message.Data[ConstantTable.vc(2) + offset];
                // Hour or minute equal to this constant marks a placeholder slot, the value
                // WriteSortedScenes pads with, so such records are skipped.
                if (hour == ConstantTable.vc(105) || minute == ConstantTable.vc(105)) continue;
                _scenes.Add(new FeatureDynadimmer.DynadimScriptScene(fade, dimLevel, hour, minute, i));
            }
        }
        ib(_scenes, isValid);
    }

    private static byte[] EncodeMidnightLine(short value) {
        byte[] data = new byte[ConstantTable.vc(2)];
        // The shift gives the high part of the short and the truncating cast below gives the low
        // part.
        data[ConstantTable.vc(1)] = (byte)(value >> ConstantTable.vc(14));
        data[ConstantTable.vc(0)] = (byte)value;
        return data;
    }

    private void WriteModeFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false) {
        // Builds the flag byte as a sum of two terms, one chosen by each flag, matching the masks
        // OnModeFlagsRead tests.
        byte temp = (byte)((timeReference ? ConstantTable.vc(0) : ConstantTable.vc(1)) + (overrideEnabled ? ConstantTable.vc(1) : ConstantTable.vc(2)));
        base.UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
        byte[] data = new byte[ConstantTable.vc(0)];
        data[ConstantTable.vc(1)] = temp;
        base.WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), data, node);
        base.LockMemoryBank((ushort)ConstantTable.vc(99), node);
    }

    private void ReadModeFlags(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)ConstantTable.vc(0), OnModeFlagsRead, node);
    }

    private void OnModeFlagsRead(CommLayerInterface.CommunicationMessage message) {
        // Ignores replies from any other address, so only a mode-flag read updates the buffers.
        if (message.Addr == ConstantTable.vc(15)) {
            _timeBasedBuffer = (message.Data[ConstantTable.vc(1)] & ConstantTable.vc(0)) == ConstantTable.vc(0);
            _overrideModeBuffer = (message.Data[ConstantTable.vc(1)] & ConstantTable.vc(2)) == ConstantTable.vc(1);
        }
    }

    private void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node) {
        byte[] data = new byte[ConstantTable.vc(0)];
        data[ConstantTable.vc(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(14), data, node);
    }

    protected virtual void WriteSortedScenes(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes) {
        // Every scene is checked before the bank is unlocked or anything is written.
        foreach (FeatureDynadimmer.DynadimScriptScene scene in scenes) ValidateScene(scene);
        base.UnlockMemoryBank((ushort)ConstantTable.vc(99), node);
        int scenesCount = scenes.Count;
        // The count is written before padding, so it holds only the caller's scenes and no
        // placeholders.
        WriteSceneCount(scenesCount, node);
        while (scenesCount < ConstantTable.vc(4)) {
            // Adds to the caller's own list, which grows by the placeholders.
            scenes.Add(new FeatureDynadimmer.DynadimScriptScene(ConstantTable.vc(1), ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105)));
            scenesCount += ConstantTable.vc(0);
        }
        base.FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Placeholders sort by their marker hour and minute, and each scene's position in this
        // order is handed to id.
        System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> newList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = ConstantTable.vc(1); i < newList.Count; i += ConstantTable.vc(0)) id(newList[i], i, node, maxNumberOfScenes);
        // A single lock after all writes closes the unlock at the start.
        base.LockMemoryBank((ushort)ConstantTable.vc(99), node);
    }

    protected virtual int AppendDefaultScenes(int scenesCount, System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes) {
        // Same padding loop as WriteSortedScenes, returning the count after padding; if the count
        // already reaches the slot count, nothing is added.
        while (scenesCount < ConstantTable.vc(4)) {
            scenes.Add(new FeatureDynadimmer.DynadimScriptScene(ConstantTable.vc(1), ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105)));
            scenesCount += ConstantTable.vc(0);
        }
        return scenesCount;
    }
}
