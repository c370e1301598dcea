/*
 * Reads and writes a two-channel dimming script in a device memory bank. It queues read and write
 * actions for each node and turns the replies into feature updates or into rows of FeatureData
 * tables. In KMemoryBankScriptsAll the code uses an enabled byte at 0x04, a two-byte midnight line
 * at 0x06, the channel one scene count at 0x08, a mode byte at 0x09, channel one scenes from 0x0C,
 * the channel two count at 0x2E and channel two scenes from 0x2F, with six bytes per scene. Scene
 * reads take two steps: the count byte is read and stored in MaxSceneCount, and its handler then
 * queues a data read sized from that count. Writes are wrapped in unlock and lock calls, and mode
 * writes read the mode byte first so the bit that is not being changed is kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Both channels share _scenes and MaxSceneCount, so each channel init resets them before its own
/// read chain starts.
/// </summary>
internal class DynadimmerDualChannelFeature : FeatureBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimmerDualChannelFeature" /> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The Enabled table has one Boolean column. QueueEnabledRead and QueueEnabledWrite empty
        // it, and HandleEnabledMessage adds one row per reply.
        var overrideTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        var dalOverideColumns = new[]
        {
            new DataColumn(DynadimmerDualChannelStrings.override_enabled, typeof (Boolean))
        };

        // The MidnightLine table holds a single Int32 column and is registered in FeatureData
        // below under the same key.
        var minimumDimLevelTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        var minimumDimLevelColumns = new[]
        {
            new DataColumn(DynadimmerDualChannelStrings.midnight_line, typeof (Int32))
        };
        minimumDimLevelTable.Columns.AddRange(minimumDimLevelColumns);

        overrideTable.Columns.AddRange(dalOverideColumns);

        FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, overrideTable);
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, minimumDimLevelTable);
    }

    /// <summary>
    /// Holds the scene count from the last count byte read, at 0x08 or 0x2E. It sets the read
    /// length in ReadMaxScenes and ReadChannelTwoSceneData and the loop bound in both byte parsers.
    /// </summary>
    protected int MaxSceneCount
    {
        get
        {
            return scenesCount;
        }
        set
        {
            scenesCount = value;
        }
    }

    /// <summary>
    /// Empties the Override table and queues a read of the mode byte at 0x09. HandleOverrideMessage
    /// then adds a single row that is true when bit 1 is clear.
    /// </summary>
    internal void QueueOverrideReset(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        QueueAction(() => ReadSceneCountBank(node), FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The lambda captures the list, so the scenes are validated, padded and written only when the
    /// queued action runs, not when it is queued.
    /// </summary>
    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelOneScenes(scenes, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Write, node);
    }

    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelTwoScenes(scenesTwo, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The read must come before the write. ReadModeBank fills _overrideModeBuffer from the device,
    /// and WriteModeByte then keeps that override bit while it sets the new time-based bit.
    /// </summary>
    public override void QueueTimeBasedActions(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        var actions = new List<Action>
        {
            () => ReadModeBank(node),
            () => WriteModeByte(node, timeBased, _overrideModeBuffer)
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Works like QueueTimeBasedActions in reverse. The mode byte is read first so that
    /// _timeBasedBuffer carries the device's current bit 0 into a write that changes only the
    /// override bit.
    /// </summary>
    internal void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        var actions = new List<Action>
        {
            () => ReadModeBank(node),
            () => WriteModeByte(node, _timeBasedBuffer, overrideEnabled)
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.Write, node);
    }

    #region Methods

    /// <summary>
    /// Reports a single bank, KMemoryBankScriptsAll, as the bank this feature uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {KMemoryBankScriptsAll};
    }

    /// <summary>
    /// Splits a 16-bit value high byte first. For example, 300 gives 0x01, 0x2C, which is the order
    /// HandleLevelMessage reverses when it reads the value back.
    /// </summary>
    private static byte[] IntegerToBytes(short value)
    {
        var bytes = new byte[2];
        bytes[0] = (byte)(value >> 8);
        bytes[1] = (byte)value;
        return bytes;
    }

    /// <summary>
    /// Throws ArgumentException on the first value out of range: fade 0 to 255, dim level 0 to 0x5C
    /// (92), hour 0 to 23, minute 0 to 59. Upper and lower bounds are checked separately, so a
    /// negative value fails too.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        if (scene.Fade > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values,DynadimmerDualChannelStrings.fade_between_0_and_84));
        }

        if (scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, DynadimmerDualChannelStrings.allowable_values, DynadimmerDualChannelStrings.fade_between_0_and_84));
        }

        if (scene.DimLevel > 0x5c)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values, DynadimmerDualChannelStrings.dim_level_between_0_and_93));
        }

        if (scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values,DynadimmerDualChannelStrings.dim_level_between_0_and_93));
        }

        if (scene.Hour > 23)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values, DynadimmerDualChannelStrings.hour_between_0_and_23));
        }

        if (scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values, DynadimmerDualChannelStrings.hour_between_0_and_23));
        }

        if (scene.Minute > 0x3b)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values,DynadimmerDualChannelStrings.minute_between_0_and_59));
        }

        if (scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,DynadimmerDualChannelStrings.allowable_values, DynadimmerDualChannelStrings.minute_between_0_and_59));
        }
    }

    public override void WriteSceneBytes(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node,int maxNumberOfScenes)
    {
        // Each scene takes six bytes starting at 0x0C, so scene 2 starts at 0x0C + 2 * 6 = 0x18.
        // The block holds hour, minute, dim level and a big-endian fade, and the sixth byte stays
        // zero.
        var writeScene = (byte)(0x0C + (sceneNumber * 0x6));

        var stringData = new byte[6];
        stringData[0] = (byte)(scene.Hour & 0xFF);
        stringData[1] = (byte)(scene.Minute & 0xFF);
        stringData[2] = (byte)(scene.DimLevel & 0xFF);
        // Fade is written high byte first. ValidateScene caps fade at 255, so this byte is 0 for
        // any validated scene.
        stringData[3] = (byte)((scene.Fade >> 8) & 0xFF);
        stringData[4] = (byte)(scene.Fade & 0xFF);

        WriteMemoryBank(KMemoryBankScriptsAll, writeScene, stringData, node);
    }

    public override void WriteSceneTwoBytes(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node,int maxNumberOfScenes)
    {
        // Uses the same six-byte layout as WriteSceneBytes, but channel two starts at 0x2F, so
        // scene 1 lands at 0x35.
        var writeScene = (byte)(0x2F + (sceneNumber * 0x06));

        var stringData = new byte[6];
        stringData[0] = (byte)(scene.Hour & 0xFF);
        stringData[1] = (byte)(scene.Minute & 0xFF);
        stringData[2] = (byte)(scene.DimLevel & 0xFF);
        stringData[3] = (byte)((scene.Fade >> 8) & 0xFF);
        stringData[4] = (byte)(scene.Fade & 0xFF);

        WriteMemoryBank(KMemoryBankScriptsAll, writeScene, stringData, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledBank(enabled, node), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Write, node);
    }

    protected void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(KMemoryBankScriptsAll, node);
        // The enabled flag is one byte at 0x04, produced by Conversion.ToByte from the bool.
        WriteMemoryBank(KMemoryBankScriptsAll, 0x04, new[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank(KMemoryBankScriptsAll, node);
    }

    /// <summary>
    /// The table is emptied first, so after the read completes it holds only the row from this
    /// reply.
    /// </summary>
    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.Read, node);
    }

    protected void ReadEnabledBank(NetworkNode node)
    {
        // HandleEnabledMessage treats any nonzero byte as enabled.
        ReadMemoryBank(KMemoryBankScriptsAll, 0x04, 0x01, HandleEnabledMessage, node);
    }

    protected override void ReadDimmerBank(NetworkNode node)
    {
        // Reads one byte at 0x04 of the DAL bank. If that read fails, HandleDimmerReply falls back
        // to ReadOverrideBank at 0x20.
        ReadMemoryBank(KMemoryBankDal, 0x04, 0x01, message => HandleDimmerReply(message, node), node);
    }

    protected virtual void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(KMemoryBankDal, 0x20, 0x01, message => HandleDimmerReply(message, node), node);
    }

    /// <summary>
    /// Resets the shared list and count, then starts the channel one chain: the count is read at
    /// 0x08, then ParseChannelOneScenes queues the data read.
    /// </summary>
    protected override void InitChannelOne(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        MaxSceneCount = 0;
        ReadScenesBank(node, maxNumberOfScenes);
    }

    protected override void InitChannelTwo(NetworkNode node, int maxNumberOfScenes)
    {
        // Replaces the same _scenes list that channel one uses, so a channel two read starts from
        // an empty list. Its chain reads the count at 0x2E.
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        MaxSceneCount = 0;
        ReadOverrideScenes(node, maxNumberOfScenes);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank(KMemoryBankScriptsAll, node);
        // The int is cast to short, so only its low 16 bits reach the two bytes at 0x06 and 0x07,
        // written high byte first.
        WriteMemoryBank(KMemoryBankScriptsAll, 0x6, IntegerToBytes((short)midnightLine), node);
        LockMemoryBank(KMemoryBankScriptsAll, node);
    }

    protected override void WriteCommandEntry(bool timeBased, NetworkNode node)
    {
        // A single byte: 0x01 when time-based, otherwise the zero byte of a new one-byte array.
        var stringData = timeBased ? new byte[] { 0x01 } : new byte[1];

        WriteCommandEntry(KMemoryBankDefaultAll, KAddressScriptType, stringData, node, true);
    }

    protected override void HandleDimmerReply(CommunicationMessage message, NetworkNode node)
    {
        // A failed request sets the read/write status. Unless the failing read was the fallback at
        // 0x20, it also queues ReadOverrideBank into the existing MinDimLevel sub-queue. The
        // address check keeps the fallback from queuing itself again.
        if ((message.Result != ActionResult.Success) && (message.Type == MessageType.Request))
        {
            SetReadWriteStatus(true);

            if (message.Addr != 0x20)
            {
                QueueActionsToExistingSubQueue(new List<Action>(new Action[] { () => ReadOverrideBank(node) }), FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Read, node);
            }
            return;
        }

        var result = message.Data[0];

        // Replies to requests carry a DALI arc power value, which is converted to a light level.
        // Other message types pass the raw byte through.
        if (message.Type == MessageType.Request)
        {
            result = Dali.ArcPowerToLightLevel(result);
        }

        FeatureUpdate(result);
    }

    protected override void HandleLevelMessage(CommunicationMessage message)
    {
        // The device stores the value high byte first. Swapping the bytes gives BitConverter the
        // low byte first, which matches little-endian hosts. For example, data 0x01, 0x2C becomes
        // 300.
        var bytes = new byte[2];
        bytes[0] = message.Data[1];
        bytes[1] = message.Data[0];
        FeatureUpdateTwo((int)BitConverter.ToInt16(bytes, 0));
    }

    protected void ReadMaxScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads all channel one blocks in one request. With MaxSceneCount 3 the length is 18 bytes
        // from 0x0C, cast to a byte.
        ReadMemoryBank(KMemoryBankScriptsAll, 0x0C, (byte)(0x6 * MaxSceneCount), message => ParseChannelOneBytes(message, maxNumberOfScenes), node);
    }

    protected void ReadChannelTwoSceneData(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(KMemoryBankScriptsAll, 0x2F, (byte)(0x6 * MaxSceneCount), message => ParseChannelTwoBytes(message, maxNumberOfScenes), node);
    }

    protected void ReadSceneCountBank(NetworkNode node)
    {
        // Reads the mode byte at 0x09 and passes it to HandleOverrideMessage, which looks only at
        // bit 1.
        ReadMemoryBank(KMemoryBankScriptsAll, 0x09, 0x01, HandleOverrideMessage, node);
    }

    protected override void ReadTimeBasedBank(NetworkNode node)
    {
        // Reads the same mode byte at 0x09. ApplyTimeBasedFlag uses only bit 0.
        ReadMemoryBank(KMemoryBankScriptsAll, 0x09, 0x01, ApplyTimeBasedFlag, node);
    }

    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(new object[] { enabled });
    }

    protected override void ReadMidnightLineBank(NetworkNode node)
    {
        ReadMemoryBank(KMemoryBankScriptsAll, 0x06, 0x02, HandleLevelMessage, node);
    }

    protected void ReadScenesBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(KMemoryBankScriptsAll, 0x08, 0x01, message => ParseChannelOneScenes(message, maxNumberOfScenes), node);
    }

    protected void ReadOverrideScenes(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(KMemoryBankScriptsAll, 0x2E, 0x01, message => ParseChannelTwoScenes(message, maxNumberOfScenes), node);
    }

    protected override void ApplyTimeBasedFlag(CommunicationMessage message)
    {
        // Bit 0 of the mode byte is the time-based flag, and the other bits are ignored.
        FeatureUpdate(Convert.ToBoolean(message.Data[0] & 0x01));
    }

    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        // Bit 1 is inverted: clear means override enabled. So 0x01 yields true and 0x03 yields
        // false, the same rule WriteModeByte uses.
        AddOverrideRow(Convert.ToBoolean((message.Data[0] & 0x02) == 0x00));
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(new object[] { overrideEnabled });
    }

    protected void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count must be stored before the data read is queued, because ReadMaxScenes sizes its
        // request from MaxSceneCount. The follow-up joins the existing ChannelOneScenes sub-queue,
        // so it runs as part of the same read.
        MaxSceneCount = message.Data[0];
        UpdateChannelOneSceneCount(MaxSceneCount);
        QueueActionsToExistingSubQueue(new List<Action> { () => ReadMaxScenes(message.Node, maxNumberOfScenes) }, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.Read, message.Node);
    }

    protected void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Same two-step pattern as channel one. The count byte comes from 0x2E, and the follow-up
        // reads from 0x2F.
        MaxSceneCount = message.Data[0];
        UpdateChannelTwoSceneCount(MaxSceneCount);
        QueueActionsToExistingSubQueue(new List<Action> { () => ReadChannelTwoSceneData(message.Node, maxNumberOfScenes) }, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.Read, message.Node);
    }

    protected override void ParseChannelOneBytes(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Scenes are decoded only when the device count does not exceed maxNumberOfScenes.
        // Otherwise nothing is added, and FeatureUpdate gets the list unchanged with a false flag.
        var scenesFlagBufferCheck = MaxSceneCount <= maxNumberOfScenes;

        if (scenesFlagBufferCheck)
        {
            var scenedConfigurationIndex = 0x0;

            for (var index = 0x0; (index < MaxSceneCount); index += 0x1)
            {
                int hour = Convert.ToInt32(message.Data[scenedConfigurationIndex]);
                int minute = Convert.ToInt32(message.Data[1 + scenedConfigurationIndex]);
                // Fade is rebuilt from bytes 3 and 4, high byte first. For example, 0x00, 0x1E
                // gives 30.
                int fade = Convert.ToInt32(message.Data[3 + scenedConfigurationIndex] << 8) + Convert.ToInt32(message.Data[4 + scenedConfigurationIndex]);
                int level = Convert.ToInt32(message.Data[2 + scenedConfigurationIndex]);

                // Blocks whose hour or minute is 255 are the placeholders written by the sync
                // methods and are skipped. The index still advances, so a kept scene's number is
                // its slot position.
                if ((hour != 255) && (minute != 255))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, level, hour, minute, index));
                }

                scenedConfigurationIndex += 0x06;
            }
        }
        FeatureUpdate(_scenes, scenesFlagBufferCheck);
    }

    protected override void ParseChannelTwoBytes(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Decodes exactly as ParseChannelOneBytes does, but on data read from 0x2F, and reports
        // through FeatureUpdateTwo.
        var scenesFlagBufferCheck = MaxSceneCount <= maxNumberOfScenes;

        if (scenesFlagBufferCheck)
        {
            var scenedConfigurationIndex = 0x0;

            for (var index = 0x0; (index < MaxSceneCount); index += 0x1)
            {
                var hour = Convert.ToInt32(message.Data[scenedConfigurationIndex]);
                var minute = Convert.ToInt32(message.Data[1 + scenedConfigurationIndex]);

                var fade = Convert.ToInt32((message.Data[3 + scenedConfigurationIndex] << 8) + message.Data[4 + scenedConfigurationIndex]);

                var level = Convert.ToInt32(message.Data[2 + scenedConfigurationIndex]);

                if ((hour != 255) && (minute != 255))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, level, hour, minute, index));
                }

                scenedConfigurationIndex += 0x06;
            }
        }

        FeatureUpdateTwo(_scenes, scenesFlagBufferCheck);
    }

    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is validated before the bank is unlocked, so an invalid scene throws before
        // anything is written.
        foreach (var scene in scenes)
        {
            // check for errors
            ValidateScene(scene);
        }

        UnlockMemoryBank(KMemoryBankScriptsAll, node);

        var sceneCount = scenes.Count;
        // The count is written before padding, so the device records only the real scenes. For
        // example, 2 scenes store count 2, but 5 blocks are still written.
        WriteChannelOneSceneCount(sceneCount, node);

        // Empty slots are filled with placeholder scenes whose hour and minute are 255. The
        // parsers skip these. A list with 5 or more scenes gets no padding, so the filler stays
        // below the channel two count at 0x2E.
        for (; sceneCount < 5; sceneCount++)
        {
            // Placeholders are appended to the caller's own list after validation, so their hour
            // and minute of 255 never reach ValidateScene.
            scenes.Add(new DynadimmerDualChannelScriptScene(0, 0x5c, 255, 255));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // Sorting by hour then minute puts the placeholders (hour 255) last. For example, 22:00
        // and 06:30 are written to 0x0C (06:30) and 0x12 (22:00), with placeholders at 0x18, 0x1E
        // and 0x24.
        var newScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (var index = 0x0; (index < newScenes.Count); index += 0x1)
        {
            var scene = index;
            WriteSceneBytes(newScenes[scene], scene, node, maxNumberOfScenes);
        }

        LockMemoryBank(KMemoryBankScriptsAll, node);
    }

    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        // Same steps as SyncChannelOneScenes, but the count goes to 0x2E and the blocks start at
        // 0x2F.
        foreach (var fade in scenesTwo)
        {
            // check for errors
            ValidateScene(fade);
        }

        UnlockMemoryBank(KMemoryBankScriptsAll, node);

        var sceneCount = scenesTwo.Count;
        WriteChannelTwoSceneCount(sceneCount, node);

        // Shorter lists are padded to six blocks, and six blocks of six bytes cover 0x2F through
        // 0x52.
        for (; sceneCount < 6; sceneCount++)
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(0, 0x5c, 255, 255));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        var newScenesTwo = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (var index = 0x0; (index < newScenesTwo.Count); index += 0x1)
        {
            var scene = index;
            WriteSceneTwoBytes(newScenesTwo[scene], scene, node, maxNumberOfScenes);
        }

        LockMemoryBank(KMemoryBankScriptsAll, node);
    }

    private void WriteModeByte(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Builds the mode byte: bit 0 is set for time-based, and bit 1 is set when override is
        // off. For example, time-based with override enabled gives 0x01, and neither gives 0x02.
        var mode = (timeReference ? 0x01 : 0x00) + (overrideEnabled ? 0x00 : 0x02);
        UnlockMemoryBank(KMemoryBankScriptsAll, node);
        WriteMemoryBank(KMemoryBankScriptsAll, 0x9, new[] { (byte)mode }, node);
        LockMemoryBank(KMemoryBankScriptsAll, node);
    }

    private void ReadModeBank(NetworkNode node)
    {
        ReadMemoryBank(KMemoryBankScriptsAll, 0x09, 0x01, HandleModeByte, node);
    }

    private void HandleModeByte(CommunicationMessage message)
    {
        // Only a reply from address 0x09 updates the buffers that the queued WriteModeByte reads
        // next.
        if (message.Addr == 0x09)
        {
            _timeBasedBuffer = (message.Data[0] & 0x01) == 0x01;
            _overrideModeBuffer = (message.Data[0] & 0x02) == 0x00;
        }
    }

    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        // Has no unlock of its own, so it must run between the caller's UnlockMemoryBank and
        // LockMemoryBank, as SyncChannelOneScenes does. The count is cast to a byte.
        WriteMemoryBank(KMemoryBankScriptsAll, 0x08, new[] { (byte)scenesCount }, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        // Writes the channel two count byte at 0x2E, and needs the same surrounding unlock as the
        // channel one count.
        WriteMemoryBank(KMemoryBankScriptsAll, 0x2E, new[] { (byte)scenesCount }, node);
    }

    #endregion
}
