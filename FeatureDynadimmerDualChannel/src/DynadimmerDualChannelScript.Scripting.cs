/*
 * Reads and writes a networked node's timed scenes (hour, minute, dim level, fade) for two
 * channels, plus an enabled flag, a flags byte holding time-based and override bits, and a signed
 * 16-bit midnight value, all through the base class's memory-bank and command calls. The Queue
 * methods clear the matching FeatureData table and queue actions that run later. Read replies go
 * to callbacks that add rows or pass values on. Scene loading is a chain: Load resets the shared
 * scene list, the count read sets BankOffset, that queues a list read sized from BankOffset, and
 * the parse turns the reply bytes into scenes.
 */
using System.Linq;

using System;
using System.Data;
using System.Collections.Generic;
using FeatureDynadimmerDualChannel;

/// <summary>
/// Holds two pieces of shared mutable state across queued actions: BankOffset (the scene count last
/// read) and the _scenes list that the parse methods fill. The flag buffers _timeBasedBuffer and
/// _overrideModeBuffer carry the last read flags byte into the next flags write.
/// </summary>
internal class DualChannelDynadimmerFeature : FeatureBase
{
    #region Constructors

    /// <summary>
    /// Creates the Enabled table with one bool column and the MidnightLine table with one int
    /// column, and registers both in FeatureData under their FeatureSet keys, so later Clear and
    /// Rows.Add calls on those keys find them.
    /// </summary>
    internal DualChannelDynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.Enabled);

        enabledTable.Columns.Add(ResourceLookup.rk(4643), typeof(bool));

        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);

        var midnightLineTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine);

        midnightLineTable.Columns.Add(ResourceLookup.rk(4632), typeof(int));

        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Starts a load at the rn(18) value and is then overwritten with the scene count byte the node
    /// returns. The list read length and the parse loop bound are both derived from it.
    /// </summary>
    protected int BankOffset { get; set; }

    #endregion

    /// <summary>
    /// Queues the whole channel-one sync as one action under the ChannelOneScenes key. The
    /// write-queuing methods pass the rn(4) status, while the read-queuing ones pass rn(0).
    /// </summary>
    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelOneScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(4), node);
    }

    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelTwoScenes(scenes, node, maxNumberOfScenes), Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Uses two actions so that the override bit is not lost: the flags byte is read first, and the
    /// write then reuses the override value that read stored.
    /// </summary>
    public override void QueueTimeBasedUpdate(bool timeBased, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        // The second lambda reads _overrideModeBuffer when it runs, not when it is queued, so it
        // sees whatever ApplyBufferedFlags stored by then.
        List<Action> actions = new List<Action>()
        {
            () => ReadBufferedFlags(node),
            () => WriteTimeAndOverrideFlags(node, timeBased, _overrideModeBuffer)
        };

        QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.TimeBased, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Lays out one scene as a fixed-size record in the rn(86) bank. ParseChannelOneScenes reads
    /// the same offsets back, so the two must change together.
    /// </summary>
    public override void WriteChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Scene slots are spaced rn(6) apart from the channel-one base rn(12). For example, scene
        // number 3 starts 3 × rn(6) past that base, the same stride that the parse loop steps by.
        byte address = (byte)(RandomSource.rn(12) + sceneNumber * RandomSource.rn(6));

        var data = new byte[RandomSource.rn(6)];

        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));

        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));

        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));

        // Fade spans two bytes. The part above the rn(8) shift goes in one byte and the masked low
        // part in the next, and the parse rebuilds it by shifting the first byte left by rn(8) and
        // adding the second.
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));

        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));

        // Does not unlock or lock the bank itself; it relies on the sync method having unlocked it
        // before the loop that calls it.
        WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }

    /// <summary>
    /// Same record layout as channel one, but based at rn(47), which is the base
    /// ReadChannelTwoSceneList reads from.
    /// </summary>
    public override void WriteChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        byte address = (byte)(RandomSource.rn(47) + sceneNumber * RandomSource.rn(6));

        var data = new byte[RandomSource.rn(6)];

        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));

        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));

        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));

        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));

        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));

        WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }

    /// <summary>
    /// Empties the Enabled rows before the write is queued, so the table does not keep a value read
    /// before the change.
    /// </summary>
    internal void QueueEnabledUpdate(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledFlag(enabled, node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Despite the name, this only reads: it clears the Override table and reads the flags byte at
    /// rn(9), whose reply appends one override row through ApplyOverrideFromMessage.
    /// </summary>
    internal void QueueOverrideClear(NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();

        QueueAction(() => ReadChannelTwoStatus(node), Utility.FeatureSet.DynadimmerDualChannel.Override, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(0), node);
    }

    /// <summary>
    /// Mirror of QueueTimeBasedUpdate: the flags byte is read first so that the write keeps the
    /// current time-based bit from _timeBasedBuffer while setting the override bit.
    /// </summary>
    internal void QueueOverrideUpdate(bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Clear();

        List<Action> actions = new List<Action>()
        {
            () => ReadBufferedFlags(node),
            () => WriteTimeAndOverrideFlags(node, _timeBasedBuffer, overrideEnabled)
        };

        QueueActions(actions, Utility.FeatureSet.DynadimmerDualChannel.Override, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(4), node);
    }

    /// <summary>
    /// Unlocks, writes a single byte at address rn(4) and locks again. ReadEnabledFlag reads the
    /// same bank and address.
    /// </summary>
    protected void WriteEnabledFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];

        data[RandomSource.rn(18)] = Utility.Conversion.ToByte(enabled);

        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    internal void QueueEnabledRead(NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Clear();

        QueueAction(() => ReadEnabledFlag(node), Utility.FeatureSet.DynadimmerDualChannel.Enabled, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(0), node);
    }

    /// <summary>
    /// The reply goes to ApplyEnabledFromMessage, which adds one row to the Enabled table. Callers
    /// clear the table first so that it ends up with only this value.
    /// </summary>
    protected void ReadEnabledFlag(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), ApplyEnabledFromMessage, node);
    }

    /// <summary>
    /// Reads from bank rn(87) rather than the rn(86) bank that the writes use. The node is captured
    /// in the lambda so that the handler can queue a follow-up read on the same node.
    /// </summary>
    protected override void ReadChannelStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81), (CommLayerInterface.CommunicationMessage message) => HandleChannelStatusMessage(message, node), node);
    }

    /// <summary>
    /// Resets the shared _scenes list before the chained reads start, so that ParseChannelOneScenes
    /// appends to an empty list. A load of the other channel resets the same list.
    /// </summary>
    protected override void LoadChannelOneScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();

        // Placeholder for BankOffset until ProcessChannelOneMessage replaces it with the count the
        // node returns.
        BankOffset = RandomSource.rn(18);

        ReadChannelOneSceneValues(node, maxNumberOfScenes);
    }

    protected override void LoadChannelTwoScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();

        BankOffset = RandomSource.rn(18);

        ReadChannelTwoSceneValues(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Casting to short keeps only the low 16 bits, so for example 70000 is stored as 4464 (70000 −
    /// 65536).
    /// </summary>
    protected override void SaveMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        // Writes to address rn(6), the same address ReadShortValue reads back through
        // ApplyReversedShortValue.
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), ToMidnightLineBytes((short)midnightLine), node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Both branches build a buffer of the same length; only the time-based case sets its byte, so
    /// the other case sends the buffer with its default contents.
    /// </summary>
    protected override void WriteTimeReferenceEntry(bool timeBased, NetworkLayout.NetworkNode node)
    {
        byte[] data;

        if (timeBased)
        {
            data = new byte[RandomSource.rn(81)];

            data[RandomSource.rn(18)] = (byte)RandomSource.rn(81);
        }
        else
        {
            data = new byte[RandomSource.rn(81)];
        }

        // Goes through WriteCommandEntry on bank rn(88), not through a memory-bank write, so no
        // unlock or lock is done here.
        WriteCommandEntry((ushort)RandomSource.rn(88), (byte)RandomSource.rn(89), data, node, RandomSource.rn(81) != 0);
    }

    /// <summary>
    /// A response whose result is not the expected one marks the read as failed and queues a
    /// minimum-dim-level read. A failed reply to that read is marked failed and not queued again.
    /// </summary>
    protected override void HandleChannelStatusMessage(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        if ((int)message.Result != RandomSource.rn(81) && message.Type == CommLayerInterface.MessageType.Response)
        {
            SetReadWriteStatus(RandomSource.rn(81) != 0);

            QueueActionsToExistingSubQueue(new List<Action>() { () => ReadMinDimLevel(node) }, Utility.FeatureSet.DynadimmerDualChannel.MinDimLevel, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(0), node);

            return;
        }

        // Reads the status byte at rn(18). Only replies of type Response are mapped through the
        // DALI arc-power conversion; other message types reach fs unchanged.
        int mode = message.Data[RandomSource.rn(18)];

        if (message.Type == CommLayerInterface.MessageType.Response)
        {
            mode = Utility.Dali.ArcPowerToLightLevel(mode);
        }

        fs(mode);
    }

    /// <summary>
    /// On success, HandleMinDimLevelMessage hands the reply to HandleChannelStatusMessage, so the
    /// min-dim value goes through the same conversion and the same fs call.
    /// </summary>
    protected virtual void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(90), (byte)RandomSource.rn(81), (CommLayerInterface.CommunicationMessage message) => HandleMinDimLevelMessage(message, node), node);
    }

    private void HandleMinDimLevelMessage(CommLayerInterface.CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        if ((int)message.Result != RandomSource.rn(81) && message.Type == CommLayerInterface.MessageType.Response)
        {
            SetReadWriteStatus(RandomSource.rn(81) != 0);

            return;
        }

        HandleChannelStatusMessage(message, node);
    }

    /// <summary>
    /// Swaps the two reply bytes before BitConverter.ToInt16, which decodes in the machine's byte
    /// order. This is the read side of the two bytes ToMidnightLineBytes writes high part first.
    /// </summary>
    protected override void ApplyReversedShortValue(CommLayerInterface.CommunicationMessage message)
    {
        byte[] data = new byte[RandomSource.rn(0)];

        data[RandomSource.rn(18)] = message.Data[RandomSource.rn(81)];

        data[RandomSource.rn(81)] = message.Data[RandomSource.rn(18)];

        ft((int)BitConverter.ToInt16(data, RandomSource.rn(18)));
    }

    /// <summary>
    /// The read length is rn(6) × BankOffset: one slot per stored scene. For example, a count of 4
    /// reads 4 × rn(6) bytes from the channel-one base. The byte cast wraps when the product
    /// exceeds 255.
    /// </summary>
    protected void ReadChannelOneSceneList(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(12), (byte)(RandomSource.rn(6) * BankOffset), (CommLayerInterface.CommunicationMessage message) => ParseChannelOneScenes(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoSceneList(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(47), (byte)(RandomSource.rn(6) * BankOffset), (CommLayerInterface.CommunicationMessage message) => ParseChannelTwoScenes(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the same flags byte at rn(9) as ReadBufferedFlags and ReadChannelOneStatus, but turns
    /// it into an Override table row.
    /// </summary>
    protected void ReadChannelTwoStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), ApplyOverrideFromMessage, node);
    }

    /// <summary>
    /// Same address as ReadChannelTwoStatus; the reply is interpreted by ApplyChannelOneStatus
    /// instead.
    /// </summary>
    protected override void ReadChannelOneStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), ApplyChannelOneStatus, node);
    }

    /// <summary>
    /// Any non-zero byte becomes true through Convert.ToBoolean, and zero becomes false.
    /// </summary>
    protected void ApplyEnabledFromMessage(CommLayerInterface.CommunicationMessage message)
    {
        AppendEnabledRow(Convert.ToBoolean(message.Data[RandomSource.rn(18)]));
    }

    /// <summary>
    /// The row is built as an object array and added to the Enabled table, whose single column the
    /// constructor typed as bool.
    /// </summary>
    protected void AppendEnabledRow(bool enabled)
    {
        object[] row = new object[RandomSource.rn(81)];

        row[RandomSource.rn(18)] = enabled;

        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Reads address rn(6), which SaveMidnightLine writes, and decodes the reply in
    /// ApplyReversedShortValue.
    /// </summary>
    protected override void ReadShortValue(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), (byte)RandomSource.rn(0), ApplyReversedShortValue, node);
    }

    /// <summary>
    /// First link of the channel-one load chain: it reads the count byte at rn(8), which
    /// WriteChannelOneSceneCount writes, and passes maxNumberOfScenes on to the parse step.
    /// </summary>
    protected void ReadChannelOneSceneValues(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), (byte)RandomSource.rn(81), (CommLayerInterface.CommunicationMessage message) => ProcessChannelOneMessage(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoSceneValues(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), (byte)RandomSource.rn(81), (CommLayerInterface.CommunicationMessage message) => ProcessChannelTwoMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Masks the byte with rn(81), so only those bits decide the bool that fs receives.
    /// </summary>
    protected override void ApplyChannelOneStatus(CommLayerInterface.CommunicationMessage message)
    {
        fs(Convert.ToBoolean(message.Data[RandomSource.rn(18)] & RandomSource.rn(81)));
    }

    /// <summary>
    /// Uses the same mask-and-compare test as the override part of ApplyBufferedFlags, so the row
    /// and the buffer agree for the same byte.
    /// </summary>
    protected void ApplyOverrideFromMessage(CommLayerInterface.CommunicationMessage message)
    {
        AppendOverrideRow(Convert.ToBoolean((message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18)));
    }

    protected void AppendOverrideRow(bool overrideEnabled)
    {
        object[] row = new object[RandomSource.rn(81)];

        row[RandomSource.rn(18)] = overrideEnabled;

        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Override].Rows.Add(row);
    }

    /// <summary>
    /// Runs inside the reply callback, so the list read is queued into the existing
    /// ChannelOneScenes sub-queue rather than a new one, keeping the load in a single sequence.
    /// </summary>
    protected void ProcessChannelOneMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count from the node replaces the placeholder. ReadChannelOneSceneList and
        // ParseChannelOneScenes both read BankOffset later, so they see this value.
        BankOffset = message.Data[RandomSource.rn(18)];

        fu(BankOffset);

        List<Action> actions = new List<Action>() { () => ReadChannelOneSceneList(message.Node, maxNumberOfScenes) };

        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    /// <summary>
    /// Same chain as channel one, but the count is passed to base.__n42dc869db5c3559c5d8cc69d and
    /// the list read goes into the ChannelTwoScenes sub-queue.
    /// </summary>
    protected void ProcessChannelTwoMessage(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        BankOffset = message.Data[RandomSource.rn(18)];

        base.__n42dc869db5c3559c5d8cc69d(BankOffset);

        List<Action> actions = new List<Action>() { () => ReadChannelTwoSceneList(message.Node, maxNumberOfScenes) };

        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (CommLayerInterface.ReadWriteStatus)RandomSource.rn(0), message.Node);
    }

    /// <summary>
    /// Turns the list-read reply into scenes using the same layout WriteChannelOneScene uses.
    /// Results go to fs together with the limit flag, even when nothing was parsed.
    /// </summary>
    protected override void ParseChannelOneScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // Compares the 1/0 outcome of BankOffset > maxNumberOfScenes with rn(18). When the flag is
        // false the loop is skipped and the list reset by the load is passed on as it stands.
        var withinLimit = (BankOffset > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);

        int sceneAddress = RandomSource.rn(18);

        if (withinLimit)
        {
            // Runs once per stored scene, and j becomes the scene's index. Skipped slots still
            // advance j, so kept scenes keep their slot number.
            for (int j = RandomSource.rn(18); j < BankOffset; j += RandomSource.rn(81))
            {
                int hour = message.Data[sceneAddress];

                int minute = message.Data[RandomSource.rn(81) + sceneAddress];

                int dimLevel = message.Data[RandomSource.rn(0) + sceneAddress];

                // Rebuilds fade from two bytes. For example, bytes 0x01 and 0x2C give (1 << 8) +
                // 44 = 300 when the shift is 8.
                int fade = (message.Data[RandomSource.rn(2) + sceneAddress] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + sceneAddress];

                // Drops a slot when either hour or minute equals the rn(91) marker value that the
                // sync methods write into padding slots.
                if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, j));
                }

                // Advances by the same stride the write methods use per scene number.
                sceneAddress += RandomSource.rn(6);
            }
        }

        fs(_scenes, withinLimit);
    }

    /// <summary>
    /// Channel-two copy of ParseChannelOneScenes; it differs only in passing the result to ft.
    /// </summary>
    protected override void ParseChannelTwoScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        var withinLimit = (BankOffset > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);

        int sceneAddress = RandomSource.rn(18);

        if (withinLimit)
        {
            for (int j = RandomSource.rn(18); j < BankOffset; j += RandomSource.rn(81))
            {
                int hour = message.Data[sceneAddress];

                int minute = message.Data[RandomSource.rn(81) + sceneAddress];

                int dimLevel = message.Data[RandomSource.rn(0) + sceneAddress];

                int fade = (message.Data[RandomSource.rn(2) + sceneAddress] << RandomSource.rn(8)) + message.Data[RandomSource.rn(4) + sceneAddress];

                if (hour != RandomSource.rn(91) && minute != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, j));
                }

                sceneAddress += RandomSource.rn(6);
            }
        }

        ft(_scenes, withinLimit);
    }

    /// <summary>
    /// Packs a short high part first: table[rn(18)] gets the bits above the rn(8) shift and
    /// table[rn(81)] the low byte from the cast.
    /// </summary>
    private static byte[] ToMidnightLineBytes(short value)
    {
        byte[] table = new byte[RandomSource.rn(0)];

        table[RandomSource.rn(18)] = (byte)(value >> RandomSource.rn(8));

        table[RandomSource.rn(81)] = (byte)value;

        return table;
    }

    /// <summary>
    /// Builds the flags byte from both bits and writes it to rn(9) between unlock and lock. Callers
    /// pass one new value and one buffered value, so only one setting changes.
    /// </summary>
    private void WriteTimeAndOverrideFlags(NetworkLayout.NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Time-based chooses between rn(81) and rn(18), and override adds rn(18) or rn(0), so both
        // bits share one byte.
        int flags = timeReference ? RandomSource.rn(81) : RandomSource.rn(18);

        flags += overrideEnabled ? RandomSource.rn(18) : RandomSource.rn(0);

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];

        data[RandomSource.rn(18)] = (byte)flags;

        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    private void ReadBufferedFlags(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81), ApplyBufferedFlags, node);
    }

    /// <summary>
    /// Stores both bits in the buffers that the next WriteTimeAndOverrideFlags reads.
    /// </summary>
    private void ApplyBufferedFlags(CommLayerInterface.CommunicationMessage message)
    {
        // Replies from any other address are ignored, so the buffers keep their earlier values,
        // which start as false if never set.
        if (message.Addr == RandomSource.rn(9))
        {
            _timeBasedBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(81)) == RandomSource.rn(81);

            _overrideModeBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18);
        }
    }

    /// <summary>
    /// The (byte) cast keeps the low 8 bits of the count, so 260 scenes would be stored as 4.
    /// </summary>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];

        data[RandomSource.rn(18)] = (byte)scenesCount;

        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), data, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];

        data[RandomSource.rn(18)] = (byte)scenesCount;

        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), data, node);
    }

    /// <summary>
    /// Validation runs before the unlock, so an out-of-range scene throws before anything is
    /// written and the bank stays locked.
    /// </summary>
    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenes)
            ValidateScene(scene);

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        // The count is written before padding, so the node stores the caller's real scene count,
        // and the load chain later reads back only that many slots.
        int i = scenes.Count;

        WriteChannelOneSceneCount(i, node);

        // This pads the list with placeholder scenes in the slots that end before the channel two
        // count. Their hour and minute use the same value that the parse methods skip, so the
        // padding is written but never read back as a scene. This adds to the caller's list.
        while (i < (RandomSource.rn(46) - RandomSource.rn(12)) / RandomSource.rn(6))
        {
            scenes.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91)));

            i += RandomSource.rn(81);
        }

        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // Sorts by hour, then minute, so slot order follows time of day. For example, scenes at
        // 22:15 and 06:00 are handed on as 06:00 first, then 22:15.
        var sortedScene = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // Each sorted scene is handed to fs with its position j; the bank stays unlocked for the
        // whole loop and is locked once after it.
        for (int j = RandomSource.rn(18); j < sortedScene.Count; j += RandomSource.rn(81))
        {
            fs(sortedScene[j], j, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Same steps as SyncChannelOneScenes, using the channel-two count address and ft for the
    /// per-scene write.
    /// </summary>
    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenesTwo)
            ValidateScene(scene);

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        int i = scenesTwo.Count;

        WriteChannelTwoSceneCount(i, node);

        // Pads up to rn(6) entries with marker scenes that the parse skips. Like channel one, it
        // adds them to the caller's list.
        while (i < RandomSource.rn(6))
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92), RandomSource.rn(91), RandomSource.rn(91)));

            i += RandomSource.rn(81);
        }

        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        var sortedScene = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int j = RandomSource.rn(18); j < sortedScene.Count; j += RandomSource.rn(81))
        {
            ft(sortedScene[j], j, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Checks fade, dim level, hour and minute against upper and lower bounds in that order and
    /// throws an ArgumentException at the first value out of range, naming that field from the
    /// resource lookup.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        if (scene.Fade > RandomSource.rn(85))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4651), ResourceLookup.rk(4662)));
        }

        if (scene.Fade < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4651), ResourceLookup.rk(4662)));
        }

        if (scene.DimLevel > RandomSource.rn(92))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4664), ResourceLookup.rk(4676)));
        }

        if (scene.DimLevel < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4664), ResourceLookup.rk(4676)));
        }

        if (scene.Hour > RandomSource.rn(32))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4686), ResourceLookup.rk(4693)));
        }

        if (scene.Hour < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4686), ResourceLookup.rk(4693)));
        }

        if (scene.Minute > RandomSource.rn(75))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4702), ResourceLookup.rk(4715)));
        }

        if (scene.Minute < RandomSource.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.rk(4702), ResourceLookup.rk(4715)));
        }
    }

    /// <summary>
    /// Reports the rn(86) bank, which is the one this class unlocks, writes and locks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)RandomSource.rn(86) };
    }
}
