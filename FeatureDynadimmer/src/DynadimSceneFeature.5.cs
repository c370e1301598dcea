using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Permit viewing/editing of Dynadim LED fixture settings
/// </summary>
internal class DynadimSceneFeature : MemoryBankFeatureBase
{
    #region FeatureBase function overrides

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)NumericConstants.vc(95), (ushort)NumericConstants.vc(96), (ushort)NumericConstants.vc(97) };
    }

    /// <summary>
    /// Scenes are sorted by hour, then minute, and written to slots in that order. Slots past the
    /// supplied scenes are padded with the last scene, so slot MAX_SCENE_NUMBER - 1 is always
    /// written and the bank gets relocked. An empty list makes Last() throw
    /// InvalidOperationException before anything is queued.
    /// </summary>
    public override void __n5af0acca57065538ce20fc86(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        List<Action> actionList = new List<Action>();

        List<DynadimScriptScene> scenesInScriptOrder
            = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

        int sceneIndex = 0;
        foreach (DynadimScriptScene scene in scenesInScriptOrder)
        {
            //Verify:
            //  * Hour is between 0 and 23, inclusive
            //  * Minute is between 0 and 60, inclusive
            //  * Dim level is between 0 and 100, inclusive
            if (scene.Hour < 0 || scene.Hour > 23)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "hour", "23"));
            }
            if (scene.Minute < 0 || scene.Minute > 60)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "minute", "60"));
            }
            if (scene.DimLevel < 0 || scene.DimLevel > 100)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "dim level", "100"));
            }

            DynadimScriptScene sceneToWrite = scene;

            //    If dim level is 100, we need to write 50, because of the saturation of the luminaire
            sceneToWrite.DimLevel = (int)Math.Round(scene.DimLevel * 0.5);

            // Copy the loop index so each queued lambda writes its own slot rather than the final
            // value of sceneIndex.
            int localSceneIndex = sceneIndex;

            actionList.Add(() =>
            id(sceneToWrite, localSceneIndex, node, maxNumberOfScenes));

            sceneIndex++;
        }

        // Fill the remaining scene slots with the last scene
        while (sceneIndex < MAX_SCENE_NUMBER)
        {
            DynadimScriptScene lastScene = scenesInScriptOrder.Last();
            // Per-iteration copy of the slot index for the closure, as in the loop above.
            int localSceneIndex = sceneIndex;
            actionList.Add(() =>
            id(lastScene, localSceneIndex, node, maxNumberOfScenes));

            sceneIndex++;
        }

        // Finally, queue all the actions to actually perform the writes
        QueueActions(actionList, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.WaitingForWriteConfirmation, node);
    }

    public override void WriteSceneToDevice(DynadimScriptScene scene,
                                            int sceneNumber,
                                            NetworkNode node,
                                            int maxNumberOfScenes)
    {
        //New-style scene data is Hour, Minute, DimLevel
        byte[] sceneData = new byte[SCENE_DATA_LENGTH];
        sceneData[(int)SceneData.Hour] = (byte)scene.Hour;
        sceneData[(int)SceneData.Minute] = (byte)scene.Minute;
        sceneData[(int)SceneData.DimLevel] = (byte)scene.DimLevel;

        // Unlock the memory before the first scene is written
        if (sceneNumber == 0)
        {
            UnlockMemoryBank((ushort)NumericConstants.vc(95), node);
        }

        // This check comes after the unlock, so slot 0 always unlocks the bank. Slots past the
        // last one are ignored.
        if (sceneNumber > MAX_SCENE_NUMBER - 1)
        {
            return;
        }

        // Then write it out
        WriteMemoryBank((ushort)NumericConstants.vc(95), _sceneAddr[sceneNumber], sceneData, node);

        // Finally, lock the memory after the last scene
        if (sceneNumber == MAX_SCENE_NUMBER - 1)
        {
            // The bank is relocked only when the final slot is written. Writing fewer slots leaves
            // it unlocked.
            LockMemoryBank((ushort)NumericConstants.vc(95), node);
        }
    }

    /// <summary>
    /// Queue a read of the sensor override setting from the fixture.
    /// </summary>
    /// <param name="node"></param>
    internal void QueueOverrideRead(NetworkNode node)
    {
        // Remove any existing sensor override data before we read the new value
        FeatureData[FeatureSet.DynadimLed.Override].Clear();

        // Cached override rows are cleared first so the table holds only the value from this read.
        QueueAction(() => ReadOverride(node),
                    FeatureSet.DynadimLed.Override, ReadWriteStatus.WaitingForReadConfirmation, node);
    }

    /// <summary>
    /// Write a new sensor override to the fixture.
    /// </summary>
    /// <param name="enabled">True to set a sensor override for the fixture.  False to remove an 
    /// existing sensor override, if any.</param>
    /// <param name="node"></param>
    internal void QueueOverrideWrite(bool enabled, NetworkNode node)
    {
        // Remove any existing sensor override data before we submit any new stuff
        FeatureData[FeatureSet.DynadimLed.Override].Clear();

        // Queue a write to set the enable/disable value
        QueueAction(() => WriteOverride(enabled, node),
                    FeatureSet.DynadimLed.Override, ReadWriteStatus.WaitingForWriteConfirmation, node);
    }

    protected override void ReadSceneCommand(NetworkNode node)
    {
        ReadCommand(NumericConstants.vc(98), (message) => HandleMessageValue(message, node), node);
    }

    protected override void ReadTimeOffset(NetworkNode node)
    {
        // Two bytes at this offset hold the value written by the midnight-line write, high byte
        // first.
        ReadMemoryBank((ushort)NumericConstants.vc(96),
                       (byte)NumericConstants.vc(26),
                       2,
                       HandleTimeOffsetMessage,
                       node);
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(97),
                       (byte)NumericConstants.vc(48),
                       1,
                       __nbc07fdc0d074166add6118ab,
                       node);
    }

    protected override void ReadScenes(NetworkNode node,
                                       int maxNumberOfScenes)
    {
        // Reset before queuing reads, since HandleSceneMessage appends to this list and counts
        // toward MAX_SCENE_NUMBER.
        _scenes = new List<DynadimScriptScene>();
        _numberOfScenesRead = 0;
        for (int sceneIndex = 0; sceneIndex < MAX_SCENE_NUMBER; sceneIndex++)
        {
            ReadMemoryBank((ushort)NumericConstants.vc(95),
                           _sceneAddr[sceneIndex],
                           SCENE_DATA_LENGTH,
                           (message) => HandleSceneMessage(message, maxNumberOfScenes),
                           node);
        }
    }

    protected override void __n8b9794607bbcacfe485db95b(int midnightLine, NetworkNode node)
    {
        // Calculate the check byte for this midnight line
        byte checkByte = (byte)(midnightLine >> 8);
        // Check byte first, then the low byte
        byte[] lineData = { checkByte, (byte)midnightLine };

        // Unlock the memory bank first, then write and lock it
        UnlockMemoryBank((ushort)NumericConstants.vc(96), node);
        // Bank 96 at the same offset is read back by ReadTimeOffset as a signed 16-bit value.
        WriteMemoryBank((ushort)NumericConstants.vc(96), (byte)NumericConstants.vc(26), lineData, node);
        LockMemoryBank((ushort)NumericConstants.vc(96), node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(bool timeBased, NetworkNode node)
    {
        byte[] timeBasedModeData = new byte[1];
        // Time-based mode is stored as 1 and the other mode as 0, in the same byte ReadEnabledFlag
        // reads.
        timeBasedModeData[0] = (byte)(timeBased ? 1 : 0);

        // Unlock the memory bank first, then write and lock it
        UnlockMemoryBank((ushort)NumericConstants.vc(97), node);
        WriteMemoryBank((ushort)NumericConstants.vc(97), (byte)NumericConstants.vc(48), timeBasedModeData, node);
        LockMemoryBank((ushort)NumericConstants.vc(97), node);
    }

    protected override void HandleMessageValue(CommunicationMessage message, NetworkNode node)
    {
        ib((int)message.Data[0]);
    }

    protected override void HandleTimeOffsetMessage(CommunicationMessage message)
    {
        byte[] autoshutoffBytes = new byte[2];
        // The device sends the high byte first. Reorder into BitConverter's little-endian layout,
        // e.g. device bytes 0xFF 0xFE give -2.
        autoshutoffBytes[(int)DynadimLittleEndianData.LittleEndianLowByte] = message.Data[(int)DynadimBigEndianData.BigEndianLowByte];
        autoshutoffBytes[(int)DynadimLittleEndianData.LittleEndianHighByte] = message.Data[(int)DynadimBigEndianData.BigEndianHighByte];

        ic((int)BitConverter.ToInt16(autoshutoffBytes, (int)DynadimLittleEndianData.LittleEndianLowByte));
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        // Only a stored value of exactly 1 counts as time-based mode. Any other byte reads as
        // false.
        ib(message.Data[0] == 1);
    }

    // Reads the scenes that are stored on fixture
    // Called multiple times - each time we read in the next scene from memory
    protected override void HandleSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The fixture stores half of the dim level
        int dimLevel = (int)Math.Round(message.Data[(int)SceneData.DimLevel] / 0.5);
        int minute = message.Data[(int)SceneData.Minute];
        int hour = message.Data[(int)SceneData.Hour];

        // Every time we run this method, check to see if that scene's already
        // at the end of the list and don't duplicate it if we see it
        DynadimScriptScene tempScene = new DynadimScriptScene(0, dimLevel, minute, hour);
        // Padding repeats the last scene into the trailing slots, so a scene equal to the previous
        // one is dropped. Two genuinely identical consecutive scenes are also collapsed into one.
        if (0 == _numberOfScenesRead || !_scenes[_scenes.Count - 1].Equals(tempScene))
        {
            _scenes.Add(tempScene);
        }
        // Count every slot read, including dropped duplicates, so completion still triggers after
        // MAX_SCENE_NUMBER messages.
        ++_numberOfScenesRead;

        // Only update our state if we've read in all MAX_SCENE_NUMBER of our scenes
        if (_numberOfScenesRead == MAX_SCENE_NUMBER)
        {
            // The list is reported only after all slots arrive. ReadScenes resets _scenes and the
            // counter before issuing reads.
            ib(_scenes, true);
        }
    }

    #endregion // FeatureBase function overrides

    #region Override methods

    private void ReadOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericConstants.vc(97),
                       (byte)NumericConstants.vc(23),
                       1,
                       MemoryReadAsBool,
                       node);
    }

    private void WriteOverride(bool enabled, NetworkNode node)
    {
        // Just one byte of data for the write:  zero means the override is enabled
        byte[] overrideData = new byte[1];
        // Polarity is inverted on the device: 0 enables the override and 1 disables it.
        overrideData[0] = (byte)(enabled ? 0 : 1);

        // Unlock, write and relock happen in this order for each bank write, as with the other
        // single-byte settings.
        UnlockMemoryBank((ushort)NumericConstants.vc(97), node);
        WriteMemoryBank((ushort)NumericConstants.vc(97), (byte)NumericConstants.vc(23), overrideData, node);
        LockMemoryBank((ushort)NumericConstants.vc(97), node);
    }

    #endregion // Override methods

    #region Reading methods

    private void MemoryReadAsBool(CommunicationMessage message)
    {
        // This matches the inverted write: only a stored 0 reads as enabled.
        bool enabled = message.Data[0] == 0;

        MemoryReadAsBool(enabled);
    }

    void MemoryReadAsBool(bool enabled)
    {
        // Each override read appends one row. The queue methods clear the table beforehand so it
        // holds a single value.
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(enabled);
    }

    #endregion // Reading methods

    #region Fields

    #region Enumerations

    enum DynadimLittleEndianData
    {
        LittleEndianLowByte = 0,
        LittleEndianHighByte
    }

    enum DynadimBigEndianData
    {
        BigEndianHighByte = 0,
        BigEndianLowByte
    }

    /// <summary>
    /// Dynadim LED scene data, in order sent
    /// </summary>
    enum SceneData
    {
        Hour = 0,
        Minute,
        DimLevel
    }

    #endregion // Enumerations

    #region Constants

    /// <summary>
    /// How many scenes the fixture holds
    /// </summary>
    const int MAX_SCENE_NUMBER = 4;

    /// <summary>
    /// Length of one scene in memory
    /// </summary>
    const int SCENE_DATA_LENGTH = 3;

    #endregion //Constants

    #endregion // Fields
}
