/*
 * Reads and writes the timed dimming scenes kept in one device memory bank, and mirrors them into
 * the feature's scenes DataTable. For reading, WriteScenesToDevice clears the table and queues
 * InitializeScenes, which resets _scenes before the bank read. ReadSceneCountBank then fetches the
 * fixed-size scene records, and ParseSceneRecords decodes them into scenes and table rows. For
 * writing, SetScenes queues WriteSortedScenes, which validates the scenes, unlocks the bank,
 * writes the count, pads unused slots, sorts by time, writes each record and relocks the bank.
 * Every offset, length and limit comes from ConstantTable.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;
using CommLayer;
using FeatureDynadimmer;
using FeatureGenerics;
using Utility;
using NetworkLayout;

internal class DynadimSceneSync : DynadimmerFeature
{
    /// <summary>
    /// Layout of the scenes bank: a count byte, then a run of records of SCENES_SIZE_DATA_LENGTH
    /// bytes each, starting at SCENES_SIZE_ADDRESS.
    /// </summary>
    private static readonly ushort SCENES_MEMORY_BANK = (ushort)ConstantTable.vc(99);
    private static readonly int SCENES_COUNT_ADDRESS = ConstantTable.vc(14);
    private static readonly int SCENES_SIZE_ADDRESS = ConstantTable.vc(18);
    private static readonly int SCENES_SIZE_DATA_LENGTH = ConstantTable.vc(15);
    private static readonly int SCENE_SLOT_COUNT = ConstantTable.vc(4);

    /// <summary>
    /// Byte offsets inside one record; hour and minute sit at the fixed offsets 0 and 1, and fade
    /// and CCT are each split into a low and a high byte.
    /// </summary>
    private static readonly int DIM_LEVEL_OFFSET = ConstantTable.vc(2);
    private static readonly int FADE_LOW_OFFSET = ConstantTable.vc(3);
    private static readonly int FADE_HIGH_OFFSET = ConstantTable.vc(6);
    private static readonly int CCT_LOW_OFFSET = ConstantTable.vc(13);
    private static readonly int CCT_HIGH_OFFSET = ConstantTable.vc(4);
    private static readonly int VALUE_MASK = ConstantTable.vc(90);
    private static readonly int VALUE_SHIFT = ConstantTable.vc(14);
    private static readonly int UNUSED_SCENE_MARKER = ConstantTable.vc(105);
    private static readonly int DEFAULT_CCT = ConstantTable.vc(5);

    /// <summary>
    /// Inclusive upper bounds used by ValidateScene2; the lower bound for each is 0.
    /// </summary>
    private static readonly int MAX_FADE = ConstantTable.vc(89);
    private static readonly int MAX_DIM_LEVEL = ConstantTable.vc(86);
    private static readonly int MAX_HOUR = ConstantTable.vc(35);
    private static readonly int MAX_MINUTE = ConstantTable.vc(78);

    /// <summary>
    /// Row layout used by AppendSceneRows; fade and dim level take columns 0 and 1.
    /// </summary>
    private static readonly int SCENE_COLUMN_COUNT = ConstantTable.vc(13);
    private static readonly int HOUR_COLUMN = ConstantTable.vc(2);
    private static readonly int MINUTE_COLUMN = ConstantTable.vc(6);
    private static readonly int CONFIGURATION_VALID_COLUMN = ConstantTable.vc(3);
    private static readonly int CCT_COLUMN = ConstantTable.vc(4);

    internal DynadimSceneSync(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Adds an extra "active" column to the shared scenes table when the feature is created.
        DataTable scenesData = FeatureData[FeatureSet.Dynadim.Scenes];
        scenesData.Columns.Add("active", typeof(int));
        FeatureData[FeatureSet.Dynadim.Scenes] = scenesData;
    }

    #region Dynadim Scenes

    public void WriteScenesToDevice(NetworkNode node, int maxNumberOfScenes)
    {
        // Clears the cached rows before queueing the work, so the read that follows starts from an
        // empty table.
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();
        QueueAction(() => { InitializeScenes(node, maxNumberOfScenes); }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Reading, node);
    }

    protected override void InitializeScenes(NetworkNode node, int maxNumberOfScenes)
    {
        // _scenes must be reset here, because ParseSceneRecords only appends to it.
        _scenes = new List<DynadimScriptScene>();
        ReadSceneBanks(node, maxNumberOfScenes);
    }

    /// <summary>
    /// Reads the scenes memory bank and extracts the scenes stored on the device
    /// </summary>
    /// <param name="node"></param>
    /// <param name="maxNumberOfScenes">Max number of scenes to read from device, device info differs in scene info and this is given.</param>

    protected override void ReadSceneCountBank(NetworkNode node, int maxNumberOfScenes)
    {
        // Reads one block covering SceneCount records from the first record address, so offset 0
        // of message.Data is the first byte of record 0.
        ReadMemoryBank(SCENES_MEMORY_BANK, (byte)SCENES_SIZE_ADDRESS, (byte)(SCENES_SIZE_DATA_LENGTH * SceneCount), (message) =>
        {
            ParseSceneRecords(message, maxNumberOfScenes);
        }, node);
    }

    /// <summary>
    /// Write a scene on device
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="sceneNumber"></param>
    /// <param name="node"></param>
    /// <param name="maxNumberOfScenes"></param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] data;
        // Record n starts n record-lengths past SCENES_SIZE_ADDRESS; the sum is cast to byte, so
        // the whole record area must fit within a one-byte address.
        byte startAddress = (byte)(SCENES_SIZE_ADDRESS + (sceneNumber * SCENES_SIZE_DATA_LENGTH));

        data = new byte[SCENES_SIZE_DATA_LENGTH];
        // Each byte is masked before the cast so only the bits of one field are stored.
        data[DIM_LEVEL_OFFSET] = (byte)(scene.DimLevel & VALUE_MASK);
        data[FADE_LOW_OFFSET] = (byte)(scene.Fade & VALUE_MASK);
        data[CCT_LOW_OFFSET] = (byte)(scene.Cct & VALUE_MASK);

        // The high byte holds the bits above VALUE_SHIFT; ParseSceneRecords rebuilds the value as
        // (high << VALUE_SHIFT) + low, so fade and CCT survive the round trip only if they fit in
        // these two fields.
        data[FADE_HIGH_OFFSET] = (byte)((scene.Fade >> VALUE_SHIFT) & VALUE_MASK);
        data[CCT_HIGH_OFFSET] = (byte)((scene.Cct >> VALUE_SHIFT) & VALUE_MASK);

        // Hour and minute are placed at offsets 0 and 1, the same offsets ParseSceneRecords reads
        // them from.
        data[1] = (byte)(scene.Minute & VALUE_MASK);
        data[0] = (byte)(scene.Hour & VALUE_MASK);

        WriteMemoryBank(SCENES_MEMORY_BANK, startAddress, data, node);
    }

    /// <summary>
    /// Queues validating and writing a list of scenes to the device.
    /// </summary>
    /// <param name="scenes"></param>
    /// <param name="node"></param>
    /// <param name="maxNumberOfScenes"></param>
    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => { WriteSortedScenes(scenes, node, maxNumberOfScenes); }, FeatureSet.Dynadim.Scenes, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// Validates and writes list of scenes to device and updates memory bank with scene count.
    /// </summary>
    /// <param name="scenes"></param>
    /// <param name="node"></param>
    /// <param name="maxNumberOfScenes"></param>
    protected override void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is validated before the bank is unlocked, so a scene that is out of range
        // throws an exception before anything is written to the device.
        foreach (var scene in scenes)
            ValidateScene2(scene);

        UnlockMemoryBank(SCENES_MEMORY_BANK, node);

        int sceneCount;

        // The stored count is the caller's real scene count, taken before padding.
        sceneCount = scenes.Count;
        SetScenesCount(sceneCount, node);
        // Copies the list so that the padding below does not change the caller's list.
        scenes = new List<DynadimScriptScene>(scenes);

        // Fills any remaining slots with placeholder scenes whose hour and minute are
        // UNUSED_SCENE_MARKER, so the parser skips them. If there are already SCENE_SLOT_COUNT or
        // more scenes, nothing is added.
        for (; sceneCount < SCENE_SLOT_COUNT; sceneCount++)
        {
            scenes.Add(new DynadimScriptScene(0, MAX_DIM_LEVEL, UNUSED_SCENE_MARKER, UNUSED_SCENE_MARKER, DEFAULT_CCT, 0));
        }

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();

        // Records are written in order of time of day, and each record's slot index matches its
        // position in this sorted list. Placeholders sort by their marker value.
        var orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < orderedScenes.Count; i++)
            WriteSceneEntry(orderedScenes[i], i, node, maxNumberOfScenes);

        // Relocks the bank only after the count and all records have been written.
        LockMemoryBank(SCENES_MEMORY_BANK, node);
    }

    private void SetScenesCount(int scenesCount, NetworkNode node)
    {
        ushort address = SCENES_MEMORY_BANK;
        byte location = (byte)SCENES_COUNT_ADDRESS;
        byte[] data = new byte[1];
        // The count is stored as one byte, so it is truncated if it is above 255.
        data[0] = (byte)scenesCount;
        WriteMemoryBank(address, location, data, node);
    }

    protected override void ParseSceneRecords(CommunicationMessage message, int maxNumberOfScenes)
    {
        // When the device reports more scenes than allowed, all of them are still parsed, but
        // every row is flagged as invalid.
        bool configurationValid = !(SceneCount > maxNumberOfScenes); // Check if configuration within limits
        int address = 0;
        for (int i = 0; i < SceneCount; i++)
        {
            int hour = message.Data[address];
            int minute = message.Data[address + 1];
            int dimLevel = message.Data[address + DIM_LEVEL_OFFSET];
            int fade = (message.Data[address + FADE_HIGH_OFFSET] << VALUE_SHIFT) + message.Data[address + FADE_LOW_OFFSET];
            int cct = (message.Data[address + CCT_HIGH_OFFSET] << VALUE_SHIFT) + message.Data[address + CCT_LOW_OFFSET];

            // Records that carry the unused marker in hour or minute are left out. Each kept scene
            // keeps its slot index i, so the scene numbers can have gaps.
            if (hour != UNUSED_SCENE_MARKER && minute != UNUSED_SCENE_MARKER)
            {
                _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, cct, i));
            }
            // The address advances by one full record whether or not the scene was kept.
            address += SCENES_SIZE_DATA_LENGTH;
        }

        AppendSceneRows(_scenes, configurationValid);
    }

    /// <summary>
    /// Add scenes to the feature data table
    /// </summary>
    /// <param name="scenes"></param>
    public void AppendSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (var scene in scenes)
        {
            var rows = FeatureData[FeatureSet.Dynadim.Scenes].Rows;

            // Columns without an assigned value stay null in the new row.
            object[] row = new object[SCENE_COLUMN_COUNT];
            row[0] = scene.Fade;
            row[1] = scene.DimLevel;
            row[HOUR_COLUMN] = scene.Hour;
            row[MINUTE_COLUMN] = scene.Minute;
            // A single read gives the same validity flag to every one of its rows.
            row[CONFIGURATION_VALID_COLUMN] = configurationValid;
            row[CCT_COLUMN] = scene.Cct;
            rows.Add(row);
        }
    }

    /// <summary>
    /// Validate scene values to be feature specific ranges and valid for writing on device.
    /// </summary>
    /// <param name="scene"></param>
    protected void ValidateScene2(DynadimScriptScene scene)
    {
        // The checks run in the order fade, dim, hour, minute, and the first value out of range
        // throws an ArgumentException. CCT is not range-checked here.
        if (scene.Fade > MAX_FADE || scene.Fade < 0)
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "convergance", "0,185"));

        if (scene.DimLevel > MAX_DIM_LEVEL || scene.DimLevel < 0)
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "dim", "0,86"));

        if (scene.Hour > MAX_HOUR || scene.Hour < 0)
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "hour", "0,35"));

        if (scene.Minute > MAX_MINUTE || scene.Minute < 0)
            throw new System.ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "minuts", "1,78"));
    }

    #endregion /* GetScenes */

}
