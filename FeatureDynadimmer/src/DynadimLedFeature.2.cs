/*
 * Maps scene schedules, a midnight line, a time-based flag and an override flag onto three device
 * memory banks of a network node. Reads go through ReadMemoryBank with a callback, and each reply
 * is parsed into values or table rows. Writes unlock a bank, write bytes and lock it again. Scene
 * reads collect replies into the shared _scenes list and count them in _numberOfScenesRead, so
 * ReadScenes must reset both before the replies arrive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using FeatureDynadimmer;
using static FeatureGenerics.FeatureGenericStrings;

internal class DynadimLedFeature : FeatureBase
{
    /// <summary>
    /// Lists the three banks this feature touches; scenes, the midnight line and the flags each use
    /// one of these banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantLookup.vc(95), (ushort)ConstantLookup.vc(96), (ushort)ConstantLookup.vc(97) };
    }

    #region Read Functions
    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(96), (byte)ConstantLookup.vc(26), (byte)2, OnMidnightLineReceived, node);
    }

    protected override void ReadTimeBasedFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(48), (byte)1, OnTimeBasedFlagReceived, node);
    }

    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Resets the shared counter and list that OnSceneReceived fills as replies come back.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();

        // Issues one read per scene slot, each at its own address taken from _sceneAddr.
        for (var sceneIndex = 0; sceneIndex < ConstantLookup.vc(4); sceneIndex++)
        {
            ReadMemoryBank((ushort)ConstantLookup.vc(95), _sceneAddr[sceneIndex], (byte)ConstantLookup.vc(6),
                message => OnSceneReceived(message, maxNumberOfScenes), node);
        }
    }

    private void ReadOverrideFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(23), (byte)1, OnOverrideReceived, node);
    }

    #endregion read functions
    #region Write Functions

    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node,
        int maxNumberOfScenes)
    {
        var actions = new List<System.Action>();
        // Sorts by time and works on new scene objects, so the caller's list is not reordered or
        // scaled.
        var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
        var sceneNumber = 0;

        foreach (var scene in orderedScenes)
        {
            // Any value out of range throws before the queue call at the end, so no scene of the
            // batch gets queued.
            if (scene.Hour < 0 || scene.Hour > ConstantLookup.vc(35))
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, ResourceStrings.uz(28686), ResourceStrings.uz(28675)));

            if (scene.Minute < 0 || scene.Minute > ConstantLookup.vc(78))
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, ResourceStrings.uz(28696), ResourceStrings.uz(28703)));

            if (scene.DimLevel < 0 || scene.DimLevel > ConstantLookup.vc(86))
                throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, ResourceStrings.uz(28692), ResourceStrings.uz(28781)));

            // Scales the dim level by the same factor that OnSceneReceived divides by on read, so
            // the two stay symmetric.
            var dimmingLevel100 = (int)Math.Round(scene.DimLevel * ConstantLookup.abu(1));

            var sceneToWrite = scene;
            var sceneToWrite1 = sceneToWrite;
            sceneToWrite1.DimLevel = dimmingLevel100;

            // Copies the loop counter into a local so each queued lambda keeps its own slot index.
            var sceneIndex = sceneNumber;
            actions.Add(() => id(sceneToWrite1, sceneIndex, node, maxNumberOfScenes));
            sceneNumber++;
        }

        // Fills the remaining slots by repeating the last ordered scene; OnSceneReceived drops
        // such consecutive repeats when reading back.
        while (sceneNumber < ConstantLookup.vc(4))
        {
            var sceneToWrite2 = orderedScenes.Last();
            var sceneIdex = sceneNumber;
            actions.Add(() => id(sceneToWrite2, sceneIdex, node, maxNumberOfScenes));
            sceneNumber++;
        }

        QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.WriteOnly, node);
    }

    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Packs one scene as hour, minute and dim level in the first three bytes; any further
        // bytes stay zero.
        var writeArray = new byte[ConstantLookup.vc(6)];
        writeArray[0] = (byte)scene.Hour;
        writeArray[1] = (byte)scene.Minute;
        writeArray[2] = (byte)scene.DimLevel;

        // The first slot unlocks the scene bank and the slot compared at the end locks it, so
        // scenes are expected in ascending slot order.
        if (sceneNumber == 0)
            UnlockMemoryBank((ushort)ConstantLookup.vc(95), node);

        // Slot numbers above this bound write nothing.
        if (sceneNumber <= ConstantLookup.vc(3))
        {
            WriteMemoryBank((ushort)ConstantLookup.vc(95), _sceneAddr[sceneNumber], writeArray, node);

            if (sceneNumber == ConstantLookup.vc(3))
                LockMemoryBank((ushort)ConstantLookup.vc(95), node);
        }
    }

    private void WriteOverrideFlag(bool enabled, NetworkNode node)
    {
        var writeArray = new byte[1];
        // Stores the flag inverted, so enabled is written as 0; OnOverrideReceived reads 0 back as
        // enabled.
        writeArray[0] = (byte)(enabled ? 0 : 1);

        UnlockMemoryBank((ushort)ConstantLookup.vc(97), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(23), writeArray, node);
        LockMemoryBank((ushort)ConstantLookup.vc(97), node);
    }
    #endregion Write Functions

    #region Set Override Features

    internal void QueueOverrideRead(NetworkNode node)
    {
        // Clears earlier results so the table holds only rows from this read or write.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => ReadOverrideFlag(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.ReadOnly, node);
    }

    internal void QueueOverrideWrite(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteOverrideFlag(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.WriteOnly, node);
    }
    #endregion
    #region Time Update functions
    protected override void RequestCommandStatus(NetworkNode node)
    {
        ReadCommand(ConstantLookup.vc(98), message => OnCommandStatusReceived(message, node), node);
    }

    protected override void SetMidnightline(int midnightLine, NetworkNode node)
    {
        // Takes the hour from the bits above the shift and the minute from the low byte; the cast
        // to byte keeps only those low 8 bits.
        var hoursToWrite = (byte)((midnightLine >> ConstantLookup.vc(14)) & ConstantLookup.vc(90));
        var minsToWrite = (byte)midnightLine;
        var writeArray = new[] { hoursToWrite, minsToWrite };

        UnlockMemoryBank((ushort)ConstantLookup.vc(96), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(96), (byte)ConstantLookup.vc(26), writeArray, node);
        LockMemoryBank((ushort)ConstantLookup.vc(96), node);
    }

    protected override void TimeBasedOverride(bool timeBased, NetworkNode node)
    {
        var writeArray = new byte[1];
        // Unlike the override flag, this flag is stored directly as 1 for true and 0 for false.
        writeArray[0] = (byte)(timeBased ? 1 : 0);

        UnlockMemoryBank((ushort)ConstantLookup.vc(97), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(48), writeArray, node);
        LockMemoryBank((ushort)ConstantLookup.vc(97), node);
    }

    #endregion CommandFunctions
    #region Internal Parsing Functions

    protected override void OnCommandStatusReceived(CommunicationMessage message, NetworkNode node)
    {
        // Passes the first reply byte on as the command status.
        ib((int)message.Data[0]);
    }

    protected override void OnMidnightLineReceived(CommunicationMessage message)
    {
        // Swaps the two reply bytes before converting. On a little-endian machine, Data[0] becomes
        // the high byte, so {1, 30} gives 256 + 30 = 286.
        var calcTime = new byte[2];
        calcTime[0] = message.Data[1];
        calcTime[1] = message.Data[0];

        var timeValue = BitConverter.ToInt16(calcTime, 0);
        ic(timeValue);
    }

    protected override void OnTimeBasedFlagReceived(CommunicationMessage message)
    {
        ib(message.Data[0] == 1);
    }

    protected override void OnSceneReceived(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Divides by the factor used in WriteScenes and rounds, turning the stored level back into
        // the caller's scale.
        var dimmingLevel = (int)Math.Round(message.Data[2] / ConstantLookup.abu(1));
        int hourValue = message.Data[0];
        int minuteValue = message.Data[1];

        // Always keeps the first reply. Later replies are kept only when they differ from the last
        // kept scene, which drops the padding written by WriteScenes.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, //temp index for read data
                dimmingLevel, hourValue, minuteValue));
        }
        else
        {
            var scene = new DynadimScriptScene(0, //temp index for read data
                dimmingLevel, hourValue, minuteValue);

            // Uses the fade placeholder 0 on both sides, so only level and time decide equality as
            // far as the fade is concerned.
            if (!_scenes[_scenes.Count - 1].Equals(scene))
            {
                _scenes.Add(scene);
            }
        }

        _numberOfScenesRead++;

        // Reports the collected list once the count reaches this number.
        if (_numberOfScenesRead == ConstantLookup.vc(3))
        {
            ib(_scenes, true);
        }
    }
    #endregion

    #region Internal State Setting Functions

    private void OnOverrideReceived(CommunicationMessage message)
    {
        // A stored 0 means enabled, matching the inverted byte written by WriteOverrideFlag.
        SetOverrideState(message.Data[0] == 0);
    }

    private void SetOverrideState(bool enabled)
    {
        DataTable featureData = FeatureData[FeatureSet.DynadimLed.Override];
        // Appends one row with a single boolean, which assumes the Override table has exactly one
        // column that accepts it.
        featureData.Rows.Add(new object[] { enabled });
    }

    #endregion Local Functions
}
