/*
 * Reads and writes a Dynadim device's settings in memory bank 99 of a network node. Writes unlock
 * the bank, put bytes at fixed offsets and lock it again; reads pass a reply handler that turns
 * message.Data into feature rows or scene objects. Scenes are read in two steps: the count byte at
 * 0x08 sets SceneCount, then a queued read fetches five bytes per scene from offset 52. The
 * time-based and override flags share the byte at 0x0D, so changing one first reads that byte into
 * buffer fields and then writes both flags back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using FeatureDynadimmer;
using NetworkLayout;
using ArgumentNullException = System.ArgumentNullException;
using DataRow = System.Data.DataRow;

/// <summary>
/// Class for the Dynadim feature
/// </summary>
internal class DynadimmerFeature : DynadimOverrideDevice
{
    #region Constructors
    /// <summary>
    /// Constructor for DynadimmerFeature
    /// </summary>
    /// <param name="commManager">Comm Manager that handles communication messages for Dynadim device</param>
    internal DynadimmerFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    #endregion

    protected int SceneCount
    {
        get { return lb; }
        set { lb = value; }
    }

    #region Methods
    #region Set/Update Counterparts Methods

    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Writing the list is deferred: it runs from the queue under the Scenes feature at
        // non-rule priority.
        QueueAction(
            () => WriteSceneList(scenes, node, maxNumberOfScenes),
            Utility.FeatureSet.Dynadim.Scenes,
            NonRuleCommandPriority, node);
    }

    public override void ResetTimeBased(bool timeBased, NetworkNode node)
    {
        var actions = new List<Action>();
        FeatureData[Utility.FeatureSet.Dynadim.TimeBased].Clear();
        // This read fills _overrideModeBuffer. The next action reads that field only when it runs,
        // so the override bit is written back unchanged.
        actions.Add(() => this.ReadAutomaticDimmingMemoryBank(node));
        actions.Add(() => this.SetOverrideMode(node, timeBased, _overrideModeBuffer));
        QueueActions(actions, Utility.FeatureSet.Dynadim.TimeBased, NonRuleCommandPriority, node);
    } // fire and forget    

    /// <summary>
    /// Define a dimming scene
    /// </summary>
    /// <param name="scene">The scene to edit</param>
    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene uses five bytes: hour, minute, dim level, then fade low byte and high byte.
        // For example, fade 300 gives 0x2C, 0x01.
        var asciiData = new byte[] { (byte)(scene.Hour & 0xFF), (byte)(scene.Minute & 0xFF), (byte)(scene.DimLevel & 0xFF), (byte)(scene.Fade & 0xFF), (byte)(((scene.Fade) >> 8) & 0xFF) };
        ushort memoryBank99 = 99;
        byte sceneNumberCorrection = 52;
        // Scene slots start at offset 52 and are five bytes apart, so scene 2 lands at 52 + 10 =
        // 62.
        byte correctedSceneNumber = (byte)(sceneNumberCorrection + sceneNumber * 5);
        WriteMemoryBank(memoryBank99, correctedSceneNumber, asciiData, node);
    }

    internal override void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        var actions = new List<Action>();
        FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();
        actions.Add(() => this.ReadAutomaticDimmingMemoryBank(node));
        // Same read-then-write order as ResetTimeBased, so the time-based bit keeps its current
        // value.
        actions.Add(() => this.SetOverrideMode(node, _timeBasedBuffer, overrideEnabled));
        QueueActions(actions, Utility.FeatureSet.Dynadim.Override, NonRuleCommandPriority, node);
    } // fire and forget

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        this.UnlockMemoryBank(99, node);
        this.WriteMemoryBank(99, 0x03, new byte[] { Utility.Conversion.ToByte(enabled) }, node);
        this.LockMemoryBank(99, node);
    } // fire and forget

    protected override void WriteMidnightLine(int midnightLine, NetworkNode node)
    {
        this.UnlockMemoryBank(99, node);
        // The cast to short drops bits above 16. GetSceneTime then puts the high byte first, so
        // 0x0102 is written as 0x01, 0x02.
        this.WriteMemoryBank(99, 0x05, GetSceneTime((short)midnightLine), node);
        this.LockMemoryBank(99, node);
    }
    #endregion

    #region Get/BufferRead Counterparts Methods

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        this.ReadMemoryBank(99, 0x03, 0x01, message => HandleEnabledReply(message), node);
    }

    protected override void ReadSceneCount(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantProvider.vc(110), 0x03, 0x01, message => HandleDimLevelReply(message, node), node);
    }

    protected override void ReadSceneCounts(NetworkNode node, int maxNumberOfScenes)
    {
        // Starting with an empty list and a zero count keeps scenes from an earlier read from
        // mixing into this one.
        _scenes = new List<DynadimScriptScene>();
        SceneCount = 0;
        RetrieveScenes(node, maxNumberOfScenes);
    }

    protected override void RetrieveSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length is five bytes per scene. For example, 10 scenes read 50 bytes. The byte
        // cast wraps once the count goes above 51.
        this.ReadMemoryBank(99, 52, (byte)(5 * SceneCount), message => HandleSceneReply(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        // Reads the same 0x0D byte as ReadTimeBasedFlag, but a different handler decodes it.
        this.ReadMemoryBank(99, 0x0D, 0x01, HandleOverrideRead, node);
    }

    protected override void ReadTimeBasedFlag(NetworkNode node)
    {
        this.ReadMemoryBank(99, 0x0D, 0x01, HandleTimeBasedReply, node);
    }

    protected override void ReadMidnightLine(NetworkNode node)
    {
        this.ReadMemoryBank(99, 0x05, 0x02, HandleMidnightLineReply, node);
    }

    protected override void RetrieveScenes(NetworkNode node, int maxNumberOfScenes)
    {
        this.ReadMemoryBank(99, 0x08, 0x01, scenesCountAssignedData => ParseScenes(scenesCountAssignedData, maxNumberOfScenes), node);
    }

    #region Manipulation of communication buffers
    protected override void HandleEnabledReply(CommLayerInterface.CommunicationMessage message)
    {
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected override void HandleTimeBasedReply(CommLayerInterface.CommunicationMessage message)
    {
        // Bit 0 of the 0x0D byte is the time-based flag.
        AddTimeBasedRow(Convert.ToBoolean(message.Data[0] & 0x01));
    }

    protected override void HandleOverrideRead(CommLayerInterface.CommunicationMessage message)
    {
        // Override counts as enabled when bit 1 is clear.
        AddOverrideRow((message.Data[0] & 0x02) == 0x00);
    }

    protected void ParseScenes(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // The first data byte is the number of assigned scenes, and RetrieveSceneEntries later
        // uses it as the read length.
        SceneCount = message.Data[0];
        GetNumberOfScenesAssigned(SceneCount);

        var setters = new List<Action>();
        setters.Add(() => this.RetrieveSceneEntries(message.Node, maxNumberOfScenes));
        // Queuing into the existing Scenes sub-queue makes the entry read follow the count read in
        // the same sequence.
        QueueActionsToExistingSubQueue(setters, Utility.FeatureSet.Dynadim.Scenes, NonRuleCommandPriority, message.Node);
    }

    protected override void HandleSceneReply(CommLayerInterface.CommunicationMessage message, int maxNumberOfScenes)
    {
        // When the count is above the maximum, no entries are parsed. The flag is still passed on,
        // so the result is reported as invalid.
        bool isValid = SceneCount <= maxNumberOfScenes;
        if (isValid)
        {
            var offset = 0;
            for (int i = 0; i < SceneCount; i++)
            {
                int hour = message.Data[offset];
                int minutes = message.Data[1 + offset];
                int dimlevel = message.Data[2 + offset];
                // The entry is skipped when either hour or minute is 105. Kept scenes keep their
                // slot index i as the scene number.
                if (hour != 105 && minutes != 105) //105 = 69h. Means is an inactive scene (No time for dimming and unassigned)
                {
                    // The fade is rebuilt from the high byte (offset 4) and the low byte (offset
                    // 3): 0x01, 0x2C gives 300.
                    int fade = (message.Data[4 + offset] << 8) + message.Data[3 + offset];
                    _scenes.Add(new DynadimScriptScene(fade, dimlevel, hour, minutes, i));
                }
                // Advances by five even for skipped entries, so later slots stay aligned.
                offset += 5;
            }
        }
        ReadAutomaticDimmingMemoryBank(_scenes, isValid);
    }
    #endregion
    #endregion

    #region Methods to Write Counterparts For Reading
    /// <summary>
    /// Build and return the Byte Array to send to the SSB from a time value
    /// </summary>
    /// <param name="value">Time value to convert</param>
    /// <returns>The Byte Array with the high byte first</returns>
    private static byte[] GetSceneTime(short value)
    {
        var time = new byte[2];
        time[1] = (byte)(value);
        // The high byte goes first, matching the layout ReadMidnightLine reads back as two bytes.
        time[0] = (byte)(value >> 8);
        return time;
    }

    /// <summary>
    /// Writes the time based and the override mode in just one variable.
    /// </summary>
    private void SetOverrideMode(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        // Bit 0 is set for time-based; bit 1 is set when override is disabled. For example,
        // time-based on with override off gives 1 + 2 = 3.
        byte dataByte = (byte)((timeReference ? 1 : 0) + (overrideEnabled ? 0 : 2));
        UnlockMemoryBank(99, node);
        WriteMemoryBank(99, 0x0D, new byte[] { dataByte }, node);
        LockMemoryBank(99, node);
    }
    #endregion

    #region Timeout
    private void ReadAutomaticDimmingMemoryBank(NetworkNode node)
    {
        // The reply goes to the overload that takes a message, which refreshes both buffer fields.
        ReadMemoryBank(99, 0x0D, 0x01, this.ReadAutomaticDimmingMemoryBank, node);
    }

    private void ReadAutomaticDimmingMemoryBank(CommLayerInterface.CommunicationMessage message)
    {
        byte address = message.Addr;
        // Replies from any other address are ignored, so the buffers change only from a read of
        // 0x0D.
        if (address == 0x0D)
        {
            _timeBasedBuffer = (message.Data[0] & 0x01) == 0x01;
            _overrideModeBuffer = (message.Data[0] & 0x02) == 0x00;
        }
    }
    #endregion

    #region Write counter part
    private void SetMemoryBankScenesCount(int scenesCount, NetworkNode node)
    {
        this.WriteMemoryBank(99, 0x08, new byte[] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneList(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        foreach (var scene in scenes)
        {
            ValidateScene(scene);
        }
        this.UnlockMemoryBank(99, node);

        var scenesCount = scenes.Count;
        // The real count is stored before padding, so placeholder scenes are never counted.
        this.SetMemoryBankScenesCount(scenesCount, node);

        // Pads to five entries with placeholder scenes whose hour and minute are 105, which
        // HandleSceneReply skips. Note that this adds to the caller's list.
        while (scenesCount < 5)
        {
            scenes.Add(new DynadimScriptScene(0, 86, 105, 105));
            scenesCount += 1;
        }
        FeatureData[Utility.FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Sorting by time writes the slots in ascending order. Placeholders, with hour 105, sort
        // after every real hour.
        var scenesList = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (var i = 0; i < scenesList.Count; i++)
        {
            // Copies the loop index into a local for each call.
            var indx = i;
            this.SetAutomaticDimmingMemoryBank(scenesList[indx], indx, node, maxNumberOfScenes);
        }
        this.LockMemoryBank(99, node);
    }

    protected virtual int AppendDefaultScenes(int scenesCount, List<DynadimScriptScene> scenes)
    {
        // Same padding as WriteSceneList. The padded count is returned: 3 scenes become 5 and the
        // count 5 is returned.
        while (scenesCount < 5)
        {
            scenes.Add(new DynadimScriptScene(0, 86, 105, 105));
            scenesCount += 1;
        }

        return scenesCount;
    }
    #endregion
    #endregion
}
