using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenericStrings = FeatureGenerics.FeatureGenericStrings;
using NetworkLayout;
using Utility;

/// <summary>
/// This feature covers the commissioning of dual channel Dynadimmer gear
/// </summary>
internal class DynadimmerDualChannelFeature : FeatureBase
{
    #region Private variables
    /// <summary>
    /// The scenes.
    /// </summary>
    private List<DynadimmerDualChannelScriptScene> _scenes;

    // buffered is used for half known data
    private bool _timeBasedBuffer;
    /// <summary>
    /// Both buffers hold the mode flags as last read from the device. Writing one flag then keeps
    /// the other flag at the value the device already has.
    /// </summary>
    private bool _overrideModeBuffer;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimmerDualChannelFeature"/> class.
    /// </summary>
    /// <param name="commManager">Comm manager.</param>
    internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager commManager) : base(commManager) {

        // One single-column table per result kind. The read and write paths append rows to these
        // tables and clear them, so the table keys must match the FeatureSet names used in those
        // paths.
        DataTable dataTableEnabled = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        dataTableEnabled.Columns.Add(ErrorStrings.rk(8303), typeof(Boolean));

        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, dataTableEnabled);


        DataTable dataTableMidnightLine = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        dataTableMidnightLine.Columns.Add(ErrorStrings.rk(8311), typeof(int));

        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, dataTableMidnightLine);
    }

    /// <summary>
    /// Gets or sets the number of scenes.
    /// </summary>
    protected int SceneLimit { get; set; }

    /// <summary>
    /// Queues the writing of the scenes of channel one.
    /// </summary>
    /// <param name="scenes">Scenes.</param>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        // The write runs later from the queue, not during this call. Results and failures are
        // reported under the ChannelOneScenes entry.
        QueueAction(() => SaveScenes(scenes, node, maxNumberOfScenes),
                    FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Queues the writing of the scenes of channel two.
    /// </summary>
    /// <param name="scenes">Scenes.</param>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        // Same as channel one, but it writes the channel two table and count and reports under
        // ChannelTwoScenes.
        QueueAction(() => SaveChannelTwoScenes(scenes, node, maxNumberOfScenes),
                    FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Queues the writing of the time based setting.
    /// </summary>
    /// <param name="timeBased">TimeBased bool set weather the feature is enabled.</param>
    /// <param name="node">Node.</param>
    public override void QueueTimeBasedScenes(bool timeBased, NetworkNode node) {

        // Clears old results so the table shows only the outcome of this request.
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        List<Action> actions = new List<Action>();

        // The mode flags must be read before they are written. The write keeps the current
        // override bit, taken from _overrideModeBuffer, which only this read fills.
        actions.Add(() => ReadModeFlags(node));
        // The lambda reads _overrideModeBuffer when it runs, not when it is queued, so it sees the
        // value stored by the preceding read.
        actions.Add(() => WriteModeFlags(node, timeBased, _overrideModeBuffer));

        // Both actions go into one queue entry so the read always comes before the write.
        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Writes the scene.
    /// </summary>
    /// <param name="scene">Scene.</param>
    /// <param name="sceneNumber">Scene number.</param>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    public override void WriteSceneBytes(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {
        // Entry offset is the table base plus sceneNumber times the record size. The data array
        // length, the offset step in ReadScenesFromTable and the table read length in
        // ReadSceneCountMemory must all use this same record size.
        byte entryNo = (byte)(RandomSource.rn(12) + (sceneNumber * RandomSource.rn(6)));

        byte[] data = new byte[RandomSource.rn(6)];

        // Each field is masked to one byte. Values outside the range ValidateScene allows would be
        // cut to their low byte here.
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        // Fade spans two bytes: this stores the high part, and the line before stores the low
        // part. ReadScenesFromTable puts the value back together as high shifted left plus low, so
        // the two byte positions must stay paired.
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));

        WriteMemoryBank((ushort)RandomSource.rn(86), entryNo, data, node);
    }

    /// <summary>
    /// Writes the scene of channel two.
    /// </summary>
    /// <param name="scene">Scene.</param>
    /// <param name="sceneNumber">Scene number.</param>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    public override void __n5af0acca57065538ce20fc86(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {
        // Channel two uses a different table base but the same record size and field layout as
        // channel one.
        byte entryNo = (byte)(RandomSource.rn(47) + (sceneNumber * RandomSource.rn(6)));

        byte[] data = new byte[RandomSource.rn(6)];

        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));

        WriteMemoryBank((ushort)RandomSource.rn(86), entryNo, data, node);
    }

    /// <summary>
    /// Queues the writing of the enabled flag.
    /// </summary>
    /// <param name="enabled">Whether to write the feature enabled (true) or disabled (false).</param>
    /// <param name="node">Node.</param>
    internal void QueueEnabledState(bool enabled, NetworkNode node) {
        // Stale rows are dropped before the write is queued, so a failed write leaves the table
        // empty.
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledFlagToMemory(enabled, node),
                    FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Queues the reading of the override state.
    /// </summary>
    /// <param name="node">Node.</param>
    internal void QueueOverrideState(NetworkNode node) {
        // The override result is a fresh row added by ApplyOverrideMessage. Clearing first avoids
        // mixing it with earlier rows.
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        QueueAction(() => ReadTimeBasedMemory(node),
                    FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(0), node);
    }

    /// <summary>
    /// Writes the override.
    /// </summary>
    /// <param name="overrideEnabled">Whether to write the override enabled (true) or disabled (false).</param>
    /// <param name="node">Node.</param>
    internal void WriteOverride(bool overrideEnabled, NetworkNode node) {

        // Like QueueTimeBasedScenes, but here the time-based bit comes from _timeBasedBuffer. The
        // read must run first so that bit is preserved.
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        List<Action> actions = new List<Action>();

        actions.Add(() => ReadModeFlags(node));
        // _timeBasedBuffer is read when this action runs, after ReadModeFlags has stored the
        // device value.
        actions.Add(() => WriteModeFlags(node, _timeBasedBuffer, overrideEnabled));

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Writes the enabled flag to the memory bank.
    /// </summary>
    /// <param name="enabled">Whether the feature is enabled (true) or disabled (false).</param>
    /// <param name="node">Node.</param>
    protected void WriteEnabledFlagToMemory(bool enabled, NetworkNode node) {
        // Every write in this class is wrapped in unlock and lock on the same bank. Writing
        // without the unlock, or leaving the bank unlocked, changes the device state the later
        // steps rely on.
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];
        // The flag is stored as a single byte. ApplyEnabledMessage turns any nonzero byte back
        // into true.
        data[RandomSource.rn(18)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Reads the enabled.
    /// </summary>
    /// <param name="node">Node.</param>
    internal void ReadEnabled(NetworkNode node) {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();

        QueueAction(() => ReadEnabledFromMemory(node),
                    FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RandomSource.rn(0), node);
    }

    /// <summary>
    /// Reads the enabled flag from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected void ReadEnabledFromMemory(NetworkNode node) {
        // The response is handled by ApplyEnabledMessage, which appends one row to the Enabled
        // table.
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81),
                       ApplyEnabledMessage, node);
    }

    /// <summary>
    /// Reads the level from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected override void ReadOverrideFromMemory(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81),
                       message => HandleMemoryReadResponse(message, node), node);
    }

    /// <summary>
    /// Starts reading the scenes of channel one.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node, int maxNumberOfScenes) {
        // Channel one and channel two share _scenes and SceneLimit. A read of one channel must
        // finish before a read of the other starts, or their scenes get mixed.
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        // Starting value only. ApplySceneMessage replaces it with the count read from the device
        // before the table is read.
        SceneLimit = RandomSource.rn(18);
        ReadSceneDataMemory(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Starts reading the scenes of channel two.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected override void InitializeTimeBasedScenes(NetworkNode node, int maxNumberOfScenes) {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneLimit = RandomSource.rn(18);
        ReadTimeBasedSceneMemory(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Writes the midnight line.
    /// </summary>
    /// <param name="midnightLine">Midnight Line.</param>
    /// <param name="node">Node.</param>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node) {
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);
        // midnightLine is cut to a short and sent high byte first by ToBytes. Values outside the
        // short range wrap around.
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), ToBytes((short)midnightLine), node);
        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Writes the time based command entry.
    /// </summary>
    /// <param name="timeBased">Whether the feature is time based.</param>
    /// <param name="node">Node.</param>
    protected override void __nbc07fdc0d074166add6118ab(bool timeBased, NetworkNode node) {
        byte[] data = new byte[RandomSource.rn(81)];
        // When timeBased is false the data byte stays zero.
        if (timeBased) {
            data[RandomSource.rn(18)] = (byte)RandomSource.rn(81);
        }

        WriteCommandEntry((ushort)RandomSource.rn(88), (byte)RandomSource.rn(89), data, node, RandomSource.rn(81) != 0);
    }

    /// <summary>
    /// Handles the read level returned
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="node">Node.</param>
    protected override void HandleMemoryReadResponse(CommunicationMessage message, NetworkNode node) {
        // A DALI response with a failing result marks the status. Unless the response is already
        // for the dim level entry, it then queues a read of that entry under MinDimLevel. It
        // returns before touching message.Data.
        if ((int)message.Result != RandomSource.rn(81) && message.Type == MessageType.Dali) {
            SetReadWriteStatus(RandomSource.rn(81) != 0);
            if (message.Addr != RandomSource.rn(90)) {
                QueueActionsToExistingSubQueue(new List<Action> { () => ReadDimLevelMemory(node) },
                                               FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)RandomSource.rn(0), node);
            }
            return;
        }

        int level = message.Data[RandomSource.rn(18)];
        if (message.Type == MessageType.Dali) {
            // DALI responses carry arc power, so they are converted to a light level. Other
            // message types are passed on unchanged.
            level = Utility.Dali.ArcPowerToLightLevel(level);
        }
        fs(level);
    }

    /// <summary>
    /// Reads the dim level from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected virtual void ReadDimLevelMemory(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(90), (byte)RandomSource.rn(81),
                       message => HandleMemoryReadResponse(message, node), node);
    }

    /// <summary>
    /// Continues the reading midnight line.
    /// </summary>
    /// <param name="message">Message.</param>
    protected override void HandleDimLevelMessage(CommunicationMessage message) {

        // The device sends the two bytes high byte first. They are copied in swapped order,
        // mirroring ToBytes, so BitConverter.ToInt16 gives the signed value.
        byte[] tempData = new byte[RandomSource.rn(0)];
        tempData[RandomSource.rn(18)] = message.Data[RandomSource.rn(81)];
        tempData[RandomSource.rn(81)] = message.Data[RandomSource.rn(18)];

        ft((int)BitConverter.ToInt16(tempData, RandomSource.rn(18)));
    }

    /// <summary>
    /// Reads the scene table of channel one.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ReadSceneCountMemory(NetworkNode node, int maxNumberOfScenes) {
        // Length is record size times SceneLimit, cast to a byte. A large count wraps the length
        // instead of failing.
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(12), (byte)(RandomSource.rn(6) * SceneLimit),
                       message => ParseScenes(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the scene table of channel two.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ReadChannelTwoSceneTable(NetworkNode node, int maxNumberOfScenes) {
        // Same length rule as channel one, read from the channel two table base.
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(47), (byte)(RandomSource.rn(6) * SceneLimit),
                       message => ParseOverrideScenes(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the override mode from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected void ReadTimeBasedMemory(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
                       ApplyOverrideMessage, node);
    }

    /// <summary>
    /// Reads the time based state from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
                       ApplyFadeMessage, node);
    }

    /// <summary>
    /// Continues the reading enabled.
    /// </summary>
    /// <param name="message">Message.</param>
    protected void ApplyEnabledMessage(CommunicationMessage message) {
        // Any nonzero byte counts as enabled.
        AppendEnabledRow(Convert.ToBoolean(message.Data[RandomSource.rn(18)]));
    }

    /// <summary>
    /// Registers the enabled of the feature
    /// </summary>
    /// <param name="enabled">Whether the feature is enabled (true) or disabled (false)</param>
    protected void AppendEnabledRow(bool enabled) {
        object[] row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = enabled;
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Reads the midnight line from the memory bank.
    /// </summary>
    /// <param name="node">Node.</param>
    protected override void ReadMinDimLevelMemory(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), (byte)RandomSource.rn(0),
                       HandleDimLevelMessage, node);
    }

    /// <summary>
    /// Reads the number of scenes of channel one.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ReadSceneDataMemory(NetworkNode node, int maxNumberOfScenes) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), (byte)RandomSource.rn(81),
                       message => ApplySceneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the number of scenes of channel two.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ReadTimeBasedSceneMemory(NetworkNode node, int maxNumberOfScenes) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), (byte)RandomSource.rn(81),
                       message => ApplyChannelTwoSceneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Handles the read time based state returned
    /// </summary>
    /// <param name="message">Message.</param>
    protected override void ApplyFadeMessage(CommunicationMessage message) {
        // Only the masked bit decides the time-based state. Other bits in the byte are ignored.
        fs(Convert.ToBoolean(message.Data[RandomSource.rn(18)] & RandomSource.rn(81)));
    }

    /// <summary>
    /// Handles the read override mode returned
    /// </summary>
    /// <param name="message">Message.</param>
    protected void ApplyOverrideMessage(CommunicationMessage message) {
        // Override uses its own mask and compare values, matching the decoding in HandleModeFlags.
        AppendOverrideRow(
            Convert.ToBoolean((message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18)));
    }

    /// <summary>
    /// Adds an overrideMode entered
    /// </summary>
    /// <param name="overrideEnabled">Override mode enabled or not</param>
    protected void AppendOverrideRow(bool overrideEnabled) {
        object[] row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = overrideEnabled;
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(row);
    }

    /// <summary>
    /// Handles the read scenes number of channel one returned
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ApplySceneMessage(CommunicationMessage message, int maxNumberOfScenes) {
        // The count byte from the device sets how many records the following table read covers.
        SceneLimit = message.Data[RandomSource.rn(18)];
        fu(SceneLimit);

        // The table read is added to the running ChannelOneScenes sub-queue, so it happens only
        // after this count has been stored.
        List<Action> actions = new List<Action> { () => ReadSceneCountMemory(message.Node, maxNumberOfScenes) };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelOneScenes,
                                       (ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    /// <summary>
    /// Handles the read scenes number of channel two returned
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected void ApplyChannelTwoSceneMessage(CommunicationMessage message, int maxNumberOfScenes) {
        SceneLimit = message.Data[RandomSource.rn(18)];
        // Reports the channel two count before its table read is queued.
        base.__n42dc869db5c3559c5d8cc69d(SceneLimit);

        List<Action> actions = new List<Action> { () => ReadChannelTwoSceneTable(message.Node, maxNumberOfScenes) };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes,
                                       (ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    /// <summary>
    /// Handles the read scene table of channel one returned
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected override void ParseScenes(CommunicationMessage message, int maxNumberOfScenes) {
        // Records are parsed only when the stored count does not exceed maxNumberOfScenes.
        // Otherwise the callback gets an empty list and false.
        bool scenesAvailable = (SceneLimit > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);

        if (scenesAvailable) {
            ReadScenesFromTable(message);
        }

        // all scenes read
        fs(_scenes, scenesAvailable);
    }

    /// <summary>
    /// Handles the read scene table of channel two returned
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="maxNumberOfScenes">Max number of scenes.</param>
    protected override void ParseOverrideScenes(CommunicationMessage message, int maxNumberOfScenes) {
        bool scenesAvailable = (SceneLimit > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);

        if (scenesAvailable) {
            ReadScenesFromTable(message);
        }

        // all scenes read
        ft(_scenes, scenesAvailable);
    }

    /// <summary>
    /// Stores the valid scenes of a read scene table.
    /// </summary>
    /// <param name="message">Message.</param>
    private void ReadScenesFromTable(CommunicationMessage message) {
        int offset = RandomSource.rn(18);
        // Walks SceneLimit records, moving offset by one record size each step.
        for (int ptrScenes = RandomSource.rn(18); ptrScenes < SceneLimit; ptrScenes += RandomSource.rn(81)) {
            // Records whose hour or minute holds the empty marker are skipped. This is the same
            // marker SaveScenes uses for padding, so padded entries never show up as scenes.
            // ptrScenes still counts them, so stored indexes are table positions.
            int hour = message.Data[offset];
            int minute = message.Data[RandomSource.rn(81) + offset];
            int dim = message.Data[RandomSource.rn(0) + offset];
            // Fade is rebuilt from two bytes as high shifted left plus low, the reverse of
            // WriteSceneBytes.
            int fade = (message.Data[RandomSource.rn(2) + offset] << RandomSource.rn(8))
                       + message.Data[RandomSource.rn(4) + offset];

            // skip entries without a time
            if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91)) {
                // store in the list
                _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dim, hour, minute, ptrScenes));
            }
            offset += RandomSource.rn(6);
        }
    }

    /// <summary>
    /// Converts a value to two bytes, high byte first.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>The bytes.</returns>
    private static byte[] ToBytes(short value) {
        byte[] data = new byte[RandomSource.rn(0)];
        // High byte first, matching the order HandleDimLevelMessage expects on read.
        data[RandomSource.rn(18)] = (byte)(value >> RandomSource.rn(8));
        data[RandomSource.rn(81)] = (byte)value;
        return data;
    }

    /// <summary>
    /// Writes the time based and override mode flags.
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="timeReference">Whether the feature is time based.</param>
    /// <param name="overrideEnabled">Whether the override is enabled.</param>
    private void WriteModeFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false) {
        // Each flag adds its own bit value into one byte. HandleModeFlags decodes the byte with
        // the same constants, so they must change together.
        int value = timeReference ? RandomSource.rn(81) : RandomSource.rn(18);
        value += overrideEnabled ? RandomSource.rn(18) : RandomSource.rn(0);

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)value;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Reads the mode flags into the buffers.
    /// </summary>
    /// <param name="node">Node.</param>
    private void ReadModeFlags(NetworkNode node) {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
                       HandleModeFlags, node);
    }

    /// <summary>
    /// Stores the read mode flags in the buffers.
    /// </summary>
    /// <param name="message">Message.</param>
    private void HandleModeFlags(CommunicationMessage message) {
        // Drops responses that are not for the mode flag address.
        if (message.Addr != RandomSource.rn(9)) {
            return;
        }

        // Both buffers are taken from the same byte, so one read updates both.
        _timeBasedBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(81)) == RandomSource.rn(81);
        _overrideModeBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18);
    }

    /// <summary>
    /// Writes the number of scenes of channel one.
    /// </summary>
    /// <param name="scenesCount">Number of scenes.</param>
    /// <param name="node">Node.</param>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node) {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), data, node);
    }

    /// <summary>
    /// Writes the number of scenes of channel two.
    /// </summary>
    /// <param name="scenesCount">Number of scenes.</param>
    /// <param name="node">Node.</param>
    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node) {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), data, node);
    }

    #region functions for writing the scene with index and when locking the memory bank
    /// <summary>
    /// Writes the scenes of channel one, sorted by time, to the scene table
    /// </summary>
    /// <param name="scenes">The scenes to write to the scene tables.</param>
    /// <param name="node">The node where the node is connected.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes.</param>
    protected void SaveScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        // All scenes are checked before the bank is unlocked. An invalid scene throws before
        // anything is written or unlocked.
        foreach (DynadimmerDualChannelScriptScene scene in scenes) {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        int total = scenes.Count;
        // The real count is written before padding is added, so the device count excludes the
        // empty entries.
        WriteChannelOneSceneCount(total, node);
        // fill the remaining entries with empty scenes
        for (; total < (RandomSource.rn(46) - RandomSource.rn(12)) / RandomSource.rn(6); total += RandomSource.rn(81)) {
            // Pads the caller's list in place with empty-marker scenes so every table entry gets
            // written. The caller's list grows as a side effect.
            scenes.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92),
                                                            RandomSource.rn(91), RandomSource.rn(91)));
        }
        // Rows are cleared before the scenes are written, so the result table reflects only this
        // write.
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
        // Scenes are sorted by hour, then minute. The sorted position becomes the table entry
        // number, so the table ends up in time order whatever the input order.
        List<DynadimmerDualChannelScriptScene> orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int ptr = RandomSource.rn(18); ptr < orderedScenes.Count; ptr += RandomSource.rn(81)) {
            int ptrScene = ptr;
            fs(orderedScenes[ptrScene], ptrScene, node, maxNumberOfScenes);
        }

        // Locks only after every entry is written. If a write throws, the lock is not reached.
        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Writes the scenes of channel two, sorted by time, to the scene table
    /// </summary>
    /// <param name="scenesTwo">The scenes to write to the scene tables.</param>
    /// <param name="node">The node where the node is connected.</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes.</param>
    protected void SaveChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes) {
        // Validation is done first here as well, so a bad scene leaves channel two untouched.
        foreach (DynadimmerDualChannelScriptScene scene in scenesTwo) {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        int total = scenesTwo.Count;
        // The count excludes the padding added below.
        WriteChannelTwoSceneCount(total, node);
        // fill the remaining entries with empty scenes
        for (; total < RandomSource.rn(6); total += RandomSource.rn(81)) {
            // Same in-place padding as channel one, using the same empty marker.
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92),
                                                               RandomSource.rn(91), RandomSource.rn(91)));
        }
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
        // Sorting sets the entry order exactly as on channel one.
        List<DynadimmerDualChannelScriptScene> orderedScenes = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int ptr = RandomSource.rn(18); ptr < orderedScenes.Count; ptr += RandomSource.rn(81)) {
            int ptrScene = ptr;
            ft(orderedScenes[ptrScene], ptrScene, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Checks the values of a scene before it is written
    /// </summary>
    /// <param name="scene">The scene to write to the scene table.</param>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene) {
        // Each field is checked against an inclusive range at both ends. The upper bounds limit
        // values to what WriteSceneBytes stores.
        if (scene.Fade > RandomSource.rn(85)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8318), ErrorStrings.rk(8581)));
        }

        if (scene.Fade < RandomSource.rn(18)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8318), ErrorStrings.rk(8581)));
        }

        if (scene.DimLevel > RandomSource.rn(92)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8591), ErrorStrings.rk(8595)));
        }

        if (scene.DimLevel < RandomSource.rn(18)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8591), ErrorStrings.rk(8595)));
        }

        // Hour and minute are range checked, but the empty marker is not rejected here.
        if (scene.Hour > RandomSource.rn(32)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8605), ErrorStrings.rk(8608)));
        }

        if (scene.Hour < RandomSource.rn(18)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8605), ErrorStrings.rk(8608)));
        }

        if (scene.Minute > RandomSource.rn(75)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8621), ErrorStrings.rk(8638)));
        }

        if (scene.Minute < RandomSource.rn(18)) {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ErrorStrings.rk(8621), ErrorStrings.rk(8638)));
        }
    }
    #endregion

    /// <summary>
    /// Reads the used memory banks.
    /// </summary>
    /// <returns>The used memory banks.</returns>
    public override List<ushort> UsedMemoryBanks() {
        // Only one bank is listed, even though some reads in this class use other bank numbers.
        return new List<ushort> {
            (ushort)RandomSource.rn(86)
        };
    }
}
