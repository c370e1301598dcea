/*
 * Reads and writes a dual-channel dimmer's settings held in node memory banks: an enabled flag, a
 * status byte that combines a time-based bit and an override bit, a signed two-byte midnight line,
 * and two scene tables, each with its own count byte. Queue methods clear the matching FeatureData
 * table and hand one or more actions to the base queue. Read requests pass a callback to
 * ReadMemoryBank, and the handlers either add rows to FeatureData or report through the base
 * Handle...Reply methods. A scene read has two steps: the count-byte handler stores SceneCount,
 * then queues an entry read sized by it on the same sub-queue. Both channels share _scenes and
 * SceneCount, so a reset for one channel replaces the list the other was filling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerDualChannelFeature : DynadimmerDualChannelFeatureBase
{
    #region Constructor

    /// <summary>
    /// Registers two single-column tables in FeatureData under their own names: Enabled with a bool
    /// column and MidnightLine with an int column. AddEnabledRow's one-element row matches the
    /// Enabled column.
    /// </summary>
    internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        enabledTable.Columns.Add(FeatureSet.DynadimmerDualChannel.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);

        var midnightLineTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        midnightLineTable.Columns.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, typeof(int));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
    }

    #endregion Constructor

    #region Properties

    /// <summary>
    /// Holds the entry count from the count byte of the channel read last. The entry reads size
    /// their request as ValueTable.Get(6) bytes per entry times this value, and the parsers loop
    /// this many times. Both reset methods set it back to ValueTable.Get(18) before a new count
    /// read.
    /// </summary>
    protected int SceneCount
    {
        get { return _sceneCount; }
        set { _sceneCount = value; }
    }

    #endregion Properties

    #region Queueing

    /// <summary>
    /// The lambda captures the caller's list itself. SyncChannelOneScenes appends padding scenes to
    /// that list when the queued action runs, so the caller sees the extra entries afterwards.
    /// </summary>
    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelOneScenes(scenes: scenes, node: node, maxNumberOfScenes: maxNumberOfScenes),
            FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The list is captured the same way as for channel one, and SyncChannelTwoScenes pads it when
    /// the action runs.
    /// </summary>
    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelTwoScenes(scenesTwo: scenes, node: node, maxNumberOfScenes: maxNumberOfScenes),
            FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The two actions run in order. The buffer read refreshes _overrideModeBuffer through
    /// HandleBufferMessage, and the write lambda reads that field only when it runs, not when it is
    /// queued. Without the read first, the write would reuse whatever an earlier read or write left
    /// in the field. Only the time-based bit comes from the caller.
    /// </summary>
    public override void QueueTimeBased(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        var actions = new List<Action>
        {
            () => RequestBufferRead(node: node),
            () => WriteStatusBank(node: node, timeReference: timeBased, overrideEnabled: _overrideModeBuffer)
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The write adds no row back. In this class the Enabled table is filled only by
    /// HandleEnabledMessage, the callback of RequestEnabledRead.
    /// </summary>
    internal void QueueEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledBank(enabled: enabled, node: node),
            FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Empties the Override table and queues a read of the status byte at ValueTable.Get(9). Its
    /// reply goes to HandleOverrideMessage, which adds one decoded Override row.
    /// </summary>
    internal void ClearOverrideData(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        QueueAction(() => RequestChannelTwoRead(node: node),
            FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Counterpart of QueueTimeBased. The buffer read refreshes _timeBasedBuffer, so the write
    /// keeps the stored time-based bit and changes only the override bit. The field is read when
    /// the write action runs.
    /// </summary>
    internal void QueueOverride(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        var actions = new List<Action>
        {
            () => RequestBufferRead(node: node),
            () => WriteStatusBank(node: node, timeReference: _timeBasedBuffer, overrideEnabled: overrideEnabled)
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Empties the Enabled table and queues RequestEnabledRead, whose reply adds a single row back.
    /// </summary>
    internal void ClearEnabledData(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();

        QueueAction(() => RequestEnabledRead(node: node),
            FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Read, node);
    }

    #endregion Queueing

    #region Protected Methods

    /// <summary>
    /// Each scene takes ValueTable.Get(6) bytes, and channel one's table starts at
    /// ValueTable.Get(12). The address is cast to byte, so in C#'s default unchecked context a sum
    /// such as 260 becomes 4. Fade is split into a part shifted down by ValueTable.Get(8) and a low
    /// part, each masked with ValueTable.Get(85). ParseSceneList reads the same five offsets and
    /// shifts the first part back up by the same amount.
    /// </summary>
    public override void WriteSceneEntry(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var address = (byte)(ValueTable.Get(12) + sceneNumber * ValueTable.Get(6));

        var data = new byte[ValueTable.Get(6)];
        data[ValueTable.Get(18)] = (byte)(scene.Hour & ValueTable.Get(85));
        data[ValueTable.Get(81)] = (byte)(scene.Minute & ValueTable.Get(85));
        data[ValueTable.Get(0)] = (byte)(scene.DimLevel & ValueTable.Get(85));
        data[ValueTable.Get(2)] = (byte)(scene.Fade >> ValueTable.Get(8) & ValueTable.Get(85));
        data[ValueTable.Get(4)] = (byte)(scene.Fade & ValueTable.Get(85));

        WriteMemoryBank((ushort)ValueTable.Get(86), address, data, node);
    }

    /// <summary>
    /// Uses the same entry layout as WriteSceneEntry, with the table starting at
    /// ValueTable.Get(47). ReadChannelTwoSceneEntries reads from that start, and
    /// ParseChannelTwoSceneList decodes the same offsets.
    /// </summary>
    public override void WriteChannelTwoSceneEntry(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var address = (byte)(ValueTable.Get(47) + sceneNumber * ValueTable.Get(6));

        var data = new byte[ValueTable.Get(6)];
        data[ValueTable.Get(18)] = (byte)(scene.Hour & ValueTable.Get(85));
        data[ValueTable.Get(81)] = (byte)(scene.Minute & ValueTable.Get(85));
        data[ValueTable.Get(0)] = (byte)(scene.DimLevel & ValueTable.Get(85));
        data[ValueTable.Get(2)] = (byte)(scene.Fade >> ValueTable.Get(8) & ValueTable.Get(85));
        data[ValueTable.Get(4)] = (byte)(scene.Fade & ValueTable.Get(85));

        WriteMemoryBank((ushort)ValueTable.Get(86), address, data, node);
    }

    /// <summary>
    /// Writes the flag at ValueTable.Get(4), the address RequestEnabledRead reads back.
    /// HandleEnabledMessage then treats any nonzero byte there as enabled.
    /// </summary>
    protected void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);

        var data = new byte[ValueTable.Get(81)];
        data[ValueTable.Get(18)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ValueTable.Get(86), (byte)ValueTable.Get(4), data, node);

        LockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);
    }

    protected void RequestEnabledRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(4),
            size: (byte)ValueTable.Get(81), callback: HandleEnabledMessage, node: node);
    }

    /// <summary>
    /// Reads from bank ValueTable.Get(87), not the bank the writes use. The node is captured in the
    /// callback so HandleDimLevelMessage can queue a follow-up read for that node.
    /// </summary>
    protected override void RequestSceneRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(87), nonVolatileMemoryAddress: (byte)ValueTable.Get(4),
            size: (byte)ValueTable.Get(81), callback: message => HandleDimLevelMessage(message: message, node: node), node: node);
    }

    /// <summary>
    /// Starts a fresh channel-one read with a new empty _scenes and a reset SceneCount, then issues
    /// the count-byte read whose handler queues the entry read. Because the list is replaced rather
    /// than cleared, a list already handed to a reply handler is left untouched.
    /// </summary>
    protected override void ResetChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = ValueTable.Get(18);
        RequestSceneEntries(node: node, maxNumberOfScenes: maxNumberOfScenes);
    }

    /// <summary>
    /// Applies the same reset, then calls RequestChannelOneEntries. That method reads the count
    /// byte at ValueTable.Get(46), the address WriteChannelTwoSceneCount writes, and passes it to
    /// HandleChannelTwoMessage.
    /// </summary>
    protected override void ResetChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = ValueTable.Get(18);
        RequestChannelOneEntries(node: node, maxNumberOfScenes: maxNumberOfScenes);
    }

    /// <summary>
    /// Stores the value as two bytes at ValueTable.Get(6), high part first as NumberToBytes builds
    /// them, and RequestMinDimLevelRead reads those same two bytes back. The cast to short keeps
    /// only the low 16 bits of an int outside the short range.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);

        WriteMemoryBank((ushort)ValueTable.Get(86), (byte)ValueTable.Get(6), NumberToBytes(value: (short)midnightLine), node);

        LockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);
    }

    /// <summary>
    /// Sends a command instead of writing memory. Both branches build a payload of length
    /// ValueTable.Get(81); the first byte stays zero when disabling and is set to
    /// ValueTable.Get(81) when enabling.
    /// </summary>
    protected override void WriteTimeBasedModeEnabled(bool timeBased, NetworkNode node)
    {
        byte[] data;

        if (timeBased)
        {
            // Set first byte only to enable time based mode
            data = new byte[ValueTable.Get(81)];
            data[ValueTable.Get(18)] = (byte)ValueTable.Get(81);
        }
        else
        {
            // Disable time based mode
            data = new byte[ValueTable.Get(81)];
        }

        // Send the command entry
        WriteCommandEntry(commandId: (ushort)ValueTable.Get(88),
            level: (byte)ValueTable.Get(89), data: data, node: node, reply: ValueTable.Get(81) != 0);
    }

    protected override void HandleDimLevelMessage(CommunicationMessage message, NetworkNode node)
    {
        // A failed result on a successful message marks the feature read-only and falls back to
        // the override read, queued on the same sub-queue, instead of reporting a level. A failed
        // reply to the override read itself is not queued again.
        if (message.Result != ValueTable.Get(81) && message.Type == MessageType.Success)
        {
            SetReadWriteStatus(readOnly: ValueTable.Get(81) != 0);

            // The mechanism is the address: replies from RequestOverrideRead carry
            // ValueTable.Get(90), so they fail this check.
            if (message.Addr != ValueTable.Get(90))
            {
                QueueActionsToExistingSubQueue(actions: new List<Action> { () => RequestOverrideRead(node: node) },
                    queue: FeatureSet.DynadimmerDualChannel.MinDimLevel, readWriteStatus: ReadWriteStatus.Read, node: node);
            }
            return;
        }

        // This point is reached on success with the expected result, or whenever the message type
        // is not Success. The byte goes through Dali.ArcPowerToLightLevel only in the success
        // case; otherwise the raw byte is reported as it came.
        int minimumDimLevel = message.Data[ValueTable.Get(18)];

        if (message.Type == MessageType.Success)
        {
            minimumDimLevel = Dali.ArcPowerToLightLevel(arcPower: minimumDimLevel);
        }

        HandleGetMinDimLevelReply(minDimLevel: minimumDimLevel);
    }

    /// <summary>
    /// A second source for the same handler: it reads ValueTable.Get(90) in bank
    /// ValueTable.Get(87), the address HandleDimLevelMessage checks to recognize this read's reply.
    /// </summary>
    protected virtual void RequestOverrideRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(87), nonVolatileMemoryAddress: (byte)ValueTable.Get(90),
            size: (byte)ValueTable.Get(81), callback: message => HandleDimLevelMessage(message: message, node: node), node: node);
    }

    /// <summary>
    /// Receives the two bytes WriteMidnightLine stored high part first and swaps them before
    /// BitConverter.ToInt16. That call reads in the host's byte order, so on a little-endian host
    /// the first stored byte ends up as the high byte of the result.
    /// </summary>
    protected override void HandleMinDimLevelMessage(CommunicationMessage message)
    {
        var bytes = new byte[ValueTable.Get(0)];
        bytes[ValueTable.Get(18)] = message.Data[ValueTable.Get(81)];
        bytes[ValueTable.Get(81)] = message.Data[ValueTable.Get(18)];

        HandleGetMidnightLineReply(midnightLine: BitConverter.ToInt16(value: bytes, startIndex: ValueTable.Get(18)));
    }

    /// <summary>
    /// Reads the whole channel-one table in one request of ValueTable.Get(6) bytes per scene times
    /// SceneCount. The length is cast to byte, so a product of 256 becomes 0 and 300 becomes 44.
    /// </summary>
    protected void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(12),
            size: (byte)(ValueTable.Get(6) * SceneCount),
            callback: message => ParseSceneList(message: message, maxNumberOfScenes: maxNumberOfScenes),
            node: node);
    }

    /// <summary>
    /// Works like ReadSceneEntries, but for the table at ValueTable.Get(47), the start that
    /// WriteChannelTwoSceneEntry uses.
    /// </summary>
    protected void ReadChannelTwoSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(47),
            size: (byte)(ValueTable.Get(6) * SceneCount),
            callback: message => ParseChannelTwoSceneList(message: message, maxNumberOfScenes: maxNumberOfScenes),
            node: node);
    }

    /// <summary>
    /// Reads the status byte at ValueTable.Get(9), which WriteStatusBank writes.
    /// RequestTimeBasedRead and RequestBufferRead read the same byte and differ only in their
    /// callback.
    /// </summary>
    protected void RequestChannelTwoRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(9),
            size: (byte)ValueTable.Get(81), callback: HandleOverrideMessage, node: node);
    }

    /// <summary>
    /// HandleTimeBasedMessage decodes only the ValueTable.Get(81) bit of this byte.
    /// </summary>
    protected override void RequestTimeBasedRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(9),
            size: (byte)ValueTable.Get(81), callback: HandleTimeBasedMessage, node: node);
    }

    /// <summary>
    /// Convert.ToBoolean on a byte returns true for any nonzero value, so any set bit in the first
    /// byte counts as enabled.
    /// </summary>
    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        AddEnabledRow(enabled: Convert.ToBoolean(message.Data[ValueTable.Get(18)]));
    }

    /// <summary>
    /// Builds a one-element row for the single bool column the constructor created. Each reply adds
    /// one more row, and rows are removed only by the Clear calls in the queue methods.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        var data = FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows;
        var values = new object[ValueTable.Get(81)];
        values[ValueTable.Get(18)] = enabled;
        data.Add(values);
    }

    /// <summary>
    /// Reads the ValueTable.Get(0) bytes at ValueTable.Get(6) that WriteMidnightLine writes.
    /// HandleMinDimLevelMessage then reports them as the midnight line.
    /// </summary>
    protected override void RequestMinDimLevelRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(6),
            size: (byte)ValueTable.Get(0), callback: HandleMinDimLevelMessage, node: node);
    }

    /// <summary>
    /// First step of a channel-one read: the count byte at ValueTable.Get(8), the address
    /// WriteChannelOneSceneCount writes.
    /// </summary>
    protected void RequestSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // Get number of scenes
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(8),
            size: (byte)ValueTable.Get(81),
            callback: message => HandleChannelOneMessage(message: message, maxNumberOfScenes: maxNumberOfScenes),
            node: node);
    }

    /// <summary>
    /// First step of the read that ResetChannelTwoScenes starts: the count byte at
    /// ValueTable.Get(46), written by WriteChannelTwoSceneCount.
    /// </summary>
    protected void RequestChannelOneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // Get number of scenes
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(46),
            size: (byte)ValueTable.Get(81),
            callback: message => HandleChannelTwoMessage(message: message, maxNumberOfScenes: maxNumberOfScenes),
            node: node);
    }

    /// <summary>
    /// Only the ValueTable.Get(81) bit of the status byte matters here; the override bits are
    /// ignored.
    /// </summary>
    protected override void HandleTimeBasedMessage(CommunicationMessage message)
    {
        HandleGetTimeBasedReply(timeBased: Convert.ToBoolean(message.Data[ValueTable.Get(18)] & ValueTable.Get(81)));
    }

    /// <summary>
    /// The override bit is stored inverted: WriteStatusBank adds ValueTable.Get(0) when override is
    /// off. So override reads as on when the masked bits equal ValueTable.Get(18), and
    /// HandleBufferMessage decodes it the same way.
    /// </summary>
    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        AddOverrideRow(overrideEnabled: Convert.ToBoolean((message.Data[ValueTable.Get(18)] & ValueTable.Get(0)) == ValueTable.Get(18)));
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        var data = FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows;
        var values = new object[ValueTable.Get(81)];
        values[ValueTable.Get(18)] = overrideEnabled;
        data.Add(values);
    }

    /// <summary>
    /// SceneCount is set before queueing because ReadSceneEntries sizes its read from it when it
    /// runs. Queueing onto the existing ChannelOneScenes sub-queue keeps the entry read inside the
    /// operation that asked for the count, for the node the reply came from.
    /// </summary>
    protected void HandleChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[ValueTable.Get(18)];
        HandleGetNumberOfChannelOneScenesReply(SceneCount);

        var actions = new List<Action>
        {
            // Get the list of scenes
            () => ReadSceneEntries(node: message.Node, maxNumberOfScenes: maxNumberOfScenes)
        };

        QueueActionsToExistingSubQueue(actions: actions, queue: FeatureSet.DynadimmerDualChannel.ChannelOneScenes,
            readWriteStatus: ReadWriteStatus.Read, node: message.Node);
    }

    /// <summary>
    /// Follows the same two-step flow as HandleChannelOneMessage, feeding
    /// ReadChannelTwoSceneEntries and the ChannelTwoScenes sub-queue.
    /// </summary>
    protected void HandleChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[ValueTable.Get(18)];
        base.HandleGetNumberOfChannelTwoScenesReply(SceneCount);

        var actions = new List<Action>
        {
            // Get the list of scenes
            () => ReadChannelTwoSceneEntries(node: message.Node, maxNumberOfScenes: maxNumberOfScenes)
        };

        QueueActionsToExistingSubQueue(actions: actions, queue: FeatureSet.DynadimmerDualChannel.ChannelTwoScenes,
            readWriteStatus: ReadWriteStatus.Read, node: message.Node);
    }

    protected override void ParseSceneList(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Count-above-maximum becomes 1 or 0 and is matched against ValueTable.Get(18). Entries
        // are decoded only on a match; otherwise the reply goes out with the flag false and
        // _scenes as it already was.
        bool isTimeBasedMode = (SceneCount > maxNumberOfScenes ? 1 : 0) == ValueTable.Get(18);
        int i = ValueTable.Get(18);

        if (isTimeBasedMode)
        {
            for (int number = ValueTable.Get(18); number < SceneCount; number += ValueTable.Get(81))
            {
                int hour = message.Data[i];
                int minute = message.Data[ValueTable.Get(81) + i];
                int dimLevel = message.Data[ValueTable.Get(0) + i];
                int fade = (message.Data[ValueTable.Get(2) + i] << ValueTable.Get(8)) + message.Data[ValueTable.Get(4) + i];

                // An entry is skipped when its hour or minute equals ValueTable.Get(91), the value
                // the Sync methods pass as the last two arguments of their padding scenes. The
                // number still advances, so each kept scene keeps its slot position.
                if (hour != ValueTable.Get(91) && minute != ValueTable.Get(91))
                {
                    _scenes.Add(item: new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, number));
                }

                i += ValueTable.Get(6);
            }
        }

        HandleGetChannelOneScenesReply(_scenes, isTimeBasedMode);
    }

    protected override void ParseChannelTwoSceneList(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Decodes like ParseSceneList. Only the statement order differs, so the per-entry offsets
        // are the same.
        bool isTimeBasedMode = (SceneCount > maxNumberOfScenes ? 1 : 0) == ValueTable.Get(18);
        int i = ValueTable.Get(18);

        if (isTimeBasedMode)
        {
            for (int number = ValueTable.Get(18); number < SceneCount; number += ValueTable.Get(81))
            {
                int hour = message.Data[i];
                int minute = message.Data[ValueTable.Get(81) + i];
                int fade = (message.Data[ValueTable.Get(2) + i] << ValueTable.Get(8)) + message.Data[ValueTable.Get(4) + i];
                int dimLevel = message.Data[ValueTable.Get(0) + i];

                if (hour != ValueTable.Get(91) && minute != ValueTable.Get(91))
                {
                    _scenes.Add(item: new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, number));
                }

                i += ValueTable.Get(6);
            }
        }

        HandleGetChannelTwoScenesReply(_scenes, isTimeBasedMode);
    }

    #endregion Protected Methods

    #region Private Methods

    /// <summary>
    /// Element ValueTable.Get(18) gets the value shifted down by ValueTable.Get(8), and element
    /// ValueTable.Get(81) gets the value cast to byte, which keeps its low eight bits.
    /// </summary>
    private static byte[] NumberToBytes(short value)
    {
        var data = new byte[ValueTable.Get(0)];
        data[ValueTable.Get(18)] = (byte)(value >> ValueTable.Get(8));
        data[ValueTable.Get(81)] = (byte)value;
        return data;
    }

    /// <summary>
    /// Combines both flags into one byte. The time-based flag contributes ValueTable.Get(81) or
    /// ValueTable.Get(18); override adds ValueTable.Get(18) when on and ValueTable.Get(0) when off.
    /// Callers pass the flag they change and a buffered value for the other, because the whole byte
    /// is rewritten each time.
    /// </summary>
    private void WriteStatusBank(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int status = timeReference ? ValueTable.Get(81) : ValueTable.Get(18);
        status += overrideEnabled ? ValueTable.Get(18) : ValueTable.Get(0);

        UnlockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);

        var data = new byte[ValueTable.Get(81)];
        data[ValueTable.Get(18)] = (byte)status;
        WriteMemoryBank((ushort)ValueTable.Get(86), (byte)ValueTable.Get(9), data, node);

        LockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);
    }

    private void RequestBufferRead(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)ValueTable.Get(86), nonVolatileMemoryAddress: (byte)ValueTable.Get(9),
            size: (byte)ValueTable.Get(81), callback: HandleBufferMessage, node: node);
    }

    private void HandleBufferMessage(CommunicationMessage message)
    {
        // Only replies for the status byte at ValueTable.Get(9) update the buffers; a reply for
        // any other address leaves both fields as they were.
        if (message.Addr != ValueTable.Get(9))
        {
            return;
        }

        _timeBasedBuffer = (message.Data[ValueTable.Get(18)] & ValueTable.Get(81)) == ValueTable.Get(81);
        _overrideModeBuffer = (message.Data[ValueTable.Get(18)] & ValueTable.Get(0)) == ValueTable.Get(18);
    }

    /// <summary>
    /// Writes only the count byte at ValueTable.Get(8) and does not unlock the bank itself.
    /// SyncChannelOneScenes calls it between its own UnlockMemoryBank and LockMemoryBank, and the
    /// cast keeps the count's low eight bits.
    /// </summary>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        var data = new byte[ValueTable.Get(81)];
        data[ValueTable.Get(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ValueTable.Get(86), (byte)ValueTable.Get(8), data, node);
    }

    /// <summary>
    /// Channel-two counterpart at ValueTable.Get(46), likewise called inside SyncChannelTwoScenes'
    /// unlock and lock.
    /// </summary>
    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        var data = new byte[ValueTable.Get(81)];
        data[ValueTable.Get(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ValueTable.Get(86), (byte)ValueTable.Get(46), data, node);
    }

    #endregion Private Methods

    #region Write

    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is validated before the bank is unlocked, so one out-of-range scene throws
        // ArgumentException before anything is written.
        foreach (var scene in scenes)
        {
            ValidateScene(scene: scene);
        }

        UnlockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);

        // Get the number of scenes and write to channel one
        int scenesCount = scenes.Count;
        // Writes the caller's count from before padding, so a later count read reports only the
        // scenes the caller gave.
        WriteChannelOneSceneCount(scenesCount: scenesCount, node: node);

        // Entries are added up to the table length, so slots left over from an earlier and longer
        // script are overwritten. This adds to the caller's list itself. Only the slots that end
        // before the channel two count are filled.
        for (; scenesCount < (ValueTable.Get(46) - ValueTable.Get(12)) / ValueTable.Get(6); scenesCount += ValueTable.Get(81))
        {
            scenes.Add(item: new DynadimmerDualChannelScriptScene(ValueTable.Get(18), ValueTable.Get(92),
                ValueTable.Get(91), ValueTable.Get(91)));
        }

        // Clear the scene table
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // Define a lambda for the sort order (hour then minute)
        Func<DynadimmerDualChannelScriptScene, int> sortOrder = x => x.Hour;
        Func<DynadimmerDualChannelScriptScene, int> secondarySortOrder = x => x.Minute;

        // OrderBy and ThenBy are stable, so scenes with equal hour and minute keep their list
        // order. Padding scenes are sorted in by their own fields. For example, scenes at 18:30,
        // 06:15 and 06:05 are written as 06:05, 06:15, 18:30, each passed its position in the
        // sorted list.
        var sortedScenes = scenes.OrderBy(keySelector: sortOrder).ThenBy(keySelector: secondarySortOrder).ToList();

        // Write all scenes
        for (int i = ValueTable.Get(18); i < sortedScenes.Count; i += ValueTable.Get(81))
        {
            WriteScene(sortedScenes[index: i], i, node, maxNumberOfScenes);
        }

        LockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);
    }

    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        // Validation comes first here too, so an invalid scene throws before the unlock.
        foreach (var scene in scenesTwo)
        {
            ValidateScene(scene: scene);
        }

        UnlockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);

        // Get the number of scenes and write to channel two
        int scenesCount = scenesTwo.Count;
        WriteChannelTwoSceneCount(scenesCount: scenesCount, node: node);

        // Pads the caller's list up to ValueTable.Get(6) entries, a fixed bound unlike channel
        // one's table-length expression. The added scenes again use ValueTable.Get(91) for their
        // last two arguments, which the parser skips.
        for (; scenesCount < ValueTable.Get(6); scenesCount += ValueTable.Get(81))
        {
            scenesTwo.Add(item: new DynadimmerDualChannelScriptScene(ValueTable.Get(18), ValueTable.Get(92),
                ValueTable.Get(91), ValueTable.Get(91)));
        }

        // Clear the scene table
        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        // Define a lambda for the sort order (hour then minute)
        Func<DynadimmerDualChannelScriptScene, int> sortOrder = x => x.Hour;
        Func<DynadimmerDualChannelScriptScene, int> secondarySortOrder = x => x.Minute;

        var sortedScenes = scenesTwo.OrderBy(keySelector: sortOrder).ThenBy(keySelector: secondarySortOrder).ToList();

        // Write all scenes
        for (int i = ValueTable.Get(18); i < sortedScenes.Count; i += ValueTable.Get(81))
        {
            WriteSceneTwo(sortedScenes[index: i], i, node, maxNumberOfScenes);
        }

        LockMemoryBank(memoryBank: (ushort)ValueTable.Get(86), node: node);
    }

    /// <summary>
    /// Bounds are inclusive at both ends: fade runs from ValueTable.Get(18) to ushort.MaxValue, dim
    /// level up to ValueTable.Get(92), hour up to ValueTable.Get(32) and minute up to
    /// ValueTable.Get(75). The checks run in that order, and the first failure throws
    /// ArgumentException with a formatted range message.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        int fade = scene.Fade;
        if (fade > ushort.MaxValue
            || fade < ValueTable.Get(18))
        {
            throw new ArgumentException(message: string.Format(format: FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                arg0: "Fade", arg1: "300, 500, 1000 or 2500"));
        }

        int dimLevel = scene.DimLevel;
        if (dimLevel > ValueTable.Get(92)
            || dimLevel < ValueTable.Get(18))
        {
            throw new ArgumentException(message: string.Format(format: FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                arg0: "Dim Level", arg1: "1-254"));
        }

        if (scene.Hour > ValueTable.Get(32)
            || scene.Hour < ValueTable.Get(18))
        {
            throw new ArgumentException(message: string.Format(format: FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                arg0: "Scene Hour", arg1: "0-23"));
        }

        if (scene.Minute > ValueTable.Get(75)
            || scene.Minute < ValueTable.Get(18))
        {
            throw new ArgumentException(message: string.Format(format: FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                arg0: "Scene Minute", arg1: "0-59"));
        }
    }

    #endregion Write

    /// <summary>
    /// Lists bank ValueTable.Get(86), the bank every unlock, lock and write in this class targets.
    /// The reads from bank ValueTable.Get(87) are not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueTable.Get(86) };
    }
}
