/*
 * Reads and writes a dimming schedule and its flags in a node's memory banks, mostly bank 94. Read
 * requests pass a callback that decodes the reply bytes and hands the values to the base class.
 * Writes to bank 94 are wrapped in an unlock, write, lock sequence. Scene reads chain two steps:
 * the scene count is read first, and a follow-up read of that many 11-byte records is then queued.
 * Override and time-based writes first read the shared flag byte into buffer fields, so the
 * untouched bit can be written back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimSceneController : OverrideFeature
{
    /// <summary>
    /// Bank holding the enable flag, midnight line, scene count, flag byte and scene records at the
    /// byte addresses below.
    /// </summary>
    protected const ushort DynadimMemoryBankId = 94;
    protected const ushort ModeMemoryBankId = 105;
    protected const byte EnabledAddr = 3;
    protected const byte MidnightLineAddr = 11;
    protected const byte NumberOfScenesAdrr = 8;
    protected const byte OverrideEnabledAddr = 14;
    protected const byte GraphicsIVsenceAddr = 17;
    /// <summary>
    /// Bit 0 of the byte at OverrideEnabledAddr marks time-based mode. Bit 1 (value 2) is inverted:
    /// when set, override is off.
    /// </summary>
    protected const byte TimeBasedAddrBitFlag = 1;
    protected const byte OverrideEnabledAddrBitFlag = 2;
    /// <summary>
    /// Each scene record takes 11 bytes. Only offsets 0 to 4 carry data, and bytes 5 to 10 are
    /// written as zero.
    /// </summary>
    protected const byte NumberOfBytesPerScene = 11;
    protected const byte MaxNumberOfScenes = 11;
    protected const byte MinutesOffset = 1;
    protected const byte HoursOffset = 0;
    protected const byte DimLevelOffset = 2;
    protected const byte FadeLowerOffset = 3;
    protected const byte FadeUpperOffset = 4;

    private List<DynadimScriptScene> _scenes;
    private int _numberOfScenes;
    /// <summary>
    /// Hold the last decoded flag byte, so a write of one bit can carry the other bit back
    /// unchanged.
    /// </summary>
    public bool _overrideModeBuffer;
    public bool _timeBasedBuffer;

    internal DynadimSceneController(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected int SceneCount
    {
        get { return _numberOfScenes; }

        set { _numberOfScenes = value; }
    }

    public override void QueueScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => WriteScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Queued, node);
    }

    internal override void QueueOverrideWrite(bool overrideEnabled, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        // Clear the shown override rows first, so stale values are not displayed while the read
        // and write are pending.
        FeatureData[FeatureSet.Dynadim.Override].Clear();
        actions.Add(() => ReadTimeBased(node));
        // The lambda reads _timeBasedBuffer only when it runs, so it uses the value left by the
        // preceding ReadTimeBased.
        actions.Add(() => WriteOverrideDataBits(node, _timeBasedBuffer, overrideEnabled));
        QueueActions(actions, FeatureSet.Dynadim.Override, ReadWriteStatus.Queued, node);
    }

    public override void QueueTimeBasedClear(bool timeBased, NetworkNode node)
    {
        List<Action> actions = new List<Action>();

        FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
        actions.Add(() => ReadTimeBased(node));
        actions.Add(() => WriteOverrideDataBits(node, timeBased, _overrideModeBuffer));
        QueueActions(actions, FeatureSet.Dynadim.TimeBased, ReadWriteStatus.Queued, node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data = new byte[NumberOfBytesPerScene];

        // Record layout: hour, minute, dim level, then fade as low byte and high byte. For
        // example, fade 300 is stored as 0x2C at offset 3 and 0x01 at offset 4.
        data[MinutesOffset] = (byte)(scene.Minute & 0xFF);
        data[HoursOffset] = (byte)(scene.Hour & 0xFF);
        data[DimLevelOffset] = (byte)(scene.DimLevel & 0xFF);
        data[FadeLowerOffset] = (byte)(scene.Fade & 0xFF);
        data[FadeUpperOffset] = (byte)((scene.Fade >> 0x8) & 0xFF);

        // Records start at byte 17, so scene 2 goes to 17 + 2·11 = 39. The last of 11 scenes
        // (index 10) lands at 127, which still fits in a byte.
        byte address = (byte)(GraphicsIVsenceAddr + (sceneNumber * NumberOfBytesPerScene));
        WriteMemoryBank(DynadimMemoryBankId, address, data, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank(DynadimMemoryBankId, node);
        WriteMemoryBank(DynadimMemoryBankId, EnabledAddr, new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank(DynadimMemoryBankId, node);
    }

    protected override void ReadEnabledStatus(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBankId, EnabledAddr, 1, ApplyEnabledFlag, node);
    }

    protected override void RequestReadCommand(NetworkNode node)
    {
        // This reads bank 105 instead of the dynadim bank, using the same byte address 3.
        ReadMemoryBank(ModeMemoryBankId, EnabledAddr, 1, message => ApplyReadResponse(message, node), node);
    }

    protected override void ResetSceneState(NetworkNode node, int maxNumberOfScenes)
    {
        // Reset the list before each read, otherwise ApplySceneEntry would append to scenes from
        // an earlier read.
        _scenes = new List<DynadimScriptScene>();
        SceneCount = 0;
        RequestSceneList(node, maxNumberOfScenes);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        UnlockMemoryBank(DynadimMemoryBankId, node);
        // Big-endian encoding: a midnight line of 300 is sent as {0x01, 0x2C}.
        WriteMemoryBank(DynadimMemoryBankId, MidnightLineAddr, MidnightLineToByteArray((short)midnightLine), node);
        LockMemoryBank(DynadimMemoryBankId, node);
    }

    protected override void RequestSceneEntry(NetworkNode node, int maxNumberOfScenes)
    {
        // The length is 11 times the count stored by OnScenesRead. It has to run after that
        // callback, or SceneCount is still 0 from ResetSceneState.
        ReadMemoryBank(DynadimMemoryBankId, GraphicsIVsenceAddr, (byte)(NumberOfBytesPerScene * SceneCount), message => ApplySceneEntry(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBankId, OverrideEnabledAddr, 1, OnOverrideReadComplete, node);
    }

    protected override void RequestTimeBased(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBankId, OverrideEnabledAddr, 1, ApplyTimeBasedFlag, node);
    }

    protected override void ApplyEnabledFlag(CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected override void RequestMidnightLine(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBankId, MidnightLineAddr, 2, ApplyMidnightLine, node);
    }

    protected override void RequestSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank(DynadimMemoryBankId, NumberOfScenesAdrr, 1, message => OnScenesRead(message, maxNumberOfScenes), node);
    }

    protected override void ApplyTimeBasedFlag(CommunicationMessage message)
    {
        SetTimeBased(Convert.ToBoolean(message.Data[0] & TimeBasedAddrBitFlag));
    }

    protected override void OnOverrideReadComplete(CommunicationMessage message)
    {
        // The flag is inverted, so a clear bit 1 is reported as override enabled.
        AppendOverrideRow(Convert.ToBoolean((message.Data[0] & OverrideEnabledAddrBitFlag) == 0));
    }

    protected void OnScenesRead(CommunicationMessage message, int maxNumberOfScenes)
    {
        List<Action> actions = new List<Action>();

        SceneCount = message.Data[0];
        ShowNumberOfScenes(SceneCount);
        // Queued into the existing Scenes sub-queue so the record read follows the count read
        // within the same operation.
        actions.Add(() => RequestSceneEntry(message.Node, maxNumberOfScenes));
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Queued, message.Node);
    }

    //Read a given number of scenes(data structure) from a given address in the memory bank.
    protected override void ApplySceneEntry(CommunicationMessage message, int maxNumberOfScenes)
    {
        // If the device reports more scenes than allowed, nothing is parsed. InsertScenes is still
        // called, with the empty list and false.
        bool validCount = SceneCount <= maxNumberOfScenes;
        if (validCount)
        {
            int i = 0;
            int sceneIndex = 0;
            while (sceneIndex < SceneCount)
            {
                int hour = message.Data[i + HoursOffset];
                int minute = message.Data[i + MinutesOffset];
                // Hour or minute 0x64 (100) marks an empty slot, which is how WriteScenes pads
                // unused records. Such slots are skipped, but sceneIndex still advances, so
                // indices match slot positions.
                if (hour != 0x64 && minute != 0x64)
                {
                    int dimLevel = message.Data[i + DimLevelOffset];
                    // Fade is rebuilt little-endian: 0x01 at offset 4 and 0x2C at offset 3 give
                    // 300.
                    int fade = (message.Data[i + FadeUpperOffset] << 8) + message.Data[i + FadeLowerOffset];
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
                }
                i += NumberOfBytesPerScene;
                sceneIndex++;
            }
        }
        InsertScenes(_scenes, validCount);
    }

    private static byte[] MidnightLineToByteArray(short value)
    {
        byte[] result = new byte[2];
        result[0] = (byte)(value >> 8);
        result[1] = (byte)value;
        return result;
    }

    private void WriteOverrideDataBits(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Build the flag byte. Time-based on with override off gives 1 + 2 = 3, and time-based off
        // with override on gives 0.
        int data;
        if (timeReference)
        {
            data = TimeBasedAddrBitFlag;
        }
        else
        {
            data = 0;
        }
        if (!overrideEnabled)
        {
            data = data + OverrideEnabledAddrBitFlag;
        }
        UnlockMemoryBank(DynadimMemoryBankId, node);
        WriteMemoryBank(DynadimMemoryBankId, OverrideEnabledAddr, new byte[] { (byte)data }, node);
        LockMemoryBank(DynadimMemoryBankId, node);
    }

    private void ReadTimeBased(NetworkNode node)
    {
        ReadMemoryBank(DynadimMemoryBankId, OverrideEnabledAddr, 1, device_ReadTimeBased, node);
    }

    private void device_ReadTimeBased(CommunicationMessage message)
    {
        byte addr = message.Addr;
        // Only a reply for the flag byte address updates the buffers, and replies for any other
        // address are ignored.
        if (addr == OverrideEnabledAddr)
        {
            _timeBasedBuffer = (message.Data[0] & TimeBasedAddrBitFlag) == TimeBasedAddrBitFlag;
            _overrideModeBuffer = (message.Data[0] & OverrideEnabledAddrBitFlag) == 0;
        }
    }

    private void WriteNumberOfScenesOnDevice(int scenesCount, NetworkNode node)
    {
        // This call neither unlocks nor locks the bank, so it relies on WriteScenes having
        // unlocked bank 94 first.
        WriteMemoryBank(DynadimMemoryBankId, NumberOfScenesAdrr, new byte[] { (byte)scenesCount }, node);
    }

    private void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var i in scenes)
        {
            ValidateScene(i);
        }
        UnlockMemoryBank(DynadimMemoryBankId, node);
        int scenesCount = scenes.Count;
        // The stored count is the number of real scenes, taken before padding is added.
        WriteNumberOfScenesOnDevice(scenesCount, node);
        for (int i = scenesCount; i < MaxNumberOfScenes; ++i)
        {
            // Padding records with hour and minute 100 are appended to the caller's list itself.
            // This fills every one of the 11 slots, and readers skip such slots.
            scenes.Add(new DynadimScriptScene(0x00, 0x00, 100, 100));
        }
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Sorting by hour, then minute, places the padding after any scene whose hour is below
        // 100. The device slots are therefore written in time order, with empty slots last.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < sortedScenes.Count; ++i)
        {
            var current = i;
            WriteScene(sortedScenes[current], current, node, maxNumberOfScenes);
        }
        LockMemoryBank(DynadimMemoryBankId, node);
    }
}
