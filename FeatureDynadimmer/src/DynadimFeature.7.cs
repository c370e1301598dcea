/*
 * Reads and writes a node's dimming settings: the scene schedule, an enabled flag, the midnight
 * line, the operation mode and a minimum dim level. Every read is a memory-bank or command read
 * with a reply callback, and every write is a command entry. Public entry points clear the
 * matching FeatureData table and queue actions under a feature key with a WRITING or UPDATING
 * status. Reading scenes is a callback chain: InitializeSceneQuery resets shared counters,
 * RequestSceneCount reads a count, QueueSceneRequests queues one read per scene, and
 * ParseSceneResponse collects replies until the counts match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// The fields _scenes, _numberOfScenes and _numberOfScenesRetrieved are shared by the scene-reading
/// callbacks, so calling InitializeSceneQuery again resets them under any query still collecting
/// replies.
/// </summary>
internal class DynadimFeature : MemoryBankFeatureBase
{
    public DynadimFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Registers an Enabled table with one bool column and a MidnightLine table with one int
        // column, so that reply handlers can append rows to them.
        var enabledTable = new System.Data.DataTable(FeatureSet.Dynadim.Enabled);
        System.Data.DataTable midnightLineTable;

        enabledTable.Columns.Add(LocalizedStrings.uz(37543), typeof(bool));

        midnightLineTable = new System.Data.DataTable(FeatureSet.Dynadim.MidnightLine);
        midnightLineTable.Columns.Add(LocalizedStrings.uz(37535), typeof(int));

        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabledTable);
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLineTable);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)NumericConstants.vc(99) };
    }

    /// <summary>
    /// Builds one write batch: a schedule clear first, then one scene write per slot. Scenes are
    /// validated while the batch is built, so an out-of-range scene throws before anything is
    /// queued, though the Scenes table has already been emptied.
    /// </summary>
    public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        var actions = new List<Action>();

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        actions.Add(() =>
        {
            ClearSchedule(node);
        });

        var index = 0;
        // Slots follow time of day, so scenes given as 18:30 then 06:00 go to id with index 0 for
        // 06:00 and index 1 for 18:30.
        foreach (var scene in scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList())
        {
            ValidateScene(scene);
            // Per-iteration copies are needed because the lambdas run later, and capturing index
            // itself would give every one its final value.
            var sceneToWrite = scene;
            var index1 = index;
            actions.Add(() =>
            {
                id(sceneToWrite, index1, node, maxNumberOfScenes);
            });

            index++;
        }

        // Pads the remaining slots up to vc(4) with filler scenes whose hour and minute are
        // vc(105), the marker ParseSceneResponse drops on read. If the scenes already fill vc(4)
        // slots, nothing is added.
        while (index < NumericConstants.vc(4))
        {
            var index1 = index;
            actions.Add(() =>
            {
                id(new DynadimScriptScene(0, NumericConstants.vc(86), NumericConstants.vc(105), NumericConstants.vc(105)), index1, node, maxNumberOfScenes);
            });

            index++;
        }

        QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.WRITING, node);
    }

    public override void WriteSceneToDevice(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Fade and the scaled dim level are each split into a high byte (shift by vc(14), mask
        // vc(90)) and a low byte. Multiplying DimLevel by vc(86) here mirrors the division by
        // vc(86) in ParseSceneResponse.
        byte[] payload = new byte[NumericConstants.vc(15)];

        payload[0] = (byte)(scene.Fade >> NumericConstants.vc(14) & NumericConstants.vc(90));
        payload[1] = (byte)(scene.Fade & NumericConstants.vc(90));
        payload[2] = (byte)(scene.DimLevel * NumericConstants.vc(86) >> NumericConstants.vc(14) & NumericConstants.vc(90));
        payload[NumericConstants.vc(6)] = (byte)(scene.DimLevel * NumericConstants.vc(86) & NumericConstants.vc(90));
        payload[NumericConstants.vc(3)] = (byte)(scene.Minute & NumericConstants.vc(90));
        payload[NumericConstants.vc(4)] = (byte)(scene.Hour & NumericConstants.vc(90));
        payload[NumericConstants.vc(13)] = (byte)(sceneNumber & NumericConstants.vc(90));

        WriteCommandEntry(
            (ushort)NumericConstants.vc(100),
            (byte)NumericConstants.vc(101),
            payload,
            node,
            true);
    }

    internal void ResetEnabledFeature(NetworkNode node)
    {
        // Removes the old rows so that HandleEnabledReply's appended row is the only one.
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() =>
        {
            ReadDimmingEnabled(node);
        }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.UPDATING, node);
    }

    internal void QueueEnabledChange(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() =>
        {
            WriteEnabledCommand(enabled, node);
        }, FeatureSet.Dynadim.Enabled, ReadWriteStatus.WRITING, node);
    }

    /// <summary>
    /// Each field must lie inclusively between zero and its vc limit. The first failing check
    /// throws an ArgumentException, so later fields are not checked.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        if (scene.Fade < 0 || scene.Fade > NumericConstants.vc(90))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LocalizedStrings.uz(37526), LocalizedStrings.uz(37517)));
        if (scene.DimLevel < 0 || scene.DimLevel > NumericConstants.vc(86))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LocalizedStrings.uz(37511), LocalizedStrings.uz(37619)));
        if (scene.Hour > NumericConstants.vc(35) || scene.Hour < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LocalizedStrings.uz(37621), LocalizedStrings.uz(37600)));
        if (scene.Minute > NumericConstants.vc(78) || scene.Minute < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, LocalizedStrings.uz(37605), LocalizedStrings.uz(37590)));
    }

    protected void AppendEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    protected virtual void ReadDimmingEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(102), (byte)NumericConstants.vc(4), 1, HandleEnabledReply, node);
    }

    /// <summary>
    /// Despite its name, this sends command vc(98) and routes the reply to HandleMinDimLevelReply,
    /// capturing the node for a possible retry.
    /// </summary>
    protected override void ReadSceneCount(NetworkNode node)
    {
        ReadCommand(NumericConstants.vc(98), message => HandleMinDimLevelReply(message, node), node);
    }

    protected override void ReadDimLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(3), 2, HandleDimLevelReply, node);
    }

    protected override void ReadSwitchStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(26), 1, __nbc07fdc0d074166add6118ab, node);
    }

    /// <summary>
    /// Counters must be zeroed before the count request, because ParseSceneResponse reports only
    /// when the retrieved count equals the announced count.
    /// </summary>
    protected override void InitializeSceneQuery(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenes = 0;
        _numberOfScenesRetrieved = 0;

        RequestSceneCount(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Byte 0 carries the flag as 1 or 0, and byte 1 is the constant vc(6).
    /// </summary>
    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        byte[] enabledByte = new byte[2];
        enabledByte[1] = (byte)NumericConstants.vc(6);
        enabledByte[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry(
            (ushort)NumericConstants.vc(100),
            1,
            enabledByte,
            node,
            true);
    }

    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
    {
        // The byte cast keeps only the low-order bits. The payload is sent high byte first.
        byte lowByte = (byte)midnightLine;
        byte highByte = (byte)(midnightLine >> NumericConstants.vc(14) & NumericConstants.vc(90));
        byte[] payload = new byte[] { highByte, lowByte };

        WriteCommandEntry(
            (ushort)NumericConstants.vc(100),
            (byte)NumericConstants.vc(103),
            payload,
            node,
            true);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkNode node)
    {
        // A fresh one-byte array is zero, so the byte is 1 when time-based and 0 otherwise.
        byte[] operationModeCommandEntry = !timeBased ? new byte[1]
            : new byte[] { 1 };

        WriteCommandEntry(
            (ushort)NumericConstants.vc(100),
            (byte)NumericConstants.vc(104),
            operationModeCommandEntry,
            node,
            true);
    }

    protected virtual void HandleEnabledReply(CommunicationMessage message)
    {
        // Any bit of the vc(14) mask set in the first byte counts as enabled.
        AppendEnabledRow((message.Data[0] & NumericConstants.vc(14)) > 0);
    }

    protected override void HandleDimLevelReply(CommunicationMessage message)
    {
        // Swapping the bytes before BitConverter.ToInt16 makes Data[0] the high byte on a
        // little-endian machine. For example, data {0x01, 0x2C} becomes {0x2C, 0x01}, which reads
        // as 300 before being passed to ic.
        byte[] payload = new byte[2];
        payload[0] = message.Data[1];
        payload[1] = message.Data[0];
        ic(BitConverter.ToInt16(payload, 0));
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        // Any nonzero first byte becomes true.
        ib(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        int minute = 0;
        int hour = 0;
        int dimLevel = 0;
        int fade = 0;
        int sceneIndex = 0;
        var scenesInOrder = true;

        // Counted before the marker check, so filler slots still move the query toward completion.
        _numberOfScenesRetrieved++;

        sceneIndex = message.Data[0];
        hour = message.Data[1];
        minute = message.Data[2];
        fade = (message.Data[NumericConstants.vc(4)] << NumericConstants.vc(14)) + message.Data[NumericConstants.vc(13)];
        // The stored value is divided by vc(86), undoing the scaling applied in
        // WriteSceneToDevice.
        dimLevel = ((message.Data[NumericConstants.vc(6)] << NumericConstants.vc(14)) + message.Data[NumericConstants.vc(3)]) / NumericConstants.vc(86);

        // An entry is dropped when either its hour or its minute equals the vc(105) marker.
        if (hour != NumericConstants.vc(105) && minute != NumericConstants.vc(105))
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        if (_numberOfScenesRetrieved != _numberOfScenes)
            return;

        _scenes = _scenes.OrderBy(y => y.Hour).ThenBy(y => y.Minute).ToList();

        // Checks that the stored indices run 0, 1, 2… in time order. Sorted indices 0, 1, 3 break
        // at the third scene and report false.
        var newSceneIndex = 0;
        foreach (var scene in _scenes)
        {
            if (scene.SceneIndex == newSceneIndex)
                newSceneIndex++;
            else
            {
                scenesInOrder = false;
                break;
            }
        }

        ib(_scenes, scenesInOrder);
    }

    protected virtual void QueueSceneRequests(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        var actions = new List<Action>();

        // The assignment sets the shared count from the first reply byte, and its value is also
        // passed to id.
        id(_numberOfScenes = message.Data[0]);

        // With no announced scenes no reads follow, so the empty list is reported here.
        if (_numberOfScenes == 0)
            ib(_scenes, true);

        var index = 0;
        // Queues one ReadSceneList per announced scene onto the sub-queue already running. Each
        // read passes vc(4) rather than this method's maxNumberOfScenes.
        while (index < _numberOfScenes)
        {
            actions.Add(() =>
            {
                ReadSceneList(node, NumericConstants.vc(4));
            });
            index++;
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.UPDATING, node);
    }

    protected override void HandleMinDimLevelReply(CommunicationMessage message, NetworkNode node)
    {
        switch (message.Type)
        {
            case MessageType.Unicast:
                // A unicast reply whose Result is not 1 sets the status and queues
                // ReadMinDimLevel. Because that read's reply returns here, every failing unicast
                // reply queues another read.
                if ((int)message.Result != 1)
                {
                    SetReadWriteStatus(true);
                    QueueActionsToExistingSubQueue(new List<Action> { () =>
                    {
                        ReadMinDimLevel(node);
                    } }, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.UPDATING, node);
                    return;
                }
                break;
        }

        int dimLevel = message.Data[0];

        switch (message.Type)
        {
            case MessageType.Unicast:
                // Only unicast values pass through Dali.ArcPowerToLightLevel; other message types
                // pass the raw byte to ib.
                dimLevel = Dali.ArcPowerToLightLevel(dimLevel);
                break;
        }

        ib(dimLevel);
    }

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(106), (byte)NumericConstants.vc(107), 1, message => HandleMinDimLevelReply(message, node), node);
    }

    protected virtual void RequestSceneCount(NetworkNode node, int maxNumberOfScenes)
    {
        // The reply continues the chain in QueueSceneRequests, carrying maxNumberOfScenes along.
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(15), 1, message => QueueSceneRequests(message, node, maxNumberOfScenes), node);
    }

    protected virtual void ReadSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        // Each reply is handed to ParseSceneResponse, which counts it toward the announced total.
        ReadMemoryBank((ushort)NumericConstants.vc(99), (byte)NumericConstants.vc(14), (byte)NumericConstants.vc(15), message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    protected void ClearSchedule(NetworkNode node)
    {
        // Sends a single zero byte as command vc(108). It runs first in every scene write batch,
        // before any scene is written.
        WriteCommandEntry(
            (ushort)NumericConstants.vc(100),
            (byte)NumericConstants.vc(108),
            new byte[1], node, true);
    }
}
