/*
 * Reads and writes a two-channel dimmer's settings in memory bank 0x56 of a network node. These
 * settings are an enabled byte at 0x04, a two-byte big-endian value at 0x06, a mode byte at 0x09,
 * and two tables of six-byte scenes whose counts sit at 0x08 and 0x2E. The Queue methods clear the
 * matching FeatureData table and hand lambdas to the base queue; read callbacks then add rows or
 * pass values on, and some callbacks queue the next read into the same sub-queue. Most writes
 * bracket the bank with unlock and lock, and mode changes read the mode byte before rewriting it.
 * Both channels share _scenes and SceneCount, so loading one channel resets what the other was
 * building.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class DynadimmerDualChannelFeature : FeatureBase
{
    internal DynadimmerDualChannelFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Only the Enabled (one bool column) and MidnightLine (one int column) tables are created
        // here; the other FeatureSet keys used below must already be present in FeatureData.
        DataTable dataTable;

        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.Enabled, new DataTable(Utility.FeatureSet.DynadimmerDualChannel.Enabled));
        FeatureData[Utility.FeatureSet.DynadimmerDualChannel.Enabled].Columns.Add(FeatureDynadimmerDualChannel.strings.Enabled, typeof(bool));

        dataTable = new DataTable(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine);
        dataTable.Columns.Add(FeatureDynadimmerDualChannel.strings.MidnightLine, typeof(int));
        FeatureData.Add(Utility.FeatureSet.DynadimmerDualChannel.MidnightLine, dataTable);
    }



    /// <summary>
    /// Holds the count byte last read for whichever channel is loading; the block read and the
    /// decoders both size their work from it.
    /// </summary>
    protected int SceneCount { get; set; }



    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelOneScenes(scenes, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.IsWriteOnly, node);
    }



    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => SyncChannelTwoScenes(scenes, node, maxNumberOfScenes), FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.IsWriteOnly, node);
    }



    public override void ApplyTimeBasedMode(bool timeBased, NetworkNode node)
    {
        List<Action> actions;

        // Both steps go into one queued list so the mode byte is read before it is rewritten.
        // _overrideModeBuffer is read when the second lambda runs, not when the list is built, so
        // it carries the override bit just stored by StoreModeBuffers.
        actions = new List<Action>
        {
            () => ReadModeBank(node),
            () => WriteModeBank(node, timeBased, _overrideModeBuffer)
        };

        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();
        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.IsWriteOnly, node);
    }



    public override void WriteChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte address;
        byte[] data;

        // Each scene takes six bytes starting at 0x0C. For example, scene 2 goes to 0x0C + 2 * 6 =
        // 0x18, and the last slot, 4, ends at 0x29, below the channel two count at 0x2E.
        address = (byte)(0x0C + sceneNumber * 0x06);

        data = new byte[6];
        // Layout is hour, minute, dim level, then fade as high byte and low byte; data[5] stays
        // zero. No unlock happens here, so the caller must have unlocked bank 0x56, as the Sync
        // methods do.
        data[0] = (byte)(scene.Hour & 0xFF);
        data[1] = (byte)(scene.Minute & 0xFF);
        data[2] = (byte)(scene.DimLevel & 0xFF);
        data[3] = (byte)(scene.Fade >> 8 & 0xFF);
        data[4] = (byte)(scene.Fade & 0xFF);

        WriteMemoryBank(0x56, address, data, node);
    }



    public override void WriteChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte address;
        byte[] data;

        // Channel two slots start right after its count byte at 0x2E. For example, the last slot,
        // 5, starts at 0x2F + 30 = 0x4D and ends at 0x52.
        address = (byte)(0x2F + sceneNumber * 0x06);

        data = new byte[6];
        data[0] = (byte)(scene.Hour & 0xFF);
        data[1] = (byte)(scene.Minute & 0xFF);
        data[2] = (byte)(scene.DimLevel & 0xFF);
        data[3] = (byte)(scene.Fade >> 8 & 0xFF);
        data[4] = (byte)(scene.Fade & 0xFF);

        WriteMemoryBank(0x56, address, data, node);
    }



    internal void QueueEnabledWrite(bool enabled, NetworkNode node)
    {
        // Clearing first means the table holds only rows added after this write is queued.
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledBank(enabled, node), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.IsWriteOnly, node);
    }



    internal void QueueOverrideClear(NetworkNode node)
    {
        // Queues a read of the mode byte at 0x09, whose callback appends one override row to the
        // table cleared here.
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        QueueAction(() => ReadSceneCountStatus(node), FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.IsReadOnly, node);
    }



    internal void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        List<Action> actions;

        actions = new List<Action>
        {
            () => ReadModeBank(node),
            () => WriteModeBank(node, _timeBasedBuffer, overrideEnabled)
        };

        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();
        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.IsWriteOnly, node);
    }



    protected void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(0x56, node);
        WriteMemoryBank(0x56, 0x04, [Conversion.ToByte(enabled)], node);
        LockMemoryBank(0x56, node);
    }



    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.DynadimmerDualChannel.Enabled, ReadWriteStatus.IsReadOnly, node);
    }



    protected void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank(0x56, 0x04, 1, ApplyEnabledResponse, node);
    }



    protected override void ReadOverrideStatus(NetworkNode node)
    {
        // Reads from bank 0x57 rather than 0x56; HandleOverrideResponse may fall back to address
        // 0x5A in that bank.
        ReadMemoryBank(0x57, 0x04, 1, message => HandleOverrideResponse(message, node), node);
    }



    protected override void LoadChannelOneSettings(NetworkNode node, int maxNumberOfScenes)
    {
        // Starts a fresh scene list and count, so a channel load never mixes in scenes from an
        // earlier one.
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = 0;
        ReadChannelOneSceneBank(node, maxNumberOfScenes);
    }



    protected override void LoadChannelTwoSettings(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = 0;
        ReadChannelTwoSceneBank(node, maxNumberOfScenes);
    }



    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank(0x56, node);
        // ConvertMidnightLineToBytes stores the value big-endian; ReadDimLevelBank reads back the
        // same two bytes at 0x06.
        WriteMemoryBank(0x56, 0x06, ConvertMidnightLineToBytes((short)midnightLine), node);
        LockMemoryBank(0x56, node);
    }



    protected override void WriteTimeBasedCommand(bool timeBased, NetworkNode node)
    {
        byte[] data;

        // Sends a single byte, 0x01 for time-based and 0x00 otherwise.
        data = timeBased ? new byte[] { 0x01 } : new byte[1];

        WriteCommandEntry(0x58, 0x59, data, node, true);
    }



    protected override void HandleOverrideResponse(CommunicationMessage message, NetworkNode node)
    {
        int lightLevel;

        // A failed read from any address other than 0x5A is retried once at 0x5A of bank 0x57,
        // queued into the existing sub-queue. A failure at 0x5A itself returns with nothing
        // further queued.
        if ((int)message.Result != 1 && message.Type == MessageType.Read)
        {
            if (message.Addr != 0x5A)
            {
                SetReadWriteStatus(true);
                QueueActionsToExistingSubQueue(new List<Action> { () => ReadChannelStatus(node) }, FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.IsReadOnly, node);
            }
            return;
        }

        lightLevel = message.Data[0];

        // Only read results are converted with Dali.ArcPowerToLightLevel; other message types pass
        // the raw first byte to fs.
        if (message.Type == MessageType.Read)
        {
            lightLevel = Dali.ArcPowerToLightLevel(lightLevel);
        }

        fs(lightLevel);
    }



    protected virtual void ReadChannelStatus(NetworkNode node)
    {
        ReadMemoryBank(0x57, 0x5A, 1, (message) => HandleOverrideResponse(message, node), node);
    }



    protected override void HandleDimLevelResponse(CommunicationMessage message)
    {
        byte[] dimLevel;

        // The device sends the value big-endian, so the bytes are swapped before
        // BitConverter.ToInt16, which on a little-endian host reads the low byte first. For
        // example, 0x01 0x2C becomes 300, and 0xFF 0xC4 becomes -60.
        dimLevel = new byte[2];

        dimLevel[0] = message.Data[0x01];
        dimLevel[1] = message.Data[0x00];

        ft((int)BitConverter.ToInt16(dimLevel, 0));
    }



    protected void ReadChannelOneSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads every slot the stored count covers in one block; for example, a count of 3 reads
        // 18 bytes, from 0x0C to 0x1D. The length is cast to byte.
        ReadMemoryBank(0x56, 0x0C, (byte)(0x06 * SceneCount), message => DecodeChannelOneScenes(message, maxNumberOfScenes), node);
    }



    protected void ReadChannelTwoSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(0x56, 0x2F, (byte)(0x06 * SceneCount), message => DecodeChannelTwoScenes(message, maxNumberOfScenes), node);
    }



    protected void ReadSceneCountStatus(NetworkNode node)
    {
        // Reads the same mode byte as ReadDimStatus and ReadModeBank, but decodes bit 1 as the
        // override flag.
        ReadMemoryBank(0x56, 0x09, 1, ApplyOverrideResponse, node);
    }



    protected override void ReadDimStatus(NetworkNode node)
    {
        ReadMemoryBank(0x56, 0x09, 1, ApplyDimStatusResponse, node);
    }



    protected void ApplyEnabledResponse(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled.
        AppendEnabledRow(Convert.ToBoolean(message.Data[0]));
    }



    protected void AppendEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(enabled);
    }



    protected override void ReadDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank(0x56, 0x06, 0x02, HandleDimLevelResponse, node);
    }



    protected void ReadChannelOneSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        // This is the first step of a channel one load: it reads the count byte, and
        // ParseChannelOneScenes then queues the block read that DecodeChannelOneScenes handles.
        ReadMemoryBank(0x56, 0x08, 1, message => ParseChannelOneScenes(message, maxNumberOfScenes), node);
    }



    protected void ReadChannelTwoSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(0x56, 0x2E, 1, message => ParseChannelTwoScenes(message, maxNumberOfScenes), node);
    }



    protected override void ApplyDimStatusResponse(CommunicationMessage message)
    {
        // Bit 0 of the mode byte is the time-based flag that WriteModeBank sets.
        fs(Convert.ToBoolean(message.Data[0] & 0x01));
    }



    protected void ApplyOverrideResponse(CommunicationMessage message)
    {
        // A clear bit 1 means override is on, matching WriteModeBank, which sets 0x02 only when
        // override is off.
        AppendOverrideRow((message.Data[0] & 0x02) == 0x00);
    }



    protected void AppendOverrideRow(bool overrideEnabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(overrideEnabled);
    }



    protected void ParseChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count is stored before the block read is queued, because ReadChannelOneSceneCount
        // sizes its read from SceneCount.
        SceneCount = message.Data[0];
        fu(SceneCount);

        QueueActionsToExistingSubQueue(new List<Action>
        {
            () => ReadChannelOneSceneCount(message.Node, maxNumberOfScenes)
        }, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.IsReadOnly, message.Node);
    }



    protected void ParseChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[0];
        base.__n42dc869db5c3559c5d8cc69d(SceneCount);

        QueueActionsToExistingSubQueue(new List<Action>
        {
            () => ReadChannelTwoSceneCount(message.Node, maxNumberOfScenes)
        }, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.IsReadOnly, message.Node);
    }



    protected override void DecodeChannelOneScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        int emptyMarker, offset, hour, minute, dimLevel, fade;
        bool isValid;

        emptyMarker = 0x5A;
        offset = 0;
        // A count above the limit skips decoding, so _scenes stays as LoadChannelOneSettings left
        // it and fs gets false.
        isValid = SceneCount <= maxNumberOfScenes;

        if (isValid)
        {
            for (int index = 0; index < SceneCount; index++)
            {
                hour = message.Data[offset];
                minute = message.Data[0x01 + offset];
                dimLevel = message.Data[0x02 + offset];
                // Fade is rebuilt big-endian from the two bytes WriteChannelOneScene stores, for
                // example 0x00 0x2D becomes 45.
                fade = (message.Data[0x03 + offset] << 8) + message.Data[0x04 + offset];

                // Slots whose hour or minute is 0x5A are filler and are skipped. The scene keeps
                // its slot index, so indices can have gaps.
                if (hour != emptyMarker && minute != emptyMarker)
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
                }

                offset += 6;
            }
        }

        fs(_scenes, isValid);
    }



    protected override void DecodeChannelTwoScenes(CommunicationMessage message, int maxNumberOfScenes)
    {
        int emptyMarker, offset, hour, minute, dimLevel, fade;
        bool isValid;

        emptyMarker = 0x5A;
        offset = 0;
        // Same layout and rules as DecodeChannelOneScenes, but for channel two, whose result goes
        // to ft.
        isValid = SceneCount <= maxNumberOfScenes;

        if (isValid)
        {
            for (int index = 0; index < SceneCount; index++)
            {
                hour = message.Data[offset];
                minute = message.Data[0x01 + offset];
                dimLevel = message.Data[0x02 + offset];
                fade = (message.Data[0x03 + offset] << 8) + message.Data[0x04 + offset];

                if (hour != emptyMarker && minute != emptyMarker)
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, minute, index));
                }

                offset += 6;
            }
        }

        ft(_scenes, isValid);
    }



    private static byte[] ConvertMidnightLineToBytes(short value)
    {
        byte[] returnValue;

        returnValue = new byte[2];

        // Splits a value big-endian; for example, 300 gives 0x01 then 0x2C, and -60 gives 0xFF
        // then 0xC4.
        returnValue[1] = (byte)value;
        returnValue[0] = (byte)(value >> 8);

        return returnValue;
    }



    private void WriteModeBank(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        int value;

        // Bit 0 marks time-based mode, and bit 1 is set when override is off. For example,
        // time-based with override off writes 0x01 + 0x02 = 0x03.
        value = timeReference ? 0x01 : 0x00;
        value += overrideEnabled ? 0x00 : 0x02;

        UnlockMemoryBank(0x56, node);
        WriteMemoryBank(0x56, 0x09, [(byte)value], node);
        LockMemoryBank(0x56, node);
    }



    private void ReadModeBank(NetworkNode node)
    {
        ReadMemoryBank(0x56, 0x09, 1, StoreModeBuffers, node);
    }



    private void StoreModeBuffers(CommunicationMessage message)
    {
        // The address check ignores any response that is not for the mode byte, leaving both
        // buffers unchanged.
        if (message.Addr == 0x09)
        {
            _timeBasedBuffer = (message.Data[0] & 0x01) == 0x01;
            _overrideModeBuffer = (message.Data[0] & 0x02) == 0x00;
        }
    }



    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node) => WriteMemoryBank(0x56, 0x08, [(byte)scenesCount], node);



    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node) => WriteMemoryBank(0x56, 0x2E, [(byte)scenesCount], node);



    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        int scenesCount;

        // All scenes are checked before the bank is unlocked, so an ArgumentException leaves
        // device memory untouched. The filler scenes added later are never checked.
        foreach (var scene in scenes)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank(0x56, node);

        scenesCount = scenes.Count;
        // The stored count is the caller's count, taken before padding, so a read-back reads only
        // the real scenes although five slots are written.
        WriteChannelOneSceneCount(scenesCount, node);

        // Fills the list up to five entries with filler scenes whose hour and minute are 0x5A, the
        // marker the decoder skips, so every one of the five slots below the channel two count at
        // 0x2E is rewritten. The filler entries are added to the caller's list itself.
        for (; scenesCount < 5; scenesCount++)
        {
            scenes.Add(new DynadimmerDualChannelScriptScene(0x00, 0x5B, 0x5A, 0x5A));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // Filler hour 0x5A (90) sorts after every valid hour, so real scenes fill the first slots
        // in time order and the stored count covers exactly them. OrderBy is stable, so equal
        // times keep the caller's order.
        var orderList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0x00; i < orderList.Count; i++)
        {
            int index;

            index = i;

            WriteChannelOneScene(orderList[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank(0x56, node);
    }



    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        int scenesCount;

        foreach (var scene in scenesTwo)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank(0x56, node);

        scenesCount = scenesTwo.Count;
        // Writes the unpadded count, as channel one does. Padding then goes to six slots here, not
        // five.
        WriteChannelTwoSceneCount(scenesCount, node);

        for (; scenesCount < 6; scenesCount++)
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(0x00, 0x5B, 0x5A, 0x5A));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        var orderList = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0x00; i < orderList.Count; i++)
        {
            int index;

            index = i;

            WriteChannelTwoScene(orderList[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank(0x56, node);
    }



    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        // Fade must fit one byte (0 to 255) even though two bytes are stored. The dim level must
        // be 0 to 0x5B, the hour 0 to 23 and the minute 0 to 59.
        if (scene.Fade > 0xFF)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Fade, FeatureDynadimmerDualChannel.strings.Sunrise_Sunset_Label));
        }

        if (scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Fade, FeatureDynadimmerDualChannel.strings.Sunrise_Sunset_Label));
        }

        if (scene.DimLevel > 0x5B)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.DimLevel, FeatureDynadimmerDualChannel.strings.Sunrise_Sunset_Label));
        }

        if (scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.DimLevel, FeatureDynadimmerDualChannel.strings.Sunrise_Sunset_Label));
        }

        if (scene.Hour > 23)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Hour, FeatureDynadimmerDualChannel.strings.Hour_Mask));
        }

        if (scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Hour, FeatureDynadimmerDualChannel.strings.Hour_Mask));
        }

        if (scene.Minute > 59)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Minute, FeatureDynadimmerDualChannel.strings.Minute_Mask));
        }

        if (scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannel.strings.Minute, FeatureDynadimmerDualChannel.strings.Minute_Mask));
        }
    }



    /// <summary>
    /// Reports only bank 0x56, although the override reads above go to bank 0x57.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => [0x56];
}
