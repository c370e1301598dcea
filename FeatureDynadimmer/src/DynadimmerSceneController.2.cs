/*
 * Reads and writes a node's dimming schedule and mode flags through one memory bank, queuing each
 * operation on a per-feature queue. Mode writes first queue a read of the current mode byte into
 * shared buffers, then a write that combines the requested flag with the buffered other flag, so
 * that setting one flag keeps the other. Scene reading is a chain: the scene count is read and
 * stored in SceneCount, then a read of that many records is queued on the active Scenes sub-queue,
 * and the reply is parsed into _scenes. Uploads validate, pad, sort and write scenes between an
 * unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimmerSceneController : DynadimOverrideFeature {

    internal DynadimmerSceneController(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Holds the scene count reported by the node; it sizes the record read in QueueSceneRetrieval
    /// and bounds the parse loop in ProcessSceneRecords, so it must be set before either runs.
    /// </summary>
    protected int _scenesCountBuffer = 0;

    protected int SceneCount {
        get { return _scenesCountBuffer; }
        set { _scenesCountBuffer = value; }
    }

    private static int MemoryBankAddress => ConstantProvider.vc(99);
    private static int SceneCommandBankAddress => ConstantProvider.vc(110);
    private static int MemoryBankBaseTimeMode => ConstantProvider.vc(15);
    private static int EnabledAddress => ConstantProvider.vc(3);
    private static int MemorybankSceneCount => ConstantProvider.vc(14);
    private static int MemoryBankMidnightOffset => ConstantProvider.vc(4);
    private static int MemorySceneBase => ConstantProvider.vc(18);
    private static int MemorySceneStep => ConstantProvider.vc(4);
    private static int MaximumNumberOfScenes => ConstantProvider.vc(4);
    private static int FadeLowIndex => ConstantProvider.vc(3);
    private static int FadeHighIndex => ConstantProvider.vc(6);
    private static int ByteShift => ConstantProvider.vc(14);
    private static int ByteMask => ConstantProvider.vc(90);
    private static int EmptySceneValue => ConstantProvider.vc(105);

    public override void SendScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        QueueAction(() => UploadScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Queued, node);
    }

    public override void QueueTimeBasedActions(bool timeBased, NetworkNode node) {

        var updateActions = new List<Action>();

        //Clear Queue because latest write state is valid
        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();

        updateActions.Add(() => ReadMode(node));
        updateActions.Add(() => WriteMode(node, timeBased, _overrideModeBuffer));

        QueueActions(updateActions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Queued, node);
    }

    /// <summary>
    /// Each scene has a record of MemorySceneStep bytes at MemorySceneBase plus sceneNumber times
    /// MemorySceneStep: hour, minute and dim level at offsets 0 to 2, and fade split into a high
    /// part at FadeHighIndex and a low part at FadeLowIndex. The bank is neither unlocked nor
    /// locked here, so callers must unlock it first.
    /// </summary>
    public override void WriteSceneData(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {
        var sceneId = (byte)(MemorySceneBase + sceneNumber * MemorySceneStep);
        byte[] scenePayload = new byte[MemorySceneStep];
        scenePayload[0] = (byte)(scene.Hour & ByteMask);
        scenePayload[1] = (byte)(scene.Minute & ByteMask);
        scenePayload[2] = (byte)(scene.DimLevel & ByteMask);
        scenePayload[FadeHighIndex] = (byte)((scene.Fade >> ByteShift) & ByteMask);
        scenePayload[FadeLowIndex] = (byte)(scene.Fade & ByteMask);
        WriteMemoryBank((UInt16)MemoryBankAddress, sceneId, scenePayload, node);
    }

    internal override void QueueOverrideWrite(bool overrideEnabled, NetworkNode node) {
        var updateActions = new List<Action>();

        //Clear Queue because latest write state is valid
        FeatureData[FeatureSet.Dynadim.Override].Clear();

        updateActions.Add(() => ReadMode(node));
        // Keeps the buffered time-based flag, which the preceding ReadMode refreshes, so only the
        // override bit changes.
        updateActions.Add(() => WriteMode(node, _timeBasedBuffer, overrideEnabled));

        QueueActions(updateActions, FeatureSet.Dynadim.Override, ReadWriteStatus.Queued, node);
    }

    /// <summary>
    /// The write is wrapped in an unlock and a lock of the same bank, a pattern that every write
    /// method in this class except WriteSceneData and WriteScenesCount follows on its own.
    /// </summary>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node) {
        UnlockMemoryBank((UInt16)MemoryBankAddress, node);
        WriteMemoryBank((UInt16)MemoryBankAddress, (byte)EnabledAddress, new byte[] { Conversion.ToByte(enabled) } , node);
        LockMemoryBank((UInt16)MemoryBankAddress, node);
    }

    protected override void ReadEnabledMemoryBank(NetworkNode node) {
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)EnabledAddress, (byte)0x00, ProcessEnabledResponse, node);
    }

    protected override void ReadSceneCommand(NetworkNode node) {
        // Reads from the scene command bank at the enabled offset; the node is passed along
        // because the reply handler needs it.
        ReadMemoryBank((UInt16)SceneCommandBankAddress, (byte)EnabledAddress, (byte)0x00, message => ProcessDimLevelResponse(message, node), node);
    }

    protected override void InitializeSceneRetrieval(NetworkNode node, int maxNumberOfScenes) {
        // Starts a fresh list and count so that records from an earlier retrieval are not appended
        // to this one.
        _scenes = new List<DynadimScriptScene>();
        SceneCount = 0;
        ReadSceneRecords(node, maxNumberOfScenes);
    }

    protected override void SetMidnightOffset(int midnightLine, NetworkNode node) {
        UnlockMemoryBank((UInt16)MemoryBankAddress, node);
        // The cast to short keeps the low 16 bits, and those are written as two bytes, high byte
        // first.
        WriteMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankMidnightOffset, NumbersOfScenesByte((short)midnightLine), node);
        LockMemoryBank((UInt16)MemoryBankAddress, node);
    }

    protected override void QueueSceneRetrieval(NetworkNode node, int maxNumberOfScenes) {
        // Reads MemorySceneStep times SceneCount bytes from the first record, covering every
        // record the node reported.
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemorySceneBase, (byte)(MemorySceneStep * SceneCount), message => ProcessSceneRecords(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideFromNode(NetworkNode node) {
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankBaseTimeMode, (byte)0x00, OnOverrideReadCompleted, node);
    }

    protected override void ReadSceneEnabledBank(NetworkNode node) {
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankBaseTimeMode, (byte)0x00, GetTimeModeCompleted, node);
    }

    protected override void ProcessEnabledResponse(CommunicationMessage message) {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ReadDimLevelBank(NetworkNode node) {
        // Reads two bytes, matching the two-byte value that SetMidnightOffset writes.
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankMidnightOffset, (byte)0x02, ProcessMidnightLineResponse, node);
    }

    protected override void ReadSceneRecords(NetworkNode node, int maxNumberOfScenes) {
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemorybankSceneCount, (byte)0x00, message => HandleSceneCountMessage(message, maxNumberOfScenes), node);
    }

    protected override void GetTimeModeCompleted(CommunicationMessage message) {
        // Bit 0 of the mode byte set means time-based mode.
        ReceiveTimeModeResponse(Convert.ToBoolean(message.Data[0] & 0b1));
    }

    protected override void OnOverrideReadCompleted(CommunicationMessage message) {
        // Bit 1 is inverted: clear means override enabled, matching WriteMode, which sets 0b10
        // only when override is disabled.
        AddOverrideRow((message.Data[0] & 0b10) == 0);
    }

    protected void HandleSceneCountMessage(CommunicationMessage message, int maxNumberOfScenes) {

        var updateActions = new List<Action>();

        SceneCount = message.Data[0];
        ReceiveSceneCountResponse(SceneCount);

        // The record read is added to the existing Scenes sub-queue with Active status, so it
        // continues the retrieval already under way instead of starting a new one.
        updateActions.Add(() => QueueSceneRetrieval(message.Node, maxNumberOfScenes));

        QueueActionsToExistingSubQueue(updateActions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Active, message.Node);
    }

    protected override void ProcessSceneRecords(CommunicationMessage message, int maxNumberOfScenes) {
        // If the node reports more scenes than allowed, nothing is parsed and the list from
        // InitializeSceneRetrieval is reported with false.
        bool areScenesAvailable = SceneCount <= maxNumberOfScenes;
        int dataCounter = 0;
        if (areScenesAvailable) {
            for (int sceneIndex = 0; sceneIndex < SceneCount; sceneIndex++) {
                int hour = message.Data[dataCounter];
                int minute = message.Data[dataCounter + 1];
                int dimLevel = message.Data[dataCounter + 2];
                // Rebuilds the fade by shifting the high part back by ByteShift and adding the low
                // part, reversing the split in WriteSceneData.
                int fade = (message.Data[dataCounter + FadeHighIndex] << ByteShift) + message.Data[dataCounter + FadeLowIndex];
                // Empty slots are skipped, but dataCounter still advances and sceneIndex still
                // counts, so each added scene keeps its slot position.
                if (hour != EmptySceneValue && minute != EmptySceneValue) {
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
                }
                dataCounter += MemorySceneStep;
            }
        }
        ReceiveSceneListResponse(_scenes, areScenesAvailable);
    }

    /// <summary>
    /// Splits a 16-bit value into two bytes, high byte first; the low byte uses a literal 0xFF
    /// mask.
    /// </summary>
    private static byte[] NumbersOfScenesByte(Int16 value) {
        var mem = new byte[2];
        mem[0] = (byte)(value >> ByteShift);
        mem[1] = (byte)(value & 0xFF);
        return mem;
    }

    /// <summary>
    /// Bit 0 is time-based, bit 1 is override disabled. For example, timeBased true and
    /// overrideEnabled false give 0b01 + 0b10 = 0b11, while timeBased false and overrideEnabled
    /// true give 0b00.
    /// </summary>
    private void WriteMode(NetworkNode node, bool timeBased = false, bool overrideEnabled = false) {
        byte modeByte;
        if (timeBased) {
            modeByte = (byte)0b0000_0001;
        } else {
            modeByte = 0b0000_0000;
        }
        if (!overrideEnabled) {
            modeByte += (byte)0b0000_0010;
        }
        UnlockMemoryBank((UInt16)MemoryBankAddress, node);
        WriteMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankBaseTimeMode, new byte[] { modeByte }, node);
        LockMemoryBank((UInt16)MemoryBankAddress, node);
    }

    private void  ReadMode(NetworkNode node) {
        ReadMemoryBank((UInt16)MemoryBankAddress, (byte)MemoryBankBaseTimeMode, (byte)0x00, ReadModeCompleted, node);
    }

    private void ReadModeCompleted(CommunicationMessage message) {
        // Both checks test the same address, so both flags are updated only when the reply comes
        // from the mode byte and are otherwise left at their last values.
        if (message.Addr == MemoryBankBaseTimeMode) {
            _timeBasedBuffer = ((message.Data[0] & 0b1) == 0b1);
        }
        if (message.Addr == MemoryBankBaseTimeMode) {
            _overrideModeBuffer = ((message.Data[0] & 0b10) == 0b0);
        }
    }

    /// <summary>
    /// Writes the count as a single byte and does not unlock the bank, so callers must unlock it
    /// first; UploadScenes does this.
    /// </summary>
    private void WriteScenesCount(int scenesCount, NetworkNode node) {
        var bufferTypeId = MemoryBankAddress;
        var memoryLocation = MemorybankSceneCount;
        var payload = new byte[1];
        payload[0] = (byte)scenesCount;
        WriteMemoryBank((UInt16)bufferTypeId, (byte)memoryLocation, payload, node);
    }

    protected virtual void UploadScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        foreach(var scene in scenes) {
            // All scenes are checked before the bank is unlocked or any byte is written.
            ValidateSceneRanges(scene);
        }
        UnlockMemoryBank((UInt16)MemoryBankAddress, node);
        // The count is taken before padding, so the node is told only the real number of scenes
        // and not the placeholders.
        int i = scenes.Count;
        WriteScenesCount(i, node);
        while (i < MaximumNumberOfScenes) {
            // Padding adds placeholders to the caller's own list, so the caller sees them after
            // the call.
            scenes.Add(new DynadimScriptScene(0, 0, EmptySceneValue, EmptySceneValue)); // Means missing/invalid/no data
            i++;
        }
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Slots are written in time order by hour, then minute, so slot numbers follow the
        // schedule rather than the input order.
        var sorted_list = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int sceneNr = 0; sceneNr < sorted_list.Count; sceneNr++) {
            SetScene(sorted_list[sceneNr], sceneNr, node, maxNumberOfScenes);
        }
        LockMemoryBank((UInt16)MemoryBankAddress, node);
        
    }

    /// <summary>
    /// Pads the list with placeholders up to MaximumNumberOfScenes and returns the new count; if
    /// scenesCount already reaches the maximum, the list is unchanged and the count is returned as
    /// is.
    /// </summary>
    protected virtual int FillSceneSlots(int scenesCount, List<DynadimScriptScene> scenes) {
        while (scenesCount < MaximumNumberOfScenes) {
            scenes.Add(new DynadimScriptScene(0, 0, EmptySceneValue, EmptySceneValue)); // Means missing/invalid/no data
            scenesCount++;
        }
        return scenesCount;
    }
}
