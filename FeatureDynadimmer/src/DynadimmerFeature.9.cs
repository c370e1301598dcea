/*
 * Reads and writes a node's timed dimming schedule, its enable flag and related settings. Each
 * device access is queued as an action that issues one memory-bank read or command write through
 * the base class, and reply callbacks fill the FeatureData tables or pass parsed values on to base
 * members. A scene read is a chain: InitializeSceneData resets the shared fields _scenes,
 * _numberOfScenes and _numberOfScenesRetrieved, ReadSceneBlock fetches the scene count,
 * ParseSceneBlockResponse queues one schedule read per scene, and ParseSceneResponse finishes once
 * the retrieved count reaches that count. A scene write queues a clear and then every slot up to
 * the maximum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using Utility;

internal class DynadimmerFeature : DynadimFeatureBase
{
    /// <summary>
    /// Registers the Enabled table with one bool column and the MidnightLine table with one int
    /// column under their FeatureData keys, so later reads and writes can clear them and add rows.
    /// </summary>
    public DynadimmerFeature(ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(Utility.FeatureSet.Dynadim.Enabled);
        enabledTable.Columns.Add(StringLookup.ud(32736), typeof(bool));
        FeatureData.Add(Utility.FeatureSet.Dynadim.Enabled, enabledTable);

        var midnightLineTable = new DataTable(Utility.FeatureSet.Dynadim.MidnightLine);
        midnightLineTable.Columns.Add(StringLookup.ud(32744), typeof(int));
        FeatureData.Add(Utility.FeatureSet.Dynadim.MidnightLine, midnightLineTable);
    }

    /// <summary>
    /// Reports the one bank that RequestMidnightLine, RequestDimEnabled, ReadSceneBlock and
    /// ReadSceneSchedule all read from.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantTable.ug(96)
        };
    }

    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();

        var actions = new List<Action>();
        // The clear command is queued ahead of every scene slot.
        actions.Add(() => ClearScenes(node));

        // Slots follow time of day, for example scenes at 22:30, 06:00 and 22:10 get indexes 0 for
        // 06:00, 1 for 22:10 and 2 for 22:30.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        var index = 0;

        foreach (var scene in sortedScenes)
        {
            // Validation runs while the list is built and QueueActions is only reached afterwards,
            // so one invalid scene throws and nothing from this call is queued.
            ValidateScene(scene);

            var sceneToWrite = scene;
            // index keeps changing after the lambda is created, so each action captures its own
            // copy.
            var sceneIndex = index;
            actions.Add(() => hu(sceneToWrite, sceneIndex, node, maxNumberOfScenes));

            index++;
        }

        // Pads the unused slots, for example 3 scenes with a maximum of 8 fill slots 3 to 7 with
        // entries whose hour and minute are ug(102), the value ParseSceneResponse skips when
        // reading back. These placeholders bypass ValidateScene. With more scenes than the maximum
        // the loop does not run.
        for (; index < maxNumberOfScenes; index++)
        {
            var sceneIndex = index;
            actions.Add(() => hu(new DynadimScriptScene(0, 0, ConstantTable.ug(102), ConstantTable.ug(102)), sceneIndex, node, maxNumberOfScenes));
        }

        QueueActions(actions, Utility.FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Packs one slot into a ug(14)-byte buffer with unset bytes left zero, and each value
        // keeps only its low 8 bits per byte, so a fade of 300 becomes data[0] = 1 and data[1] =
        // 44.
        var data = new byte[ConstantTable.ug(14)];

        data[0] = (byte) ((scene.Fade >> 8) & 0xFF);
        data[1] = (byte) (scene.Fade & 0xFF);
        // The dim level is multiplied by ug(85) before being split into a high and low byte;
        // ParseSceneResponse divides by the same constant to undo it.
        data[2] = (byte) (((scene.DimLevel * ConstantTable.ug(85)) >> 8) & 0xFF);
        data[ConstantTable.ug(4)] = (byte) ((scene.DimLevel * ConstantTable.ug(85)) & 0xFF);
        data[ConstantTable.ug(3)] = (byte) (scene.Minute & 0xFF);
        data[ConstantTable.ug(11)] = (byte) (scene.Hour & 0xFF);
        data[ConstantTable.ug(12)] = (byte) (sceneNumber & 0xFF);

        WriteCommandEntry((ushort) ConstantTable.ug(97), (byte) ConstantTable.ug(98), data, node, true);
    }

    internal void QueueEnabledReset(NetworkLayout.NetworkNode node)
    {
        // Rows are emptied first so that the single row added by HandleEnabledResponse is the only
        // one present after the read.
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Clear();

        QueueAction(() => RequestEnabledState(node), Utility.FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Clear();

        QueueAction(() => WriteEnabledCommand(enabled, node), Utility.FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    protected void ValidateScene(DynadimScriptScene scene)
    {
        // Each field must lie in 0 to its limit inclusive, and the checks stop at the first
        // failing field in the order fade, dim level, hour, minute.
        if (scene.Fade > ConstantTable.ug(87) || scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ud(32753), StringLookup.ud(32762)));
        }

        if (scene.DimLevel > ConstantTable.ug(85) || scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ud(32704), StringLookup.ud(32724)));
        }

        if (scene.Hour > ConstantTable.ug(34) || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ud(32722), StringLookup.ud(31783)));
        }

        if (scene.Minute > ConstantTable.ug(77) || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ud(31778), StringLookup.ud(31793)));
        }
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Utility.FeatureSet.Dynadim.Enabled].Rows.Add(new object[] {enabled});
    }

    protected virtual void RequestEnabledState(NetworkLayout.NetworkNode node)
    {
        // Reads one byte from bank ug(99); only bit 0x08 of it is used, by HandleEnabledResponse.
        ReadMemoryBank((ushort) ConstantTable.ug(99), (byte) ConstantTable.ug(11), 1,
            message => HandleEnabledResponse(message), node);
    }

    protected override void ReadSceneEntries(NetworkLayout.NetworkNode node)
    {
        // Issues a command read whose reply goes to HandleStatusResponse, which handles a minimum
        // dim level rather than scene entries.
        ReadCommand(ConstantTable.ug(95),
            message => HandleStatusResponse(message, node), node);
    }

    protected override void RequestMidnightLine(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ug(96), (byte) ConstantTable.ug(3), 2,
            message => HandleMidnightLineResponse(message), node);
    }

    protected override void RequestDimEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ug(96), (byte) ConstantTable.ug(25), 1,
            message => HandleDimEnabledResponse(message), node);
    }

    protected override void InitializeSceneData(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // These fields are shared by the reply callbacks, so they must be reset before the count
        // read, or the retrieved counter in ParseSceneResponse would start from a previous read.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = 0;
        _numberOfScenes = 0;

        ReadSceneBlock(node, maxNumberOfScenes);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        var data = new byte[2];

        // Byte 0 carries the flag as 1 or 0 and byte 1 a fixed value ug(4).
        data[1] = (byte) ConstantTable.ug(4);
        data[0] = (byte) (enabled ? 1 : 0);

        WriteCommandEntry((ushort) ConstantTable.ug(97), 1, data, node, true);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkLayout.NetworkNode node)
    {
        // Splits the value most significant byte first, so 300 is written as {1, 44}; bits above
        // the lowest 16 are dropped.
        var msb = (byte) ((midnightLine >> 8) & 0xFF);
        byte lsb = 0;
        byte[] dataToWrite = null;

        lsb = (byte) midnightLine;

        dataToWrite = new[] { msb, lsb };

        WriteCommandEntry((ushort) ConstantTable.ug(97), (byte) ConstantTable.ug(100),
            dataToWrite, node, true);
    }

    protected override void WriteTimeBasedEnabled(bool timeBased, NetworkLayout.NetworkNode node)
    {
        byte[] dataToWrite = null;

        if (timeBased)
        {
            dataToWrite = new byte[] {(byte) 1};
        }
        else
        {
            dataToWrite = new byte[] {(byte) 0};
        }

        WriteCommandEntry((ushort) ConstantTable.ug(97), (byte) ConstantTable.ug(101), 
            dataToWrite, node, true);
    }

    // Responses
    protected virtual void HandleEnabledResponse(CommunicationMessage message)
    {
        // A byte of 0x0C sets true and 0x04 sets false, since only bit 0x08 is tested.
        AddEnabledRow((message.Data[0] & 0x08) > 0);
    }

    protected override void HandleMidnightLineResponse(CommunicationMessage message)
    {
        // The device sends the high byte first, and BitConverter reads the host's order, so the
        // bytes are swapped; on a little-endian host {0x01, 0x2C} gives 300. Values above 0x7FFF
        // come out negative as Int16.
        var msbLsb = new byte[] { message.Data[1], message.Data[0] };

        ht(BitConverter.ToInt16(msbLsb, 0));
    }

    protected override void HandleDimEnabledResponse(CommunicationMessage message)
    {
        hs(Convert.ToBoolean(message.Data[0]));
    }

    protected override void ParseSceneResponse(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Counted before the empty-slot check, so placeholder slots still count toward completion.
        _numberOfScenesRetrieved++;

        int sceneIndex = message.Data[0];
        int hour = message.Data[1];
        int minute = message.Data[2];
        var fade = (message.Data[ConstantTable.ug(11)] << 8) + message.Data[ConstantTable.ug(12)];
        var dimLevel = ((message.Data[ConstantTable.ug(4)] << 8) + message.Data[ConstantTable.ug(3)]) / ConstantTable.ug(85);

        // A slot is kept only when both hour and minute differ from the placeholder value ug(102).
        if (hour != ConstantTable.ug(102) && minute != ConstantTable.ug(102))
        {
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));
        }

        if (_numberOfScenesRetrieved == _numberOfScenes)
        {
            // After sorting by time, done is true only if the scene indexes run 0, 1, 2 and so on
            // without a gap, so [0, 1, 2] gives true and [0, 2] stops at the second scene with
            // false.
            _scenes = _scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

            var currentSceneIndex = 0;
            var done = true;

            foreach (var scene in _scenes)
            {
                if (scene.SceneIndex != currentSceneIndex)
                {
                    done = false;
                    break;
                }

                currentSceneIndex++;
            }

            hs(_scenes, done);
        }
    }

    protected virtual void ParseSceneBlockResponse(CommunicationMessage message, NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // The count is one byte, 0 to 255; with 0 no schedule reads are queued, so
        // ParseSceneResponse never reaches its completion step for this read.
        _numberOfScenes = message.Data[0];

        hu(_numberOfScenes);

        var actions = new List<Action>();

        for (var i = 0; i < _numberOfScenes; ++i)
        {
            // Every queued read is identical; each scene's index comes from byte 0 of its reply.
            actions.Add(() => ReadSceneSchedule(node, maxNumberOfScenes));
        }

        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    protected override void HandleStatusResponse(CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        // A reply counts as valid when it reports Success or is not of type Response.
        var isValidResponse = ((int)message.Result == (int)CommLayerInterface.ReturnValue.Success) || (message.Type != CommLayerInterface.MessageType.Response);

        if (!isValidResponse)
        {
            // On an invalid reply the minimum dim level is read from memory instead, and that
            // read's reply also comes back to this method.
            SetReadWriteStatus(true);

            QueueActionsToExistingSubQueue(new List<Action> { () => ReadMinDimLevel(node) },
                    Utility.FeatureSet.Dynadim.MinDimLevel,
                    ReadWriteStatus.Read,
                    node);
        }
        else
        {
            int minDimLevel = message.Data[0];

            // Only Response replies are converted from DALI arc power to a light level; other
            // replies use the raw byte.
            if (message.Type == CommLayerInterface.MessageType.Response)
            {
                minDimLevel = Utility.Dali.ArcPowerToLightLevel(minDimLevel);
            }

            hs(minDimLevel);
        }
    }

    protected virtual void ReadMinDimLevel(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ug(103), (byte) ConstantTable.ug(104), 1,
            message => HandleStatusResponse(message, node), node);
    }

    protected virtual void ReadSceneBlock(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort) ConstantTable.ug(96), (byte) ConstantTable.ug(14), 1,
            message => ParseSceneBlockResponse(message, node, maxNumberOfScenes), node);
    }

    protected virtual void ReadSceneSchedule(NetworkLayout.NetworkNode node, int maxNumberOfScenes)
    {
        // Reads ug(14) bytes at offset 8, the same size as the buffer WriteSceneEntry builds.
        ReadMemoryBank((ushort) ConstantTable.ug(96), 8, (byte) ConstantTable.ug(14),
            message => ParseSceneResponse(message, maxNumberOfScenes), node);
    }

    protected void ClearScenes(NetworkLayout.NetworkNode node)
    {
        // Sends one zero byte as the clear command's payload.
        WriteCommandEntry((ushort) ConstantTable.ug(97), (byte) ConstantTable.ug(105), new byte[1], node, true);
    }
}
