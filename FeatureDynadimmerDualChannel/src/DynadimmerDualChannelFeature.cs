/*
 * Reads and writes a two-channel dimming schedule and its settings in a node's memory banks,
 * working through the base class's action queue. Public and internal entry points clear the
 * matching FeatureData table and queue closures. Those closures either unlock bank
 * NumberSource.rn(86), write to it and lock it again, or issue reads whose reply callbacks decode
 * the bytes and append rows to the tables. A scene read runs in two steps: a count byte is read
 * first, and its handler queues a second read, sized from that count, onto the same sub-queue. The
 * time-based and override flags share one mode byte, so changing one flag first reads that byte
 * into two buffer fields and then writes it back with the other flag kept.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class DynadimmerDualChannelFeature : DynadimmerDualChannelScript
{
    /// <summary>
    /// Scenes decoded by the current scene read. RequestChannelOneScenes and
    /// RequestChannelTwoScenes both reset it, so it is shared by both channels and reads of the two
    /// channels must not overlap.
    /// </summary>
    private List<DynadimmerDualChannelScriptScene> _scenes;
    /// <summary>
    /// Bit 0 of the mode byte from the last ReadModeBuffers reply at the expected address.
    /// QueueOverrideWrite writes it back unchanged. It stays false until such a reply arrives.
    /// </summary>
    private bool _timeBasedBuffer;
    /// <summary>
    /// True when bit 1 of that same mode byte was clear. UpdateTimeBasedMode writes it back
    /// unchanged.
    /// </summary>
    private bool _overrideModeBuffer;

    /// <summary>
    /// Registers the Enabled and MidnightLine tables, each with a single column. AppendEnabledRow
    /// and AddMidnightLineRow fill them with one row per reply.
    /// </summary>
    internal DynadimmerDualChannelFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        dataTable.Columns.Add("Enabled", typeof(bool));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, dataTable);
        DataTable dataTable2 = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        dataTable2.Columns.Add("Line Number", typeof(int));
        base.FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, dataTable2);
    }

    /// <summary>
    /// Scene count taken from the device's count byte. It sizes the record read that follows and
    /// bounds the decode loop.
    /// </summary>
    protected int SceneCount { get; set; }

    /// <summary>
    /// Only queues the save. Validation and writing happen when the queue runs
    /// SaveChannelOneScenes, so a range error surfaces then, not here.
    /// </summary>
    public override void ApplyChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        base.QueueAction(new Action(() => this.SaveChannelOneScenes(scenes, node, maxNumberOfScenes)), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Write, node);
    }

    public override void ApplyChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        base.QueueAction(new Action(() => this.SaveChannelTwoScenes(scenes, node, maxNumberOfScenes)), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Read-modify-write of the shared mode byte. The read action comes first so that
    /// _overrideModeBuffer holds the device's override flag. The write closure reads that field
    /// when it runs, not when it is queued.
    /// </summary>
    public override void UpdateTimeBasedMode(bool timeBased, NetworkNode node)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        List<Action> actions = new List<Action>
        {
            new Action(() => this.ReadModeBuffers(node)),
            new Action(() => this.WriteModeFlags(node, timeBased, this._overrideModeBuffer))
        };
        base.QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Write, node);
    }

    public override void ApplyChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene occupies a record of NumberSource.rn(6) bytes starting at
        // NumberSource.rn(12), so scene n lands n strides past the start. The sum is truncated to
        // a byte.
        byte offset = (byte)(NumberSource.rn(12) + sceneNumber * NumberSource.rn(6));
        byte[] record = new byte[NumberSource.rn(6)];
        record[0] = (byte)(scene.Hour & NumberSource.rn(85));
        record[1] = (byte)(scene.Minute & NumberSource.rn(85));
        record[2] = (byte)(scene.DimLevel & NumberSource.rn(85));
        // The fade is split into its high byte, then its low byte, in the record's last two slots.
        // Hour, minute and dim level are each masked to one byte.
        record[NumberSource.rn(2)] = (byte)(scene.Fade >> 8 & NumberSource.rn(85));
        record[NumberSource.rn(4)] = (byte)(scene.Fade & NumberSource.rn(85));
        // No unlock or lock here; SaveChannelOneScenes brackets all record writes in a single
        // unlock/lock pair.
        base.WriteMemoryBank((ushort)NumberSource.rn(86), offset, record, node);
    }

    /// <summary>
    /// Same record layout as channel one, but counted from NumberSource.rn(47). The two channels
    /// differ only in their base offset and count byte.
    /// </summary>
    public override void ApplyChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte offset = (byte)(NumberSource.rn(47) + sceneNumber * NumberSource.rn(6));
        byte[] record = new byte[NumberSource.rn(6)];
        record[0] = (byte)(scene.Hour & NumberSource.rn(85));
        record[1] = (byte)(scene.Minute & NumberSource.rn(85));
        record[2] = (byte)(scene.DimLevel & NumberSource.rn(85));
        record[NumberSource.rn(2)] = (byte)(scene.Fade >> 8 & NumberSource.rn(85));
        record[NumberSource.rn(4)] = (byte)(scene.Fade & NumberSource.rn(85));
        base.WriteMemoryBank((ushort)NumberSource.rn(86), offset, record, node);
    }

    /// <summary>
    /// Clears stale Enabled rows before queuing. The write itself adds no row.
    /// </summary>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
        base.QueueAction(new Action(() => this.WriteEnabledMemory(enabled, node)), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Clears the Override table and queues a read of the mode byte. HandleOverrideMessage then
    /// appends the decoded override flag.
    /// </summary>
    internal void QueueEnabledRead(NetworkNode node)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        base.QueueAction(new Action(() => this.ReadOverrideBuffer(node)), FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Mirrors UpdateTimeBasedMode: the buffered time-based bit from the preceding read is kept and
    /// only the override flag changes.
    /// </summary>
    internal void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        List<Action> actions = new List<Action>
        {
            new Action(() => this.ReadModeBuffers(node)),
            new Action(() => this.WriteModeFlags(node, this._timeBasedBuffer, overrideEnabled))
        };
        base.QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The one-byte flag is written between an unlock and a lock of the bank, in that order.
    /// Conversion.ToByte turns the bool into the stored byte.
    /// </summary>
    protected void WriteEnabledMemory(bool enabled, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)NumberSource.rn(86), node);
        base.WriteMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(4), new byte[] { Conversion.ToByte(enabled) }, node);
        base.LockMemoryBank((ushort)NumberSource.rn(86), node);
    }

    /// <summary>
    /// Clears the table before the read so that it holds only this reply's row.
    /// </summary>
    internal void QueueEnabledMemoryRead(NetworkNode node)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();
        base.QueueAction(new Action(() => this.ReadEnabledMemory(node)), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// HandleEnabledMessage turns the single reply byte into a row, and any nonzero byte counts as
    /// enabled.
    /// </summary>
    protected void ReadEnabledMemory(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(4), 1, new Action<CommunicationMessage>(this.HandleEnabledMessage), node);
    }

    /// <summary>
    /// The reply goes through HandleCommandResponse, which retries once from another offset if a
    /// DcRead fails.
    /// </summary>
    protected override void RequestMinDimLevel(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(87), (byte)NumberSource.rn(4), 1, new Action<CommunicationMessage>(message => this.HandleCommandResponse(message, node)), node);
    }

    /// <summary>
    /// Resets the shared accumulator and count before the two-step read starts.
    /// ParseChannelOneScenes continues it.
    /// </summary>
    protected override void RequestChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        this._scenes = new List<DynadimmerDualChannelScriptScene>();
        this.SceneCount = 0;
        this.ReadChannelOneSceneRecords(node, maxNumberOfScenes);
    }

    protected override void RequestChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        this._scenes = new List<DynadimmerDualChannelScriptScene>();
        this.SceneCount = 0;
        this.ReadTimeBasedSceneRecords(node, maxNumberOfScenes);
    }

    /// <summary>
    /// The midnight line is stored as two bytes, high byte first; for example, 300 is written as
    /// 0x01, 0x2C. The cast to short keeps only the low 16 bits of the int.
    /// </summary>
    protected override void ApplyMidnightLine(int midnightLine, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)NumberSource.rn(86), node);
        base.WriteMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(6), ToMidnightLineBytes((short)midnightLine), node);
        base.LockMemoryBank((ushort)NumberSource.rn(86), node);
    }

    /// <summary>
    /// Unlike the memory writes, this goes through a command entry carrying a single byte: 1 for
    /// time-based and 0 otherwise.
    /// </summary>
    protected override void ApplyTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] data = new byte[1];
        if (timeBased)
        {
            data[0] = 1;
        }
        base.WriteCommandEntry((ushort)NumberSource.rn(88), (byte)NumberSource.rn(89), data, node, true);
    }

    /// <summary>
    /// A failed DcRead adds no row. Instead it sets the read/write status and queues
    /// ReadMinDimLevel on the current sub-queue, so the retry runs within the same min dim level
    /// read.
    /// </summary>
    protected override void HandleCommandResponse(CommunicationMessage message, NetworkNode node)
    {
        if ((int)message.Result != 1 && message.Type == MessageType.DcRead)
        {
            base.SetReadWriteStatus(true);
            base.QueueActionsToExistingSubQueue(new List<Action>
            {
                new Action(() => this.ReadMinDimLevel(node))
            }, FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Read, node);
            return;
        }
        // DcRead replies carry an arc power level, which is converted with
        // Dali.ArcPowerToLightLevel. For other message types the raw byte is used as the level.
        int level = message.Data[0];
        if (message.Type == MessageType.DcRead)
        {
            level = Dali.ArcPowerToLightLevel(level);
        }
        this.AddMinDimLevelRow(level);
    }

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        // The retry is made once: a failed reply to it ends the read as failed and is not queued
        // again.
        base.ReadMemoryBank((ushort)NumberSource.rn(87), (byte)NumberSource.rn(90), 1, new Action<CommunicationMessage>(message =>
        {
            if ((int)message.Result != 1 && message.Type == MessageType.DcRead)
            {
                return;
            }
            this.HandleCommandResponse(message, node);
        }), node);
    }

    /// <summary>
    /// Decodes the two midnight-line bytes read by RequestMidnightLine. They arrive high byte
    /// first, so swapping them before BitConverter.ToInt16 gives the right value on a little-endian
    /// host. For example, 0x01, 0x2C becomes 300 and 0xFF, 0xFF becomes -1.
    /// </summary>
    protected override void OnMinDimLevelMessage(CommunicationMessage message)
    {
        byte[] array = new byte[2];
        array[0] = message.Data[1];
        array[1] = message.Data[0];
        int midnightLine = BitConverter.ToInt16(array, 0);
        this.AddMidnightLineRow(midnightLine);
    }

    /// <summary>
    /// Reads all channel one records in one request of stride times SceneCount bytes, truncated to
    /// a byte. ParseChannelOneScenes must have set SceneCount first.
    /// </summary>
    protected void ReadChannelOneScenesFromDevice(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(12), (byte)(NumberSource.rn(6) * this.SceneCount), new Action<CommunicationMessage>(message => this.OnChannelOneScenesMessage(message, maxNumberOfScenes)), node);
    }

    protected void ReadChannelTwoScenesFromDevice(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(47), (byte)(NumberSource.rn(6) * this.SceneCount), new Action<CommunicationMessage>(message => this.OnChannelTwoScenesMessage(message, maxNumberOfScenes)), node);
    }

    /// <summary>
    /// Reads the shared mode byte; HandleOverrideMessage uses bit 1 of it.
    /// </summary>
    protected void ReadOverrideBuffer(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(9), 1, new Action<CommunicationMessage>(this.HandleOverrideMessage), node);
    }

    /// <summary>
    /// Also reads the shared mode byte, and the reply handler keeps only bit 0.
    /// </summary>
    protected override void RequestTimeBased(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(9), 1, new Action<CommunicationMessage>(this.OnMidnightLineMessage), node);
    }

    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        this.AppendEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void AppendEnabledRow(bool enabled)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(new object[]
        {
            enabled
        });
    }

    /// <summary>
    /// Reads two bytes from the offset that ApplyMidnightLine writes. OnMinDimLevelMessage decodes
    /// them.
    /// </summary>
    protected override void RequestMidnightLine(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(6), 2, new Action<CommunicationMessage>(this.OnMinDimLevelMessage), node);
    }

    /// <summary>
    /// Address 8 holds the channel one scene count, the same byte WriteChannelOneSceneCount writes.
    /// </summary>
    protected void ReadChannelOneSceneRecords(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), 8, 1, new Action<CommunicationMessage>(message => this.ParseChannelOneScenes(message, maxNumberOfScenes)), node);
    }

    protected void ReadTimeBasedSceneRecords(NetworkNode node, int maxNumberOfScenes)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(46), 1, new Action<CommunicationMessage>(message => this.ParseChannelTwoScenes(message, maxNumberOfScenes)), node);
    }

    /// <summary>
    /// Bit 0 of the mode byte is the time-based flag; for example, a byte of 3 gives true.
    /// </summary>
    protected override void OnMidnightLineMessage(CommunicationMessage message)
    {
        this.AddTimeBasedRow(Convert.ToBoolean(message.Data[0] & 1));
    }

    /// <summary>
    /// Bit 1 is stored inverted, so clear means override on. A byte of 1 gives true and a byte of 3
    /// gives false, matching WriteModeFlags.
    /// </summary>
    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        this.AppendOverrideRow(Convert.ToBoolean((message.Data[0] & 2) == 0));
    }

    protected void AppendOverrideRow(bool overrideEnabled)
    {
        base.FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(new object[]
        {
            overrideEnabled
        });
    }

    /// <summary>
    /// The count byte is stored in SceneCount and reported before the records are read. The record
    /// read is queued onto the existing ChannelOneScenes sub-queue, so it follows within the same
    /// operation.
    /// </summary>
    protected void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        this.SceneCount = message.Data[0];
        this.AddNumberOfChannelOneScenesRow(this.SceneCount);
        base.QueueActionsToExistingSubQueue(new List<Action>
        {
            new Action(() => this.ReadChannelOneScenesFromDevice(message.Node, maxNumberOfScenes))
        }, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Read, message.Node);
    }

    protected void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        this.SceneCount = message.Data[0];
        base.AddNumberOfChannelTwoScenesRow(this.SceneCount);
        base.QueueActionsToExistingSubQueue(new List<Action>
        {
            new Action(() => this.ReadChannelTwoScenesFromDevice(message.Node, maxNumberOfScenes))
        }, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Read, message.Node);
    }

    protected override void OnChannelOneScenesMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // If the device reports more scenes than allowed, nothing is decoded and the empty
        // accumulator is reported with the invalid flag. A count of zero yields an empty, valid
        // result.
        bool configurationValid = this.SceneCount <= maxNumberOfScenes;
        if (configurationValid)
        {
            int offset = 0;
            for (int i = 0; i < this.SceneCount; i++)
            {
                int hour = message.Data[offset];
                int minute = message.Data[1 + offset];
                int dimLevel = message.Data[2 + offset];
                // The fade is rebuilt big-endian from two bytes, the reverse of how
                // ApplyChannelOneScene splits it.
                int fade = (message.Data[NumberSource.rn(2) + offset] << 8) + message.Data[NumberSource.rn(4) + offset];
                // Slots whose hour or minute equals the marker value are skipped, but i still
                // advances. Kept scenes therefore carry their slot index; for example, they get 0
                // and 2 if slot 1 is a placeholder.
                if (hour != NumberSource.rn(91) && minute != NumberSource.rn(91))
                {
                    this._scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
                }
                offset += NumberSource.rn(6);
            }
        }
        this.AddChannelOneRows(this._scenes, configurationValid);
    }

    /// <summary>
    /// Same decoding as channel one, reported through AddChannelTwoRows.
    /// </summary>
    protected override void OnChannelTwoScenesMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        bool configurationValid = this.SceneCount <= maxNumberOfScenes;
        if (configurationValid)
        {
            int offset = 0;
            for (int i = 0; i < this.SceneCount; i++)
            {
                int hour = message.Data[offset];
                int minute = message.Data[1 + offset];
                int dimLevel = message.Data[2 + offset];
                int fade = (message.Data[NumberSource.rn(2) + offset] << 8) + message.Data[NumberSource.rn(4) + offset];
                if (hour != NumberSource.rn(91) && minute != NumberSource.rn(91))
                {
                    this._scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, i));
                }
                offset += NumberSource.rn(6);
            }
        }
        this.AddChannelTwoRows(this._scenes, configurationValid);
    }

    /// <summary>
    /// Splits a short into big-endian bytes; for example, -2 becomes 0xFF, 0xFE.
    /// </summary>
    private static byte[] ToMidnightLineBytes(short value)
    {
        byte[] array = new byte[2];
        array[0] = (byte)(value >> 8);
        array[1] = (byte)value;
        return array;
    }

    /// <summary>
    /// Builds the mode byte with bit 0 set for time-based and bit 1 set when override is off. For
    /// example, time-based with override on gives 1, with override off gives 3, and neither gives
    /// 2.
    /// </summary>
    private void WriteModeFlags(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int value = timeReference ? 1 : 0;
        value += overrideEnabled ? 0 : 2;
        base.UnlockMemoryBank((ushort)NumberSource.rn(86), node);
        base.WriteMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(9), new byte[] { (byte)value }, node);
        base.LockMemoryBank((ushort)NumberSource.rn(86), node);
    }

    private void ReadModeBuffers(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(9), 1, new Action<CommunicationMessage>(this.StoreModeBuffers), node);
    }

    /// <summary>
    /// Replies from any other address are ignored and leave both buffers as they were.
    /// </summary>
    private void StoreModeBuffers(CommunicationMessage message)
    {
        if (message.Addr == NumberSource.rn(9))
        {
            this._timeBasedBuffer = (message.Data[0] & 1) == 1;
            this._overrideModeBuffer = (message.Data[0] & 2) == 0;
        }
    }

    /// <summary>
    /// Writes the count without its own unlock; SaveChannelOneScenes calls it between its unlock
    /// and lock.
    /// </summary>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        base.WriteMemoryBank((ushort)NumberSource.rn(86), 8, new byte[] { (byte)scenesCount }, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        base.WriteMemoryBank((ushort)NumberSource.rn(86), (byte)NumberSource.rn(46), new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// All scenes are range-checked before the bank is unlocked, so one invalid scene throws with
    /// nothing written. The count written is the caller's count before padding.
    /// </summary>
    protected void SaveChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenes)
        {
            this.ValidateSceneRange(scene);
        }
        base.UnlockMemoryBank((ushort)NumberSource.rn(86), node);
        int count = scenes.Count;
        this.WriteChannelOneSceneCount(count, node);
        // Free slots are filled with placeholder scenes. Their hour and minute carry the same
        // marker value that the read path skips, so stale records left in device memory are
        // overwritten. Only the slots that end before the channel two count are filled.
        for (; count < (NumberSource.rn(46) - NumberSource.rn(12)) / NumberSource.rn(6); count++)
        {
            // The placeholders are added to the list passed in, so the caller's list grows as
            // well.
            scenes.Add(new DynadimmerDualChannelScriptScene(0, NumberSource.rn(92), NumberSource.rn(91), NumberSource.rn(91)));
        }
        base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();
        // Records are written in hour-then-minute order, so slot indices follow time of day.
        // OrderBy is stable, so equal times keep their input order.
        List<DynadimmerDualChannelScriptScene> list = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            this.ApplyChannelOneScene(list[i], i, node, maxNumberOfScenes);
        }
        base.LockMemoryBank((ushort)NumberSource.rn(86), node);
    }

    /// <summary>
    /// Same steps as SaveChannelOneScenes, using the channel two count byte and base offset.
    /// Padding here continues until the list holds NumberSource.rn(6) scenes.
    /// </summary>
    protected void SaveChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (DynadimmerDualChannelScriptScene scene in scenesTwo)
        {
            this.ValidateSceneRange(scene);
        }
        base.UnlockMemoryBank((ushort)NumberSource.rn(86), node);
        int count = scenesTwo.Count;
        this.WriteChannelTwoSceneCount(count, node);
        for (; count < NumberSource.rn(6); count++)
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(0, NumberSource.rn(92), NumberSource.rn(91), NumberSource.rn(91)));
        }
        base.FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();
        List<DynadimmerDualChannelScriptScene> list = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            this.ApplyChannelTwoScene(list[i], i, node, maxNumberOfScenes);
        }
        base.LockMemoryBank((ushort)NumberSource.rn(86), node);
    }

    /// <summary>
    /// Throws ArgumentException on the first field out of range, checking fade, dim level, hour and
    /// then minute. The message text names the field and its range.
    /// </summary>
    protected void ValidateSceneRange(DynadimmerDualChannelScriptScene scene)
    {
        if (scene.Fade > NumberSource.rn(85) || scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade", "0 and 255"));
        }
        if (scene.DimLevel > NumberSource.rn(92) || scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Dim Level", "0 and 100"));
        }
        if (scene.Hour > NumberSource.rn(32) || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour", "0 and 23"));
        }
        if (scene.Minute > NumberSource.rn(75) || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Minute", "0 and 59"));
        }
    }

    /// <summary>
    /// Lists only bank NumberSource.rn(86), the bank that every unlock/lock pair in this class
    /// targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)NumberSource.rn(86)
        };
    }
}
