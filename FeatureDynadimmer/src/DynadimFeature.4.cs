/*
 * Reads and writes a node's dynamic-dimming settings: an on/off flag, a two-byte midnight value, a
 * one-byte mode flag and a list of timed scenes. Writes build fixed byte layouts for
 * WriteCommandEntry, and reads go through ReadMemoryBank with callbacks that parse message.Data. A
 * scene read runs in two phases: InitializeScenes resets the shared list and counters,
 * ReadSceneBanks fetches a count, ProcessSceneCount queues one record read per scene, and
 * ParseSceneRecords collects records until the retrieved count reaches that count. A scene write
 * queues a clear, then the sorted entries, then placeholder entries, all in one ordered queue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimFeature : CommandFeatureBase
{
    #region Fields

    /// <summary>
    /// Scenes gathered during a read; InitializeScenes resets it, and it is replaced by a sorted
    /// copy once the last record arrives.
    /// </summary>
    protected List<DynadimScriptScene> _scenes;

    /// <summary>
    /// Record count the node reported, set in ProcessSceneCount; ParseSceneRecords compares against
    /// it to detect the last record.
    /// </summary>
    protected int _numberOfScenes;

    /// <summary>
    /// Counts every parsed record, including skipped placeholder records, so completion is still
    /// reached when slots are empty.
    /// </summary>
    protected int _numberOfScenesRetrieved;

    #endregion

    #region Constructors

    /// <summary>
    /// Registers two single-column tables, one bool and one int, under the enabled and midnight
    /// keys; reply handlers later add rows to them.
    /// </summary>
    public DynadimFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.Dynadim.Enabled);
        enabledTable.Columns.Add(StringTable.uz(25598), typeof(bool));
        FeatureData.Add(FeatureSet.Dynadim.Enabled, enabledTable);

        var midnightLineTable = new DataTable(FeatureSet.Dynadim.MidnightLine);
        midnightLineTable.Columns.Add(StringTable.uz(25574), typeof(int));
        FeatureData.Add(FeatureSet.Dynadim.MidnightLine, midnightLineTable);
    }

    #endregion

    #region Methods

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.vc(99) };
    }

    /// <summary>
    /// Every scene is validated before anything is queued, so one out-of-range scene throws and
    /// nothing is written. Sorting by hour then minute makes slot numbers follow time order: scenes
    /// at 22:00 and 06:30 become slot 0 = 06:30 and slot 1 = 22:00.
    /// </summary>
    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        var actions = new List<Action>();
        actions.Add(() => ClearScenes(node));

        var sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        int index = 0;
        foreach (var scene in sortedScenes)
        {
            ValidateScene(scene);

            // The loop mutates index, so a lambda capturing it directly would see its final value;
            // the per-iteration copies keep each action's own scene and slot.
            var sceneToWrite = scene;
            int sceneIndex = index;
            actions.Add(() => WriteSceneEntry(sceneToWrite, sceneIndex, node, maxNumberOfScenes));

            index += 1;
        }

        // Fills the remaining slots up to ConstantTable.vc(4) with placeholder scenes whose last
        // two arguments are vc(105), the value ParseSceneRecords treats as empty hour and minute;
        // if there are already that many scenes, nothing is added.
        while (index < ConstantTable.vc(4))
        {
            int sceneIndex = index;
            actions.Add(() => WriteSceneEntry(
                new DynadimScriptScene(0, ConstantTable.vc(86), ConstantTable.vc(105), ConstantTable.vc(105)),
                sceneIndex,
                node,
                maxNumberOfScenes));

            index += 1;
        }

        QueueActions(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Packs fade as high then low byte, the scaled dim level as high then low byte, then minute,
    /// hour and slot number, each masked to a byte; the array length matches the record size
    /// ReadSceneCountBank reads back.
    /// </summary>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        var entry = new byte[ConstantTable.vc(15)];

        entry[0] = (byte)((scene.Fade >> ConstantTable.vc(14)) & ConstantTable.vc(90));
        entry[1] = (byte)(scene.Fade & ConstantTable.vc(90));
        // The level is multiplied by vc(86) before splitting, and ParseSceneRecords divides by the
        // same constant, so the two must change together.
        entry[ConstantTable.vc(2)] = (byte)(((scene.DimLevel * ConstantTable.vc(86)) >> ConstantTable.vc(14)) & ConstantTable.vc(90));
        entry[ConstantTable.vc(6)] = (byte)((scene.DimLevel * ConstantTable.vc(86)) & ConstantTable.vc(90));
        entry[ConstantTable.vc(3)] = (byte)(scene.Minute & ConstantTable.vc(90));
        entry[ConstantTable.vc(4)] = (byte)(scene.Hour & ConstantTable.vc(90));
        entry[ConstantTable.vc(13)] = (byte)(sceneNumber & ConstantTable.vc(90));

        WriteCommandEntry((ushort)ConstantTable.vc(100), (byte)ConstantTable.vc(101), entry, node, true);
    }

    /// <summary>
    /// Drops the cached flag and queues a fresh read; ApplyEnabledMessage adds the new row when the
    /// reply arrives.
    /// </summary>
    internal void RefreshScenes(NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Clear();
        QueueAction(() => ReadEnabledBank(node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The cached rows are cleared and only a later read fills them again.
    /// </summary>
    internal void QueueEnabledUpdate(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Clear();
        QueueAction(() => WriteEnabledCommand(enabled, node), FeatureSet.Dynadim.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Each field must lie in an inclusive range starting at zero. Fields are checked in the order
    /// fade, dim level, hour, minute, and the first failure throws ArgumentException.
    /// </summary>
    protected void ValidateScene(DynadimScriptScene scene)
    {
        if (scene.Fade > ConstantTable.vc(90) || scene.Fade < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.uz(25581), StringTable.uz(25560)));

        if (scene.DimLevel > ConstantTable.vc(86) || scene.DimLevel < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.uz(25566), StringTable.uz(25546)));

        if (scene.Hour > ConstantTable.vc(35) || scene.Hour < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.uz(25520), StringTable.uz(25531)));

        if (scene.Minute > ConstantTable.vc(78) || scene.Minute < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.uz(25504), StringTable.uz(25517)));
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[FeatureSet.Dynadim.Enabled].Rows.Add(new object[] { enabled });
    }

    protected virtual void ReadEnabledBank(NetworkNode node)
    {
        // Reads a single byte; ApplyEnabledMessage tests one bit of it.
        ReadMemoryBank((ushort)ConstantTable.vc(102), (byte)ConstantTable.vc(4), (byte)1, ApplyEnabledMessage, node);
    }

    protected override void ReadSceneCommand(NetworkNode node)
    {
        ReadCommand(ConstantTable.vc(98), message => HandleReadStatus(message, node), node);
    }

    protected override void ReadMidnightLine(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(3), (byte)ConstantTable.vc(2), ApplyMidnightMessage, node);
    }

    protected override void ReadEnabledFlagBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(26), (byte)1, ApplyEnabledFlagMessage, node);
    }

    /// <summary>
    /// Must run before any record arrives; otherwise counts left from an earlier read could end
    /// this one early or late.
    /// </summary>
    protected override void InitializeScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRetrieved = 0;
        _numberOfScenes = 0;
        ReadSceneBanks(node, maxNumberOfScenes);
    }

    protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The first byte carries the flag as 1 or 0, and the second is a fixed constant.
        var entry = new byte[ConstantTable.vc(2)];
        entry[1] = (byte)ConstantTable.vc(6);
        entry[0] = (byte)(enabled ? 1 : 0);

        WriteCommandEntry((ushort)ConstantTable.vc(100), (byte)1, entry, node, true);
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // The byte cast keeps the low eight bits, and the shifted, masked value supplies the high
        // byte, which goes first.
        var midL = (byte) midnightLine;
        var midH = (byte) ((midnightLine >> ConstantTable.vc(14)) & ConstantTable.vc(90));

        var entry = new byte[ConstantTable.vc(2)];
        entry[0] = midH;
        entry[1] = midL;

        WriteCommandEntry(
            (ushort)ConstantTable.vc(100),
            (byte)ConstantTable.vc(103),
            entry,
            node,
            true);
    }

    protected override void WriteTimeBasedMode(bool timeBased,
                                               NetworkNode node)
    {
        // A new byte array is zero-filled, so false sends a single zero byte.
        var boolField = timeBased ? new byte[1] { 1 } : new byte[1];
        WriteCommandEntry(
            (ushort)ConstantTable.vc(100),
            (byte)ConstantTable.vc(104),
            boolField,
            node,
            true);
    }

    protected virtual void ApplyEnabledMessage(CommunicationMessage message)
    {
        // Any nonzero result of masking the first byte counts as enabled.
        bool enabled = (message.Data[0] & ConstantTable.vc(14)) > 0;

        AddEnabledRow(enabled);
    }

    protected override void ApplyMidnightMessage(
        CommunicationMessage message)
    {
        // The two reply bytes are swapped because BitConverter follows machine byte order; on
        // little-endian platforms data [0x01, 0x2C] becomes arr [0x2C, 0x01], which reads as 300.
        // The result is a signed 16-bit value.
        var arr = new byte[2];
        arr[0] = message.Data[1];
        arr[1] = message.Data[0];

        var value = BitConverter.ToInt16(arr, 0);

        ic(value);
    }

    protected override void ApplyEnabledFlagMessage(
        CommunicationMessage message)
    {
        // Any nonzero byte converts to true.
        var value = Convert.ToBoolean(message.Data[0]);

        ib(value);
    }

    protected override void ParseSceneRecords(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The record is counted before the empty-slot check, so placeholder records still move the
        // read toward completion.
        _numberOfScenesRetrieved += 1;

        int sceneIndex = message.Data[0];
        int hour = message.Data[1];
        int minute = message.Data[ConstantTable.vc(2)];
        int fade = (message.Data[ConstantTable.vc(4)] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(13)];
        // Integer division truncates, reversing the scaling applied in WriteSceneEntry.
        int dimLevel = ((message.Data[ConstantTable.vc(6)] << ConstantTable.vc(14)) + message.Data[ConstantTable.vc(3)]) / ConstantTable.vc(86);

        // A record is skipped when either its hour or its minute equals the placeholder value.
        if (hour != ConstantTable.vc(105) && minute != ConstantTable.vc(105))
            _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        if (_numberOfScenesRetrieved != _numberOfScenes)
            return;

        // After sorting by time, the check confirms that stored slot numbers run 0, 1, 2 in that
        // order. Slot 0 at 08:00 and slot 1 at 07:00 sort to 1, 0, which gives false.
        _scenes = _scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        bool indicesInOrder = true;
        int expectedIndex = 0;
        foreach (var scene in _scenes)
        {
            if (scene.SceneIndex != expectedIndex)
            {
                indicesInOrder = false;
                break;
            }
            expectedIndex += 1;
        }

        ib(_scenes, indicesInOrder);
    }

    protected virtual void ProcessSceneCount(CommunicationMessage message, NetworkNode node, int maxNumberOfScenes)
    {
        // The first reply byte is the scene count. If it is zero, no record reads are queued and
        // ParseSceneRecords never runs for this read.
        _numberOfScenes = message.Data[0];
        id(_numberOfScenes);

        var actions = new List<Action>();
        for (int i = 0; i < _numberOfScenes; i += 1)
        {
            actions.Add(() => ReadSceneCountBank(node, ConstantTable.vc(4)));
        }

        // The reads join the existing scenes sub-queue, so they follow the count read that queued
        // them.
        QueueActionsToExistingSubQueue(actions, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Read, node);
    }

    protected override void HandleReadStatus(CommunicationMessage message, NetworkNode node)
    {
        // A Dali reply whose result is not 1 is not used as a level; instead a min-dim-level read
        // is queued, and its reply returns through this same method.
        if ((int)message.Result != 1 && message.Type == MessageType.Dali)
        {
            SetReadWriteStatus(true);
            QueueActionsToExistingSubQueue(
                new List<Action> { () => ReadMinDimLevel(node) },
                FeatureSet.Dynadim.MinDimLevel,
                ReadWriteStatus.Read,
                node);
            return;
        }

        int level = message.Data[0];
        if (message.Type == MessageType.Dali)
            level = Dali.ArcPowerToLightLevel(level);

        ib(level);
    }

    protected virtual void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.vc(106), (byte)ConstantTable.vc(107), (byte)1, message => HandleReadStatus(message, node), node);
    }

    protected virtual void ReadSceneBanks(NetworkNode node, int maxNumberOfScenes)
    {
        // The one-byte reply is the scene count, which ProcessSceneCount handles.
        ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(15), (byte)1, message => ProcessSceneCount(message, node, maxNumberOfScenes), node);
    }

    protected virtual void ReadSceneCountBank(NetworkNode node, int maxNumberOfScenes)
    {
        ReadMemoryBank((ushort)ConstantTable.vc(99), (byte)ConstantTable.vc(14), (byte)ConstantTable.vc(15), message => ParseSceneRecords(message, maxNumberOfScenes), node);
    }

    protected void ClearScenes(NetworkNode node)
    {
        // Sends a single zero byte; WriteScenes queues this ahead of every entry write.
        WriteCommandEntry((ushort)ConstantTable.vc(100), (byte)ConstantTable.vc(108), new byte[1], node, true);
    }

    #endregion
}
