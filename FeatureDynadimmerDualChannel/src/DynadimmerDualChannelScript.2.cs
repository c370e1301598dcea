/*
 * Reads and writes a dual-channel dimmer's settings in device memory banks through queued actions
 * from FeatureScriptBase, and stores the replies in FeatureData tables or passes them to fs, ft
 * and fu. Entry points queue one or more actions, often after clearing the matching table, and the
 * write sequences place their bank writes between UnlockMemoryBank and LockMemoryBank. Scene
 * loading is a chain: an initializer resets _scenes and SceneCount, the count reply stores
 * SceneCount and queues the block read, and the parser loops over that count. Both channels share
 * _scenes and SceneCount, so their loads must not overlap. The mode byte at ValueProvider.rn(9)
 * holds both the time-based and the override settings, so changing either one first reads that
 * byte to keep the other.
 */
using CommLayer;
using CommLayerInterface;
using CommLayerInterface.UnicastIP;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class DynadimmerDualChannelScript : FeatureScriptBase
{
    /// <summary>
    /// Scene count from the last count reply, shared by both channels. It sets the byte length of
    /// the following block read and the loop bound of the parse.
    /// </summary>
    private int _sceneCount;

    /// <summary>
    /// Registers the Enabled table with one bool column and the MidnightLine table with one int
    /// column, each keyed by its table name. AddEnabledRow relies on the single-column layout when
    /// it adds a row from one value.
    /// </summary>
    internal DynadimmerDualChannelScript(ICommunicationManager commManager) : base(commManager)
    {
        DataTable enabledTable = new DataTable(FeatureSet.DynadimmerDualChannel.Enabled);

        enabledTable.Columns.Add(FeatureDynadimmerDualChannelStrings.Enabled, typeof(bool));

        FeatureData.Add(FeatureSet.DynadimmerDualChannel.Enabled, enabledTable);

        DataTable midnightModeTable = new DataTable(FeatureSet.DynadimmerDualChannel.MidnightLine);

        midnightModeTable.Columns.Add(FeatureDynadimmerDualChannelStrings.MidnightMode, typeof(int));

        FeatureData.Add(FeatureSet.DynadimmerDualChannel.MidnightLine, midnightModeTable);
    }

    protected int SceneCount
    {
        get { return _sceneCount; }
        set { _sceneCount = value; }
    }

    public override void QueueChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Validation and the writes happen inside the queued action, in SaveChannelOneScenes, so
        // an out-of-range scene throws from there.
        QueueAction(() => { SaveChannelOneScenes(scenes, node, maxNumberOfScenes); }, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)ValueProvider.rn(4), node);
    }

    public override void QueueChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => { SaveChannelTwoScenes(scenes, node, maxNumberOfScenes); }, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)ValueProvider.rn(4), node);
    }

    public override void QueueTimeBasedSettings(bool timeBased, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.TimeBased].Clear();

        // The mode byte also carries the override setting, so it is read first and written back
        // with the new time-based value and _overrideModeBuffer. The field is read when the second
        // lambda runs, not when the list is built, so it holds whatever StoreModeBuffers has saved
        // by then.
        List<Action> actions = new List<Action>()
        {
            () => { ReadModeBuffers(node); },
            () => { WriteModeBank(node, timeBased, _overrideModeBuffer); }
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.TimeBased, (ReadWriteStatus)ValueProvider.rn(4), node);
    }

    public override void WriteChannelOneScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Channel one scenes sit in slots of ValueProvider.rn(6) bytes starting at
        // ValueProvider.rn(12), and sceneNumber picks the slot. The sum is cast to byte, so a
        // large slot number wraps. ReadChannelOneScenes reads this same layout back.
        byte address = (byte)(ValueProvider.rn(12) + sceneNumber * ValueProvider.rn(6));

        byte[] payload = new byte[ValueProvider.rn(6)];

        // Hour and minute take the first two bytes and the dim level the byte at
        // ValueProvider.rn(0). Each value is masked with ValueProvider.rn(85), the same upper
        // bound that ValidateScene checks for fade.
        payload[0] = (byte)(scene.Hour & ValueProvider.rn(85));

        payload[1] = (byte)(scene.Minute & ValueProvider.rn(85));

        payload[ValueProvider.rn(0)] = (byte)(scene.DimLevel & ValueProvider.rn(85));

        // Fade is split into a high part, shifted by ValueProvider.rn(8), at ValueProvider.rn(2)
        // and a low byte at ValueProvider.rn(4). The parse methods shift the high part back and
        // add the low byte.
        payload[ValueProvider.rn(2)] = (byte)(scene.Fade >> ValueProvider.rn(8) & ValueProvider.rn(85));

        payload[ValueProvider.rn(4)] = (byte)(scene.Fade & ValueProvider.rn(85));

        // There is no unlock or lock here. SaveChannelOneScenes unlocks the bank before its loop
        // of slot writes and locks it afterwards.
        WriteMemoryBank((ushort)ValueProvider.rn(86), address, payload, node);
    }

    public override void WriteChannelTwoScene(DynadimmerDualChannelScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Same layout as WriteChannelOneScene, with slots starting at ValueProvider.rn(47), the
        // address ReadChannelTwoScenes reads from.
        byte address = (byte)(ValueProvider.rn(47) + sceneNumber * ValueProvider.rn(6));

        byte[] payload = new byte[ValueProvider.rn(6)];

        payload[0] = (byte)(scene.Hour & ValueProvider.rn(85));

        payload[1] = (byte)(scene.Minute & ValueProvider.rn(85));

        payload[ValueProvider.rn(0)] = (byte)(scene.DimLevel & ValueProvider.rn(85));

        payload[ValueProvider.rn(2)] = (byte)(scene.Fade >> ValueProvider.rn(8) & ValueProvider.rn(85));

        payload[ValueProvider.rn(4)] = (byte)(scene.Fade & ValueProvider.rn(85));

        WriteMemoryBank((ushort)ValueProvider.rn(86), address, payload, node);
    }

    internal void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        // The write adds no row, so the Enabled table stays empty until RefreshEnabledState's read
        // stores the flag again.
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Clear();

        QueueAction(() => { WriteEnabledFlag(enabled, node); }, FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)ValueProvider.rn(4), node);
    }

    internal void RefreshOverrideState(NetworkNode node)
    {
        // Clearing first leaves the row that StoreOverrideFlag adds from the reply as the only
        // row.
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        QueueAction(() => { ReadOverrideFlag(node); }, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)ValueProvider.rn(0), node);
    }

    internal void ApplyOverrideState(bool overrideEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Clear();

        // Mirrors QueueTimeBasedSettings. The mode byte is read first, so the write keeps the
        // time-based bit from _timeBasedBuffer and changes only the override part.
        List<Action> actions = new List<Action>()
        {
            () => { ReadModeBuffers(node); },
            () => { WriteModeBank(node, _timeBasedBuffer, overrideEnabled); }
        };

        QueueActions(actions, FeatureSet.DynadimmerDualChannel.Override, (ReadWriteStatus)ValueProvider.rn(4), node);
    }

    protected void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        // The flag is one byte at ValueProvider.rn(4) in bank ValueProvider.rn(86), the address
        // ReadEnabledFlag reads.
        UnlockMemoryBank((ushort)ValueProvider.rn(86), node);

        WriteMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(4), new byte[1] { Conversion.ToByte(enabled) }, node);

        LockMemoryBank((ushort)ValueProvider.rn(86), node);
    }

    internal void RefreshEnabledState(NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Clear();

        QueueAction(() => { ReadEnabledFlag(node); }, FeatureSet.DynadimmerDualChannel.Enabled, (ReadWriteStatus)ValueProvider.rn(0), node);
    }

    protected void ReadEnabledFlag(NetworkNode node)
    {
        // Reads one byte. StoreEnabledFlag turns any nonzero byte into true and adds it as a row.
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(4), 1, StoreEnabledFlag, node);
    }

    protected override void ReadMinDimLevelBank(NetworkNode node)
    {
        // Reads one byte from bank ValueProvider.rn(87). After a failed unicast reply,
        // HandleMinDimLevelMessage queues ReadMinDimLevel, which reads address
        // ValueProvider.rn(90) in the same bank.
        ReadMemoryBank((ushort)ValueProvider.rn(87), (byte)ValueProvider.rn(4), 1, (o) => { HandleMinDimLevelMessage(o, node); }, node);
    }

    protected override void InitializeChannelOne(NetworkNode node, int maxNumberOfScenes)
    {
        // Both initializers reset the shared list and count before the count read. The parse
        // appends to _scenes, and the block read sizes its request from SceneCount.
        _scenes = new List<DynadimmerDualChannelScriptScene>();

        SceneCount = 0;

        ReadChannelOneSceneCount(node, maxNumberOfScenes);
    }

    protected override void InitializeChannelTwo(NetworkNode node, int maxNumberOfScenes)
    {
        // Same reset as InitializeChannelOne. Running both loads at once would mix their scenes
        // into one list.
        _scenes = new List<DynadimmerDualChannelScriptScene>();

        SceneCount = 0;

        ReadChannelTwoSceneCount(node, maxNumberOfScenes);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueProvider.rn(86), node);

        // The value is cast to short and stored as two big-endian bytes at ValueProvider.rn(6).
        // Values outside the short range lose their upper bits in the cast.
        WriteMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(6), ToBigEndianBytes((short)midnightLine), node);

        LockMemoryBank((ushort)ValueProvider.rn(86), node);
    }

    protected override void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] payload;

        // The payload is a single byte: 0 when timeBased is false, because a new array is
        // zero-filled, and 1 when it is true. It goes to a command entry, not to the mode byte
        // that WriteModeBank writes.
        if (!timeBased)
        {
            payload = new byte[1];
        }
        else
        {
            payload = new byte[1];

            payload[0] = 1;
        }

        WriteCommandEntry((ushort)ValueProvider.rn(88), (byte)ValueProvider.rn(89), payload, node, true);
    }

    protected override void HandleMinDimLevelMessage(CommLayerInterface.CommunicationMessage message, NetworkNode node)
    {
        // A failed unicast read is not reported. The status is marked and one read of the second
        // address is queued in the current sub-queue.
        if ((int)message.Result != 1 && message.Type == CommLayerInterface.MessageType.Unicast)
        {
            SetReadWriteStatus(true);

            QueueActionsToExistingSubQueue(new List<Action>() { () => { ReadMinDimLevel(node); } }, FeatureSet.DynadimmerDualChannel.MinDimLevel, (ReadWriteStatus)ValueProvider.rn(0), node);

            return;
        }

        // Only the first data byte is used. Unicast replies are mapped from DALI arc power to a
        // light level before reaching fs, and other message types pass the raw byte.
        int reading = message.Data[0];

        if (message.Type == CommLayerInterface.MessageType.Unicast)
        {
            reading = Utility.Dali.ArcPowerToLightLevel(reading);
        }

        fs(reading);
    }

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        // Reads one byte from address ValueProvider.rn(90) of bank ValueProvider.rn(87) and sends
        // the reply through HandleMinDimLevelRetryMessage.
        ReadMemoryBank((ushort)ValueProvider.rn(87), (byte)ValueProvider.rn(90), 1, (o) => { HandleMinDimLevelRetryMessage(o, node); }, node);
    }

    private void HandleMinDimLevelRetryMessage(CommLayerInterface.CommunicationMessage message, NetworkNode node)
    {
        // The second read is made once; a failed reply to it is not queued again.
        if ((int)message.Result != 1 && message.Type == CommLayerInterface.MessageType.Unicast)
        {
            return;
        }

        HandleMinDimLevelMessage(message, node);
    }

    protected override void HandleDimLevelMessage(CommLayerInterface.CommunicationMessage message)
    {
        // Builds a 16-bit value from the first two reply bytes, with Data[0] as the high byte. On
        // a little-endian machine, Data {0x01, 0x2C} becomes bytes {0x2C, 0x01}, and ToInt16 gives
        // 300. BitConverter follows the machine's byte order, so this swap is what makes the read
        // big-endian there.
        byte[] bytes = new byte[ValueProvider.rn(0)];

        bytes[0] = message.Data[1];

        bytes[1] = message.Data[0];

        int reading = BitConverter.ToInt16(bytes, 0);

        ft(reading);
    }

    protected void ReadChannelOneScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads every slot in one request: ValueProvider.rn(6) bytes per scene times SceneCount,
        // starting at ValueProvider.rn(12). ApplyChannelOneSceneCount must have set SceneCount
        // first. The length is cast to byte, so a large count wraps.
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(12), (byte)(ValueProvider.rn(6) * SceneCount), (o) => { ParseChannelOneScenes(o, maxNumberOfScenes); }, node);
    }

    protected void ReadChannelTwoScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Channel two counterpart, reading from ValueProvider.rn(47) with the same length rule.
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(47), (byte)(ValueProvider.rn(6) * SceneCount), (o) => { ParseChannelTwoScenes(o, maxNumberOfScenes); }, node);
    }

    protected void ReadOverrideFlag(NetworkNode node)
    {
        // ReadOverrideFlag and ReadTimeBasedFlag read the same mode byte at ValueProvider.rn(9),
        // and their handlers pick different bits from it.
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(9), 1, StoreOverrideFlag, node);
    }

    protected override void ReadTimeBasedFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(9), 1, ApplyTimeBasedFlag, node);
    }

    protected void StoreEnabledFlag(CommLayerInterface.CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Enabled].Rows.Add(enabled);
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        // Reads ValueProvider.rn(0) bytes, which HandleDimLevelMessage combines from Data[0] and
        // Data[1].
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(6), (byte)ValueProvider.rn(0), HandleDimLevelMessage, node);
    }

    protected void ReadChannelOneSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads the one-byte channel one count that WriteChannelOneSceneCount writes. The reply
        // starts the chain that reads and parses the scene slots.
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(8), 1, (o) => { ApplyChannelOneSceneCount(o, maxNumberOfScenes); }, node);
    }

    protected void ReadChannelTwoSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(46), 1, (o) => { ApplyChannelTwoSceneCount(o, maxNumberOfScenes); }, node);
    }

    protected override void ApplyTimeBasedFlag(CommLayerInterface.CommunicationMessage message)
    {
        // Bit 0 of the mode byte is the time-based flag that WriteModeBank sets from
        // timeReference. A byte of 1 gives true, and 0 gives false.
        bool timeBased = Convert.ToBoolean(message.Data[0] & 1);

        fs(timeBased);
    }

    protected void StoreOverrideFlag(CommLayerInterface.CommunicationMessage message)
    {
        // Override is on when the ValueProvider.rn(0) mask bits are clear. This matches
        // WriteModeBank, which adds ValueProvider.rn(0) only when override is off.
        bool overrideEnabled = Convert.ToBoolean((message.Data[0] & ValueProvider.rn(0)) == 0);

        AddOverrideRow(overrideEnabled);
    }

    protected void AddOverrideRow(bool overrideEnabled)
    {
        FeatureData[FeatureSet.DynadimmerDualChannel.Override].Rows.Add(overrideEnabled);
    }

    protected void ApplyChannelOneSceneCount(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count comes from the reply's first byte and is passed to fu. The block read is
        // queued only after SceneCount is set, because ReadChannelOneScenes sizes its request from
        // it.
        SceneCount = message.Data[0];

        fu(SceneCount);

        QueueActionsToExistingSubQueue(new List<Action>() { () => { ReadChannelOneScenes(message.Node, maxNumberOfScenes); } }, FeatureSet.DynadimmerDualChannel.ChannelOneScenes, (ReadWriteStatus)ValueProvider.rn(0), message.Node);
    }

    protected void ApplyChannelTwoSceneCount(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // Same flow as ApplyChannelOneSceneCount, with the count passed to
        // __n42dc869db5c3559c5d8cc69d.
        SceneCount = message.Data[0];

        base.__n42dc869db5c3559c5d8cc69d(SceneCount);

        QueueActionsToExistingSubQueue(new List<Action>() { () => { ReadChannelTwoScenes(message.Node, maxNumberOfScenes); } }, FeatureSet.DynadimmerDualChannel.ChannelTwoScenes, (ReadWriteStatus)ValueProvider.rn(0), message.Node);
    }

    protected override void ParseChannelOneScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // When the device reports more scenes than maxNumberOfScenes, nothing is parsed. fs then
        // receives the list as it stands, empty after InitializeChannelOne, together with false.
        bool scenesWithinLimit = SceneCount <= maxNumberOfScenes;

        if (scenesWithinLimit)
        {
            // offset advances one ValueProvider.rn(6)-byte slot per scene, the same layout that
            // WriteChannelOneScene writes.
            for (int sceneIndex = 0, offset = 0; sceneIndex < SceneCount; sceneIndex++, offset += ValueProvider.rn(6))
            {
                int hour = message.Data[offset];
                int minute = message.Data[1 + offset];
                int dimLevelValue = message.Data[ValueProvider.rn(0) + offset];
                int fade = (message.Data[ValueProvider.rn(2) + offset] << ValueProvider.rn(8)) + message.Data[ValueProvider.rn(4) + offset];

                // Slots whose hour or minute equals ValueProvider.rn(91) hold the filler scenes
                // that the save methods pad with, so they are skipped. sceneIndex still advances,
                // so each kept scene carries its slot number, and the indices can have gaps.
                if (hour == ValueProvider.rn(91) || minute == ValueProvider.rn(91))
                {
                    continue;
                }

                _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevelValue, hour, minute, sceneIndex));
            }
        }

        fs(_scenes, scenesWithinLimit);
    }

    protected override void ParseChannelTwoScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // Same parsing as ParseChannelOneScenes, with the result passed to ft.
        bool scenesWithinLimit = SceneCount <= maxNumberOfScenes;

        if (scenesWithinLimit)
        {
            for (int sceneIndex = 0, offset = 0; sceneIndex < SceneCount; sceneIndex++, offset += ValueProvider.rn(6))
            {
                int hour = message.Data[offset];
                int minute = message.Data[1 + offset];
                int dimLevelValue = message.Data[ValueProvider.rn(0) + offset];
                int fade = (message.Data[ValueProvider.rn(2) + offset] << ValueProvider.rn(8)) + message.Data[ValueProvider.rn(4) + offset];

                if (hour == ValueProvider.rn(91) || minute == ValueProvider.rn(91))
                {
                    continue;
                }

                _scenes.Add(new DynadimmerDualChannelScriptScene(fade, dimLevelValue, hour, minute, sceneIndex));
            }
        }

        ft(_scenes, scenesWithinLimit);
    }

    private static byte[] ToBigEndianBytes(short value)
    {
        // Puts the high part, value shifted right by ValueProvider.rn(8), first and the low byte
        // second. Each byte cast keeps the low eight bits.
        byte[] bytes = new byte[ValueProvider.rn(0)];

        bytes[0] = (byte)(value >> ValueProvider.rn(8));

        bytes[1] = (byte)value;

        return bytes;
    }

    private void WriteModeBank(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Bit 0 holds timeReference, and ValueProvider.rn(0) is added when override is off. With
        // timeReference true and override on, mode is 1. With both false, mode is
        // ValueProvider.rn(0).
        var mode = timeReference ? 1 : 0;

        mode += !overrideEnabled ? ValueProvider.rn(0) : 0;

        UnlockMemoryBank((ushort)ValueProvider.rn(86), node);

        WriteMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(9), new byte[1] { (byte)mode }, node);

        LockMemoryBank((ushort)ValueProvider.rn(86), node);
    }

    private void ReadModeBuffers(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(9), 1, (o) =>
        {
            StoreModeBuffers(o);
        }, node);
    }

    private void StoreModeBuffers(CommLayerInterface.CommunicationMessage message)
    {
        // Only a reply from address ValueProvider.rn(9) updates the buffers. Any other reply
        // leaves both buffers at their previous values, and the following WriteModeBank writes
        // those values back.
        byte previousBank = message.Addr;

        if (previousBank == ValueProvider.rn(9))
        {
            _timeBasedBuffer = (message.Data[0] & 1) == 1;

            _overrideModeBuffer = (message.Data[0] & ValueProvider.rn(0)) == 0;
        }
    }

    private void WriteChannelOneSceneCount(int scenesCount, NetworkNode node)
    {
        // Stores the count as one byte at ValueProvider.rn(8), the address
        // ReadChannelOneSceneCount reads. Counts above 255 wrap in the cast.
        WriteMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(8), new byte[1] { (byte)scenesCount }, node);
    }

    private void WriteChannelTwoSceneCount(int scenesCount, NetworkNode node)
    {
        // Channel two count, at the address ReadChannelTwoSceneCount reads.
        WriteMemoryBank((ushort)ValueProvider.rn(86), (byte)ValueProvider.rn(46), new byte[1] { (byte)scenesCount }, node);
    }

    protected void SaveChannelOneScenes(List<DynadimmerDualChannelScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is validated before the bank is unlocked, so one bad scene throws
        // ArgumentException before anything is written.
        foreach (var scene in scenes)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)ValueProvider.rn(86), node);

        // The count written is the caller's count before padding, so ParseChannelOneScenes later
        // reads only that many slots.
        WriteChannelOneSceneCount(scenes.Count, node);

        // Pads the caller's own list with filler scenes, so the list passed in comes back longer
        // than it went in. Only the slots that end before the channel two count are filled.
        while (scenes.Count < (ValueProvider.rn(46) - ValueProvider.rn(12)) / ValueProvider.rn(6))
        {
            scenes.Add(new DynadimmerDualChannelScriptScene(0, ValueProvider.rn(92), ValueProvider.rn(91), ValueProvider.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelOneScenes].Rows.Clear();

        // Slots are written in hour-then-minute order, not in the caller's order. OrderBy is
        // stable, so scenes with equal times keep their relative order. Fillers sort by their hour
        // of ValueProvider.rn(91).
        List<DynadimmerDualChannelScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < sortedScenes.Count; i++)
        {
            int sceneNumber = i;

            fs(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
        }

        // The lock comes after every slot write, so the count and all slots are written while the
        // bank is unlocked.
        LockMemoryBank((ushort)ValueProvider.rn(86), node);
    }

    protected void SaveChannelTwoScenes(List<DynadimmerDualChannelScriptScene> scenesTwo, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenesTwo)
        {
            ValidateScene(scene);
        }

        UnlockMemoryBank((ushort)ValueProvider.rn(86), node);

        // Same steps as SaveChannelOneScenes, padding up to ValueProvider.rn(6) scenes and writing
        // each slot through ft.
        WriteChannelTwoSceneCount(scenesTwo.Count, node);

        while (scenesTwo.Count < ValueProvider.rn(6))
        {
            scenesTwo.Add(new DynadimmerDualChannelScriptScene(0, ValueProvider.rn(92), ValueProvider.rn(91), ValueProvider.rn(91)));
        }

        FeatureData[FeatureSet.DynadimmerDualChannel.ChannelTwoScenes].Rows.Clear();

        List<DynadimmerDualChannelScriptScene> sortedScenes = scenesTwo.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < sortedScenes.Count; i++)
        {
            int sceneNumber = i;

            ft(sortedScenes[sceneNumber], sceneNumber, node, maxNumberOfScenes);
        }

        LockMemoryBank((ushort)ValueProvider.rn(86), node);
    }

    protected void ValidateScene(DynadimmerDualChannelScriptScene scene)
    {
        // Ranges are inclusive: fade 0 to ValueProvider.rn(85), dim level 0 to
        // ValueProvider.rn(92), hour 0 to ValueProvider.rn(32), minute 0 to ValueProvider.rn(75).
        // The first failing check throws. Filler scenes are added after this validation and are
        // never passed through it.
        if (scene.Fade < 0 || scene.Fade > ValueProvider.rn(85))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannelStrings.FadeDuration, FeatureDynadimmerDualChannelStrings.LimitsFadeDuration));
        }

        if (scene.DimLevel < 0 || scene.DimLevel > ValueProvider.rn(92))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannelStrings.DimLevel, FeatureDynadimmerDualChannelStrings.LimitsDimLevel));
        }

        if (scene.Hour < 0 || scene.Hour > ValueProvider.rn(32))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannelStrings.Hour, FeatureDynadimmerDualChannelStrings.LimitsHour));
        }

        if (scene.Minute < 0 || scene.Minute > ValueProvider.rn(75))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerDualChannelStrings.Minute, FeatureDynadimmerDualChannelStrings.LimitsMinute));
        }
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ValueProvider.rn(86) };
    }
}
