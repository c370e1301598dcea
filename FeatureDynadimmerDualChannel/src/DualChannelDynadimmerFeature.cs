/*
 * Keeps a node's two-channel dimming schedule, its enable flag, midnight line and
 * time-based/override settings in device memory banks, and mirrors what it reads into FeatureData
 * tables or base-class Apply calls. Public and internal entry points only queue actions; the
 * queued actions bracket writes with UnlockMemoryBank/LockMemoryBank and issue ReadMemoryBank
 * calls whose callbacks parse the reply. Scene reads take two steps: a count read sets SceneCount,
 * and its handler queues the block read, whose length comes from SceneCount. _scenes, SceneCount,
 * _timeBasedBuffer and _overrideModeBuffer are shared fields written by read callbacks and
 * consumed by later queued work, so the order of queued actions matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmerDualChannel;
using NetworkLayout;
using Utility;

internal class DualChannelDynadimmerFeature : DynadimmerFeatureBase
{
    /// <summary>
    /// Registers the Enabled table (one bool column) and the MidnightLine table (one int column) in
    /// FeatureData; AppendEnabledRow later adds rows shaped for that single column.
    /// </summary>
    internal DualChannelDynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);
        enabledTable.Columns.Add(Strings.Enabled, typeof (bool));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);

        var midnightLineTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);
        midnightLineTable.Columns.Add(Strings.MidnightLine, typeof (int));
        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightLineTable);
    }

    /// <summary>
    /// Set to a starting value by the Initialize methods, then overwritten by the count handlers;
    /// ReadChannelOneBank/ReadChannelTwoBank size their reads from it and the parse loops use it as
    /// their bound, so it must be set before the block read runs.
    /// </summary>
    protected int SceneCount
    {
        get { return _sceneCount; }
        set { _sceneCount = value; }
    }


    #region Script overrides
    /// <summary>
    /// The list is captured by reference, and SyncChannelOneScenes appends filler scenes to it when
    /// the action runs, so the caller's list grows.
    /// </summary>
    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node,
        int maxNumberOfScenes)
    {
        QueueAction(() => { SyncChannelOneScenes(scenes, node, maxNumberOfScenes); },
            FeatureSet.DynadimmerDualChannel.ChannelOneScenes, ReadWriteStatus.SendWithoutCommissionedFlag, node);
    }

    /// <summary>
    /// Same deferral as channel one, queued under the ChannelTwoScenes key; scenesTwo is padded in
    /// place the same way.
    /// </summary>
    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node,
        int maxNumberOfScenes)
    {
        QueueAction(() => { SyncChannelTwoScenes(scenesTwo, node, maxNumberOfScenes); },
            FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, ReadWriteStatus.SendWithoutCommissionedFlag, node);
    }

    /// <summary>
    /// Queues a read of the settings byte followed by a rewrite. The lambda reads
    /// _overrideModeBuffer when it runs, not when queued, so the override flag preserved is
    /// whatever HandleTimeBasedBuffers stored.
    /// </summary>
    public override void QueueTimeBasedActions(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        var actions = new List<Action>
        {
            () => { ReadTimeBasedBuffers(node); },
            () => { WriteTimeBasedSettings(node, timeBased, _overrideModeBuffer); }
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, ReadWriteStatus.SendWithoutCommissionedFlag,
            node);
    }

    /// <summary>
    /// Each scene is a fixed-size record at base rn(12) plus sceneNumber times the stride rn(6),
    /// the same layout ReadChannelOneBank reads. The byte cast wraps large addresses modulo 256.
    /// </summary>
    public override void WriteSceneMemory(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node,
        int maxNumberOfScenes)
    {
        var address = (byte)(RandomSource.rn(12) + sceneNumber * RandomSource.rn(6));

        var data = new byte[RandomSource.rn(6)];
        // Hour, minute and dim level are each masked to rn(85); fade is split into a high byte
        // (shifted by rn(8)) and a low byte, stored high first.
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));
        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }

    /// <summary>
    /// Same record packing as WriteSceneMemory, but based at rn(47), the address ReadChannelTwoBank
    /// starts from.
    /// </summary>
    public override void WriteSceneMemory2(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node,
        int maxNumberOfScenes)
    {
        var address = (byte)(RandomSource.rn(47) + sceneNumber * RandomSource.rn(6));

        var data = new byte[RandomSource.rn(6)];
        data[RandomSource.rn(18)] = (byte)(scene.Hour & RandomSource.rn(85));
        data[RandomSource.rn(81)] = (byte)(scene.Minute & RandomSource.rn(85));
        data[RandomSource.rn(0)] = (byte)(scene.DimLevel & RandomSource.rn(85));
        data[RandomSource.rn(2)] = (byte)(scene.Fade >> RandomSource.rn(8) & RandomSource.rn(85));
        data[RandomSource.rn(4)] = (byte)(scene.Fade & RandomSource.rn(85));
        WriteMemoryBank((ushort)RandomSource.rn(86), address, data, node);
    }
    #endregion


    #region Reads and Writes to device
    /// <summary>
    /// Rows.Clear keeps the table's column, so rows appended by a later read still fit.
    /// </summary>
    internal void QueueEnabledState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

        QueueAction(() => { SetEnabledInMemory(enabled, node); }, FeatureSet.DynadimmerDualChannel.Enabled,
            ReadWriteStatus.SendWithoutCommissionedFlag, node);
    }

    /// <summary>
    /// Reads the settings byte back and appends one Override row through HandleOverrideMessage;
    /// uses Send rather than SendWithoutCommissionedFlag.
    /// </summary>
    internal void ResetOverride(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        QueueAction(() => { ReadTimeBasedBank(node); }, FeatureSet.DynadimmerDualChannel.Override,
            ReadWriteStatus.Send, node);
    }

    /// <summary>
    /// Mirror of QueueTimeBasedActions: the time-based flag comes from _timeBasedBuffer as filled
    /// by the preceding read, and only the override flag takes the new value.
    /// </summary>
    internal void QueueOverrideState(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        var actions = new List<Action>
        {
            () => { ReadTimeBasedBuffers(node); },
            () => { WriteTimeBasedSettings(node, _timeBasedBuffer, overrideEnabled); }
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, ReadWriteStatus.SendWithoutCommissionedFlag,
            node);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();

        QueueAction(() => { ReadEnabledMemory(node); }, FeatureSet.DynadimmerDualChannel.Enabled,
            ReadWriteStatus.Send, node);
    }

    /// <summary>
    /// The write is bracketed by unlock and lock on bank rn(86), the same pairing WriteMidnightLine
    /// and WriteTimeBasedSettings use.
    /// </summary>
    protected void SetEnabledInMemory(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Reads the same bank, address and length SetEnabledInMemory writes, so the reply is the
    /// stored flag.
    /// </summary>
    protected void ReadEnabledMemory(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81),
            HandleEnabledMessage, node);
    }

    /// <summary>
    /// Targets bank rn(87), not the bank this class unlocks for writes; node is passed on so a
    /// failed reply can queue the ReadSceneCountBank fallback.
    /// </summary>
    protected override void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(4), (byte)RandomSource.rn(81),
            message => { HandleArcPowerResponse(message, node); }, node);
    }

    /// <summary>
    /// Resets the shared _scenes list and SceneCount, then reads channel one's count;
    /// HandleChannelOneMessage queues the block read from there.
    /// </summary>
    protected override void InitializeChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RandomSource.rn(18);
        ReadMaxScenesBank(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Channel two shares _scenes with channel one, so it is replaced here before parsing; the
    /// count comes from rn(46) via ReadTimeSceneBank.
    /// </summary>
    protected override void InitializeChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimmerDualChannelScriptScene>();
        SceneCount = RandomSource.rn(18);
        ReadTimeSceneBank(node, maxNumberOfScenes);
    }

    /// <summary>
    /// midnightLine is truncated to short before splitting, so 40000 becomes -25536;
    /// ReadNumericBank reads the same address back into HandleDimLevelMessage.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), ToBigEndianBytes((short)midnightLine),
            node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Both branches allocate the same size; the disabled branch leaves every byte at its default
    /// zero, and only the time-based branch sets one byte.
    /// </summary>
    protected override void WriteTimeBasedCommand(bool timeBased, NetworkNode node)
    {
        byte[] commandBuffer;

        if (timeBased)
        {
            commandBuffer = new byte[RandomSource.rn(81)];
            commandBuffer[RandomSource.rn(18)] = (byte)RandomSource.rn(81);
        }
        else
        {
            commandBuffer = new byte[RandomSource.rn(81)];
        }

        WriteCommandEntry((ushort)RandomSource.rn(88), (byte)RandomSource.rn(89), commandBuffer, node,
            RandomSource.rn(81) != 0);
    }

    /// <summary>
    /// Fallback read for the minimum dim level. On failure it only records the status and returns
    /// without calling HandleArcPowerResponse, whose own failure path would queue this read again;
    /// that early return limits the fallback to a single attempt.
    /// </summary>
    protected virtual void ReadSceneCountBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(87), (byte)RandomSource.rn(90), (byte)RandomSource.rn(81),
            message =>
            {
                if ((int)message.Result != RandomSource.rn(81) && message.Type == default(MessageType))
                {
                    SetReadWriteStatus(RandomSource.rn(81) != 0);
                    return;
                }

                HandleArcPowerResponse(message, node);
            }, node);
    }

    /// <summary>
    /// Length is stride times SceneCount cast to byte, so a large count wraps the read length; the
    /// reply goes to ParseChannelOneSceneList.
    /// </summary>
    protected void ReadChannelOneBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(12), (byte)(RandomSource.rn(6) * SceneCount),
            message => { ParseChannelOneSceneList(message, maxNumberOfScenes); }, node);
    }

    protected void ReadChannelTwoBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(47), (byte)(RandomSource.rn(6) * SceneCount),
            message => { ParseChannelTwoSceneList(message, maxNumberOfScenes); }, node);
    }

    /// <summary>
    /// ReadTimeBasedBank, ReadTimeBasedState and ReadTimeBasedBuffers all read the settings byte at
    /// rn(9) and differ only in the handler the reply goes to.
    /// </summary>
    protected void ReadTimeBasedBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
            HandleOverrideMessage, node);
    }

    protected override void ReadTimeBasedState(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
            HandleBooleanMessage, node);
    }

    /// <summary>
    /// Reads the value WriteMidnightLine stores at rn(6), decoded by HandleDimLevelMessage.
    /// </summary>
    protected override void ReadNumericBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(6), (byte)RandomSource.rn(0),
            HandleDimLevelMessage, node);
    }

    /// <summary>
    /// Reads address rn(8), the slot WriteChannelOneSceneCount writes, so the reply is channel
    /// one's stored scene count.
    /// </summary>
    protected void ReadMaxScenesBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), (byte)RandomSource.rn(81),
            message => { HandleChannelOneMessage(message, maxNumberOfScenes); }, node);
    }

    /// <summary>
    /// Reads address rn(46), written by WriteChannelTwoSceneCount; the reply starts the channel two
    /// two-step read.
    /// </summary>
    protected void ReadTimeSceneBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), (byte)RandomSource.rn(81),
            message => { HandleChannelTwoMessage(message, maxNumberOfScenes); }, node);
    }
    #endregion

    #region Memory Bank Read Handlers

    /// <summary>
    /// On a failed reply with the default Type, records the status and queues ReadSceneCountBank
    /// into the existing MinDimLevel sub-queue. Otherwise the first data byte is used, converted
    /// with Dali.ArcPowerToLightLevel only for the default message Type; other types pass the raw
    /// byte to ApplyMinDimLevel.
    /// </summary>
    protected override void HandleArcPowerResponse(CommunicationMessage message, NetworkNode node)
    {
        if ((int)message.Result != RandomSource.rn(81) && message.Type == default(MessageType))
        {
            SetReadWriteStatus(RandomSource.rn(81) != 0);
            QueueActionsToExistingSubQueue(new List<Action> { () => { ReadSceneCountBank(node); } },
                FeatureSet.DynadimmerDualChannel.MinDimLevel, ReadWriteStatus.Send, node);
            return;
        }

        int level = message.Data[RandomSource.rn(18)];
        if (message.Type == default(MessageType))
        {
            level = Dali.ArcPowerToLightLevel(level);
        }

        ApplyMinDimLevel(level);
    }

    /// <summary>
    /// Swaps the two received bytes, so the high byte that ToBigEndianBytes stored at rn(18) lands
    /// at rn(81), before BitConverter.ToInt16, which reads in the host's byte order.
    /// </summary>
    protected override void HandleDimLevelMessage(CommunicationMessage message)
    {
        byte[] mnl = new byte[RandomSource.rn(0)];
        mnl[RandomSource.rn(18)] = message.Data[RandomSource.rn(81)];
        mnl[RandomSource.rn(81)] = message.Data[RandomSource.rn(18)];
        ApplyMidnightLine(BitConverter.ToInt16(mnl, RandomSource.rn(18)));
    }

    /// <summary>
    /// Convert.ToBoolean on a byte gives true for any nonzero value, not just the value
    /// SetEnabledInMemory writes.
    /// </summary>
    protected void HandleEnabledMessage(CommunicationMessage message)
    {
        AppendEnabledRow(Convert.ToBoolean(message.Data[RandomSource.rn(18)]));
    }

    /// <summary>
    /// The row array must not be longer than the table's column count, or Rows.Add throws.
    /// </summary>
    protected void AppendEnabledRow(bool enabled)
    {
        var row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = enabled;
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Any nonzero result under mask rn(81) counts as time-based.
    /// </summary>
    protected override void HandleBooleanMessage(CommunicationMessage message)
    {
        ApplyTimeBased(Convert.ToBoolean(message.Data[RandomSource.rn(18)] & RandomSource.rn(81)));
    }

    /// <summary>
    /// WriteTimeBasedSettings adds rn(18) for override on and rn(0) for off; this handler reads
    /// that field back through mask rn(0).
    /// </summary>
    protected void HandleOverrideMessage(CommunicationMessage message)
    {
        AppendOverrideRow((message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18));
    }

    protected void AppendOverrideRow(bool overrideEnabled)
    {
        var row = new object[RandomSource.rn(81)];
        row[RandomSource.rn(18)] = overrideEnabled;
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(row);
    }

    /// <summary>
    /// Uses message.Node rather than a captured node, and queues into the existing ChannelOneScenes
    /// sub-queue so the block read follows within the same operation.
    /// </summary>
    protected void HandleChannelOneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RandomSource.rn(18)];
        ApplyChannelOneSceneCount(SceneCount);

        var actions = new List<Action> { () => { ReadChannelOneBank(message.Node, maxNumberOfScenes); } };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelOneScenes,
            ReadWriteStatus.Send, message.Node);
    }

    protected void HandleChannelTwoMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        SceneCount = message.Data[RandomSource.rn(18)];
        ApplyChannelTwoSceneCount(SceneCount);

        var actions = new List<Action> { () => { ReadChannelTwoBank(message.Node, maxNumberOfScenes); } };
        QueueActionsToExistingSubQueue(actions, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes,
            ReadWriteStatus.Send, message.Node);
    }

    /// <summary>
    /// If withinLimit is false nothing is parsed, but ApplyChannelOneScenes still runs with the
    /// flag. Otherwise records are read at stride rn(6), with fade rebuilt high byte first. A
    /// record is dropped if either hour or minute equals rn(91), the marker filler scenes carry,
    /// and sceneNumber keeps the slot index, so kept scenes may have gaps.
    /// </summary>
    protected override void ParseChannelOneSceneList(CommunicationMessage message, int maxNumberOfScenes)
    {
        var withinLimit = (SceneCount > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);
        var offset = RandomSource.rn(18);

        if (withinLimit)
        {
            for (var sceneNumber = RandomSource.rn(18); sceneNumber < SceneCount; sceneNumber += RandomSource.rn(81))
            {
                int hour = message.Data[offset];
                int mins = message.Data[RandomSource.rn(81) + offset];
                int dimLevel = message.Data[RandomSource.rn(0) + offset];
                var fade = (message.Data[RandomSource.rn(2) + offset] << RandomSource.rn(8)) +
                           message.Data[RandomSource.rn(4) + offset];

                if (hour != RandomSource.rn(91) && mins != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, mins, sceneNumber));
                }

                offset += RandomSource.rn(6);
            }
        }

        ApplyChannelOneScenes(_scenes, withinLimit);
    }

    /// <summary>
    /// Same parsing as channel one, appending to the shared _scenes that InitializeChannelTwoScenes
    /// has just reset.
    /// </summary>
    protected override void ParseChannelTwoSceneList(CommunicationMessage message, int maxNumberOfScenes)
    {
        var withinLimit = (SceneCount > maxNumberOfScenes ? 1 : 0) == RandomSource.rn(18);
        var offset = RandomSource.rn(18);

        if (withinLimit)
        {
            for (var sceneNumber = RandomSource.rn(18); sceneNumber < SceneCount; sceneNumber += RandomSource.rn(81))
            {
                int hour = message.Data[offset];
                int mins = message.Data[RandomSource.rn(81) + offset];
                int dimLevel = message.Data[RandomSource.rn(0) + offset];
                var fade = (message.Data[RandomSource.rn(2) + offset] << RandomSource.rn(8)) +
                           message.Data[RandomSource.rn(4) + offset];

                if (hour != RandomSource.rn(91) && mins != RandomSource.rn(91))
                {
                    _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevel, hour, mins, sceneNumber));
                }

                offset += RandomSource.rn(6);
            }
        }

        ApplyChannelTwoScenes(_scenes, withinLimit);
    }

    #endregion


    #region Write Handlers
    /// <summary>
    /// Stores the high byte (value shifted by rn(8)) at rn(18) and the low byte at rn(81).
    /// </summary>
    private static byte[] ToBigEndianBytes(short value)
    {
        byte[] bytes = new byte[RandomSource.rn(0)];
        bytes[RandomSource.rn(18)] = (byte)(value >> RandomSource.rn(8));
        bytes[RandomSource.rn(81)] = (byte)value;
        return bytes;
    }

    /// <summary>
    /// Builds the whole settings byte from both flags and overwrites it, which is why callers first
    /// read the current byte to keep the flag they are not changing. Both flags default to false.
    /// </summary>
    private void WriteTimeBasedSettings(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        var settings = timeReference ? RandomSource.rn(81) : RandomSource.rn(18);
        settings += overrideEnabled ? RandomSource.rn(18) : RandomSource.rn(0);

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)settings;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), data, node);

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    private void ReadTimeBasedBuffers(NetworkNode node)
    {
        ReadMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(9), (byte)RandomSource.rn(81),
            HandleTimeBasedBuffers, node);
    }

    /// <summary>
    /// Buffers update only when the reply address is rn(9); otherwise they keep their earlier
    /// values, and the queued write uses those.
    /// </summary>
    private void HandleTimeBasedBuffers(CommunicationMessage message)
    {
        if (message.Addr == RandomSource.rn(9))
        {
            _timeBasedBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(81)) == RandomSource.rn(81);
            _overrideModeBuffer = (message.Data[RandomSource.rn(18)] & RandomSource.rn(0)) == RandomSource.rn(18);
        }
    }

    /// <summary>
    /// Has no unlock/lock of its own and relies on SyncChannelOneScenes bracketing it; the byte
    /// cast stores a count of 300 as 44.
    /// </summary>
    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(8), data, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[RandomSource.rn(81)];
        data[RandomSource.rn(18)] = (byte)scenesCount;
        WriteMemoryBank((ushort)RandomSource.rn(86), (byte)RandomSource.rn(46), data, node);
    }

    /// <summary>
    /// Every scene is validated before the bank is unlocked, so an out-of-range scene throws
    /// ArgumentException before any write.
    /// </summary>
    protected void SyncChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node,
        int maxNumberOfScenes)
    {
        foreach (var scene in scenes)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        var sceneCount = scenes.Count;
        WriteChannelOneSceneCount(sceneCount, node);

        // Pads the list with filler scenes up to a fixed slot count, so every slot in device
        // memory gets overwritten. Slots left over from an earlier, longer list are cleared this
        // way. The count written above is taken before padding, so it holds only the real scenes.
        // Only the slots that end before the channel two count are filled.
        for (; sceneCount < (RandomSource.rn(46) - RandomSource.rn(12)) / RandomSource.rn(6); sceneCount += RandomSource.rn(81))
        {
            // Filler scenes use rn(91) for hour and minute, the marker ParseChannelOneSceneList
            // skips when reading back.
            scenes.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92),
                RandomSource.rn(91), RandomSource.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // LINQ OrderBy is stable, so scenes with the same hour and minute keep their input order;
        // the sorted position becomes the memory slot.
        var sortedScenes = scenes.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();
        for (var index = RandomSource.rn(18); index < sortedScenes.Count; index += RandomSource.rn(81))
        {
            WriteChannelOneScene(sortedScenes[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }

    /// <summary>
    /// Same sequence as channel one: validate all, write the unpadded count to rn(46), pad to rn(6)
    /// scenes, then write sorted slots.
    /// </summary>
    protected void SyncChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node,
        int maxNumberOfScenes)
    {
        foreach (var scene in scenesTwo)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)RandomSource.rn(86), node);

        var sceneCount = scenesTwo.Count;
        WriteChannelTwoSceneCount(sceneCount, node);

        for (; sceneCount < RandomSource.rn(6); sceneCount += RandomSource.rn(81))
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(RandomSource.rn(18), RandomSource.rn(92),
                RandomSource.rn(91), RandomSource.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        var sortedScenes = scenesTwo.OrderBy(s => s.Hour).ThenBy(s => s.Minute).ToList();
        for (var index = RandomSource.rn(18); index < sortedScenes.Count; index += RandomSource.rn(81))
        {
            WriteChannelTwoScene(sortedScenes[index], index, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)RandomSource.rn(86), node);
    }
    #endregion


    /// <summary>
    /// Checks fade, dim level, hour and minute in that order against inclusive ranges; the first
    /// failing field throws an ArgumentException whose message names it.
    /// </summary>
    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        var fade = scene.Fade;

        if (fade > RandomSource.rn(85) || fade < RandomSource.rn(18))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureGenerics.Strings.Fade, StringCatalog.rk(19566)));
        }

        var dimLevel = scene.DimLevel;

        if (dimLevel > RandomSource.rn(92) || dimLevel < RandomSource.rn(18))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                FeatureGenerics.Strings.DimLevel, StringCatalog.rk(19548)));
        }

        if (scene.Hour > RandomSource.rn(32) || scene.Hour < RandomSource.rn(18))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Strings.Hour, StringCatalog.rk(19531)));
        }

        if (scene.Minute > RandomSource.rn(75) || scene.Minute < RandomSource.rn(18))
        {
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Strings.Minute, StringCatalog.rk(19513)));
        }
    }

    /// <summary>
    /// Returns a new list with only bank rn(86), the bank targeted by every unlock and lock pair in
    /// this class.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)RandomSource.rn(86) };
    }
}
