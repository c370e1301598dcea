using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal partial class DynadimSceneFeature : FeatureBase
{

    #region Unique Members

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort) ConstantLookup.vc(95),
            (ushort) ConstantLookup.vc(96),
            (ushort) ConstantLookup.vc(97),
        };
    }

    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actions = new List<Action>();

        // Scenes are written in time order, so slot index follows time of day whatever order the
        // caller used.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();
        int currentIndex = 0;

        foreach (DynadimScriptScene d in sortedScenes)
        {

            if (d.Hour < 0 || d.Hour > ConstantLookup.vc(35))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4253), ResourceLookup.uz(4250)));

            if (d.Minute < 0 || d.Minute > ConstantLookup.vc(78))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4231), ResourceLookup.uz(4238)));

            if (d.DimLevel < 0 || d.DimLevel > ConstantLookup.vc(86))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.uz(4235), ResourceLookup.uz(4220)));

            // This is the copy taken when sorting, so the scaling below leaves the caller's scene
            // as it was.
            DynadimScriptScene sceneToWrite = d;

            // Copied into a local so each queued action keeps its own index and not the final loop
            // value.
            int sceneIndex = currentIndex;
            // The level is checked against its range before scaling, so the range check applies to
            // the unscaled value; the read path divides by the same factor.
            sceneToWrite.DimLevel = (int)Math.Round(d.DimLevel * ConstantLookup.abu(1));
            // Writing is only queued here; a range error in any scene throws before anything is
            // queued.
            actions.Add(() => WriteScene(sceneToWrite, sceneIndex, node, maxNumberOfScenes));
            currentIndex++;
        }

        // Every scene slot is always written: slots beyond the given scenes get a copy of the
        // latest scene, so the device never keeps stale entries from an earlier schedule.
        while (currentIndex < ConstantLookup.vc(4))
        {
            // Padding repeats the last scene sorted by time, so an empty scene list throws here
            // from Last() and not earlier.
            DynadimScriptScene lastScene = sortedScenes.Last();
            int sceneIndex = currentIndex;
            actions.Add(() => WriteScene(lastScene, sceneIndex, node, maxNumberOfScenes));
            currentIndex++;
        }

        QueueActions(actions, FeatureSet.DynadimLed.Scenes, (ReadWriteStatus)ConstantLookup.vc(3), node);
    }

    public override void WriteSceneMemory(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {

        byte[] toWrite = new byte[ConstantLookup.vc(6)];
        toWrite[0] = (byte)scene.Hour;
        toWrite[1] = (byte)scene.Minute;
        toWrite[2] = (byte)scene.DimLevel;

        // The bank is unlocked on the first slot and locked on the last, so the slots must be
        // written in ascending order within one pass.
        if (sceneNumber == 0)
            UnlockMemoryBank((ushort)ConstantLookup.vc(95), node);

        // Slots past the last writable one are ignored without writing.
        if (sceneNumber > ConstantLookup.vc(3))
            return;

        WriteMemoryBank((ushort)ConstantLookup.vc(95), _sceneAddr[sceneNumber], toWrite, node);

        if (sceneNumber == ConstantLookup.vc(3))
            LockMemoryBank((ushort)ConstantLookup.vc(95), node);
    }
    #endregion
    #region Generated Members

    /// <summary>Handles the message returned when reading the override state.</summary>
    /// <param name="message">The message.</param>
    private void HandleOverrideMessage(CommunicationMessage message)
    {
        // A stored 0 means override is on; WriteOverrideState uses the same inverted encoding.
        UpdateOverrideState(message.Data[0] == 0);
    }
    /// <summary>Stores the override state read from the device.</summary>
    /// <param name="enabled">if set to <c>true</c> the dimmer is in override mode.</param>
    private void UpdateOverrideState(bool enabled)
    {
        // A row is added without clearing; callers clear the table before queueing the read.
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
    }
    /// <summary>Writes the override state to the device.</summary>
    /// <param name="enabled">if set to <c>true</c> the dimmer is set to override mode.</param>
    /// <param name="node">The node.</param>
    private void WriteOverrideState(bool enabled, NetworkNode node)
    {
        byte[] boolToWrite = new byte[1];
        // Inverted encoding: 0 enables override, 1 disables it.
        boolToWrite[0] = (byte)(enabled ? 0 : 1);
        UnlockMemoryBank((ushort)ConstantLookup.vc(97), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(23),
                        boolToWrite,
                        node);
        LockMemoryBank((ushort)ConstantLookup.vc(97), node);
    }
    /// <summary>Reads the override state from the device.</summary>
    /// <param name="node">The node.</param>
    private void ReadOverrideState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(23), (byte)1, message => HandleOverrideMessage(message), node);
    }
    /// <summary>Clears the cached override state and queues reading it from the device.</summary>
    /// <param name="node">The node.</param>
    internal void RefreshOverrideState(NetworkNode node)
    {
        // Cleared first so a stale value is not shown while the read is pending.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => ReadOverrideState(node), FeatureSet.DynadimLed.Override, (ReadWriteStatus)ConstantLookup.vc(2), node);
    }
    /// <summary>Clears the cached override state and queues writing it to the device.</summary>
    /// <param name="enabled">if set to <c>true</c> the dimmer is set to override mode.</param>
    /// <param name="node">The node.</param>
    internal void SetOverrideState(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
        QueueAction(() => WriteOverrideState(enabled, node), FeatureSet.DynadimLed.Override, (ReadWriteStatus)ConstantLookup.vc(3), node);
    }
    /// <summary>Sends the control command to the device and handles its reply.</summary>
    /// <param name="node">The node.</param>
    protected override void ReadControlCommand(NetworkNode node)
    {
        ReadCommand(ConstantLookup.vc(98), message => HandleSceneCountMessage(message, node), node);
    }
    /// <summary>Reads the midnight line from the init bank.</summary>
    /// <param name="node">The node.</param>
    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(96), (byte)ConstantLookup.vc(26), (byte)2, message => HandleMidnightLineMessage(message), node);
    }
    /// <summary>Reads the time based flag from the device.</summary>
    /// <param name="node">The node.</param>
    protected override void ReadTimeBasedFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(48), (byte)1, message => HandleTimeBasedFlagMessage(message), node);
    }
    /// <summary>Resets the read cache and reads every scene from the device.</summary>
    /// <param name="node">The node.</param>
    /// <param name="maxNumberOfScenes">maximum number of scenes.</param>
    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // Counters are reset so the handler below can tell the first reply of this pass and when
        // all slots have arrived.
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();

        int count = 0;
        while (count < ConstantLookup.vc(4))
        {
            ReadMemoryBank((ushort)ConstantLookup.vc(95), _sceneAddr[count], (byte)ConstantLookup.vc(6), message => HandleSceneMessage(message, maxNumberOfScenes), node);
            count++;
        }
    }
    /// <summary>Writes the midnight line to the init bank.</summary>
    /// <param name="midnightLine">The midnight line.</param>
    /// <param name="node">The node.</param>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // Splits the value into high and low bytes, stored high byte first to match the read
        // handler.
        byte start = (byte)((midnightLine >> ConstantLookup.vc(14)) & ConstantLookup.vc(90));
        byte end = (byte)(midnightLine & 0x00FF);
        UnlockMemoryBank((ushort)ConstantLookup.vc(96), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(96), (byte)ConstantLookup.vc(26), new byte[] { start, end }, node);
        LockMemoryBank((ushort)ConstantLookup.vc(96), node);
    }
    /// <summary>Writes the time based, or the automatic operational mode.</summary>
    /// <param name="timeBased">if set to <c>true</c> the [time based].</param>
    /// <param name="node">The node.</param>
    protected override void WriteTimeBasedFlag(bool timeBased, NetworkNode node)
    {
        byte status = (byte)(timeBased ? 1 : 0);
        byte[] toWrite = new byte[] { status };
        UnlockMemoryBank((ushort)ConstantLookup.vc(97), node);
        WriteMemoryBank((ushort)ConstantLookup.vc(97), (byte)ConstantLookup.vc(48), toWrite, node);
        LockMemoryBank((ushort)ConstantLookup.vc(97), node);
    }
    /// <summary>Handles the reply to the control command.</summary>
    /// <param name="message">The message returned from the device.</param>
    /// <param name="node">The Node that device is connected to.</param>

    protected override void HandleSceneCountMessage(CommunicationMessage message, NetworkNode node)
    {
        SetSceneCount(message.Data[0]);
    }
    /// <summary>Handles the return message asynchronous read of the midnight line.</summary>
    /// <param name="message">The message.</param>
    protected override void HandleMidnightLineMessage(CommunicationMessage message)
    {
        // The two bytes are swapped before conversion because BitConverter reads little-endian on
        // this platform and the device stores the high byte first.
        byte[] value = new byte[] { message.Data[1], message.Data[0] };

        // ToInt16 is signed, so a stored value with the top bit set comes back negative.
        int end = BitConverter.ToInt16(value, 0);
        SetMidnightLine(end);
    }
    /// <summary>Handles the asynchronous read of the time based flag.</summary>
    /// <param name="message">The message.</param>
    protected override void HandleTimeBasedFlagMessage(CommunicationMessage message)
    {
        // Only an exact 1 counts as time based; any other byte reads as not time based.
        SetTimeBased(message.Data[0] == 1);
    }
    /// <summary>Handles one async scene message from device; once all scenes are gathered they are stored.</summary>
    /// <param name="message">Async communication message from device.</param>
    /// <param name="maxNumberOfScenes">maximum number of scenes.</param>
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Reverses the scaling applied when writing, rounding to the nearest whole level.
        int dimLevel = (int)Math.Round(message.Data[2] / ConstantLookup.abu(1));

        int hour = message.Data[0];
        int minute = message.Data[1];

        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, dimLevel, hour, minute));
        }
        else
        {
            DynadimScriptScene tmpScene = new DynadimScriptScene(0, dimLevel, hour, minute);
            // Consecutive identical scenes are dropped, which collapses the padding copies written
            // by WriteScenes back to one scene; this relies on replies arriving in slot order.
            if (!_scenes[_scenes.Count - 1].Equals(tmpScene))
                _scenes.Add(tmpScene);
        }
        _numberOfScenesRead++;
        // Scenes are stored only after all slot replies arrive; a missing reply leaves them
        // unstored.
        if (_numberOfScenesRead == ConstantLookup.vc(4))
            SetScenes(_scenes, true);
    }
    #endregion
}
