/*
 * Reads and writes a device's timed dimming scenes, each a fixed-size slot in the general memory
 * bank holding dim level, hour, minute, a two-byte colour temperature and a two-byte fade. It
 * mirrors them into the Scenes data table, which gains a Cct column at construction. Reads and
 * writes are queued through QueueAction. A read clears the table, requests all slots in one
 * memory-bank read and turns each slot with a set time into a row. A write validates every scene,
 * unlocks the bank, stores the count, pads to the maximum slot count, sorts by time, writes each
 * slot and locks the bank again.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class DynadimSceneFeature : DynadimmerFeature
{
    internal DynadimSceneFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The Cct column is appended after the table's existing columns, so FillSceneRows must
        // pass the CCT value last.
        var table = FeatureData[FeatureSet.Dynadim.Scenes];
        table.Columns.Add(Constants.ColumnNames.Cct, typeof(int));

        FeatureData[FeatureSet.Dynadim.Scenes] = table;
    }

    public void ResetScenes(NetworkNode node, int maxNumberOfScenes)
    {
        FeatureData[FeatureSet.Dynadim.Scenes].Clear();
        // Only the clearing happens at once; the read itself runs later through the action queue.
        QueueAction(() => ReadSceneCounts(node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Get, node);
    }

    protected override void ReadSceneCounts(NetworkNode node, int maxNumberOfScenes)
    {
        _scenes = new List<DynadimScriptScene>();
        RetrieveScenes(node, maxNumberOfScenes);
    }

    protected override void RetrieveSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // One read covers SceneCount consecutive slots, and the requested length is cast to a
        // byte.
        ReadMemoryBank(Constants.MemoryBankGeneral, Constants.ScriptOffset, (byte)(Constants.ScriptLength * SceneCount), message => HandleSceneReply(message, maxNumberOfScenes), node);
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Slot address is ScriptOffset plus sceneNumber whole slots, e.g. scene 2 starts at
        // ScriptOffset + 2 * ScriptLength.
        var offset = (byte)(Constants.ScriptOffset + sceneNumber * Constants.ScriptLength);

        var data = new byte[Constants.ScriptLength];
        data[(int)ScriptOffsets.DimLevel] = (byte)((scene.DimLevel) & 0xFF);
        data[(int)ScriptOffsets.Hour] = (byte)((scene.Hour) & 0xFF);
        // CCT and fade are stored high byte first: a CCT of 4000 (0x0FA0) becomes 0x0F then 0xA0,
        // the order HandleSceneReply reads them back in.
        data[(int)ScriptOffsets.Cct] = (byte)((scene.Cct >> 8) & 0xFF);
        data[(int)ScriptOffsets.Cct + 1] = (byte)((scene.Cct) & 0xFF);
        data[(int)ScriptOffsets.Fade] = (byte)((scene.Fade >> 8) & 0xFF);
        data[(int)ScriptOffsets.Fade + 1] = (byte)((scene.Fade) & 0xFF);
        data[(int)ScriptOffsets.Minute] = (byte)((scene.Minute) & 0xFF);

        WriteMemoryBank(Constants.MemoryBankGeneral, offset, data, node);
    }

    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        QueueAction(() => WriteSceneList(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, ReadWriteStatus.Set, node);
    }

    protected override void WriteSceneList(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenes)
        {
            // Every scene is checked before the bank is unlocked, so an ArgumentException stops
            // the write before any memory is changed.
            ValidateScene2(scene);
        }

        UnlockMemoryBank(Constants.MemoryBankGeneral, node);

        // The stored count is the caller's scene count, taken before placeholders are added.
        var currentScenesCount = scenes.Count;
        SetScenesCount(currentScenesCount, node);

        // Remaining slots get placeholder scenes whose hour and minute are UnusedSceneTime, which
        // HandleSceneReply skips on read; they are added to the caller's own list.
        for (int i = currentScenesCount; i < Constants.MaximumSceneNumber; i++)
        {
            scenes.Add(new DynadimScriptScene(0, Constants.MaximumDimLevel, Constants.UnusedSceneTime, Constants.UnusedSceneTime, Constants.DefaultCct, 0));
        }

        FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Slots are written in time order; OrderBy is stable, so scenes with equal times keep
        // their list order.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        for (int i = 0; i < sortedScenes.Count; ++i)
        {
            var index = i;
            WriteSceneEntry(sortedScenes[index], index, node, maxNumberOfScenes);
        }
        // Locking comes after every slot write has been issued.
        LockMemoryBank(Constants.MemoryBankGeneral, node);
    }

    private void SetScenesCount(int scenesCount, NetworkNode node)
    {
        var bank = Constants.MemoryBankGeneral;
        var offset = Constants.ScriptNumberOfScenes;
        byte[] data = new byte[1];
        data[0] = (byte)scenesCount;

        WriteMemoryBank((ushort)bank, (byte)offset, data, node);
    }

    protected override void HandleSceneReply(CommunicationMessage message, int maxNumberOfScenes)
    {
        int hour, minute, fade, dimLevel;

        // If the device reports more scenes than allowed, no slot is parsed and any rows added
        // carry false.
        var configurationValid = SceneCount <= maxNumberOfScenes;

        if (configurationValid)
        {
            for (int i = 0, offset = 0; i < SceneCount; i++, offset += Constants.ScriptLength)
            {
                int cct;

                minute = message.Data[(int)ScriptOffsets.Minute + offset];
                hour = message.Data[(int)ScriptOffsets.Hour + offset];
                dimLevel = message.Data[(int)ScriptOffsets.DimLevel + offset];
                // Two-byte values are rebuilt high byte first: bytes 0x01, 0x2C give 256 + 44 =
                // 300.
                cct = (message.Data[(int)ScriptOffsets.Cct + offset] << 8) + message.Data[(int)ScriptOffsets.Cct + 1 + offset];

                fade = (message.Data[(int)ScriptOffsets.Fade + offset] << 8) + message.Data[(int)ScriptOffsets.Fade + 1 + offset];

                // Skipped slots still advance offset, and each kept scene records its slot index
                // i.
                if (hour == Constants.UnusedSceneTime || minute == Constants.UnusedSceneTime)
                {
                    continue;
                }

                _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, cct, i));
            }
        }

        FillSceneRows(_scenes, configurationValid);
    }

    public void FillSceneRows(List<DynadimScriptScene> scenes, bool configurationValid)
    {
        foreach (var scene in scenes)
        {
            FeatureData[FeatureSet.Dynadim.Scenes].Rows.Add(
                scene.Fade,
                scene.DimLevel,
                scene.Hour,
                scene.Minute,
                configurationValid,
                scene.Cct
                );
        }
    }

    /// <summary>
    /// Throws ArgumentException with a localized message for the first field out of range: fade 0
    /// to MaximumFadeLevel, dim level 0 to MaximumDimLevel, hour 0 to 23, minute 0 to 59.
    /// </summary>
    protected void ValidateScene2(DynadimScriptScene scene)
    {
        var fade = scene.Fade;
        if (fade > Constants.MaximumFadeLevel || scene.Fade < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                strings.fade_level,
                $"{Constants.MinimumFadeLevel}-{Constants.MaximumFadeLevel}"));
        }

        var dimLevel = scene.DimLevel;
        if (dimLevel > Constants.MaximumDimLevel || scene.DimLevel < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                strings.Dimm_Level,
                $"{Constants.MinimumDimLevel}-{Constants.MaximumDimLevel}"));
        }

        if (scene.Hour > 23 || scene.Hour < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                strings.Hour,
                string.Format("{0}-{1}", strings.One, strings.Dayliht_0)));
        }

        if (scene.Minute > 59 || scene.Minute < 0)
        {
            throw new ArgumentException(string.Format(
                FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                strings.Minute,
                string.Format(strings.Jeden, strings.One, strings.Dayliht_0)));
        }
    }
}
