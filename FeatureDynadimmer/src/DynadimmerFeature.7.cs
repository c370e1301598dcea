/*
 * Reads and writes a node's dimming schedule by queuing closures on the base class's action queue,
 * grouped under feature keys such as scenes, enabled flag and midnight line. Writes pack values
 * into byte payloads sent through WriteCommandEntry. Reads call ReadMemoryBank or ReadCommand with
 * a callback that decodes the reply and either stores it in a FeatureData table or passes it on to
 * base members. Scene retrieval is a chain: InitializeSceneRetrieval resets the counters,
 * ReadSceneRecords fetches the scene count, ProcessSceneCountResponse queues the record reads, and
 * ProcessSceneRecords collects the records and reports them sorted by time once the count is
 * reached.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NetworkLayout;
using Utility;

/// <summary>
/// The fields _scenes, _numberOfScenes and _numberOfScenesRetrieved are shared by the asynchronous
/// scene-read callbacks, so two retrievals running at once on one instance would overwrite each
/// other's counters and list.
/// </summary>
internal class DynadimmerFeature : DynadimmerFeatureBase {
    /// <summary>
    /// Registers two single-column tables, each named after the key it is stored under, so later
    /// reads have a table ready to add rows to.
    /// </summary>
    public DynadimmerFeature(ICommunicationManager commManager) : base(commManager) {
        DataTable enabledDataTable = new DataTable(FeatureSet.Dynadim.Enabled);
        enabledDataTable.Columns.Add(StringLookup.uz(14078), typeof(bool));
        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabledDataTable);
        DataTable middnightLinedataTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
        middnightLinedataTable.Columns.Add(StringLookup.uz(13958), typeof(int));
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, middnightLinedataTable);
    }

    /// <summary>
    /// The same bank number is used by ReadDimLevelBank, ReadSceneEnabledBank, ReadSceneRecords and
    /// QueueSceneRetrieval.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)ConstantProvider.vc(99) };
    }

    /// <summary>
    /// The action list puts the device-side clear first, then one queued call per scene in time
    /// order, then padding calls up to the fixed slot limit, and hands the whole list to
    /// QueueActions in that order.
    /// </summary>
    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes) {
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        List<Action> actionsToWrite = new List<Action>();
        actionsToWrite.Add(() => ClearScenes(node));
        // Sorting by hour and then minute gives each slot index the time order that
        // ProcessSceneRecords later checks the stored indices against.
        List<DynadimScriptScene> scenesToWrite = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        int sceneIndex = ConstantProvider.vc(1);
        foreach (DynadimScriptScene sceneToWrite in scenesToWrite) {
            // Validation runs before anything is queued, so one out-of-range scene throws
            // ArgumentException and nothing from this call is queued, although the cached scene
            // rows were already cleared.
            ValidateSceneRanges(sceneToWrite);
            // The loop variable is copied so that each lambda captures its own slot index and not
            // sceneIndex, which keeps advancing.
            int index = sceneIndex;
            actionsToWrite.Add(
                () => id(sceneToWrite, index, node, maxNumberOfScenes)
            );
            sceneIndex += ConstantProvider.vc(0);
        }
        // Pad rest of scenes to be erased
        for (int i = sceneIndex; i < ConstantProvider.vc(4); i += ConstantProvider.vc(0)) {
            // Same per-lambda copy as in the scene loop.
            int index = i;
            // The last two arguments use the constant that ProcessSceneRecords compares hour and
            // minute with before it keeps a record.
            actionsToWrite.Add(() => id(
                new DynadimScriptScene(ConstantProvider.vc(1), ConstantProvider.vc(1), ConstantProvider.vc(105), ConstantProvider.vc(105)), index, node, maxNumberOfScenes
            ));
        }
        QueueActions(actionsToWrite, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// The payload layout differs from the record layout decoded in ProcessSceneRecords, so byte
    /// positions cannot be mirrored from one to the other. Fade and the scaled dim level are split
    /// into two bytes each. Minute, hour and scene number take one masked byte each.
    /// </summary>
    public override void WriteSceneData(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes) {
        byte[] writeData = new byte[ConstantProvider.vc(15)];
        // The shifted part of Fade goes to one position and the masked low part to the other, the
        // same split that WriteMidnightLine uses.
        writeData[ConstantProvider.vc(1)] = (byte)(scene.Fade >> ConstantProvider.vc(14) & ConstantProvider.vc(90));
        writeData[ConstantProvider.vc(0)] = (byte)(scene.Fade & ConstantProvider.vc(90));
        // DimLevel is multiplied by the factor that ProcessSceneRecords divides by and that
        // ValidateSceneRanges uses as its upper bound. The product is then split into two bytes.
        writeData[ConstantProvider.vc(2)] = (byte)(scene.DimLevel * ConstantProvider.vc(86) >> ConstantProvider.vc(14) & ConstantProvider.vc(90));
        writeData[ConstantProvider.vc(6)] = (byte)(scene.DimLevel * ConstantProvider.vc(86) & ConstantProvider.vc(90));
        writeData[ConstantProvider.vc(3)] = (byte)(scene.Minute & ConstantProvider.vc(90));
        writeData[ConstantProvider.vc(4)] = (byte)(scene.Hour & ConstantProvider.vc(90));
        writeData[ConstantProvider.vc(13)] = (byte)(sceneNumber & ConstantProvider.vc(90));
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(101), writeData, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// Removes all cached rows before queuing the read, so the table is empty until
    /// ProcessEnabledResponse adds the new row.
    /// </summary>
    internal void QueueEnabledRefresh(NetworkNode node) {
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(
            () => ReadEnabledMemoryBank(node),
            FeatureSet.Dynadim.Enabled,
            ReadWriteStatus.Reading,
            node
        );
    }

    /// <summary>
    /// The cached row is cleared, and this write does not add a new one. The table stays empty
    /// until QueueEnabledRefresh is run.
    /// </summary>
    internal void QueueEnabledWrite(bool enabled, NetworkNode node) {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(
            () => WriteEnabledCommand(enabled, node),
            FeatureSet.Dynadim.Enabled,
            ReadWriteStatus.Writing,
            node
        );
    }

    /// <summary>
    /// Each field is checked against inclusive bounds in the order fade, dim level, hour, minute.
    /// The first failure throws, and its message names that field and its range.
    /// </summary>
    protected void ValidateSceneRanges(DynadimScriptScene scene) {
        if (scene.Fade > ConstantProvider.vc(90) || scene.Fade < ConstantProvider.vc(1)) {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.uz(13967), StringLookup.uz(13972))
            );
        }
        if (scene.DimLevel > ConstantProvider.vc(86) || scene.DimLevel < ConstantProvider.vc(1)) {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.uz(13982), StringLookup.uz(13986))
            );
        }
        if (scene.Hour > ConstantProvider.vc(35) || scene.Hour < ConstantProvider.vc(1)) {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.uz(13996), StringLookup.uz(14001))
            );
        }
        if (scene.Minute > ConstantProvider.vc(78) || scene.Minute < ConstantProvider.vc(1)) {
            throw new ArgumentException(
                string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.uz(14012), StringLookup.uz(13647))
            );
        }
    }

    protected void AddEnabledRow(bool enabled) {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(enabled);
    }

    /// <summary>
    /// Reads a different bank from the scene data, and the reply goes to ProcessEnabledResponse.
    /// </summary>
    protected virtual void ReadEnabledMemoryBank(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.vc(102), (byte)ConstantProvider.vc(4), (byte)ConstantProvider.vc(0), ProcessEnabledResponse, node);
    }

    /// <summary>
    /// The reply goes to ProcessDimLevelResponse together with the node, so that the fallback read
    /// can be queued there.
    /// </summary>
    protected override void ReadSceneCommand(NetworkNode node) {
        ReadCommand(ConstantProvider.vc(98), message => ProcessDimLevelResponse(message, node), node);
    }

    /// <summary>
    /// The reply is handed to ProcessMidnightLineResponse.
    /// </summary>
    protected override void ReadDimLevelBank(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(3), (byte)ConstantProvider.vc(2), ProcessMidnightLineResponse, node);
    }

    protected override void ReadSceneEnabledBank(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(26), (byte)ConstantProvider.vc(0), ReadReadOrWriteCommandEnabled, node);
    }

    /// <summary>
    /// The list and both counters are reset before the first read so that values from an earlier
    /// retrieval cannot reach the completion check in ProcessSceneRecords.
    /// </summary>
    protected override void InitializeSceneRetrieval(NetworkNode node, int maxNumberOfScenes) {
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = ConstantProvider.vc(1);
        _numberOfScenes = ConstantProvider.vc(1);
        ReadSceneRecords(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Uses the same two-byte split as Fade in WriteSceneData. lowerByteValue holds the shifted
    /// high-order part and upperByteValue the masked low part.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, NetworkNode node) {
        byte lowerByteValue = (byte)(midnightLine >> ConstantProvider.vc(14) & ConstantProvider.vc(90));
        byte upperByteValue = (byte)(midnightLine & ConstantProvider.vc(90));
        byte[] writeData = new byte[ConstantProvider.vc(2)];
        writeData[ConstantProvider.vc(1)] = lowerByteValue;
        writeData[ConstantProvider.vc(0)] = upperByteValue;
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(103), writeData, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// A new byte array starts zeroed, so when timeBased is false the payload keeps all zero bytes.
    /// </summary>
    protected override void EnableTimeBasedMode(bool timeBased, NetworkNode node) {
        bool useProfile = timeBased;
        byte[] writeData = new byte[ConstantProvider.vc(0)];
        if (useProfile) {
            writeData[ConstantProvider.vc(1)] = (byte)ConstantProvider.vc(0);
        }
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(104), writeData, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// The data byte is masked with a single constant, and any nonzero result counts as enabled.
    /// </summary>
    protected virtual void ProcessEnabledResponse(CommunicationMessage message) {
        AddEnabledRow(Convert.ToBoolean(message.Data[ConstantProvider.vc(1)] & ConstantProvider.vc(14)));
    }

    /// <summary>
    /// The two bytes are copied in reply order and read as a signed 16-bit value, using the
    /// platform's byte order.
    /// </summary>
    protected override void ProcessMidnightLineResponse(CommunicationMessage message) {
        byte[] midnightLineBytes = new byte[] { message.Data[ConstantProvider.vc(0)], message.Data[ConstantProvider.vc(1)] };
        ic(BitConverter.ToInt16(midnightLineBytes, ConstantProvider.vc(1)));
    }

    /// <summary>
    /// Any nonzero data byte is read as true.
    /// </summary>
    protected override void ReadReadOrWriteCommandEnabled(CommunicationMessage message) {
        ib(Convert.ToBoolean(message.Data[ConstantProvider.vc(1)]));
    }

    /// <summary>
    /// Each reply increments the retrieved counter. A record is kept only when neither hour nor
    /// minute equals the placeholder constant written by WriteScenes.
    /// </summary>
    protected override void ProcessSceneRecords(CommunicationMessage message, int maxNumberOfScenes) {
        int sceneIndex, hour, minute, fade, dimLevel;
        _numberOfScenesRetrieved += ConstantProvider.vc(0);

        // Get scene
        sceneIndex = message.Data[ConstantProvider.vc(1)];
        hour = message.Data[ConstantProvider.vc(0)];
        minute = message.Data[ConstantProvider.vc(2)];
        // The high byte is shifted and added to the low byte, the reverse of the split in
        // WriteSceneData.
        fade = (message.Data[ConstantProvider.vc(4)] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(13)];
        // Dividing by the scale factor that WriteSceneData multiplied by is integer division, so
        // any remainder is dropped.
        dimLevel = ((message.Data[ConstantProvider.vc(6)] << ConstantProvider.vc(14)) + message.Data[ConstantProvider.vc(3)]) / ConstantProvider.vc(86);
        if (hour != ConstantProvider.vc(105) && minute != ConstantProvider.vc(105)) {
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
        }

        // Check whether the stored scene indices follow the time order
        if (_numberOfScenesRetrieved == _numberOfScenes) {
            // Skipped slots are not in the list, so they do not advance expectedIndex in the check
            // below.
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
            bool scenesInOrder = ConstantProvider.vc(0) != 0;
            int expectedIndex = ConstantProvider.vc(1);
            foreach (DynadimScriptScene scene in _scenes) {
                // The first index that differs ends the check. Stored indices must be consecutive
                // from the start value when walked in time order.
                if (scene.SceneIndex != expectedIndex) {
                    scenesInOrder = ConstantProvider.vc(1) != 0;
                    break;
                }
                expectedIndex += ConstantProvider.vc(0);
            }
            ib(_scenes, scenesInOrder);
        }
    }

    /// <summary>
    /// The count stored here is the target the retrieved counter in ProcessSceneRecords must reach
    /// exactly; if it never matches, no completion report happens.
    /// </summary>
    protected virtual void ProcessSceneCountResponse(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes) {
        List<Action> actionToQueue;
        int index;
        _numberOfScenes = message.Data[ConstantProvider.vc(1)];
        id(_numberOfScenes);
        actionToQueue = new List<Action>();
        index = ConstantProvider.vc(1);
        while (index < _numberOfScenes) {
            // Every queued read is identical and carries no scene index. The fixed argument is the
            // slot limit that WriteScenes pads up to, not the caller's maxNumberOfScenes.
            actionToQueue.Add(() => QueueSceneRetrieval(node, ConstantProvider.vc(4)));
            index += ConstantProvider.vc(0);
        }
        // The record reads join the existing scenes sub-queue instead of starting a new one.
        QueueActionsToExistingSubQueue(actionToQueue, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Reading, node);
    }

    protected override void ProcessDimLevelResponse(CommunicationMessage message, NetworkNode node) {
        List<Action> actionToQueue = new List<Action>();
        // For a DALI reply whose Result differs from the checked value, the status flag is set and
        // ReadMinDimLevel is queued, and that read's reply comes back to this method.
        if ((int)message.Result != ConstantProvider.vc(0) && message.Type == MessageType.Dali) {
            SetReadWriteStatus(ConstantProvider.vc(0) != 0);
            actionToQueue.Add(() => ReadMinDimLevel(node));
            QueueActionsToExistingSubQueue(actionToQueue, FeatureSet.Dynadim.MinDimLevel, ReadWriteStatus.Reading, node);
        }
        else {
            int dimLevel = message.Data[ConstantProvider.vc(1)];
            if (message.Type == MessageType.Dali) {
                // Only DALI replies are converted from arc power to a light level. Other types
                // pass the raw byte through.
                dimLevel = Dali.ArcPowerToLightLevel(dimLevel);
            }
            ib(dimLevel);
        }
    }

    protected virtual void ReadMinDimLevel(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.vc(106), (byte)ConstantProvider.vc(107), (byte)ConstantProvider.vc(0), message => ProcessDimLevelResponse(message, node), node);
    }

    /// <summary>
    /// First step of the record chain: this read returns the scene count.
    /// </summary>
    protected virtual void ReadSceneRecords(NetworkNode node, int maxNumberOfScenes) {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(15), (byte)ConstantProvider.vc(0), message => ProcessSceneCountResponse(message, node, maxNumberOfScenes), node);
    }

    protected virtual void QueueSceneRetrieval(NetworkNode node, int maxNumberOfScenes) {
        ReadMemoryBank((ushort)ConstantProvider.vc(99), (byte)ConstantProvider.vc(14), (byte)ConstantProvider.vc(15), message => ProcessSceneRecords(message, maxNumberOfScenes), node);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node) {
        byte[] writeData = new byte[ConstantProvider.vc(2)];
        writeData[ConstantProvider.vc(0)] = (byte)ConstantProvider.vc(6);
        // The second byte is one of two constants chosen by the flag. The first byte is fixed.
        writeData[ConstantProvider.vc(1)] = (byte)(enabled ? ConstantProvider.vc(0) : ConstantProvider.vc(1));
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(0), writeData, node, ConstantProvider.vc(0) != 0);
    }

    /// <summary>
    /// WriteScenes queues this first, so the device's slots are cleared before the sorted scenes
    /// and the padding are written.
    /// </summary>
    protected void ClearScenes(NetworkNode node) {
        WriteCommandEntry((ushort)ConstantProvider.vc(100), (byte)ConstantProvider.vc(108), new byte[ConstantProvider.vc(0)], node, ConstantProvider.vc(0) != 0);
    }
}
