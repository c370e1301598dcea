/*
 * Reads and writes a two-channel dimming schedule on a network node, along with an enabled flag, a
 * midnight line, a flag byte holding a time-based bit and an override bit, and a minimum dim
 * level, mostly in memory bank rn(86). The public Queue methods wrap the work in queued actions;
 * those actions either unlock the bank, write and lock it again, or issue reads whose replies come
 * back to the Handle methods. Scene reads take two steps: a count byte is read first, then its
 * handler stores SceneCount and queues a second read, sized by that count, into the same
 * sub-queue. The parser then decodes fixed-size records into the shared _scenes list. Scene writes
 * validate every scene, write the count, pad the list with placeholder entries, sort it by time
 * and write each slot. The time-based and override bits share one byte, so changing either one
 * reads that byte first and writes back the buffered value of the other bit.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// Both channels use the same _scenes list and SceneCount, so one channel's count read, record read
/// and parse must finish before the other channel is initialized; otherwise their scenes and counts
/// mix.
/// </summary>
internal class DynadimmerDualChannelFeature : DualChannelFeatureBase
{
    /// <summary>
    /// Each table gets exactly one column, matching the one-element value arrays that
    /// AppendEnabledRow and AppendOverrideRow add as rows.
    /// </summary>
    internal DynadimmerDualChannelFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable enabledTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        enabledTable.Columns.Add(ColumnNames.rk(7796), typeof(bool));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);
        DataTable midnightLineTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        midnightLineTable.Columns.Add(ColumnNames.rk(7788), typeof(int));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
    }

    /// <summary>
    /// Set from the count byte in HandleChannelOneScenes and HandleChannelTwoScenes, then used both
    /// to size the follow-up read and as the bound of the parse loop.
    /// </summary>
    protected int SceneCount
    {
        get
        {
            return gl;
        }
        set
        {
            gl = value;
        }
    }

    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Queue calls whose actions end in a write pass status rn(4); calls that only read pass
        // rn(0). The sync runs when the action executes, and SyncChannelOneScenes pads the
        // caller's list in place.
        QueueAction(() => SyncChannelOneScenes(scenes, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RangeValues.rn(4), node);
    }

    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelTwoScenes(scenes, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RangeValues.rn(4), node);
    }

    /// <summary>
    /// The table is cleared before queuing. The second lambda reads _overrideModeBuffer when it
    /// runs, not when it is queued, so it writes back whatever HandleTimeBasedBuffers stored from
    /// the first action's reply, or the previously buffered value if no matching reply has arrived.
    /// </summary>
    public override void QueueTimeBasedActions(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        List<Action> actions = new List<Action>()
        {
            () => ReadTimeBasedBuffers(node),
            () => WriteTimeBasedFlags(node, timeBased, _overrideModeBuffer)
        };
        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)RangeValues.rn(4), node);
    }

    /// <summary>
    /// Each scene takes rn(6) bytes starting at rn(12), so scene n starts at rn(12) + n * rn(6);
    /// the sum is cast to byte and wraps past byte range. Fade is split into a high byte (shifted
    /// right by rn(8)) and a low byte, both masked with rn(85), and ParseChannelOneScenes joins
    /// them the same way. The bank is not unlocked here; SyncChannelOneScenes brackets these calls.
    /// </summary>
    public override void WriteChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte address = (byte)(RangeValues.rn(12) + sceneNumber * RangeValues.rn(6));
        byte[] data = new byte[RangeValues.rn(6)];
        data[RangeValues.rn(18)] = (byte)(scene.Hour & RangeValues.rn(85));
        data[RangeValues.rn(81)] = (byte)(scene.Minute & RangeValues.rn(85));
        data[RangeValues.rn(0)] = (byte)(scene.DimLevel & RangeValues.rn(85));
        data[RangeValues.rn(2)] = (byte)((scene.Fade >> RangeValues.rn(8)) & RangeValues.rn(85));
        data[RangeValues.rn(4)] = (byte)(scene.Fade & RangeValues.rn(85));
        WriteMemoryBank((ushort)RangeValues.rn(86), address, data, node);
    }

    /// <summary>
    /// Same record layout and encoding as WriteChannelOneScene, but the slots start at rn(47), the
    /// address ReadChannelTwoScenes reads from.
    /// </summary>
    public override void WriteChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte address = (byte)(RangeValues.rn(47) + sceneNumber * RangeValues.rn(6));
        byte[] data = new byte[RangeValues.rn(6)];
        data[RangeValues.rn(18)] = (byte)(scene.Hour & RangeValues.rn(85));
        data[RangeValues.rn(81)] = (byte)(scene.Minute & RangeValues.rn(85));
        data[RangeValues.rn(0)] = (byte)(scene.DimLevel & RangeValues.rn(85));
        data[RangeValues.rn(2)] = (byte)((scene.Fade >> RangeValues.rn(8)) & RangeValues.rn(85));
        data[RangeValues.rn(4)] = (byte)(scene.Fade & RangeValues.rn(85));
        WriteMemoryBank((ushort)RangeValues.rn(86), address, data, node);
    }

    /// <summary>
    /// Only the write is queued. No row is added to Enabled afterwards, so the table stays empty
    /// until QueueEnabledRead's reply appends one.
    /// </summary>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledFlag(enabled, node), FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RangeValues.rn(4), node);
    }

    /// <summary>
    /// Clears the Override table and queues a read of the flag byte; HandleOverrideMessage then
    /// appends one row with the decoded bit. Nothing is written to the device.
    /// </summary>
    internal void QueueOverrideClear(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        QueueAction(() => ReadTimeBasedFlags(node), FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RangeValues.rn(0), node);
    }

    /// <summary>
    /// The flag byte is read first so the time-based bit is kept: the second lambda takes
    /// _timeBasedBuffer at run time, which HandleTimeBasedBuffers fills from that read's reply.
    /// </summary>
    internal void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        List<Action> actions = new List<Action>()
        {
            () => ReadTimeBasedBuffers(node),
            () => WriteTimeBasedFlags(node, _timeBasedBuffer, overrideEnabled)
        };
        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)RangeValues.rn(4), node);
    }

    /// <summary>
    /// A one-byte write at address rn(4) inside an unlock/lock pair; ReadEnabledFlag reads the same
    /// address back.
    /// </summary>
    protected void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)RangeValues.rn(86), node);
        byte[] data = new byte[RangeValues.rn(81)];
        data[RangeValues.rn(18)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(4), data, node);
        LockMemoryBank((ushort)RangeValues.rn(86), node);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();
        QueueAction(() => ReadEnabledFlag(node), FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)RangeValues.rn(0), node);
    }

    protected void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(4), (byte)RangeValues.rn(81), HandleEnabledMessage, node);
    }

    /// <summary>
    /// Reads bank rn(87) rather than rn(86) and sends the reply through HandleChannelOneReply, the
    /// same path that ReadChannelStatus replies take.
    /// </summary>
    protected override void ReadOverrideFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(87), (byte)RangeValues.rn(4), (byte)RangeValues.rn(81), message => HandleChannelOneReply(message, node), node);
    }

    /// <summary>
    /// The shared list and count are reset so an earlier parse's scenes are not reported again;
    /// only the count byte is read here, and HandleChannelOneScenes queues the record read.
    /// </summary>
    protected override void InitializeChannelOne(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RangeValues.rn(18);
        ReadSceneData(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Same reset as InitializeChannelOne; the count comes from rn(46), and HandleChannelTwoScenes
    /// queues the record read.
    /// </summary>
    protected override void InitializeChannelTwo(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RangeValues.rn(18);
        ReadChannelTwoSceneData(node, maxNumberOfScenes);
    }

    /// <summary>
    /// The int is cast to short before ShortToBytes, so values outside short range wrap.
    /// ReadMinDimLevel reads the same address, rn(6).
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort)RangeValues.rn(86), node);
        WriteMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(6), ShortToBytes((short)midnightLine), node);
        LockMemoryBank((ushort)RangeValues.rn(86), node);
    }

    /// <summary>
    /// Both branches make a one-element array; only the time-based branch sets its element to
    /// rn(81), so the other writes the array's default zero byte.
    /// </summary>
    protected override void WriteTimeBasedCommand(bool timeBased, NetworkNode node)
    {
        byte[] data;
        if (!timeBased)
        {
            data = new byte[RangeValues.rn(81)];
        }
        else
        {
            data = new byte[RangeValues.rn(81)];
            data[RangeValues.rn(18)] = (byte)RangeValues.rn(81);
        }

        WriteCommandEntry((ushort)RangeValues.rn(88), (byte)RangeValues.rn(89), data, node, RangeValues.rn(81) != 0);
    }

    protected override void HandleChannelOneReply(CommunicationMessage message, NetworkNode node)
    {
        // A failed reply to a normal message sets the failure status and chains one read of the
        // channel status address; a failed reply to that read is not chained again. Nothing is
        // parsed from the failed reply.
        if ((int)message.Result != RangeValues.rn(81) && message.Type == MessageType.Normal)
        {
            SetReadWriteStatus(RangeValues.rn(81) != 0);
            if (message.Addr != RangeValues.rn(90))
            {
                QueueActionsToExistingSubQueue(new List<Action>() { () => ReadChannelStatus(node) }, FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)RangeValues.rn(0), node);
            }
            return;
        }

        // On success the level is the first data byte. Only Normal replies are converted with
        // Dali.ArcPowerToLightLevel; replies of other types pass on the raw byte.
        int level = message.Data[RangeValues.rn(18)];
        if (message.Type == MessageType.Normal)
        {
            level = Dali.ArcPowerToLightLevel(level);
        }

        fs(level);
    }

    /// <summary>
    /// Reads address rn(90) of bank rn(87); HandleChannelOneReply checks a failed reply's Addr
    /// against this same address.
    /// </summary>
    protected virtual void ReadChannelStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(87), (byte)RangeValues.rn(90), (byte)RangeValues.rn(81), message => HandleChannelOneReply(message, node), node);
    }

    /// <summary>
    /// Reverses the two received bytes and decodes them with BitConverter.ToInt16, which reads in
    /// host byte order; ShortToBytes places bytes in the mirrored pattern when writing.
    /// </summary>
    protected override void HandleMinDimLevelMessage(CommunicationMessage message)
    {
        byte[] bytes = new byte[RangeValues.rn(0)];
        bytes[RangeValues.rn(18)] = message.Data[RangeValues.rn(81)];
        bytes[RangeValues.rn(81)] = message.Data[RangeValues.rn(18)];
        ft((int)BitConverter.ToInt16(bytes, RangeValues.rn(18)));
    }

    /// <summary>
    /// Reads rn(6) bytes per scene from rn(12), matching WriteChannelOneScene's layout. The length
    /// rn(6) * SceneCount is cast to byte, so a product past byte range wraps.
    /// </summary>
    protected void ReadChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(12), (byte)(RangeValues.rn(6) * SceneCount), message => ParseChannelOneScenes(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(47), (byte)(RangeValues.rn(6) * SceneCount), message => ParseChannelTwoScenes(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Reads the same flag byte as ReadTimeBased and ReadTimeBasedBuffers; the three differ only in
    /// which handler decodes the reply.
    /// </summary>
    protected void ReadTimeBasedFlags(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(9), (byte)RangeValues.rn(81), HandleOverrideMessage, node);
    }

    protected override void ReadTimeBased(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(9), (byte)RangeValues.rn(81), HandleTimeBasedMessage, node);
    }

    /// <summary>
    /// Convert.ToBoolean on a byte is true for any non-zero value, not only for the value
    /// WriteEnabledFlag writes.
    /// </summary>
    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        AppendEnabledRow(Convert.ToBoolean(message.Data[RangeValues.rn(18)]));
    }

    protected void AppendEnabledRow(bool enabled)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows;
        object[] values = new object[RangeValues.rn(81)];
        values[RangeValues.rn(18)] = enabled;
        rows.Add(values);
    }

    /// <summary>
    /// Reads rn(0) bytes from rn(6); HandleMinDimLevelMessage decodes them as one short.
    /// </summary>
    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(6), (byte)RangeValues.rn(0), HandleMinDimLevelMessage, node);
    }

    /// <summary>
    /// Reads the count byte at rn(8), the address WriteChannelOneSceneCount writes.
    /// </summary>
    protected void ReadSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(8), (byte)RangeValues.rn(81), message => HandleChannelOneScenes(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(46), (byte)RangeValues.rn(81), message => HandleChannelTwoScenes(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Masks the first byte with rn(81), the same bit that HandleTimeBasedBuffers tests for
    /// _timeBasedBuffer.
    /// </summary>
    protected override void HandleTimeBasedMessage(CommunicationMessage message)
    {
        fs(Convert.ToBoolean(message.Data[RangeValues.rn(18)] & RangeValues.rn(81)));
    }

    /// <summary>
    /// Override reads as on when the rn(0) mask test equals rn(18). WriteTimeBasedFlags adds rn(0)
    /// only when override is off, so reading and writing treat the bit the same way.
    /// </summary>
    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        AppendOverrideRow(Convert.ToBoolean((message.Data[RangeValues.rn(18)] & RangeValues.rn(0)) == RangeValues.rn(18)));
    }

    protected void AppendOverrideRow(bool overrideEnabled)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows;
        object[] values = new object[RangeValues.rn(81)];
        values[RangeValues.rn(18)] = overrideEnabled;
        rows.Add(values);
    }

    /// <summary>
    /// SceneCount is stored before the follow-up read is queued because ReadChannelOneScenes sizes
    /// its read from SceneCount when it runs. The read joins the existing ChannelOneScenes
    /// sub-queue instead of starting a new one.
    /// </summary>
    protected void HandleChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RangeValues.rn(18)];
        fu(SceneCount);
        List<Action> actions = new List<Action>()
        {
            () => ReadChannelOneScenes(message.Node, maxNumberOfScenes)
        };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)RangeValues.rn(0), message.Node);
    }

    /// <summary>
    /// Same flow as HandleChannelOneScenes, for the channel two count and records.
    /// </summary>
    protected void HandleChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RangeValues.rn(18)];
        base.__n42dc869db5c3559c5d8cc69d(SceneCount);
        List<Action> actions = new List<Action>()
        {
            () => ReadChannelTwoScenes(message.Node, maxNumberOfScenes)
        };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)RangeValues.rn(0), message.Node);
    }

    /// <summary>
    /// isValid holds when the over-limit test result equals rn(18). Otherwise no record is parsed
    /// and _scenes is reported as it stands, which is empty after InitializeChannelOne. index
    /// counts every slot, skipped or not, so kept scenes keep their slot numbers. Example: with
    /// three slots where the second holds the placeholder hour rn(91), the first and third slots
    /// are kept with their own indices.
    /// </summary>
    protected override void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        bool isValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == RangeValues.rn(18);
        int offset = RangeValues.rn(18);
        if (isValid)
        {
            for (int index = RangeValues.rn(18); index < SceneCount; index += RangeValues.rn(81))
            {
                int hour = message.Data[offset];
                int minute = message.Data[RangeValues.rn(81) + offset];
                int dimLevel = message.Data[RangeValues.rn(0) + offset];
                int fade = (message.Data[RangeValues.rn(2) + offset] << RangeValues.rn(8)) + message.Data[RangeValues.rn(4) + offset];
                // A slot is dropped if its hour or its minute equals rn(91); both must differ from
                // it for the scene to be kept.
                if (hour != RangeValues.rn(91) && minute != RangeValues.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
                }

                offset += RangeValues.rn(6);
            }
        }

        fs(_scenes, isValid);
    }

    /// <summary>
    /// Same decoding and skipping as ParseChannelOneScenes; only the order in which fields are read
    /// differs, which does not change the result.
    /// </summary>
    protected override void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        bool isValid = (SceneCount > maxNumberOfScenes ? 1 : 0) == RangeValues.rn(18);
        int offset = RangeValues.rn(18);
        if (isValid)
        {
            for (int index = RangeValues.rn(18); index < SceneCount; index += RangeValues.rn(81))
            {
                int hour = message.Data[offset];
                int fade = (message.Data[RangeValues.rn(2) + offset] << RangeValues.rn(8)) + message.Data[RangeValues.rn(4) + offset];
                int minute = message.Data[RangeValues.rn(81) + offset];
                int dimLevel = message.Data[RangeValues.rn(0) + offset];
                if (hour != RangeValues.rn(91) && minute != RangeValues.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
                }

                offset += RangeValues.rn(6);
            }
        }

        ft(_scenes, isValid);
    }

    /// <summary>
    /// Puts value &gt;&gt; rn(8) at index rn(18) and the truncated low byte at rn(81);
    /// HandleMinDimLevelMessage reverses this placement when decoding.
    /// </summary>
    private static byte[] ShortToBytes(short value)
    {
        byte[] bytes = new byte[RangeValues.rn(0)];
        bytes[RangeValues.rn(81)] = (byte)value;
        bytes[RangeValues.rn(18)] = (byte)(value >> RangeValues.rn(8));
        return bytes;
    }

    /// <summary>
    /// The flag byte is a sum: rn(81) or rn(18) for the time-based term, plus rn(0) when override
    /// is off or rn(18) when it is on. With both defaults false the byte is rn(18) + rn(0). It is
    /// written at rn(9), the address every flag read uses.
    /// </summary>
    private void WriteTimeBasedFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int flags = timeReference ? RangeValues.rn(81) : RangeValues.rn(18);
        flags = flags + (!overrideEnabled ? RangeValues.rn(0) : RangeValues.rn(18));
        UnlockMemoryBank((ushort)RangeValues.rn(86), node);
        byte[] data = new byte[RangeValues.rn(81)];
        data[RangeValues.rn(18)] = (byte)flags;
        WriteMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(9), data, node);
        LockMemoryBank((ushort)RangeValues.rn(86), node);
    }

    /// <summary>
    /// First step of the read-modify-write sequences in QueueTimeBasedActions and
    /// QueueOverrideWrite.
    /// </summary>
    private void ReadTimeBasedBuffers(NetworkNode node)
    {
        ReadMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(9), (byte)RangeValues.rn(81), HandleTimeBasedBuffers, node);
    }

    /// <summary>
    /// A reply from any other address leaves both buffers unchanged, and the following write then
    /// uses their earlier values.
    /// </summary>
    private void HandleTimeBasedBuffers(CommunicationMessage message)
    {
        if (message.Addr == RangeValues.rn(9))
        {
            _timeBasedBuffer = (message.Data[RangeValues.rn(18)] & RangeValues.rn(81)) == RangeValues.rn(81);
            _overrideModeBuffer = (message.Data[RangeValues.rn(18)] & RangeValues.rn(0)) == RangeValues.rn(18);
        }
    }

    /// <summary>
    /// The bank is not unlocked here; callers must already have unlocked it, as
    /// SyncChannelOneScenes does. The int is cast to byte, so larger counts wrap.
    /// </summary>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[RangeValues.rn(81)];
        data[RangeValues.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(8), data, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[RangeValues.rn(81)];
        data[RangeValues.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RangeValues.rn(86), (byte)RangeValues.rn(46), data, node);
    }

    /// <summary>
    /// Every scene is validated before the bank is unlocked, so an invalid scene throws before
    /// anything is written. The count written is the caller's count before padding. Sorting by
    /// hour, then minute, sets the slot order; OrderBy is stable, so scenes with equal times keep
    /// their list order.
    /// </summary>
    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenes)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RangeValues.rn(86), node);
        int count = scenes.Count;
        WriteChannelOneSceneCount(count, node);
        // Padding fills every remaining slot with a placeholder whose hour and minute match the
        // value the parsers skip. This changes the caller's list. Only the slots that end before
        // the channel two count are filled.
        for (; count < (RangeValues.rn(46) - RangeValues.rn(12)) / RangeValues.rn(6); count += RangeValues.rn(81))
        {
            scenes.Add(new DynadimmerDualChannelScriptScene(RangeValues.rn(18), RangeValues.rn(92), RangeValues.rn(91), RangeValues.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
        List<DynadimmerDualChannelScriptScene> sortedScenes = scenes.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();
        for (int index = RangeValues.rn(18); index < sortedScenes.Count; index += RangeValues.rn(81))
        {
            fs(sortedScenes[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RangeValues.rn(86), node);
    }

    /// <summary>
    /// Same steps as SyncChannelOneScenes, but the count goes to rn(46) and the list is padded up
    /// to rn(6) entries.
    /// </summary>
    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenesTwo)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RangeValues.rn(86), node);
        int count = scenesTwo.Count;
        WriteChannelTwoSceneCount(count, node);
        for (; count < RangeValues.rn(6); count += RangeValues.rn(81))
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(RangeValues.rn(18), RangeValues.rn(92), RangeValues.rn(91), RangeValues.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
        List<DynadimmerDualChannelScriptScene> sortedScenes = scenesTwo.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();
        for (int index = RangeValues.rn(18); index < sortedScenes.Count; index += RangeValues.rn(81))
        {
            ft(sortedScenes[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RangeValues.rn(86), node);
    }

    /// <summary>
    /// All four bounds are inclusive: for example Hour equal to rn(32) passes, while rn(32) + 1
    /// throws. Padding scenes are added after this check and are never validated.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        if (scene.Fade > RangeValues.rn(85) || scene.Fade < RangeValues.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ColumnNames.rk(7783), ColumnNames.rk(7706)));
        }

        if (scene.DimLevel > RangeValues.rn(92) || scene.DimLevel < RangeValues.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ColumnNames.rk(7700), ColumnNames.rk(7688)));
        }

        if (scene.Hour > RangeValues.rn(32) || scene.Hour < RangeValues.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ColumnNames.rk(7682), ColumnNames.rk(7737)));
        }

        if (scene.Minute > RangeValues.rn(75) || scene.Minute < RangeValues.rn(18))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ColumnNames.rk(7730), ColumnNames.rk(7719)));
        }
    }

    /// <summary>
    /// Lists only bank rn(86); every WriteMemoryBank, UnlockMemoryBank and LockMemoryBank call in
    /// this class uses it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)RangeValues.rn(86)
        };
    }
}
