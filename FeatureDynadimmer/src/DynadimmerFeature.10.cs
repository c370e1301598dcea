/*
 * Reads and writes a dimming device's stored settings through memory banks: timed dim scenes, a
 * manual override flag, a time-mode byte and a 16-bit midnight line. Scene writes become a queue
 * of per-slot actions; the first one unlocks the scenes bank and the last one locks it again.
 * Scene reads issue one memory read per slot, and ParseScenes collects the replies into a list
 * that goes to HandleReadScene. Single-value writes unlock, write and lock their bank in one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerFeature : FeatureBase
{
    #region SceneDataMembers
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { SCENES_MEMORY_BANK, OVERRIDE_MEMORY_BANK, MINUTE_OFFSET };
    /// <summary>
    /// Sorts the scenes by time and checks their ranges before any write is queued, so bad input
    /// throws and nothing goes to the device. Each slot index starts at CLEAR_DAY and grows by
    /// OFFSET_INCREMENTER.
    /// </summary>
    public override void WriteSceneCommand(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actions = new List<Action>();

        // CRITERIA CHECK
        var readScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
        int sceneIndex = CLEAR_DAY;
        foreach (var scene in readScenes)
        {
            if (scene.Hour < HOUR_MIN || scene.Hour > HOUR_MAX)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureLocalizationHelper.DYNADIMMER_NAME_HOUR, "[0-23]"));
            if (scene.Minute < MINUTE_MIN || scene.Minute > MINUTE_MAX)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureLocalizationHelper.DYNADIMMER_NAME_MINUTE, "[0-59]"));
            if (scene.DimLevel < LEVEL_MIN || scene.DimLevel > LEVEL_MAX)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureLocalizationHelper.DYNADIMMER_DIM_LEVEL, "[0-100]"));
            // cache this variable because we have to pass it as part of the Action
            var sceneToWrite = scene; 
            // Device memory holds levels on a 150% scale. readScenes holds copies, so the caller's
            // scene objects keep their levels.
            sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * CONST_TO_150_SHIFT);
            // Each iteration copies the index because the lambda runs later. If it captured
            // sceneIndex directly, every action would see the value the loop ended on.
            var sceneIdex = sceneIndex;
            actions.Add(() => WriteScene(sceneToWrite, sceneIdex, node, maxNumberOfScenes));

            sceneIndex += OFFSET_INCREMENTER;
        }

        // Fill the remaining slots with the last scene, so if the new
        // script has less scenes than the current script the unused
        // scenes are overwritten.
        while (sceneIndex < maxNumberOfScenes)
        {
            var sceneIdex = sceneIndex;
            var sceneToWrite = readScenes.Last();
            actions.Add(() => WriteScene(sceneToWrite, sceneIdex, node, maxNumberOfScenes));
            sceneIndex += OFFSET_INCREMENTER;
        }
        QueueActions(actions, FeatureSet.DynadimLed.Scenes, WRITE_COMMAND, node);
    }

    /// <summary>
    /// Relies on the queued order. The slot at CLEAR_DAY unlocks the bank, and the slot at
    /// maxNumberOfScenes - OFFSET_INCREMENTER locks it, so writing only some slots leaves the lock
    /// state to those two calls.
    /// </summary>
    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each value is cast to a byte, so the hour, minute and scaled level must each fit in
        // 0-255.
        var message = new byte[] { (byte)scene.Hour, (byte)scene.Minute, (byte)scene.DimLevel };
        if (sceneNumber == CLEAR_DAY)
        {
            UnlockMemoryBank(SCENES_MEMORY_BANK, node);
        }
        WriteMemoryBank(SCENES_MEMORY_BANK, _sceneAddr[sceneNumber], message, node);
        if (sceneNumber == maxNumberOfScenes - OFFSET_INCREMENTER)
        {
            LockMemoryBank(SCENES_MEMORY_BANK, node);
        }
    }
    #endregion SceneDataMembers

    #region ProgramStartMode
    internal void RequestOverride(NetworkNode node)
    {
        // Clearing first means the table holds only the row that the coming read adds.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => this.ReadLedManualOverride(node), FeatureSet.DynadimLed.Override, READ_COMMAND, node);
    }

    private void ReadLedManualOverride(NetworkNode node)
    {
        ReadMemoryBank(MINUTE_OFFSET, PROGRAM_START_MODE_ADDR, 1, message => HandleReadLedManualOverride(message), node);
    }

    internal void SetOverride(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => this.WriteLedManualOverride(enabled, node), FeatureSet.DynadimLed.Override, WRITE_COMMAND, node);
    }

    private void WriteLedManualOverride(bool enabled, NetworkNode node)
    {
        // The device stores this flag inverted: 0 means enabled and 1 means disabled. The read
        // path tests for 0 to match.
        var message = new byte[] { (byte)(enabled ? (byte)0 : (byte)1) };
        UnlockMemoryBank(MINUTE_OFFSET, node);
        WriteMemoryBank(MINUTE_OFFSET, PROGRAM_START_MODE_ADDR, message, node);
        LockMemoryBank(MINUTE_OFFSET, node);
    }

    protected override void ReadPendingCommand(NetworkNode node)
    {
        ReadCommand(READ_OVERRIDE_RELAY, message => HandleCommandResponse(message, node), node);
    }

    protected override void HandleCommandResponse(CommLayerInterface.CommunicationMessage message, NetworkNode node)
    {
        // The first data byte of the READ_OVERRIDE_RELAY reply is passed on unchanged. How it is
        // read is left to HandleReadLedOverride.
        HandleReadLedOverride(message.Data[DATA_BYTE1]);
    }

    private void HandleReadLedManualOverride(CommLayerInterface.CommunicationMessage message)
    {
        HandleReadLedManualOverride(message.Data[DATA_BYTE1] == 0);
    }

    private void HandleReadLedManualOverride(bool enabled)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
    }
    #endregion ProgramStartMode

    #region Sensitivity

    protected override void ReadOverrideFlag(NetworkNode node)
    {
        // This is the same MINUTE_OFFSET byte that WriteTimeModeCommand sets.
        ReadMemoryBank(MINUTE_OFFSET, MODE_BITMASK_ADDR, 1, OnOverrideFlagRead, node);
    }

    protected override void OnOverrideFlagRead(CommLayerInterface.CommunicationMessage message)
    {
        // Only a byte equal to ENABLE counts as true. Any other value, not just DISABLE, reads as
        // false.
        HandleReadSensitivity(message.Data[DATA_BYTE1] == ENABLE);
    }
    #endregion Sensitivity

    #region MidnightLineHandlers

    protected override void WriteMidnightLineCommand(int midnightLine, NetworkNode node)
    {
        // The value is stored big-endian. For example, 300 (0x012C) gives highByte 0x01 and
        // lowByte 0x2C, so the message is {0x01, 0x2C}.
        var lowByte = (byte)midnightLine;
        var highByte = (byte)((midnightLine >> 8) & 0xFF);
        var message = new byte[] { highByte, lowByte };
        UnlockMemoryBank(OVERRIDE_MEMORY_BANK, node);
        WriteMemoryBank(OVERRIDE_MEMORY_BANK, MIDNIGHT_LINE_ADDR, message, node);
        LockMemoryBank(OVERRIDE_MEMORY_BANK, node);
    }

    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank(OVERRIDE_MEMORY_BANK, MIDNIGHT_LINE_ADDR, READ_WORD, OnMidnightLineRead, node);
    }

    protected override void OnMidnightLineRead(CommLayerInterface.CommunicationMessage message)
    {
        // The bytes are swapped into the low-first order that BitConverter expects on a
        // little-endian host, so {0x01, 0x2C} reads back as 300. Because ToInt16 is signed, stored
        // values above 0x7FFF come back negative.
        var tempArray = new byte [2];
        tempArray[1] = message.Data[DATA_BYTE1];
        tempArray[0] = message.Data[DATA_BYTE2];
        HandleReadMidnightLine(BitConverter.ToInt16(tempArray, 0));
    }

    #endregion MidnightLineHandlers

    #region TimeModeHandlers

    protected override void WriteTimeModeCommand(bool timeBased, NetworkNode node)
    {
        // This byte shares its address with the flag that ReadOverrideFlag reads.
        var message = new[] { (byte)(timeBased ? ENABLE : DISABLE) };
        UnlockMemoryBank(MINUTE_OFFSET, node);
        WriteMemoryBank(MINUTE_OFFSET, MODE_BITMASK_ADDR, message, node);
        LockMemoryBank(MINUTE_OFFSET, node);
    }
    #endregion TimeModeHandlers

    #region ReadSceneCommand

    /// <summary>
    /// Runs once per slot reply. Fade is not stored on the device, so every parsed scene gets a
    /// fade of 0.
    /// </summary>
    protected override void ParseScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // convert to 100% because the data is stored in 150%
        int dimLevel = (int)Math.Round(message.Data[CUVORD_BYTE3] / CONST_TO_150_SHIFT);

        int hourStored = message.Data[DATA_BYTE1];
        int minuteStored = message.Data[DATA_BYTE2];
        if (_numberOfScenesRead == CLEAR_DAY)
        {
            _scenes.Add(new DynadimScriptScene(0, dimLevel, hourStored, minuteStored));
        }
        else
        {
            var sceneToAdd = new DynadimScriptScene(0, dimLevel, hourStored, minuteStored);
            // A scene is added only when it differs from the last one kept. This folds the padding
            // slots written by WriteSceneCommand, but it also merges any adjacent identical scenes
            // the user entered. The comparison needs _scenes to be non-empty, which the CLEAR_DAY
            // branch guarantees by running first.
            if (!_scenes[_scenes.Count - OFFSET_INCREMENTER].Equals(sceneToAdd))
            {
                _scenes.Add(sceneToAdd);
            }
        }
        ++_numberOfScenesRead;
        // The list is handed on only after replies for every slot have arrived. A missing reply
        // means HandleReadScene is never called.
        if (_numberOfScenesRead == maxNumberOfScenes)
        {
            HandleReadScene(_scenes, true);
        }
    }
    #endregion ReadSceneCommand

    #region PostReadOperations

    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // The counter and list are reset before any read goes out, so replies from an earlier read
        // cannot mix into this one.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();
        // All reads are issued at once and replies carry no slot check in ParseScenes, so scenes
        // are appended in the order the replies arrive.
        for (int sceneIndex = 0; sceneIndex < maxNumberOfScenes; ++sceneIndex)
        {
            ReadMemoryBank(SCENES_MEMORY_BANK, _sceneAddr[sceneIndex], SCENE_DATA_SIZE, message => ParseScenes(message, maxNumberOfScenes), node);
        }
    }

    #endregion PostReadOperations
}
