/*
 * Reads and writes dimming-schedule settings in a device's memory banks for one network node: the
 * scene table, the scene count, the enabled state, the midnight line and a shared mode-flags byte.
 * Scene reading is a chain: RequestScenes resets the local list, ReadScenesBank fetches the count,
 * ProcessSceneMessage queues ReadSceneRecords, and ParseSceneResponse decodes the records into
 * rows. Writing the time-based or override flag queues a read of the mode-flags byte and then a
 * write. The write combines the new flag with the other flag as buffered by BufferModeFlags.
 * Writes that change the bank are bracketed by UnlockMemoryBank and LockMemoryBank.
 */
using CommLayerInterface;
using Utility;

internal class SceneFeature : DynadimOverrideDevice {
    /// <summary>
    /// Number of scene records the device reported, set by ProcessSceneMessage; ReadSceneRecords
    /// and ParseSceneResponse both size their work from it.
    /// </summary>
    private int _sceneCount;
    /// <summary>
    /// Scenes decoded from the last read; created fresh by RequestScenes, which must run before
    /// ParseSceneResponse adds to it.
    /// </summary>
    private System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> _scenes;
    /// <summary>
    /// Time-based and override bits last read by BufferModeFlags, used to keep the other bit
    /// unchanged when only one is written.
    /// </summary>
    private bool _timeBasedBuffer;
    private bool _overrideModeBuffer;

    internal SceneFeature(CommLayer.ICommunicationManager commManager) : base(commManager) {}
    protected int SceneCount { get { return _sceneCount; } set { _sceneCount = value; } }

    /// <summary>
    /// Queues the whole scene write as one action, so it runs in order with the node's other queued
    /// device work.
    /// </summary>
    public override void WriteScenes(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, 
                                                 NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        base.QueueAction(new System.Action(() => this.WriteScenesToDevice(scenes, node, maxNumberOfScenes)),
            Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantTable.Get(3), node);
    }
    
    /// <summary>
    /// Existing time-based data is cleared before queuing. The write lambda reads
    /// _overrideModeBuffer when it runs, not when queued, so it picks up the value BufferModeFlags
    /// stored from the preceding read.
    /// </summary>
    public override void QueueTimeBasedUpdate(System.Boolean timeBased, NetworkLayout.NetworkNode node) {
        base.FeatureData[Utility.FeatureSet.Dynadim.TimeBased].Clear();
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(new System.Action(() => this.ReadModeFlags(node)));
        actions.Add(new System.Action(() => this.WriteModeFlags(node, timeBased, this._overrideModeBuffer)));
        base.QueueActions(actions, Utility.FeatureSet.Dynadim.TimeBased, (CommLayerInterface.ReadWriteStatus)ConstantTable.Get(3), node);
    }
    
    /// <summary>
    /// Each scene occupies a fixed-size record of ConstantTable.Get(11) bytes after a base address.
    /// For example, sceneNumber 2 starts two record lengths past that base. The result is cast to a
    /// byte, so large scene numbers wrap.
    /// </summary>
    public override void WriteSceneEntry(FeatureDynadimmer.DynadimScriptScene scene, System.Int32 sceneNumber, NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        System.Byte address = (System.Byte)(ConstantTable.Get(17) + sceneNumber * ConstantTable.Get(11));
        System.Byte[] data = new System.Byte[ConstantTable.Get(11)];
        data[ConstantTable.Get(1)] = (System.Byte)(scene.Hour & ConstantTable.Get(87));
        data[ConstantTable.Get(0)] = (System.Byte)(scene.Minute & ConstantTable.Get(87));
        data[ConstantTable.Get(2)] = (System.Byte)(scene.DimLevel & ConstantTable.Get(87));
        // Fade is split into a shifted high part and a low part, both masked; ParseSceneResponse
        // reassembles them from the same offsets.
        data[ConstantTable.Get(4)] = (System.Byte)((scene.Fade >> ConstantTable.Get(13)) & ConstantTable.Get(87));
        data[ConstantTable.Get(3)] = (System.Byte)(scene.Fade & ConstantTable.Get(87));
        base.WriteMemoryBank((System.UInt16)ConstantTable.Get(96), address, data, node);
    }
    
    /// <summary>
    /// Mirrors QueueTimeBasedUpdate: the time-based bit comes from the buffer filled by the queued
    /// read, and only the override bit takes the new value.
    /// </summary>
    internal override void WriteOverrideState(System.Boolean overrideEnabled, NetworkLayout.NetworkNode node) {
        base.FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(new System.Action(() => this.ReadModeFlags(node)));
        actions.Add(new System.Action(() => this.WriteModeFlags(node, this._timeBasedBuffer, overrideEnabled)));
        base.QueueActions(actions, Utility.FeatureSet.Dynadim.Override, (CommLayerInterface.ReadWriteStatus)ConstantTable.Get(3), node);
    }
    
    /// <summary>
    /// Unlocks, writes a one-element buffer at the address ReadEnabledState reads, then locks
    /// again.
    /// </summary>
    protected override void WriteEnabledCommand(System.Boolean enabled, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
        System.Byte[] data = new System.Byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(3), data, node);
        base.LockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
    }

    /// <summary>
    /// Convert.ToBoolean on the returned byte makes any nonzero value mean enabled.
    /// </summary>
    protected override void ReadEnabledState(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(3), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(this.ParseEnabledResponse), node);
    }

    protected override void ReadSceneCount(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(107), (System.Byte)ConstantTable.Get(3), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(message => this.ParseStatusResponse(message, node)), node);
    }

    /// <summary>
    /// Resetting the list and count here is what lets a repeated request start from empty rather
    /// than appending to earlier results.
    /// </summary>
    protected override void RequestScenes(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        _scenes = new System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene>();
        SceneCount = ConstantTable.Get(1);
        this.ReadScenesBank(node, maxNumberOfScenes);
    }

    /// <summary>
    /// The int is cast to Int16 before splitting, so values outside the 16-bit range are truncated.
    /// </summary>
    protected override void WriteMidnightLine(System.Int32 midnightLine, NetworkLayout.NetworkNode node) {
        base.UnlockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
        base.WriteMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(11), ToBytes((System.Int16)midnightLine), node);
        base.LockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
    }

    protected override void ReadSceneRecords(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        // The read length is the record size times SceneCount, cast to a byte, so a large count
        // wraps the requested length.
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(17), (System.Byte)(ConstantTable.Get(11) * SceneCount), new System.Action<
        CommLayerInterface.CommunicationMessage>(message => this.ParseSceneResponse(message, maxNumberOfScenes)), node);
    }

    protected override void ReadOverrideBank(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(14), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(this.HandleOverrideReadResponse), node);
    }
    
    /// <summary>
    /// Reads the same mode-flags address as ReadOverrideBank and ReadModeFlags; only the parser and
    /// the bit it tests differ.
    /// </summary>
    protected override void ReadEnabledFlag(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(14), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(this.ParseEnabledFlagResponse), node);
    }

    protected override void ParseEnabledResponse(CommLayerInterface.CommunicationMessage message) {
        this.AddEnabledRow(System.Convert.ToBoolean(message.Data[ConstantTable.Get(1)]));
    }
    
    protected override void ReadMidnightLine(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(11), (System.Byte)ConstantTable.Get(2), new System.Action<
        CommLayerInterface.CommunicationMessage>(this.ParseMidnightLineResponse), node);
    }

    protected override void ReadScenesBank(NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(13), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(message => this.ProcessSceneMessage(message, maxNumberOfScenes)), node);
    }

    protected override void ParseEnabledFlagResponse(CommLayerInterface.CommunicationMessage message) {
        // Tests the same masked bit that BufferModeFlags treats as the time-based flag.
        this.AddEnabledFlagRow(System.Convert.ToBoolean(message.Data[ConstantTable.Get(1)] & ConstantTable.Get(0)));
    }

    protected override void HandleOverrideReadResponse(CommLayerInterface.CommunicationMessage message) {
        // Uses the same mask and comparison as BufferModeFlags uses for the override buffer, so
        // both paths read that bit alike.
        this.AddOverrideRow(System.Convert.ToBoolean((message.Data[ConstantTable.Get(1)] & ConstantTable.Get(2)) == ConstantTable.Get(1)));
    }

    /// <summary>
    /// Reads the count byte, records it, and then queues the record read. It uses the existing
    /// sub-queue so the record read stays in the same Scenes operation as this count read.
    /// </summary>
    protected void ProcessSceneMessage(CommLayerInterface.CommunicationMessage message, System.Int32 maxNumberOfScenes) {
        SceneCount = message.Data[ConstantTable.Get(1)];
        this.AddSceneCountRow(SceneCount);
        System.Collections.Generic.List<System.Action> actions = new System.Collections.Generic.List<System.Action>();
        actions.Add(new System.Action(() => this.ReadSceneRecords(message.Node, maxNumberOfScenes)));
        base.QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.Dynadim.Scenes, (CommLayerInterface.ReadWriteStatus)ConstantTable.Get(2), message.Node);
    }
    
    protected override void ParseSceneResponse(CommLayerInterface.CommunicationMessage message, System.Int32 maxNumberOfScenes) {
        // Records are decoded only when this flag is set; AddSceneRows receives the flag either
        // way, together with whatever _scenes holds.
        bool valid = (SceneCount > maxNumberOfScenes ? 1 : 0) == ConstantTable.Get(1);
        int offset = ConstantTable.Get(1);
        if (valid) {
            // The index counts every record, including skipped ones, so each kept scene keeps its
            // slot position on the device.
            for (int index = ConstantTable.Get(1); index < SceneCount; index += ConstantTable.Get(0)) {
                int hour = message.Data[offset];
                int minute = message.Data[ConstantTable.Get(0) + offset];
                int dimLevel = message.Data[ConstantTable.Get(2) + offset];
                int fade = (message.Data[ConstantTable.Get(4) + offset] << ConstantTable.Get(13)) + message.Data[ConstantTable.Get(3) + offset];
                // Records whose hour or minute equals the ConstantTable.Get(102) marker are
                // skipped; WriteScenesToDevice uses that marker for padding entries.
                if (hour != ConstantTable.Get(102) && minute != ConstantTable.Get(102)) {
                    _scenes.Add(new FeatureDynadimmer.DynadimScriptScene(fade, dimLevel, hour, minute, index));
                }
                offset += ConstantTable.Get(11);
            }
        }
        this.AddSceneRows(_scenes, valid);
    }
    
    /// <summary>
    /// Splits a 16-bit value into the part shifted right by ConstantTable.Get(13) and the truncated
    /// low byte.
    /// </summary>
    private static System.Byte[] ToBytes(System.Int16 value) {
        System.Byte[] bytes = new System.Byte[ConstantTable.Get(2)];
        bytes[ConstantTable.Get(1)] = (System.Byte)(value >> ConstantTable.Get(13));
        bytes[ConstantTable.Get(0)] = (System.Byte)value;
        return bytes;
    }

    private void WriteModeFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false) {
        // The time bit and the override bit are added into one byte. The override term is the
        // ConstantTable.Get(2) value when override is disabled, so that bit is inverted relative
        // to the argument.
        int flags = timeReference ? ConstantTable.Get(0) : ConstantTable.Get(1);
        flags = flags + (!overrideEnabled ? ConstantTable.Get(2) : ConstantTable.Get(1));
        base.UnlockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
        System.Byte[] data = new System.Byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (System.Byte)flags;
        base.WriteMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(14), data, node);
        base.LockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
    }
    
    private void ReadModeFlags(NetworkLayout.NetworkNode node) {
        base.ReadMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(14), (System.Byte)ConstantTable.Get(0), new System.Action<
        CommLayerInterface.CommunicationMessage>(this.BufferModeFlags), node);
    }
    
    private void BufferModeFlags(CommLayerInterface.CommunicationMessage message) {
        // Responses for any other address are ignored, leaving both buffers as they were.
        if (message.Addr == ConstantTable.Get(14)) {
            this._timeBasedBuffer = ((message.Data[ConstantTable.Get(1)] & ConstantTable.Get(0)) == ConstantTable.Get(0));
            this._overrideModeBuffer = ((message.Data[ConstantTable.Get(1)] & ConstantTable.Get(2)) == ConstantTable.Get(1));
        }
    }

    /// <summary>
    /// Writes without unlocking; WriteScenesToDevice calls this between its own unlock and lock.
    /// </summary>
    private void WriteSceneCount(System.Int32 scenesCount, NetworkLayout.NetworkNode node) {
        System.Byte[] data = new System.Byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (System.Byte)scenesCount;
        base.WriteMemoryBank((System.UInt16)ConstantTable.Get(96), (System.Byte)ConstantTable.Get(13), data, node);
    }
    
    private void WriteScenesToDevice(System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, System.Int32 maxNumberOfScenes) {
        // Every caller scene is validated before the bank is unlocked, so padding entries added
        // below are never validated.
        foreach (FeatureDynadimmer.DynadimScriptScene scene in scenes) {
            this.ValidateScene(scene);
        }
        base.UnlockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
        int count = scenes.Count;
        // The count is written before padding, so it reflects only the caller's scenes.
        this.WriteSceneCount(count, node);
        // Pads the caller's list itself with marker entries until it holds ConstantTable.Get(11)
        // scenes, so every slot gets written.
        for (; count < ConstantTable.Get(11); count += ConstantTable.Get(0)) {
            scenes.Add(new FeatureDynadimmer.DynadimScriptScene(ConstantTable.Get(1), ConstantTable.Get(1), ConstantTable.Get(102), ConstantTable.Get(102)));
        }
        base.FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Scenes are written sorted by hour, then minute, so the slot index follows time order
        // rather than the caller's order.
        System.Collections.Generic.List<FeatureDynadimmer.DynadimScriptScene> ordered = System.Linq.Enumerable.ToList(
            System.Linq.Enumerable.ThenBy(
                System.Linq.Enumerable.OrderBy(scenes, scene => scene.Hour),
                scene => scene.Minute));
        for (int index = ConstantTable.Get(1); index < ordered.Count; index += ConstantTable.Get(0)) {
            this.WriteSceneAt(ordered[index], index, node, maxNumberOfScenes);
        }
        base.LockMemoryBank((System.UInt16)ConstantTable.Get(96), node);
    }
}
