/*
 * Reads and writes a dimmer node's time-of-day scenes, its midnight value and its override
 * settings through three memory banks. Scene writes are validated, sorted by time, scaled and
 * queued as actions; each slot takes a 3-byte record of hour, minute and scaled dim level, with
 * the scene bank unlocked before slot 0 and locked after the last slot. Reads are asynchronous:
 * each reply goes to a handler that decodes the bytes and reports through the base class's
 * completion methods. Scene replies build up in _scenes until maxNumberOfScenes replies have
 * arrived, and override state is cached as rows in the FeatureData table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal partial class DynadimSceneFeature : DynadimFeatureBase
{
    /// <summary>
    /// Bank numbers, byte addresses, the status command and the dim scale all come from
    /// ConstantTable and are fixed for the life of the process.
    /// </summary>
    private static readonly ushort SceneMemoryBank = (ushort)ConstantTable.ug(92);
    private static readonly ushort MidnightMemoryBank = (ushort)ConstantTable.ug(93);
    private static readonly ushort OverrideMemoryBank = (ushort)ConstantTable.ug(94);
    private static readonly byte MidnightAddress = (byte)ConstantTable.ug(25);
    private static readonly byte OverrideFlagAddress = (byte)ConstantTable.ug(47);
    private static readonly byte OverrideStateAddress = (byte)ConstantTable.ug(22);
    private static readonly int StatusCommand = ConstantTable.ug(95);
    private static readonly double DimLevelScale = ConstantTable.aaw(1);

    /// <summary>
    /// Lists the three banks this feature reads and writes.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            SceneMemoryBank, MidnightMemoryBank, OverrideMemoryBank
        };
    }

    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        var readWaitingActions = new List<Action>();
        // Slots are filled in chronological order, so the index given below is the scene's place
        // in the day, not its place in the caller's list.
        var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        var sceneIndex = 0;
        var scaledScenes = new List<DynadimScriptScene>();
        foreach (var sceneToWrite in orderedScenes)
        {
            // Validation runs before any action is queued, so one bad scene throws and nothing is
            // written.
            if (sceneToWrite.Hour < 0 || sceneToWrite.Hour > 23)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.Script_HourStringName, FeatureDynadimmerStrings.Script_HourValidRange));

            if (sceneToWrite.Minute < 0 || sceneToWrite.Minute > 59) // Use 59 since 60=new hour
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.Script_MinuteStringName, FeatureDynadimmerStrings.Script_MinuteValidRange));

            if (sceneToWrite.DimLevel < 0 || sceneToWrite.DimLevel > 100)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureDynadimmerStrings.Script_DimLevelStringName, FeatureDynadimmerStrings.Script_DimLevelValidRange));

            // Scaling is applied to a copy so the caller's scene objects keep their dim levels.
            var scaledScene = new DynadimScriptScene(0, (int)Math.Round(sceneToWrite.DimLevel * DimLevelScale), sceneToWrite.Hour, sceneToWrite.Minute);
            scaledScenes.Add(scaledScene);
            {
                // Copies made per iteration so each queued lambda keeps its own scene and index;
                // capturing sceneIndex directly would give every action its final value.
                var sceneToWrite1 = scaledScene;
                var sceneIndex1 = sceneIndex;
                readWaitingActions.Add(() => WriteSceneData(sceneToWrite1, sceneIndex1, node, maxNumberOfScenes));
            }

            sceneIndex += 1;
        }

        // Unused slots are padded with the latest scene; for 3 scenes and 5 slots, slots 3 and 4
        // both repeat the scene at slot 2.
        while (sceneIndex < maxNumberOfScenes)
        {
            // If scenes is empty and maxNumberOfScenes is positive, Last() throws
            // InvalidOperationException.
            var sceneToWrite = scaledScenes.Last(); // Remaining scenes are all written as the last scene of the 24 hour day chronologically
            {
                var sceneIndex1 = sceneIndex;
                readWaitingActions.Add(() => WriteSceneData(sceneToWrite, sceneIndex1, node, maxNumberOfScenes));
            }
            sceneIndex += 1;
        }

        // The actions run in list order, which is slot order, so the unlock at slot 0 comes first
        // and the lock at the final slot comes last.
        QueueActions(readWaitingActions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.WriteNotStarted, node);
    }

    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var dataToWrite = new byte[3]; // First byte is hour, Second byte is minute, Third byte is dim level
        // Each value is cast to a byte, so values above 255 keep only their low 8 bits.
        dataToWrite[0] = (byte)scene.Hour;
        dataToWrite[1] = (byte)scene.Minute;
        dataToWrite[2] = (byte)scene.DimLevel;

        if (sceneNumber == 0) // This is the first scene, need to unlock before writing
        {
            UnlockMemoryBank(SceneMemoryBank, node);
        }
        WriteMemoryBank(SceneMemoryBank, _sceneAddr[sceneNumber], dataToWrite, node);

        if (sceneNumber == maxNumberOfScenes - 1) // This is the final scene, last thing we write to memory, need to lock afterwards
        {
            LockMemoryBank(SceneMemoryBank, node);
        }
    }

    internal void RefreshOverride(NetworkNode node)
    {
        // Clear to refresh from device next time we need to read
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        // The read is queued instead of run now, so the table stays empty until OnOverrideBankRead
        // adds the device's value.
        QueueAction(() => ReadOverrideBank(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.ReadNotStarted, node);
    }

    internal void QueueOverrideWrite(bool enabled, NetworkNode node)
    {
        // Clear to refresh from device next time we need to read
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteOverrideBank(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.WriteNotStarted, node);
    }

    protected override void ReadStatusCommand(NetworkNode node)
    {
        // The reply comes back asynchronously, so the node is captured for HandleFlagReply.
        ReadCommand(StatusCommand, message => HandleFlagReply(message, node), node);
    }

    protected override void ReadMidnightBank(NetworkNode node)
    {
        // Reads the two bytes of the midnight value, which HandleMidpointReply reassembles.
        ReadMemoryBank(MidnightMemoryBank, MidnightAddress, 2, HandleMidpointReply, node);
    }

    protected override void ReadOverrideFlag(NetworkNode node)
    {
        ReadMemoryBank(OverrideMemoryBank, OverrideFlagAddress, 1, HandleOverrideFlagReply, node);
    }

    protected override void ReadSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        // The counter and list are reset before any read goes out, because each reply adds to them
        // and completion is found by counting.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();

        Action<CommunicationMessage> onSceneRead = message => HandleSceneReply(message, maxNumberOfScenes);
        for (var sceneIndex = 0; sceneIndex < maxNumberOfScenes; sceneIndex += 1)
        {
            // All slot reads share one handler, and the replies are assumed to arrive in slot
            // order so that duplicate collapsing sees neighbours.
            ReadMemoryBank(SceneMemoryBank, _sceneAddr[sceneIndex], 3, onSceneRead, node);
        }
    }

    protected override void WriteMidnightBank(int midnightLine, NetworkNode node)
    {
        // Stored high byte first; for example 300 (0x012C) is written as {0x01, 0x2C}.
        var highByte = (byte)(midnightLine >> 8 & 0xFF);
        var lowByte = (byte)midnightLine;
        var midnightData = new byte[2] { highByte, lowByte };

        UnlockMemoryBank(MidnightMemoryBank, node);

        WriteMemoryBank(MidnightMemoryBank, MidnightAddress, midnightData, node);

        LockMemoryBank(MidnightMemoryBank, node);
    }

    protected override void WriteOverrideFlag(bool timeBased, NetworkNode node)
    {
        // Stores 1 for time-based and 0 otherwise; HandleOverrideFlagReply reads back only 1 as
        // true.
        var setMode = new byte[1] { (byte)(timeBased ? 1 : 0) };

        UnlockMemoryBank(OverrideMemoryBank, node);

        WriteMemoryBank(OverrideMemoryBank, OverrideFlagAddress, setMode, node);

        LockMemoryBank(OverrideMemoryBank, node);
    }

    protected override void HandleFlagReply(CommunicationMessage message, NetworkNode node)
    {
        // Passes the first reply byte on as an int.
        OnReadStatusComplete((int)message.Data[0]);
    }

    protected override void HandleMidpointReply(CommunicationMessage message)
    {
        // Bytes are swapped because BitConverter reads little-endian on common platforms; {0x01,
        // 0x2C} becomes {0x2C, 0x01} and decodes to 300. Values above 32767 come back negative
        // through Int16.
        var midpointData = new byte[2] { message.Data[1], message.Data[0] };

        OnReadMidnightComplete(BitConverter.ToInt16(midpointData, 0));
    }

    protected override void HandleOverrideFlagReply(CommunicationMessage message)
    {
        OnReadOverrideFlagComplete(message.Data[0] == 1);
    }

    protected override void HandleSceneReply(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Divides by the same scale used on write, so a stored level maps back to its percentage,
        // give or take rounding.
        var dim = (int)Math.Round(message.Data[2] / DimLevelScale);
        var hour = message.Data[0];
        var minute = message.Data[1];

        var scene = new DynadimScriptScene(0, dim, hour, minute);

        // It is possible to have duplicate scenes with the same time and dim level values.
        // Consecutive duplicates are only added to the list once.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add((DynadimScriptScene)scene);
        }
        else
        {
            var sceneToAdd = (DynadimScriptScene)scene;

            // This also collapses the padding slots, so 3 scenes padded to 5 read back as 3, but
            // equal neighbours that were written on purpose also come back as one.
            if (!_scenes.Last().Equals(sceneToAdd))
            {
                _scenes.Add(sceneToAdd);
            }
        }

        _numberOfScenesRead++;

        // Completion fires only when the count reaches maxNumberOfScenes, so with a maximum of 0
        // nothing is read and completion is not reported.
        if (_numberOfScenesRead == maxNumberOfScenes)
        {
            OnReadScenesComplete(_scenes, true);
        }
    }

    private void ReadOverrideBank(NetworkNode node)
    {
        ReadMemoryBank(OverrideMemoryBank, OverrideStateAddress, 1, OnOverrideBankRead, node);
    }

    private void WriteOverrideBank(bool enabled, NetworkNode node)
    {
        var setEnable = new byte[1]; // 1 byte array containing boolean value
        // The enabled value is stored inverted, 0 for enabled and 1 for disabled, and
        // OnOverrideBankRead undoes this.
        setEnable[0] = (byte)(enabled ? 0 : 1);

        UnlockMemoryBank(OverrideMemoryBank, node);

        WriteMemoryBank(OverrideMemoryBank, OverrideStateAddress, setEnable, node);

        LockMemoryBank(OverrideMemoryBank, node);
    }

    private void OnOverrideBankRead(CommunicationMessage message)
    {
        // A stored 0 means enabled, which matches the inversion in WriteOverrideBank.
        AddOverrideRow(message.Data[0] == 0);
    }

    private void AddOverrideRow(bool enabled)
    {
        // Each read adds one row holding a single boolean; RefreshOverride and QueueOverrideWrite
        // clear the table first, so it normally holds the latest value.
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[] { enabled });
    }
}
