/*
 * Reads and writes the Dynadim LED settings through three device memory banks: scenes, a
 * midnight-line value, and a properties bank that holds the time-based toggle and the override
 * flag. Each write unlocks a bank, writes bytes at an address and locks the bank again. Each read
 * queues a memory or command read whose callback decodes the reply and passes it to inherited
 * handlers. Scenes fill four fixed slots, and dim levels are stored as a percentage times 1.54.
 * ReadScenes resets the shared fields `_scenes` and `_numberOfScenesRead`, and ParseSceneMessage
 * then counts four replies in them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerFeature : FeatureBase
{
    private static ushort SceneMemoryBank
    {
        get { return (ushort)ConstantResolver.vc(95); }
    }

    private static ushort MidnightLineMemoryBank
    {
        get { return (ushort)ConstantResolver.vc(96); }
    }

    private static ushort PropertiesMemoryBank
    {
        get { return (ushort)ConstantResolver.vc(97); }
    }

    private static int SceneCommandAddress
    {
        get { return ConstantResolver.vc(98); }
    }

    private static byte MidnightLineAddress
    {
        get { return (byte)ConstantResolver.vc(26); }
    }

    private static byte TimeBasedToggleAddress
    {
        get { return (byte)ConstantResolver.vc(48); }
    }

    private static byte OverrideAddress
    {
        get { return (byte)ConstantResolver.vc(23); }
    }

    /// <summary>
    /// Lists the three banks this feature touches, in scene, midnight-line, properties order.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { SceneMemoryBank, MidnightLineMemoryBank, PropertiesMemoryBank };
    }

    /// <summary>
    /// The time of day scenes to write to the device
    /// </summary>
    /// <param name="scenes">Time of day scenes to write</param>
    /// <param name="maxNumberOfScenes">The maximum number of allowed scenes</param>
    public override void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        var actions = new List<Action>();

        // Sorts by hour, then minute, so slot 0 holds the earliest scene. The Select builds new
        // scene objects, so the scaling below never changes the caller's list.
        List<DynadimScriptScene> OrderedScenes = scenes.OrderBy((x) => x.Hour).ThenBy((x) => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

        int sceneIndex = 0;

        foreach (var scene in OrderedScenes)
        {
            // All checks run before anything is queued, so one bad scene throws and no partial
            // write is queued.
            if (scene.Hour < 0 || scene.Hour > 23)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "Scene Hour", "0 - 23"));
            if (scene.Minute < 0 || scene.Minute > 59)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "Scene Minute", "0 - 59"));
            if (scene.DimLevel < 0 || scene.DimLevel > 100)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "Scene Dimlevel", "0 - 100"));

            var newScene = scene;

            // Converts a percentage to the device scale. For example, 100 becomes 154, and 33
            // becomes 50.82, which rounds to 51.
            newScene.DimLevel = (int)Math.Round(scene.DimLevel * 1.54);

            // The lambda runs later from the queue, so it needs its own copy of the index.
            // Capturing sceneIndex directly would give every action the final count.
            int localSceneIndex = sceneIndex;
            actions.Add(() => this.id(newScene, localSceneIndex, node, maxNumberOfScenes));

            sceneIndex++;
        }

        // Fill the remaining scene slots with the last scene
        while (sceneIndex < 4)
        {
            // With an empty scene list, Last throws InvalidOperationException. With five or more
            // scenes this loop does not run.
            var lastScene = OrderedScenes.Last();
            int lastSceneIndex = sceneIndex;

            actions.Add(() => this.id(lastScene, lastSceneIndex, node, maxNumberOfScenes));

            sceneIndex++;
        }

        // Queues every slot write as one batch under the Scenes feature, so the writes run only
        // after validation has passed.
        QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Used to write the scene to the device
    /// </summary>
    /// <param name="scene">Scene to write</param>
    /// <param name="sceneNumber">Scene index offset to write to</param>
    /// <param name="node">Node to write to</param>
    /// <param name="maxNumberOfScenes">The maximum number of scenes a device can hold at a time</param>
    public override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        byte[] SceneData =
        {
            (byte) scene.Minute,
            (byte) scene.Hour,
            (byte) scene.DimLevel
        };

        // The bank is unlocked on slot 0 and locked after slot 3, so slots must be written in
        // order 0 to 3. Slot numbers above 3 write nothing.
        if (sceneNumber == 0)
            this.UnlockMemoryBank(SceneMemoryBank, node);

        if (sceneNumber <= 3)
        {
            this.WriteMemoryBank(SceneMemoryBank, _sceneAddr[sceneNumber], SceneData, node);

            if (sceneNumber == 3)
                this.LockMemoryBank(SceneMemoryBank, node);
        }
    }

    /// <summary>
    /// Read the Dynadim override status from the device
    /// </summary>
    /// <param name="node"></param>
    internal void RefreshOverrides(NetworkNode node)
    {
        // Clears the table first, so the single row added by StoreOverride is the only value
        // present.
        this.FeatureData[FeatureSet.DynadimLed.Override].Clear();
        this.QueueAction(() => ReadOverride(node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Sets the Dynadim override status on the device
    /// </summary>
    /// <param name="node"></param>
    internal void SetOverrideEnabled(bool enabled, NetworkNode node)
    {
        this.FeatureData[FeatureSet.DynadimLed.Override].Clear();
        this.QueueAction(() => WriteOverride(enabled, node), FeatureSet.DynadimLed.Override, ReadWriteStatus.Write, node);
    }

    protected override void ReadSceneCommand(NetworkNode node)
    {
        this.ReadCommand(SceneCommandAddress, message => HandleSceneCommand(message, node), node);
    }

    protected override void ReadSceneCountBank(NetworkNode node)
    {
        this.ReadMemoryBank(MidnightLineMemoryBank, MidnightLineAddress, 2, HandleSceneCountMessage, node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        this.ReadMemoryBank(PropertiesMemoryBank, TimeBasedToggleAddress, 1, HandleTimeBasedMessage, node);
    }

    protected override void ReadScenes(NetworkNode node, int maxNumberOfScenes)
    {
        _numberOfScenesRead = 0;
        _scenes = new List<DynadimScriptScene>();

        Action<CommunicationMessage> sceneRead = message => ParseSceneMessage(message, maxNumberOfScenes);

        // Issues four separate 3-byte reads. The shared callback counts replies rather than
        // tracking which slot each reply came from.
        for (int sceneIndex = 0; sceneIndex < 4; sceneIndex++)
        {
            this.ReadMemoryBank(SceneMemoryBank, _sceneAddr[sceneIndex], 3, sceneRead, node);
        }
    }

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        byte Response;
        // Stores the value big-endian, high byte first. For example, 300 is written as 0x01 then
        // 0x2C.
        byte MSB = (byte)((midnightLine >> 8) & 0xFF);
        byte[] Data = null;

        Response = (byte)midnightLine;

        Data = new byte[]
        {
                MSB, Response
        };

        this.UnlockMemoryBank(MidnightLineMemoryBank, node);

        this.WriteMemoryBank(MidnightLineMemoryBank, MidnightLineAddress, Data, node);

        this.LockMemoryBank(MidnightLineMemoryBank, node);
    }

    /// <summary>
    /// Writes the data to the device to indicate that the sunrise and sunset will vary by day of year.
    /// </summary>
    /// <param name="timeBased">Indicates whether time based switching has been turned on or off</param>
    protected override void WriteTimeBasedToggle(bool timeBased, NetworkNode node)
    {
        // The device flag is 1 for time-based switching on and 0 for off, and
        // HandleTimeBasedMessage treats only 1 as on.
        byte state = timeBased == true ? (byte)1 : (byte)0;

        byte[] Data = new byte[] { state };

        this.UnlockMemoryBank(PropertiesMemoryBank, node);

        this.WriteMemoryBank(PropertiesMemoryBank, TimeBasedToggleAddress, Data, node);

        this.LockMemoryBank(PropertiesMemoryBank, node);
    }

    protected override void HandleSceneCommand(CommunicationMessage message, NetworkNode node)
    {
        this.ib((int)message.Data[0]);
    }

    protected override void HandleSceneCountMessage(CommunicationMessage message)
    {
        // Swaps the two reply bytes so that, on a little-endian host, Data[0] becomes the high
        // byte: 0x01, 0x2C reads back as 300. ToInt16 is signed, so values of 0x8000 and above
        // come out negative.
        var MidnightLine = BitConverter.ToInt16(new byte[] { message.Data[1], message.Data[0] }, 0);

        this.ic((int)MidnightLine);
    }

    /// <summary>
    /// Reads the sunrise and sunset state information from the device
    /// </summary>
    /// <param name="message"></param>
    protected override void HandleTimeBasedMessage(CommunicationMessage message)
    {
        this.ib(message.Data[0] == 1);
    }

    protected override void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // Reverses the 1.54 scaling, so 51 gives 33.12, which rounds to 33. Byte order matches
        // WriteScene: minute, hour, then level. Fade is not stored on the device, so it is set to
        // 0.
        int level = (int)Math.Round(message.Data[2] / 1.54);

        int hour = message.Data[1];
        int minute = message.Data[0];

        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, level, hour, minute));
        }
        else
        {
            DynadimScriptScene DynadimScene = new DynadimScriptScene(0, level, hour, minute);

            // Drops a scene equal to the one just added, which collapses the padding slots that
            // WriteScenes filled with copies of the last scene.
            if (!_scenes[_scenes.Count - 1].Equals(DynadimScene))
            {
                _scenes.Add(DynadimScene);
            }
        }

        // The count includes duplicates that were dropped, so the report fires after exactly four
        // replies, whatever the number of distinct scenes.
        _numberOfScenesRead++;

        // Once all scenes have been read, report the scenes back to the UI
        if (_numberOfScenesRead == 4)
        {
            this.ib(_scenes, true);
        }
    }

    private void ReadOverride(NetworkNode node)
    {
        this.ReadMemoryBank(PropertiesMemoryBank, OverrideAddress, 1, OnOverrideRead, node);
    }

    private void WriteOverride(bool enabled, NetworkNode node)
    {
        // The stored flag is inverted: 0 means enabled and 1 means disabled, which OnOverrideRead
        // mirrors.
        byte[] Enable = new byte[] { enabled ? (byte)0 : (byte)1 };

        this.UnlockMemoryBank(PropertiesMemoryBank, node);

        this.WriteMemoryBank(PropertiesMemoryBank, OverrideAddress, Enable, node);

        this.LockMemoryBank(PropertiesMemoryBank, node);
    }

    private void OnOverrideRead(CommunicationMessage message)
    {
        // Any byte other than 0 reads as disabled.
        this.StoreOverride(message.Data[0] == 0);
    }

    private void StoreOverride(bool enabled)
    {
        // Adds a single-column row holding the flag to the Override table, which the refresh and
        // set methods cleared beforehand.
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[] { enabled });
    }
}
