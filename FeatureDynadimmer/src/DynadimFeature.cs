using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using FeatureDynadimmer;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;
using FeatureGenerics;

using DynadimScriptScene = FeatureDynadimmer.DynadimScriptScene;

/// <summary>
/// Class that holds all functions related to the Dynadim feature
/// </summary>
internal class DynadimFeature : DynadimScript
{
    protected List<DynadimScriptScene> _scenes;

    protected int _numberOfScenes;

    protected int _numberOfScenesRetrieved;

    /// <summary>
    /// Constructor, called by the framework
    /// </summary>
    /// <param name="commManager">Communication manager interface</param>
    public DynadimFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Initialize the Dynadim enabled data structure
        DataTable dynadimEnabled = new DataTable(FeatureSet.Dynadim.Enabled);
        dynadimEnabled.Columns.Add("Enabled", typeof(bool));
        base.FeatureData.Add(FeatureSet.Dynadim.Enabled, dynadimEnabled);

        // Initialize the midnight line data structure
        DataTable midnightLine = new DataTable(FeatureSet.Dynadim.MidnightLine);
        midnightLine.Columns.Add("MidnightLine", typeof(int));
        base.FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLine);
    }

    /// <summary>
    /// Tells which memory banks this feature uses so that the device can optionally store the addresses, speeding up query operations
    /// </summary>
    /// <returns>List of memory banks used by the feature</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Only this bank is reported. The other banks read in this class are not listed.
        return new List<ushort>{ (ushort)ChangeFlags.vc(99) };
    }

    /// <summary>
    /// Clears the scenes on a device and writes the given scenes, filling the remaining slots with empty scenes
    /// </summary>
    /// <param name="scenes">List of scenes to write to the device</param>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    public override void ApplyScenes(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Initialize the list of actions
        List<System.Action> actions = new List<System.Action> { };

        // First clear the scenes on the device
        actions.Add(() => ClearScenes(node));

        // Clear out the table
        base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Sort the DynadimScriptScenes by hours then minutes
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // Write out scenes to the table until all are added to the list
        int sceneIndex = 0;
        // Scenes are written in time order, so slot numbers follow the sorted order, not the
        // caller's order.
        foreach (DynadimScriptScene sceneToWrite in sortedScenes)
        {
            // Validation runs while the action list is built, before anything is queued. An
            // out-of-range scene throws and nothing is sent, not even the clear.
            ValidateScene(sceneToWrite);

            // Copy the counter into a local so each queued lambda keeps its own slot number.
            // Capturing sceneIndex directly would give every action the final value.
            int index = sceneIndex;
            actions.Add(() => ApplyScene(sceneToWrite, index, node, maxNumberOfScenes));

            sceneIndex += 1;
        }
        // Pads the remaining slots with empty scenes so old entries beyond the given list are
        // overwritten. If the list already fills or exceeds this count, no filler is written.
        while (sceneIndex < ChangeFlags.vc(4))
        {
            // Same per-iteration copy as above, so each filler write targets its own slot.
            int index = sceneIndex;
            // Both the hour and minute carry the empty marker that HandleSceneMessage skips when
            // reading back.
            actions.Add(() => ApplyScene(new DynadimScriptScene(0, 0, ChangeFlags.vc(105), ChangeFlags.vc(105)), index, node, maxNumberOfScenes));

            sceneIndex += 1;
        }

        // Queue the actions to kick off the write
        base.QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Writes/deletes a scene
    /// </summary>
    /// <param name="scene">Scene to be written</param>
    /// <param name="sceneNumber">The scene number to write to. Zero-based</param>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes</param>
    public override void ApplyScene(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        byte[] rawData = new byte[ChangeFlags.vc(15)];
        rawData[ChangeFlags.vc(13)] = (byte)(sceneNumber & ChangeFlags.vc(90));
        rawData[ChangeFlags.vc(4)] = (byte)(scene.Hour & ChangeFlags.vc(90));
        rawData[ChangeFlags.vc(3)] = (byte)(scene.Minute & ChangeFlags.vc(90));
        // The scaled dim level is split into a high byte and a low byte at separate positions in
        // the payload.
        rawData[ChangeFlags.vc(2)] = (byte)(((scene.DimLevel * ChangeFlags.vc(86)) >> ChangeFlags.vc(14)) & ChangeFlags.vc(90));
        rawData[ChangeFlags.vc(6)] = (byte)((scene.DimLevel * ChangeFlags.vc(86)) & ChangeFlags.vc(90));
        // The fade value is split into high and low bytes the same way.
        rawData[0] = (byte)((scene.Fade >> ChangeFlags.vc(14)) & ChangeFlags.vc(90));
        rawData[1] = (byte)(scene.Fade & ChangeFlags.vc(90));

        base.WriteCommandEntry((ushort)ChangeFlags.vc(100), (byte)ChangeFlags.vc(101), rawData, node, true);
    }

    /// <summary>
    /// Clears the Dynadim enabled state and queues a query of it
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    internal void ClearEnabledAndRead(NetworkLayout.NetworkNode node)
    {
        // Any stale value is removed before the read, so the table only holds the new reply.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();

        QueueAction(() => ReadEnabledStatus(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Sends command to write to the Dynadim enabled state
    /// </summary>
    /// <param name="enabled">Enable or disable dynadim</param>
    /// <param name="node">Network layout node receiving the command</param>
    internal void SetEnabledAndQueue(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The old row is dropped because the written value makes it stale. The table stays empty
        // until it is read again.
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();

        // Put through a queue to make sure a query doesn't intrude on the write
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Verifies scenes meet requirements
    /// </summary>
    /// <param name="scene">Scene to validate</param>
    /// <exception cref="ArgumentException">Thrown when a scene value is out of range</exception>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        // Fade must be within range
        if (scene.Fade < 0 || scene.Fade > ChangeFlags.vc(90))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scenes_Component_Fade, "0 to " + ChangeFlags.vc(90)));
        }

        // Dim level must be within range
        if (scene.DimLevel < 0 || scene.DimLevel > ChangeFlags.vc(86))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scenes_Component_DimLevel, "0 to " + ChangeFlags.vc(86)));
        }

        // Hour must be within range
        if (scene.Hour < 0 || scene.Hour > ChangeFlags.vc(35))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scenes_Component_Hour, "0 to " + ChangeFlags.vc(35)));
        }

        // Minute must be within range
        if (scene.Minute < 0 || scene.Minute > ChangeFlags.vc(78))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Dynadim.Scenes_Component_Minute, "0 to " + ChangeFlags.vc(78)));
        }
    }

    /// <summary>
    /// Saves the boolean enabled state in the FeatureData
    /// </summary>
    /// <param name="enabled">Boolean enabled result to save</param>
    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    /// <summary>
    /// Queries the Dynadim enabled state
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected virtual void ReadEnabledStatus(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(102), (byte)ChangeFlags.vc(4), 0, ApplyEnabledReply, node);
    }

    /// <summary>
    /// Queries the minimum dim level
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void WriteMinDimLevel(NetworkLayout.NetworkNode node)
    {
        // Despite its name, this reads the level. The reply goes to ProcessMessageWithNode
        // together with the node, so a fallback read can be queued.
        ReadCommand(ChangeFlags.vc(98), message => ProcessMessageWithNode(message, node), node);
    }

    /// <summary>
    /// Queries the midnight line
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void WriteMidnightLine(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(99), (byte)ChangeFlags.vc(3), (byte)ChangeFlags.vc(2), HandleMessage, node);
    }

    /// <summary>
    /// Queries the time based setting
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void WriteTimeBased(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(99), (byte)ChangeFlags.vc(26), 0, HandleTimeBasedMessage, node);
    }

    /// <summary>
    /// Resets the scene bookkeeping and queries the number of scenes in the scene table
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes to query</param>
    protected override void WriteScenes(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // The scene reply handler accumulates into these members across replies, so they must be
        // reset before a new read starts.
        _scenes = new List<DynadimScriptScene> { };
        _numberOfScenes = 0;
        _numberOfScenesRetrieved = 0;

        ReadSceneSlots(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Sends the command that writes the Dynadim enabled state
    /// </summary>
    /// <param name="enabled">Enable or disable dynadim</param>
    /// <param name="node">Network layout node receiving the command</param>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[ChangeFlags.vc(2)];
        data[1] = (byte)ChangeFlags.vc(6);
        data[0] = (byte)(enabled ? 1 : 0);

        base.WriteCommandEntry((ushort)ChangeFlags.vc(100), 1, data, node, true);
    }

    /// <summary>
    /// Sends the command that writes the midnight line
    /// </summary>
    /// <param name="midnightLine">Time of midnight</param>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void WriteMidnightLineValue(int midnightLine, NetworkLayout.NetworkNode node)
    {
        byte highByte = (byte)((midnightLine >> ChangeFlags.vc(14)) & ChangeFlags.vc(90));
        // The cast keeps only the low 8 bits.
        byte lowByte = (byte)midnightLine;
        byte[] data = new byte[ChangeFlags.vc(2)];
        data[0] = highByte;
        data[1] = lowByte;

        base.WriteCommandEntry((ushort)ChangeFlags.vc(100), (byte)ChangeFlags.vc(103), data, node, true);
    }

    /// <summary>
    /// Sends the command that writes the time based setting
    /// </summary>
    /// <param name="timeBased">Whether dimming is time based</param>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void WriteTimeBasedFlag(bool timeBased, NetworkLayout.NetworkNode node)
    {
        // The payload is one byte: 1 for time based, 0 otherwise.
        byte[] data = timeBased ? new byte[] { 1 } : new byte[1];

        base.WriteCommandEntry((ushort)ChangeFlags.vc(100), (byte)ChangeFlags.vc(104), data, node, true);
    }

    /// <summary>
    /// Saves the Dynadim enabled state from the device reply
    /// </summary>
    /// <param name="message">Returned CommunicationMessage</param>
    protected virtual void ApplyEnabledReply(CommunicationMessage message)
    {
        // Only the masked bit of the first byte decides the enabled state.
        AddEnabledRow((message.Data[0] & ChangeFlags.vc(14)) > 0);
    }

    /// <summary>
    /// Saves the midnight line from the device reply
    /// </summary>
    /// <param name="message">Returned CommunicationMessage</param>
    protected override void HandleMessage(CommunicationMessage message)
    {
        // The device sends the high byte first. The bytes are swapped because BitConverter reads
        // in machine order, which is little-endian on the usual .NET platforms. ToInt16 is signed,
        // so a value whose top bit is set comes out negative.
        byte[] data = new byte[] { message.Data[1], message.Data[0] };
        AddMidnightLineRow(BitConverter.ToInt16(data, 0));
    }

    /// <summary>
    /// Saves the time based setting from the device reply
    /// </summary>
    /// <param name="message">Returned CommunicationMessage</param>
    protected override void HandleTimeBasedMessage(CommunicationMessage message)
    {
        // Any nonzero byte counts as true.
        AddTimeBasedRow(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Handles one entry of the scene table
    /// </summary>
    /// <param name="message">Recieved CommunicationMessage</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes to query</param>
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        int sceneIndex = 0;
        int hour = 0;
        int minute = 0;
        int dimLevel = 0;
        int fade = 0;
        int expectedIndex = 0;
        bool contiguous = false;

        // Multiple messages can be coming from the scene table query and the class must keep members in
        // sync between them, so this gets evaluated once per message read from the scene table.
        _numberOfScenesRetrieved += 1;

        fade = message.Data[0];
        hour = message.Data[1];
        minute = message.Data[ChangeFlags.vc(2)];
        // The scene index is assembled from a high and a low byte.
        sceneIndex = (message.Data[ChangeFlags.vc(4)] << ChangeFlags.vc(14)) + message.Data[ChangeFlags.vc(13)];
        // The stored level is divided by the same factor ApplyScene multiplies by, so a write
        // followed by a read returns the level in the caller's units. Integer division drops any
        // remainder.
        dimLevel = ((message.Data[ChangeFlags.vc(6)] << ChangeFlags.vc(14)) + message.Data[ChangeFlags.vc(3)]) / ChangeFlags.vc(86);

        // Skip empty entries
        if (hour != ChangeFlags.vc(105) && minute != ChangeFlags.vc(105))
        {
            _scenes.Add(new DynadimScriptScene(sceneIndex, dimLevel, hour, minute, fade));
        }

        // Wait until all of the scenes are read
        if (_numberOfScenesRetrieved != _numberOfScenes)
        {
            return;
        }

        // Sort the scenes by hours and minutes
        _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        // An empty list stays contiguous, because the loop body never runs.
        contiguous = true;
        foreach (DynadimScriptScene scene in _scenes)
        {
            // Scene indices are supposed to be contiguous
            if (scene.SceneIndex != expectedIndex)
            {
                contiguous = false;
                break;
            }
            expectedIndex += 1;
        }

        // Save the list of scenes in memory
        AddSceneRows(_scenes, contiguous);
    }

    /// <summary>
    /// Saves the number of scenes and queues a read of each scene
    /// </summary>
    /// <param name="message">Recieved CommunicationMessage</param>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes to query</param>
    protected virtual void ProcessSceneCount(CommunicationMessage message, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actions;

        // The first reply byte is taken as the number of entries, which allows 0 to 255.
        _numberOfScenes = message.Data[0];
        AddNumberOfScenesRow(_numberOfScenes);

        actions = new List<Action> { };

        // Get the table of scenes
        int index = 0;
        while (index < _numberOfScenes)
        {
            // One read is queued per reported entry. Each reply is matched to its scene by the
            // index inside the data, not by queue position.
            actions.Add(() => ReadSceneBank(node, ChangeFlags.vc(4)));

            index += 1;
        }

        // Added to the running scene sub-queue so the entry reads finish before anything queued
        // after the scene read.
        base.QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Saves the minimum dim level, or queries it from the memory bank when the command reply does not hold it
    /// </summary>
    /// <param name="message">Recieved CommunicationMessage</param>
    /// <param name="node">Network layout node receiving the command</param>
    protected override void ProcessMessageWithNode(CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        // A successful reply whose result is not 1 does not hold the level, so a memory bank read
        // is queued instead. Its reply comes back into this same method.
        if ((int)message.Result != 1 && message.Type == MessageType.DcRead)
        {
            // The read/write status is set before the fallback read is queued.
            base.SetReadWriteStatus(true);

            List<Action> queue = new List<Action>() { () => ReadDimLevelBank(node) };
            // Queue the minimum dim level action under the existing queue so that it blocks scene queries until resolved
            base.QueueActionsToExistingSubQueue(queue, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Read, node);
            // Return here so no row is stored from the reply that did not hold the level.
            return;
        }

        int minDimLevel = message.Data[0];

        // Only successful replies are converted from arc power to light level. Otherwise the raw
        // first byte is stored as is.
        if (message.Type == MessageType.DcRead)
        {
            minDimLevel = Dali.ArcPowerToLightLevel(minDimLevel);
        }

        AddMinDimLevelRow(minDimLevel);
    }

    /// <summary>
    /// Queries the minimum dim level from the memory bank
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected virtual void ReadDimLevelBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(106), (byte)ChangeFlags.vc(107), 0, message => ProcessMessageWithNode(message, node), node);
    }

    /// <summary>
    /// Queries the number of scenes
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes to query</param>
    protected virtual void ReadSceneSlots(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(99), (byte)ChangeFlags.vc(15), 0, message => ProcessSceneCount(message, node, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Queries one entry of the scene table
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes to query</param>
    protected virtual void ReadSceneBank(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ChangeFlags.vc(99), (byte)ChangeFlags.vc(14), (byte)ChangeFlags.vc(15), message => HandleSceneMessage(message, maxNumberOfScenes), node);
    }

    /// <summary>
    /// Sends the command that clears the scenes on a device
    /// </summary>
    /// <param name="node">Network layout node receiving the command</param>
    protected void ClearScenes(NetworkLayout.NetworkNode node)
    {
        base.WriteCommandEntry((ushort)ChangeFlags.vc(100), (byte)ChangeFlags.vc(108), new byte[1], node, true);
    }
}
