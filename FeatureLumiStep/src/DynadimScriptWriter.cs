/*
 * Reads and writes a LumiStep dimming script on a node's Mesh memory bank through queued
 * memory-bank commands. Writing first checks every scene returned by CreateScriptList, then queues
 * an override write, a time-based write, a zeroed midnight line and one write per scene in time
 * order. Reading resets the shared Scenes, RecordIndex, RecordCount and IsEnabled state and reads
 * a scene count. It then queues three flag reads and one read per record, and each flag read can
 * only clear IsEnabled. When the last record arrives, the collected scenes and the flag are passed
 * to br.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using FeatureLumiStep.Properties;
using NetworkLayout;
using Utility;
using Utility.Enums;
using static FeatureGenerics.FeatureGenericStrings;
using static FeatureGenerics.FeatureGenericStrings.DynadimCSS;

internal class DynadimScriptWriter : CommandLayerBase
{
    internal DynadimScriptWriter(ICommunicationManager commManager) : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    /// Filled by ReceiveSceneRecord during a read and emptied by LoadScriptScenes before each new
    /// read.
    /// </summary>
    protected List<DynadimScriptScene> Scenes { get; set; }
    /// <summary>
    /// RecordCount comes from the count byte, and RecordIndex counts the records received so far,
    /// so the last record can be detected when the two are equal.
    /// </summary>
    protected int RecordCount { get; set; }
    protected int RecordIndex { get; set; }
    /// <summary>
    /// Starts as true on each load, and the three Apply flag handlers can only AND it down to
    /// false.
    /// </summary>
    protected bool IsEnabled { get; set; }

    public override List<ushort> UsedMemoryBanks()
    {
        // Only the Mesh bank is reported, since every read and write below targets it.
        return new List<ushort> { (ushort)DeviceMemoryBankEnum.Mesh };
    }

    protected override void ReadScriptStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.DimDisplayED,
            (byte)1, ApplyScriptStatus, node);
    }

    protected override void LoadScriptScenes(NetworkNode node)
    {
        // RecordIndex must restart at 0 for the RecordIndex == RecordCount check to match the last
        // record of this read rather than a previous one.
        RecordIndex = 0;
        RecordCount = 0;
        IsEnabled = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void DoSetScriptableFunction(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var actionQueue = new List<Action>();

        var scenesList = CreateScriptList(dimPeriod, dimLevel);

        // Every scene is checked before any action is queued, so a single out-of-range scene
        // throws and nothing is written to the node.
        foreach (var scene in scenesList)
        {
            //Ensure that the values of the scene are sane values. 
            if (scene.Fade != 0)
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange,
                    DeviceGenerics.FeatureTitles_SceneFade, scene.Fade));

            if (scene.DimLevel > FeatureConstants.MaximumDimLevel || scene.DimLevel < 0)
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange,
                    DeviceGenerics.FeatureTitles_SceneDimLevel, scene.DimLevel));

            // The hour must equal one of the three hour constants; any other hour is rejected.
            if (scene.Hour != FeatureConstants.MinimumHourValue && scene.Hour != FeatureConstants.MidnightHourValue
                && scene.Hour != FeatureConstants.MaximumHourValue)
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange,
                    DeviceGenerics.FeatureTitles_SceneHour, scene.Hour));
            if (scene.Minute != 0)
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange,
                    DeviceGenerics.FeatureTitles_SceneMinute, scene.Minute));
        }

        // These three writes are queued ahead of the scenes, so override, time-based mode and
        // midnight line are set before any scene entry is written.
        actionQueue.Add(() => WriteOverride(false, node));
        actionQueue.Add(() => WriteTimeBased(false, node));
        actionQueue.Add(() => WriteMidnightLine(0, node));

        scenesList = scenesList.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList(); // download the scenes by chronological order

        for (var j = 0; j < scenesList.Count; j++)
        {
            // The lambdas run later, and a for loop shares one j across iterations, so capturing j
            // directly would see scenesList.Count and index past the end; tempj fixes each index.
            var tempj = j;
            actionQueue.Add(() => WriteScene(scenesList[tempj], tempj, node));
        }

        base.QueueActions(actionQueue, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
    }

    protected override void WriteScriptEnabled(bool enabled, NetworkNode node)
    {
        var enableValue = (byte)(enabled ? 1 : 0);

        var messageData = new byte[2];
        messageData[0] = enableValue;
        messageData[1] = (byte)FeatureCommands.DynadimDisabled;
        WriteCommandEntry((ushort)DeviceMemoryBankEnum.Mesh, (byte)1, messageData, node, true);
    }

    protected void ApplyEnabledBits(CommunicationMessage message)
    {
        // Builds a big-endian 16-bit value from two bytes, for example {0, 1} gives 1 and clears
        // IsEnabled; only {0, 0} leaves it unchanged.
        IsEnabled &= (message.Data[0] << 8 | message.Data[1]) == 0;
    }

    protected void ApplyOverrideFlag(CommunicationMessage message)
    {
        // A nonzero first byte clears IsEnabled; zero leaves it as it was.
        var value = Convert.ToBoolean(message.Data[0]);
        IsEnabled &= !value;
    }

    protected void ApplyEnabledBoolFlag(CommunicationMessage message)
    {
        // A zero first byte clears IsEnabled; a nonzero byte leaves it as it was.
        var disabled = !Convert.ToBoolean(message.Data[0]);
        IsEnabled &= !disabled;
    }

    //------- Command Themes -------
    private void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        var message = new byte[15];

        message[3] = (byte)(scene.Minute & 0xFF);
        // The scaled level is split across bytes 2 (high) and 7 (low); for example, a product of
        // 300 gives byte 2 = 1 and byte 7 = 44.
        message[2] = (byte)(scene.DimLevel * LumiStepConstants.DIM_LEVEL_MULTIPLIER >> 8 & 0xFF);
        message[7] = (byte)(scene.DimLevel * LumiStepConstants.DIM_LEVEL_MULTIPLIER & 0xFF);
        // Fade goes big-endian into bytes 0 and 1; after validation it is always 0.
        message[0] = (byte)(scene.Fade >> 8 & 0xFF);
        message[1] = (byte)(scene.Fade & 0xFF);
        message[14] = (byte)(scene.Hour & 0xFF);

        //This value indicates the memory entry number of the dimming scene to
        //be set. For example, setting memory entry number 1 sets the first dimming scene.
        message[4] = (byte)((sceneNumber & 0xFF));

        WriteCommandEntry(
            (ushort)DeviceMemoryBankEnum.Mesh,
            (byte)MeshSubBank.DimDisplayWriteScriptsED,
            message,
            node,
            true);
    }

    private void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        byte messagePart2;
        byte[] message;

        // The value is sent high byte first, for example 300 gives {1, 44}; 0 gives {0, 0}.
        var messagePart1 = (byte)((midnightLine >> 8) & 0xFF);

        if (midnightLine == 0)
            messagePart2 = 0;
        else
            messagePart2 = (byte)midnightLine;

        message = new byte[2];
        message[0] = messagePart1;
        message[1] = messagePart2;

        WriteCommandEntry((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.DimDisplayCommandsED, message, node, true);
    }

    //Enabling Time base LumiStep
    private void WriteTimeBased(bool timeBased, NetworkNode node)
    {
        var messageData = new byte[1];

        // When timeBased is false, the byte keeps its default of 0.
        if (timeBased)
            messageData[0] = 1;

        var message = messageData;
        WriteCommandEntry((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.Command, message, node, true);
    }

    //Over riding Time base LumiStep
    private void WriteOverride(bool overrideEnabled, NetworkNode node)
    {
        var messageData = new byte[1];
        // The byte is inverted, so passing false writes 1 and passing true writes 0.
        messageData[0] = (byte)(overrideEnabled ? 0 : 1);

        var message = messageData;
        WriteCommandEntry((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.Command, message, node, true);
    }

    //------- Read Themes -------
    private void ReadEnabledStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.Command, (byte)(1),
            ApplyEnabledBoolFlag, node);
    }

    private void ReadOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceMemoryBankEnum.Mesh, (byte)MeshSubBank.Command, (byte)(1),
            ApplyOverrideFlag, node);
    }

    private void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)DeviceMemoryBankEnum.Mesh,
            (byte)3, (byte)2, ApplyEnabledBits, node);
    }

    private void ApplyScriptStatus(CommunicationMessage message)
    {
        // Reports true when the single status byte is nonzero.
        br((((message.Data[0]) & 0xFF) > 0));
    }

    private void ReceiveSceneCount(CommunicationMessage message, NetworkNode node)
    {
        RecordCount = message.Data[0];

        // Only a count of exactly 2 continues; any other count returns with nothing queued, so no
        // records are read and br is not reached from here.
        if (message.Data[0] != 2)
            return;

        var actionQueue = new List<Action>();
        // The flag reads go before the record reads because IsEnabled is handed on when the last
        // record arrives.
        actionQueue.Add(() => ReadEnabledStatus(node));
        actionQueue.Add(() => ReadOverride(node));
        actionQueue.Add(() => ReadEnabledFlag(node));

        for (var i = 0; i < RecordCount; i++)
        {
            actionQueue.Add(() => ReadSceneRecord(node));
        }

        QueueActionsToExistingSubQueue(actionQueue, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    private void ReceiveSceneRecord(CommunicationMessage message)
    {
        int temperature, timerLength, fadeSetting, minutes, hour;

        // The index is advanced before parsing, so the record that makes it equal RecordCount
        // triggers the final report below.
        var numScenesRead = RecordIndex;
        RecordIndex = numScenesRead + 1;

        timerLength = message.Data[0];
        temperature = message.Data[1];
        fadeSetting = message.Data[2];
        // Minutes come from bytes 7 (high) and 3 (low) divided by the multiplier; for example,
        // bytes 1 and 44 give 300 before the division.
        minutes = ((message.Data[7] << 8) + message.Data[3]) / LumiStepConstants.DIM_LEVEL_MULTIPLIER;
        hour = (message.Data[14] << 8) + message.Data[4];

        // A record whose temperature or fade reads as the empty-bank value is skipped, but it
        // still counts toward RecordIndex.
        if (temperature != FeatureConstants.EmptyBankValue && fadeSetting != FeatureConstants.EmptyBankValue)
        {
            Scenes.Add(new DynadimScriptScene(hour, minutes, temperature, fadeSetting, timerLength));
        }

        if (RecordIndex == RecordCount) br(Scenes, IsEnabled);
    }

    private void ReadSceneRecord(NetworkNode node)
    {
        // Reads 15 bytes from sub bank 8, matching the 15 indexes used by ReceiveSceneRecord.
        ReadMemoryBank((ushort)DeviceMemoryBankEnum.Mesh, (byte)8,
           (byte)0x0F, ReceiveSceneRecord, node);
    }

    private void ReadSceneCount(NetworkNode node)
    {
        // The lambda keeps node, so that ReceiveSceneCount can queue the follow-up reads for the
        // same node.
        ReadMemoryBank((ushort) DeviceMemoryBankEnum.Mesh, (byte) 15,
            (byte) 1, message => { ReceiveSceneCount(message, node); }, node);
    }
}
