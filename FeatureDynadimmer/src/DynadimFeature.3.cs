using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// The Feature_Dynadimmer class is used to read/write settings 
/// related to DynADimmer to instances of Dynadimmer devices on a
/// project level
/// </summary>
internal class DynadimFeature : DynadimFeatureBase
{
    public DynadimFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Create the main Enabled DataTable with it's columns and add it to FeatureData
        var enabled = new DataTable(FeatureSet.Dynadim.Enabled);
        // Tables are registered under FeatureSet keys in the constructor because later methods
        // index FeatureData by these keys and clear their rows. A missing key would throw.
        enabled.Columns.Add(ResourceStrings.uz(12422), typeof (bool));
        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabled);

        // Create the additional table MidnightLine with it's columns and add it to FeatureData
        var midnightLine = new DataTable(FeatureSet.Dynadim.MidnightLine);
        midnightLine.Columns.Add(ResourceStrings.uz(12479), typeof (int));
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLine);
    }

    /// <summary>
    /// This function returns a list of all used memory banks for the Feature.
    /// </summary>
    /// <returns>The list of memory banks</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Only this bank is reported as used, but ReadEnabledFlag and ReadDimCurve read from other
        // bank numbers.
        return new List<UInt16> { (UInt16) ConstantProvider.vc(99) };
    }

    /// <summary>
    /// This function writes all scenes to the device. The scenes on the device are cleared
    /// first and the remaining scene slots are filled with empty scenes.
    /// </summary>
    /// <param name="scenes">The scenes to write</param>
    /// <param name="node">The device node to write to</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes that can be written to the specified device</param>
    public override void WriteFeature(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Create list that will be used to queue up the actions
        var featureActions = new List<Action>();

        // Clear local storage of stored scenes before writing
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Clear the scenes stored on the device first
        featureActions.Add(() => ClearScenes(node));

        // iterate over all given scenes
        var sceneIndex = ConstantProvider.vc(1);
        // Scenes are sorted by hour, then minute, so slot numbers rise with time of day. OrderBy
        // is a stable sort, so two scenes with the same time keep their input order.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        foreach (var scene in sortedScenes)
        {
            // Capture the sceneToWrite so its state doesn't change for the closure
            var sceneToWrite = scene;
            // The counter is copied into a local on each pass because the lambda runs later, when
            // the queue is processed. Capturing sceneIndex directly would make every queued write
            // see its final value.
            var index = sceneIndex;

            // Verify the scene values are within range before queueing the write
            ValidateScene(sceneToWrite);

            // queue an action to write the scene's value with the sceneToWrite
            featureActions.Add(() => id(sceneToWrite, index, node, maxNumberOfScenes));
            sceneIndex += ConstantProvider.vc(0);
        }

        // iterate over all remaining scene slots and fill them with empty scenes, capture variables for the lambdas
        while (sceneIndex < ConstantProvider.vc(4))
        {
            // This is a per-iteration copy for the same reason as above. Each filler write must
            // keep its own slot number.
            var index = sceneIndex;

            // A new filler scene is built for each slot. Its hour and minute use the same marker
            // value that HandleSceneReply checks to skip empty entries.
            featureActions.Add(() => id(new DynadimScriptScene(ConstantProvider.vc(1), ConstantProvider.vc(86), ConstantProvider.vc(105), ConstantProvider.vc(105)), index, node, maxNumberOfScenes));
            sceneIndex += ConstantProvider.vc(0);
        }

        // queue the write actions on the device to be run
        QueueActions(featureActions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// This function writes the specified scene to the device
    /// </summary>
    /// <param name="scene">The scene instance holding the values to write</param>
    /// <param name="sceneNumber">The Scene number to write to</param>
    /// <param name="node">The device node to write to</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes that can be written to the specified device</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var table = new byte[ConstantProvider.vc(15)];

        // The dim level is scaled up first, then split into a high byte here and a low byte below,
        // both with the same mask. Scale and split must stay the exact inverse of the decoding in
        // HandleSceneReply.
        table[ConstantProvider.vc(2)] = (byte)((scene.DimLevel * ConstantProvider.vc(86)) >> ConstantProvider.vc(14) & ConstantProvider.vc(90)); // DL0
        table[ConstantProvider.vc(1)] = (byte)(scene.Fade >> ConstantProvider.vc(14) & ConstantProvider.vc(90)); // Fade0
        table[ConstantProvider.vc(6)] = (byte)(scene.DimLevel * ConstantProvider.vc(86) & ConstantProvider.vc(90)); // DL1
        table[ConstantProvider.vc(4)] = (byte)(scene.Hour & ConstantProvider.vc(90));
        table[ConstantProvider.vc(3)] = (byte)(scene.Minute & ConstantProvider.vc(90));
        // The slot number goes inside the payload, so the device stores each entry at the slot
        // given here, not in the order the writes arrive.
        table[ConstantProvider.vc(13)] = (byte)(sceneNumber & ConstantProvider.vc(90)); // Scene number
        table[ConstantProvider.vc(0)] = (byte)(scene.Fade & ConstantProvider.vc(90)); // Fade1

        // Write the scene data
        WriteCommandEntry((UInt16)ConstantProvider.vc(100), 
            (byte)ConstantProvider.vc(101), table, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// Reads the state (enabled / disabled) of the Dynadim script
    /// </summary>
    /// <param name="node">The device to read the state from</param>
    internal void ReadDynadimState(NetworkNode node)
    {
        // Clear local cache of stored values
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();

        // The cache is cleared before queueing, so a stale state is not returned while the read is
        // pending. HandleEnabledReply adds the new row.
        QueueAction(() => ReadEnabledFlag(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// This function queues the write of the specified state (true|false, alternatively enabled|disabled) to the device.
    /// </summary>
    /// <param name="enabled">The state to write</param>
    /// <param name="node">The device to write the state to</param>
    internal void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Clear local cache of stored values
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Verifies the values of the scene are within their ranges and throws an exception if they aren't
    /// </summary>
    /// <param name="scene">The scene to verify</param>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // Both bounds are inclusive. Values equal to a limit pass.
        if (scene.Fade > ConstantProvider.vc(90) || scene.Fade < ConstantProvider.vc(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.uz(12430), ResourceStrings.uz(12441)));
        }

        if (scene.DimLevel > ConstantProvider.vc(86) || scene.DimLevel < ConstantProvider.vc(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.uz(12447), ResourceStrings.uz(13163)));
        }

        if (scene.Hour > ConstantProvider.vc(35) || scene.Hour < ConstantProvider.vc(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.uz(13169), ResourceStrings.uz(13180)));
        }

        if (scene.Minute > ConstantProvider.vc(78) || scene.Minute < ConstantProvider.vc(1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.uz(13121), ResourceStrings.uz(13134)));
        }
    }

    /// <summary>
    /// Stores the enabled state in the local Enabled table
    /// </summary>
    /// <param name="enabled">The state to store</param>
    protected void AddEnabledRow(bool enabled)
    {
        // The row array length must match the column count of the Enabled table, or Rows.Add
        // throws.
        var row = new object[ConstantProvider.vc(0)];
        row[ConstantProvider.vc(1)] = enabled;
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(row);
    }

    /// <summary>
    /// Reads the enabled flag of the Dynadim script from the device
    /// </summary>
    /// <param name="node">The device to read the state from</param>
    protected virtual void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(102),
            (byte)ConstantProvider.vc(4),
            (byte)ConstantProvider.vc(0),
            HandleEnabledReply,
            node);
    }

    /// <summary>
    /// Reads a command from the device; the reply is handled by <see cref="HandleDimLevelReply"/>.
    /// </summary>
    /// <param name="node">The node that should be queried</param>
    protected override void ReadSceneCount(NetworkNode node)
    {
        ReadCommand(ConstantProvider.vc(98),
            (message) => HandleDimLevelReply(message, node),
            node);
    }

    /// <summary>
    ///  This function reads the midnight offset split as lsb and msb from the device.
    /// </summary>
    /// <param name="node">The device node to read from</param>
    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99),
            (byte)ConstantProvider.vc(3), 
            (byte)ConstantProvider.vc(2), 
            HandleMidnightLineReply, 
            node);
    }

    /// <summary>
    /// This function reads the timed scene interpolation mode from the device
    /// </summary>
    /// <param name="node">The device node to read from</param>
    protected override void ReadTimeBasedFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99),
            (byte)ConstantProvider.vc(26),
            (byte)ConstantProvider.vc(0),
            HandleTimeBasedReply,
            node);
    }

    /// <summary>
    /// Resets the locally retrieved scenes and starts retrieving the scenes from the device
    /// </summary>
    /// <param name="node">The device node to read from</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes of the device</param>
    protected override void ReadSceneCounts(NetworkNode node, int maxNumberOfScenes)
    {
        // State from an earlier read is reset before a new one starts, so replies are not counted
        // against old totals or added to old scenes.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = ConstantProvider.vc(1);
        _numberOfScenes = ConstantProvider.vc(1);
        RetrieveScenes(node, maxNumberOfScenes);
    }

    /// <summary>
    /// This function writes the specified enabled state to the device
    /// </summary>
    /// <param name="enabled">The enabled state to write</param>
    /// <param name="node">The device node to write to</param>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The value should be written to the script start address, so we need to write
        // the command value as well as the script number to the correct bank
        var value = new byte[ConstantProvider.vc(2)];
        value[ConstantProvider.vc(0)] = (byte) ConstantProvider.vc(6);

        // The enabled flag is stored as one of two constant bytes next to the command byte in the
        // first slot.
        value[ConstantProvider.vc(1)] = (byte) (enabled
            ? ConstantProvider.vc(0)
            : ConstantProvider.vc(1));

        // Write the value
        WriteCommandEntry((UInt16)ConstantProvider.vc(100), 
            (byte)ConstantProvider.vc(0), value, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    ///  This function writes the midnight line to the device
    /// </summary>
    /// <param name="midnightLine">The midnight line to write</param>
    /// <param name="node">The device node to write to</param>
    protected override void WriteFeature(int midnightLine, NetworkNode node)
    {
        // The offset is split into a high byte here and a low byte from a plain cast, which keeps
        // only the lowest eight bits. HandleMidnightLineReply reads them back in the swapped
        // order.
        var responseSpace = (byte) (midnightLine >> ConstantProvider.vc(14) & ConstantProvider.vc(90));
        var responseTime = (byte) (midnightLine);
        var value = new byte[ConstantProvider.vc(2)];
        value[ConstantProvider.vc(1)] = responseSpace;
        value[ConstantProvider.vc(0)] = responseTime;
        WriteCommandEntry((UInt16) ConstantProvider.vc(100), 
            (byte) ConstantProvider.vc(103), value, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// This function writes the DynADimmer timed scene interpolation mode to the device
    /// </summary>
    /// <param name="timeBased">true if timed scene is to be enabled, false to disable timed scene</param>
    /// <param name="node">The device node to write to</param>
    protected override void WriteFeature(bool timeBased, NetworkNode node)
    {
        bool tmpTimeBased = timeBased;
        // convert boolean to byte value to write determine whether we are enabling or disabling
        // time based interpolation
        byte[] timeBasedValue;
        if (tmpTimeBased)
        {
            // enable time based transition - this should enable timed scene 
            timeBasedValue = new byte[ConstantProvider.vc(0)];
            timeBasedValue[ConstantProvider.vc(1)] = (byte) ConstantProvider.vc(0);
        }
        else
        {
            // disable time based transition - this should disable timed scene
            timeBasedValue = new byte[ConstantProvider.vc(0)];
        }

        WriteCommandEntry((ushort)ConstantProvider.vc(100),
            (byte)ConstantProvider.vc(104), timeBasedValue, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// This Action gets supplied to <see cref="ReadEnabledFlag"/>. It will store
    /// whether the script is enabled or disabled in the response
    /// </summary>
    /// <param name="message"></param>
    protected virtual void HandleEnabledReply(CommunicationMessage message)
    {
        // Only the masked bit of the first data byte decides the state. Other bits in that byte
        // are ignored.
        AddEnabledRow((message.Data[ConstantProvider.vc(1)] & ConstantProvider.vc(14)) > ConstantProvider.vc(1));
    }

    /// <summary>
    /// This Action gets supplied to <see cref="ReadMidnightLine"/>. It will update the cached
    /// midnight line value
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleMidnightLineReply(CommunicationMessage message)
    {
        // The response is returned as high and low byte, swap them before converting
        var litLow = new byte[ConstantProvider.vc(2)];
        // The two bytes are swapped before BitConverter.ToInt16, which reads bytes in the
        // machine's byte order. Reading them in place would give a different value on a
        // little-endian host. The result is signed, so a high bit set in the first byte gives a
        // negative offset.
        litLow[ConstantProvider.vc(1)] = message.Data[ConstantProvider.vc(0)];
        litLow[ConstantProvider.vc(0)] = message.Data[ConstantProvider.vc(1)];

        // actually set the value
        ic((Int32) BitConverter.ToInt16(litLow, ConstantProvider.vc(1)));
    }

    /// <summary>
    /// This Action gets supplied to <see cref="ReadTimeBasedFlag"/>. It will store
    /// the timed scene interpolation mode in the response
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleTimeBasedReply(CommunicationMessage message)
    {
        ib(Convert.ToBoolean(message.Data[ConstantProvider.vc(1)]));
    }

    /// <summary>
    /// This Action gets supplied to <see cref="RetrieveSceneEntries"/>. It will parse and store
    /// the retrieved scene.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleSceneReply(CommunicationMessage message, int maxNumberOfScenes)
    {
        // count the number of scenes retrieved to verify we have retrieved all 
        // the scenes from the device
        _numberOfScenesRetrieved += ConstantProvider.vc(0);

        int sceneIndex = message.Data[ConstantProvider.vc(1)];
        int hour = message.Data[ConstantProvider.vc(0)];
        int minute = message.Data[ConstantProvider.vc(2)];
        // Fade is rebuilt from the high and low bytes in the reverse order of WriteSceneEntry.
        int fade = (message.Data[ConstantProvider.vc(4)] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(13)];
        // The dim level is rebuilt from two bytes and divided by the same factor WriteSceneEntry
        // multiplies by. Any remainder is lost to integer division.
        int dimLevel = ((message.Data[ConstantProvider.vc(6)] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(3)]) / ConstantProvider.vc(86);

        // Entries whose hour and minute carry the filler marker are left out, so the empty slots
        // written as padding are not shown as scenes. They still count toward
        // _numberOfScenesRetrieved.
        if (hour != ConstantProvider.vc(105) && minute != ConstantProvider.vc(105))
        {
            // add this new scene to the collection
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
        }

        // handle the last scene - check if this is the last scene to retrieve, and if it is, 
        // sort the collection by time before saving the scene collection
        if (_numberOfScenesRetrieved == _numberOfScenes)
        {
            // sort scene list
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            int expectedScene = ConstantProvider.vc(1);
            bool lastSceneRetrieved = ConstantProvider.vc(0) != 0;

            // After the time sort, the scene indices must form an unbroken run from the starting
            // value. The first gap sets the flag and ends the check.
            foreach (var scene in _scenes)
            {
                if (scene.SceneIndex != expectedScene)
                {
                    lastSceneRetrieved = ConstantProvider.vc(1) != 0;
                    break;
                }

                expectedScene += ConstantProvider.vc(0);
            }

            // Store the collection of scenes this instance retrieved
            ib(_scenes, lastSceneRetrieved);
        }
    }

    /// <summary>
    /// This Action gets supplied to <see cref="RetrieveScenes"/>. It will start to read
    /// the configuration of each scene.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void HandleSceneCountReply(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // save the total number of scenes to retrieve 
        _numberOfScenes = message.Data[ConstantProvider.vc(1)];
        // The device-reported count is stored before the entry reads are queued.
        id(_numberOfScenes);

        List<Action> actions = new List<Action>();

        // iterate over the number of scenes to retrieve data for appropriately
        for (int i = ConstantProvider.vc(1); i < _numberOfScenes; i += ConstantProvider.vc(0))
        {
            // Every queued action issues the same scene read, and each reply is counted in
            // HandleSceneReply. These go into the existing Scenes sub-queue, so they run within
            // the same read group as the count request.
            actions.Add(() => RetrieveSceneEntries(node, ConstantProvider.vc(4)));
        }

        // queue the read scene actions
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    ///  This Action handles the dim level reply. Depending on the result and message type it either
    ///  sets the read/write state and queues the next read, or stores the minimum dim level.
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleDimLevelReply(CommunicationMessage message, NetworkNode node)
    {
        // A failed reply to an address read is not parsed. The status is set and a dim curve read
        // is queued as a fallback. The return keeps message.Data from being read on a failed
        // reply.
        if ((int)message.Result != ConstantProvider.vc(0) && message.Type == MessageType.ReadAddress)
        {
            // Set the read/write state
            SetReadWriteStatus(ConstantProvider.vc(0) != 0);

            QueueActionsToExistingSubQueue(new List<Action>{() => ReadDimCurve(node) }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
            return;
        }

        int value = message.Data[ConstantProvider.vc(1)];
        // Only ReadAddress replies hold an arc power level that needs converting. Memory bank
        // replies from ReadDimCurve are stored as they are.
        if (message.Type == MessageType.ReadAddress)
        {
            // Convert the arc power level into a light level
            value = Dali.ArcPowerToLightLevel(value);
        }
        
        // Save to feature data table
        ib(value);
    }

    /// <summary>
    /// Reads the dim level setting from the device; the reply is handled by <see cref="HandleDimLevelReply"/>.
    /// </summary>
    /// <param name="node">The device node to read from</param>
    protected virtual void ReadDimCurve(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(106), 
            (byte)ConstantProvider.vc(107), 
            (byte)ConstantProvider.vc(0), 
            (message) => HandleDimLevelReply(message, node), 
            node);
    }

    /// <summary>
    /// This function reads the number of scenes stored inside the selected dimmer.
    /// </summary>
    /// <param name="node">The node that should be queried for the number of scenes</param>
    protected virtual void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99),
            (byte)ConstantProvider.vc(15),
            (byte)ConstantProvider.vc(0),
            (message) => HandleSceneCountReply(message, node, maxNumberOfScenes),
            node);
    }

    /// <summary>
    /// This function reads a single scene stored inside the selected dimmer.
    /// </summary>
    /// <param name="node">The node that should be queried for the scene</param>
    protected virtual void RetrieveSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), 
            (byte)ConstantProvider.vc(14), 
            (byte)ConstantProvider.vc(15), 
            ((message) => HandleSceneReply(message, maxNumberOfScenes)), 
            node);
    }

    /// <summary>
    /// Clears the scenes stored on the device
    /// </summary>
    /// <param name="node">The device node to write to</param>
    protected void ClearScenes(NetworkNode node)
    {
        // The clear command sends an empty payload. The command byte alone selects the action.
        WriteCommandEntry((ushort)ConstantProvider.vc(100),
            (byte)ConstantProvider.vc(108), new byte[ConstantProvider.vc(0)], node, ConstantProvider.vc(0) != 0);
    }
}
