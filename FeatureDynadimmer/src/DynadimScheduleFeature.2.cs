/*
 * Reads and writes a dimming schedule and its settings in a network node's memory banks: an enable
 * flag, a two-byte midnight shift value, a time-based flag and a fixed number of timed scenes.
 * Each single-value write unlocks its bank, writes and locks it again, while a scene script
 * spreads unlock and lock over its first and last slot writes. Reads hand a callback to the base
 * class, which decodes the reply bytes and passes the values on through Enable,
 * OnMidnightLineRead, OnDynadimmerScriptsRead or the Override data table. Requests from outside
 * are wrapped as closures and handed to QueueAction or QueueActions, tagged with a feature name
 * and a read or write status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>Dynadimmer schedule feature.</summary>
internal class DynadimScheduleFeature : NetworkFeatureBase
{
    #region Public methods

    /// <inheritdoc/>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Lists the three banks that the methods below unlock, write and read.
        return new List<UInt16>
        {
            FeatureMemory.DYNADIM_CURR_SCENE_BANK,
            FeatureMemory.DYNADIM_OTHER_SETTINGS_BANK,
            FeatureMemory.DYNADIM_SCRIPT_BANK
        };
    }

    internal void RequestEnabledRead(NetworkNode node)
    {
        QueueAction(
            () =>
            {
                EnableInternal(node);
            },
            FeatureSet.DynadimLed.Override,
            ReadWriteStatus.Read,
            node);

        // Empties the Override table; StoreEnabledFlag appends its rows to this same table.
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
    }

    internal void RequestEnabledWrite(bool enabled, NetworkNode node)
    {
        QueueAction(
            () =>
            {
                // The flag is stored inverted on the node, so enabled becomes byte 0 (see the
                // other EnableInternal overload).
                EnableInternal(enabled, node);
            },
            FeatureSet.DynadimLed.Override,
            ReadWriteStatus.Write,
            node);
        FeatureData[FeatureSet.DynadimLed.Override].Clear();
    }

    /// <inheritdoc/>
    public override void PerformActionWriteDynadimmerScripts(
        List<DynadimScriptScene> scenes,
        NetworkNode node,
        int maxNumberOfScenes)
    {
        List<Action> actions = new List<Action>();
        Int32 sceneIndex = 0;

        // Sort based on hours, then minutes
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).Select(x => new DynadimScriptScene(x.Fade, x.DimLevel, x.Hour, x.Minute)).ToList();

        // Every scene is checked before QueueActions runs, so one bad hour, minute or level throws
        // and nothing at all is handed over.
        foreach (DynadimScriptScene scene in sortedScenes)
        {
            // Verify given arguments are valid
            if (scene.Hour < 0 || scene.Hour > 23)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene hour", "0 - 23"));
            }

            if (scene.Minute < 0 || scene.Minute > 59)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene minute", "0 - 59"));
            }

            if (scene.DimLevel < 1 || scene.DimLevel > 85)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene dimming level", "1 - 85"));
            }

            DynadimScriptScene sceneToWrite = scene;

            // Convert dim level to 8 bit
            sceneToWrite.DimLevel = (Int32)Math.Round(scene.DimLevel * EIGHTBIT_RATIO);

            // The index is copied into a local so each closure keeps its own slot number;
            // capturing sceneIndex itself would give every closure its final value.
            Int32 currentIndex = sceneIndex;
            actions.Add(
                () =>
                {
                    this.WriteNextScene(
                        sceneToWrite,
                        currentIndex,
                        node,
                        maxNumberOfScenes);
                });

            sceneIndex++;
        }

        // Fill the remaining scene slots with the last scene
        while (sceneIndex < maxNumberOfScenes)
        {
            // With three scenes and six slots, slots 3, 4 and 5 repeat the latest scene. An empty
            // scene list makes Last throw InvalidOperationException whenever slots remain.
            DynadimScriptScene lastScene = sortedScenes.Last();
            Int32 lastIndex = sceneIndex;

            actions.Add(
                () =>
                {
                    this.WriteNextScene(
                       lastScene,
                       lastIndex,
                       node,
                       maxNumberOfScenes);
                });

            sceneIndex++;
        }

        // All slot writes go over as one batch, in ascending slot order.
        this.QueueActions(actions, FeatureSet.DynadimLed.Scenes, ReadWriteStatus.Write, node);
    }

    /// <inheritdoc/>
    public override void WriteScene(DynadimScriptScene scene, Int32 sceneNumber, NetworkNode node, Int32 maxNumberOfScenes)
    {
        // Write minute, hour, dimlevel
        Byte[] data = new Byte[MESSAGE_DATA_SIZE];
        // Layout per slot: minute in byte 0, hour in byte 1, 8-bit level in byte 2; any further
        // bytes stay zero.
        data[1] = (Byte)scene.Hour;
        data[0] = (Byte)scene.Minute;
        data[2] = (Byte)scene.DimLevel;

        // The bank is unlocked only for slot 0 and locked only after the last slot, so slots must
        // be written in order from 0 to maxNumberOfScenes - 1; if the sequence stops early, no
        // lock call is made.
        if (sceneNumber == 0)
        {
            UnlockMemoryBank(
                FeatureMemory.DYNADIM_CURR_SCENE_BANK,
                node);
        }

        WriteMemoryBank(
            FeatureMemory.DYNADIM_CURR_SCENE_BANK,
            _sceneAddr[sceneNumber],
            data,
            node);

        if (sceneNumber == maxNumberOfScenes - 1)
        {
            LockMemoryBank(
                FeatureMemory.DYNADIM_CURR_SCENE_BANK,
                node);
        }
    }

    #endregion

    #region Protected methodes

    /// <inheritdoc/>
    protected override void ReadByteStatus(NetworkNode node)
    {
        ReadCommand(
            FeatureMemory.DYNADIM_STATUS_COMMAND,
            (CommunicationMessage message) =>
            {
                OnByteRead(message, node);
            },
            node);
    }

    /// <inheritdoc/>
    protected override void ReadMidpointShiftBank(NetworkNode node)
    {
        // Reads the two-byte value written by PerformActionLockLightMidnight, high byte first.
        ReadMemoryBank(
            FeatureMemory.DYNADIM_OTHER_SETTINGS_BANK,
            MIDPOINT_SHIFT_ADDR,
            2,
            OnMidpointRead,
            node);
    }

    /// <inheritdoc/>
    protected override void ReadEnabledBank(NetworkNode node)
    {
        // Reads the single flag byte; PerformActionLockLightBasedTime treats only the value 1 as
        // true.
        ReadMemoryBank(
          FeatureMemory.DYNADIM_SCRIPT_BANK,
          TIME_BASED_ADDR,
          1,
          PerformActionLockLightBasedTime,
          node);
    }

    /// <inheritdoc/>
    protected override void ReadAllScenes(NetworkNode node, Int32 maxNumberOfScenes)
    {
        // The counter and list are reset before any read is issued, because OnSceneRead adds to
        // them once per reply.
        this._numberOfScenesRead = 0;
        this._scenes = new List<DynadimScriptScene>();

        // Read script previously written to lamp
        for (Int32 idx = 0; idx < maxNumberOfScenes; idx++)
        {
            ReadMemoryBank(
                FeatureMemory.DYNADIM_CURR_SCENE_BANK,
                this._sceneAddr[idx],
                MESSAGE_DATA_SIZE,
                (CommunicationMessage message) =>
                {
                    this.OnSceneRead(message, maxNumberOfScenes);
                },
                node);
        }
    }

    /// <summary>PerformActionLockLightMidnight implementation.</summary>
    /// <param name="midnightLine">Midnight line to be set.</param>
    /// <param name="node">Node to perform this action on.</param>
    protected override void PerformActionLockLightMidnight(Int32 midnightLine, NetworkNode node)
    {
        // Bits 8 to 15 go into the first byte. The cast keeps the low 8 bits in the second byte.
        // For example, 300 gives upper 1 and lower 44.
        Byte upperTimeByte = (Byte)((midnightLine >> 8) & 0x00FF);
        Byte lowerTimeByte = (Byte)midnightLine;

        UnlockMemoryBank(
            FeatureMemory.DYNADIM_OTHER_SETTINGS_BANK,
            node);

        // High byte first, the order OnMidpointRead swaps back when decoding.
        Byte[] data = new Byte[2] { upperTimeByte, lowerTimeByte };
        WriteMemoryBank(
          FeatureMemory.DYNADIM_OTHER_SETTINGS_BANK,
          MIDPOINT_SHIFT_ADDR,
          data,
          node);

        LockMemoryBank(
            FeatureMemory.DYNADIM_OTHER_SETTINGS_BANK,
            node);
    }

    /// <inheritdoc/>
    protected override void PerformActionLockTimeBasedBehavior(Boolean timeBased, NetworkNode node)
    {
        // True is written as 1 and false as 0, matching the check on read.
        Byte[] data = new byte[1] { timeBased ? Convert.ToByte(0x01) : Convert.ToByte(0x00) };

        UnlockMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            node);

        WriteMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            TIME_BASED_ADDR,
            data,
            node);

        LockMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            node);
    }

    /// <inheritdoc/>
    protected override void OnByteRead(CommunicationMessage message, NetworkNode node)
    {
        // The whole first status byte goes to Enable as a number, not as a flag.
        Enable((Int32)message.Data[0]);
    }

    /// <inheritdoc/>
    protected override void OnMidpointRead(CommunicationMessage message)
    {
        Byte[] timeArray = new Byte[2];
        // The bytes are swapped because BitConverter follows the machine's byte order; on a
        // little-endian host a reply of {1, 44} becomes {44, 1} and decodes to 300. ToInt16 is
        // signed, so a reply of {0xFF, 0xFF} gives -1.
        timeArray[0] = message.Data[1];
        timeArray[1] = message.Data[0];

        Int32 timeSeg = BitConverter.ToInt16(timeArray, 0);

        this.OnMidnightLineRead(timeSeg);
    }

    /// <inheritdoc/>
    protected override void PerformActionLockLightBasedTime(CommunicationMessage message)
    {
        this.Enable(message.Data[0] == 1);
    }

    /// <inheritdoc/>
    protected override void OnSceneRead(
        CommunicationMessage message,
        Int32 maxNumberOfScenes)
    {
        // Dividing by EIGHTBIT_RATIO undoes the scaling applied before writing, with rounding.
        Int32 dimLevel = (Int32)Math.Round(message.Data[2] / EIGHTBIT_RATIO);
        Int32 minutes = message.Data[0];
        Int32 hours = message.Data[1];

        // The first reply is always kept; later ones are kept only when Equals reports they differ
        // from the last kept scene, so the padding slots repeating the final scene collapse into
        // one entry.
        if (_numberOfScenesRead == 0)
        {
            _scenes.Add(new DynadimScriptScene(0, dimLevel, minutes, hours));
        }
        else
        {
            DynadimScriptScene scene = new DynadimScriptScene(0, dimLevel, minutes, hours);

            if (!_scenes[_scenes.Count - 1].Equals(scene))
            {
                _scenes.Add(scene);
            }
        }

        _numberOfScenesRead++;

        // If all scenes have been read fire event
        if (_numberOfScenesRead == maxNumberOfScenes)
        {
            this.OnDynadimmerScriptsRead(_scenes, true);
        }
    }

    #endregion

    #region Private Methods
    private void EnableInternal(NetworkNode node)
    {
        ReadMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            ENABLE_ZENTEVIK_ADDR,
            1,
            OnEnabledFlagRead,
            node);
    }

    private void EnableInternal(Boolean enabled, NetworkNode node)
    {
        // Enabled writes 0x00 and disabled 0x01; OnEnabledFlagRead reads 0 back as enabled.
        Byte[] valueToWrite = new Byte[1] { (Byte)(enabled ? 0x00 : 0x01) };

        UnlockMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            node);

        WriteMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            ENABLE_ZENTEVIK_ADDR,
            valueToWrite,
            node);

        LockMemoryBank(
            FeatureMemory.DYNADIM_SCRIPT_BANK,
            node);
    }

    private void OnEnabledFlagRead(CommunicationMessage message)
    {
        // Any nonzero byte counts as disabled.
        StoreEnabledFlag(message.Data[0] == 0);
    }

    private void StoreEnabledFlag(Boolean enabled)
    {
        // Each read appends one single-column row holding the decoded flag.
        FeatureData[FeatureSet.DynadimLed.Override].Rows.Add(new object[1] { enabled });
    }
    #endregion
}
