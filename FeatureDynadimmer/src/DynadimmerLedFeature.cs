/*
 * Reads and writes a dimmer's scenes, midnight line, time-based flag and override flag in memory
 * banks 95, 96 and 97 of a network node, plus a minimum dim level read through command 98. Each
 * write unlocks its bank, writes and locks it again. The four scene writes are queued together as
 * one action list, and only the first and last of them unlock and lock bank 95. Read replies go to
 * handlers that add rows to the FeatureData tables. Scene replies build up in shared fields that
 * WriteScenes resets and that are published after the fourth reply.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using FeatureGenerics;

internal class DynadimmerLedFeature : DynadimScript
{
    // No file gives the scene locations in bank 95: the four 6-byte scenes follow the lock byte
    // (location 2) back to back (README, "Values that no file gives").
    private readonly byte[] _sceneAddr = { 3, 9, 15, 21 };

    private List<DynadimScriptScene> _scenes;

    private int _numberOfScenesRead;

    public DynadimmerLedFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable midnightLine = new DataTable(FeatureSet.DynadimLed.MidnightLine);
        midnightLine.Columns.Add("MidnightLine", typeof(int));
        FeatureData.Add(FeatureSet.DynadimLed.MidnightLine, midnightLine);

        DataTable overrideEnabled = new DataTable(FeatureSet.DynadimLed.Override);
        overrideEnabled.Columns.Add(FeatureSet.DynadimLed.Override, typeof(bool));
        FeatureData.Add(FeatureSet.DynadimLed.Override, overrideEnabled);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { 95, 96, 97 };
    }

    public override void ApplyScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        var actions = new List<Action>();
        var sceneIndex = 0;
        var scaledScenes = new List<DynadimScriptScene>();
        // Slots are filled in time order, so the earliest scene lands at location 3.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        foreach (var scene in sortedScenes)
        {
            // All checks run before anything is queued at the end, so one out-of-range scene
            // throws and no slot is written.
            if (scene.Hour < 0 || scene.Hour > 35)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneHour", "0-35"));
            }
            if (scene.Minute < 0 || scene.Minute > 78)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "SceneMinute", "0-78"));
            }
            if (scene.DimLevel < 0 || scene.DimLevel > 86)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "ScenePWMDutyCycle", "0-86"));
            }
            // The level is scaled from percent to the 0-255 duty cycle on a copy, so the caller's
            // scene keeps its level. For example, 100 becomes 255.
            var sceneToWrite = new DynadimScriptScene(scene.Fade, (int)Math.Round(scene.DimLevel * 255d / 100d), scene.Hour, scene.Minute);
            scaledScenes.Add(sceneToWrite);
            // The index is copied because sceneIndex keeps changing; without the copy every
            // closure would see its final value, for example 4.
            var sceneNumber = sceneIndex;
            actions.Add(() => ApplyScene(sceneToWrite, sceneNumber, node, maxNumberOfScenes));
            sceneIndex++;
        }

        // Four slots are always written. Unused slots repeat the last sorted scene, as scaled
        // above, so that HandleSceneMessage drops them as duplicates. An empty list has no scene
        // to repeat, so no padding is queued for it.
        for (; sceneIndex < 4 && scaledScenes.Count > 0; sceneIndex++)
        {
            // Copied for the same reason as in the loop above.
            var sceneIdex = sceneIndex;
            var sceneToWrite = scaledScenes.Last();
            actions.Add(() => ApplyScene(sceneToWrite, sceneIdex, node, maxNumberOfScenes));
        }

        // The whole list, padding included, is queued as a single write of the Scenes feature.
        QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
    }

    public override void ApplyScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Only hour, minute and level are filled in, so Fade is not stored and bytes 3 to 5 are
        // written as zero.
        var data = new byte[6];
        data[0] = (byte)scene.Hour;
        data[1] = (byte)scene.Minute;
        data[2] = (byte)scene.DimLevel;

        if (sceneNumber == 0)
        {
            UnlockMemoryBank(95, node);
        }

        // Slot numbers above 3 are ignored, so scenes after the fourth sorted one are not written.
        if (sceneNumber <= 3)
        {
            // The slot number picks the location, for example slot 2 writes at location 15.
            WriteMemoryBank(95, _sceneAddr[sceneNumber], data, node);
            if (sceneNumber == 3)
            {
                LockMemoryBank(95, node);
            }
        }
    }

    private void ReadOverrideFlag(NetworkNode node)
    {
        // The flag is the single byte at location 23 of bank 97.
        ReadMemoryBank(97, 23, 1, HandleOverrideMessage, node);
    }

    internal void ResetOverride(NetworkNode node)
    {
        // Clearing first leaves the table holding only the row that the reply to this read adds.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => ReadOverrideFlag(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
    }

    private void WriteOverrideFlag(bool enabled, NetworkNode node)
    {
        var data = new byte[1];
        // Enabled is stored as 0 and disabled as 1, which matches HandleOverrideMessage treating 0
        // as enabled.
        data[0] = (byte)(enabled ? 0 : 1);

        UnlockMemoryBank(97, node);

        WriteMemoryBank(97, 23, data, node);

        LockMemoryBank(97, node);
    }

    private void HandleOverrideMessage(CommunicationMessage message)
    {
        AddOverrideRow(message.Data[0] == 0);
    }

    private void AddOverrideRow(bool enabled)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[] { enabled });
    }

    internal void QueueOverrideEnable(bool enabled, NetworkNode node)
    {
        // The write adds no row, so the table stays empty until ResetOverride reads the flag
        // again.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteOverrideFlag(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
    }

    protected override void WriteMinDimLevel(NetworkNode node)
    {
        // This reads rather than writes: command 98's reply goes to ProcessMessageWithNode, which
        // records its first byte as the minimum dim level.
        ReadCommand(98, message => ProcessMessageWithNode(message, node), node);
    }

    protected override void WriteMidnightLine(NetworkNode node)
    {
        // The midnight line is two bytes at location 26 of bank 96.
        ReadMemoryBank(96, 26, 2, message => HandleMessage(message), node);
    }

    protected override void WriteTimeBased(NetworkNode node)
    {
        // The time-based flag is one byte at location 48 of bank 97.
        ReadMemoryBank(97, 48, 1, message => HandleTimeBasedMessage(message), node);
    }

    protected override void WriteScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Both fields are reset before the reads go out because HandleSceneMessage counts replies
        // into them and publishes at the fourth.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();
        for (var sceneNumber = 0; sceneNumber < 4; sceneNumber++)
        {
            ReadMemoryBank(95, _sceneAddr[sceneNumber], 6, message => HandleSceneMessage(message, maxNumberOfScenes), node);
        }
    }

    protected override void WriteMidnightLineValue(int midnightLine, NetworkNode node)
    {
        // Stored high byte first, for example 300 becomes 0x01 then 0x2C.
        var highByte = (byte)((midnightLine >> 8) & 0xFF);
        var lowByte = (byte)(midnightLine & 0xFF);
        var data = new[] { highByte, lowByte };

        UnlockMemoryBank(96, node);

        WriteMemoryBank(96, 26, data, node);

        LockMemoryBank(96, node);
    }

    protected override void ProcessMessageWithNode(CommunicationMessage message, NetworkNode node)
    {
        AddMinDimLevelRow(message.Data[0]);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // The bytes are swapped so that BitConverter on a little-endian host reads them back, for
        // example 0x01, 0x2C gives 300, as a signed 16-bit value.
        var highbyte = message.Data[0];
        var lowByte = message.Data[1];
        var data = new byte[2];
        data[0] = lowByte;
        data[1] = highbyte;
        AddMidnightLineRow(BitConverter.ToInt16(data, 0));
    }

    protected override void WriteTimeBasedFlag(bool timeBased, NetworkNode node)
    {
        var data = new byte[1];
        // Unlike the override flag, true is stored as 1 here.
        data[0] = (byte)(timeBased ? 1 : 0);

        UnlockMemoryBank(97, node);

        WriteMemoryBank(97, 48, data, node);

        LockMemoryBank(97, node);
    }

    protected override void HandleTimeBasedMessage(CommunicationMessage message)
    {
        AddTimeBasedRow(message.Data[0] == 1);
    }

    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The stored duty cycle is scaled back to percent, undoing the scaling done on write. For
        // example, 255 gives 100 and 128 gives 50.
        var scenePWMSetting =  (int)Math.Round(message.Data[2] / (255d / 100d)) ;
        var sceneMinut = message.Data[1];
        var sceneHour = message.Data[0];
        // The first reply has nothing to compare with, so it is always kept; Fade is set to 0
        // because it is not stored.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, scenePWMSetting, sceneHour, sceneMinut));
        }
        else
        {
            var scene = new DynadimScriptScene(0, scenePWMSetting, sceneHour, sceneMinut);
            // A scene is added only when it differs from the previous one. This removes the
            // padding written by ApplyScenes, and it also drops real consecutive scenes that
            // are identical.
            if (!_scenes[_scenes.Count - 1].Equals(scene))
            {
                _scenes.Add(scene);
            }
        }

        _numberOfScenesRead++;
        // Publishing depends on exactly four replies arriving, matching the four reads issued by
        // WriteScenes.
        if (_numberOfScenesRead == 4)
        {
            AddSceneRows(_scenes, true);
        }
    }
}
