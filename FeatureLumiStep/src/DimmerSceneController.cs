/*
 * Reads and writes a dimmer's scene schedule over the communication manager, using memory-bank
 * reads with callbacks and command-entry writes. A read starts in ParseSceneData, which resets the
 * shared counters and fetches a header; the header callback then queues the state-flag reads and
 * one record read per expected scene. Each flag callback ANDs its result into ValidationPassed,
 * and each record callback appends a decoded scene until the counter reaches the expected count,
 * when the list and flag are handed to ds. Writing validates every scene first, then queues flag
 * writes followed by one write per sorted scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using CommLayer;
using Utility;
using NetworkLayout;
using FeatureDynadimmer;
using FeatureGenerics;

/// <summary>
/// Dimmer command feature whose read state lives in the properties below and is reset at the start
/// of each ParseSceneData call.
/// </summary>
internal class DimmerSceneController : DimmerCommandBase
{
    internal DimmerSceneController(ICommunicationManager commManager) : base(commManager)
    {
        // Scenes is created once here and cleared, not replaced, on each new read.
        this.Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    /// Scenes decoded so far in the current read; filled by ProcessSceneRecord.
    /// </summary>
    protected List<DynadimScriptScene> Scenes
    {
        get;
        set;
    }

    /// <summary>
    /// Number of record reads to expect, taken from the header reply; ProcessSceneRecord compares
    /// SceneIndex against it to detect the last record.
    /// </summary>
    protected int ExpectedSceneCount
    {
        get;
        set;
    }

    /// <summary>
    /// Counts record replies received, not a position in the bank; it is advanced once per reply
    /// whether or not the scene is kept.
    /// </summary>
    protected int SceneIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Running result of the flag checks; once any check sets it false, the &amp;= in each
    /// validator keeps it false for the rest of the read.
    /// </summary>
    protected bool ValidationPassed
    {
        get;
        set;
    }

    #region BaseFeature Implementation

    /// <summary>
    /// Reports the single bank that the scene, flag and header reads below use; RequestStatus reads
    /// a different bank.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (UInt16)ByteConstants.oo(8)
        };
    }

    /// <summary>
    /// The reply is routed to ProcessStatusMessage.
    /// </summary>
    protected override void RequestStatus(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)ByteConstants.oo(9), (byte)ByteConstants.oo(10), (byte)ByteConstants.oo(0),
            this.ProcessStatusMessage, node);
    }

    /// <summary>
    /// The counters and list must be reset before the header read, because the callbacks only
    /// increment and append.
    /// </summary>
    protected override void ParseSceneData(NetworkNode node)
    {
        this.SceneIndex = ByteConstants.oo(1);
        this.ExpectedSceneCount = ByteConstants.oo(1);
        this.ValidationPassed = ByteConstants.oo(0) != 0;
        this.Scenes.Clear();
        this.ReadSceneHeader(node);
    }

    /// <summary>
    /// Checks every scene before queueing anything, so an invalid scene throws ArgumentException
    /// and nothing is written to the node.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // ds turns the period and level into the scenes that will be written.
        List<DynadimScriptScene> scenes = this.ds(dimPeriod, dimLevel);
        List<Action> actions = new List<Action>();
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageText.ok(16795), MessageText.ok(16774)));
            }
            if (scene.DimLevel > ByteConstants.oo(5) || scene.DimLevel < ByteConstants.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageText.ok(16776), MessageText.ok(16884)));
            }
            if (scene.Hour != ByteConstants.oo(11) && scene.Hour != 0 && scene.Hour != ByteConstants.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageText.ok(16894), MessageText.ok(16869)));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MessageText.ok(16853), MessageText.ok(16774)));
            }
        }
        // The flag writes are queued ahead of the scene writes, so they run first.
        actions.Add(() => this.SetOverrideEnabled(ByteConstants.oo(1) != 0, node));
        actions.Add(() => this.SetTimeBased(ByteConstants.oo(1) != 0, node));
        actions.Add(() => this.SetMidnightLine(ByteConstants.oo(1), node));
        // Since validation rejects any nonzero Minute, the ThenBy never changes the order; OrderBy
        // is stable, so scenes with the same Hour keep their original relative order.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int sceneIndex = ByteConstants.oo(1); sceneIndex < scenes.Count; sceneIndex += ByteConstants.oo(0))
        {
            // The loop variable is copied because a C# for variable is shared by every iteration,
            // and without the copy all queued lambdas would see its final value.
            int index = sceneIndex;
            actions.Add(() => this.SetScenes(scenes[index], index, node));
        }
        this.QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ByteConstants.oo(3), node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // The stored value is inverted: enabled maps to one constant and disabled to the other.
        byte stateValue = (byte)(enabled ? ByteConstants.oo(0) : ByteConstants.oo(1));
        byte[] toWrite = new byte[ByteConstants.oo(2)];
        toWrite[ByteConstants.oo(1)] = stateValue;
        toWrite[ByteConstants.oo(0)] = (byte)ByteConstants.oo(12);
        this.WriteCommandEntry((UInt16)ByteConstants.oo(13), (byte)ByteConstants.oo(0), toWrite, node, ByteConstants.oo(0) != 0);
    }

    #endregion

    protected void ValidateFlag(CommunicationMessage message)
    {
        // Joins the two reply bytes into one value, the first shifted into the high position, and
        // passes only when it equals the expected constant.
        this.ValidationPassed &= (message.Data[ByteConstants.oo(1)] << ByteConstants.oo(14) | message.Data[ByteConstants.oo(0)]) == ByteConstants.oo(1);
    }

    protected void ValidateOverrideFlag(CommunicationMessage message)
    {
        // Convert.ToBoolean treats any nonzero byte as true.
        bool flag = Convert.ToBoolean(message.Data[ByteConstants.oo(1)]);
        this.ValidationPassed &= (flag ? 1 : 0) == ByteConstants.oo(1);
    }

    protected void ValidateSwitchFlag(CommunicationMessage message)
    {
        bool flag = (Convert.ToBoolean(message.Data[ByteConstants.oo(1)]) ? 1 : 0) == ByteConstants.oo(1);
        this.ValidationPassed &= (flag ? 1 : 0) == ByteConstants.oo(1);
    }

    /// <summary>
    /// Packs one scene into the payload as byte fields: Fade and the scaled level are each split
    /// into a shifted and a masked byte, while minute, hour and scene number each fill one masked
    /// byte.
    /// </summary>
    private void SetScenes(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] writePayload = new byte[ByteConstants.oo(15)];
        writePayload[ByteConstants.oo(1)] = (byte)((scene.Fade >> ByteConstants.oo(14)) & ByteConstants.oo(16));
        writePayload[ByteConstants.oo(0)] = (byte)(scene.Fade & ByteConstants.oo(16));
        // The level is multiplied by the same constant that ProcessSceneRecord divides by when
        // reading it back, so any raw value that isn't a multiple of it is truncated on the way
        // in.
        writePayload[ByteConstants.oo(2)] = (byte)(((scene.DimLevel * ByteConstants.oo(5)) >> ByteConstants.oo(14)) & ByteConstants.oo(16));
        writePayload[ByteConstants.oo(7)] = (byte)((scene.DimLevel * ByteConstants.oo(5)) & ByteConstants.oo(16));
        writePayload[ByteConstants.oo(3)] = (byte)(scene.Minute & ByteConstants.oo(16));
        writePayload[ByteConstants.oo(17)] = (byte)(scene.Hour & ByteConstants.oo(16));
        writePayload[ByteConstants.oo(4)] = (byte)(sceneNumber & ByteConstants.oo(16));
        this.WriteCommandEntry((UInt16)ByteConstants.oo(13), (byte)ByteConstants.oo(18), writePayload, node, ByteConstants.oo(0) != 0);
    }

    private void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        // Split into a shifted and a masked byte with the same shift and mask as SetScenes.
        byte high = (byte)((midnightLine >> ByteConstants.oo(14)) & ByteConstants.oo(16));
        byte low = (byte)midnightLine;
        byte[] toWrite = new byte[ByteConstants.oo(2)];
        toWrite[ByteConstants.oo(1)] = high;
        toWrite[ByteConstants.oo(0)] = low;
        this.WriteCommandEntry((UInt16)ByteConstants.oo(13), (byte)ByteConstants.oo(19), toWrite, node, ByteConstants.oo(0) != 0);
    }

    private void SetTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] toWrite = new byte[ByteConstants.oo(0)];
        if (timeBased)
        {
            toWrite[ByteConstants.oo(1)] = (byte)ByteConstants.oo(0);
        }
        this.WriteCommandEntry((UInt16)ByteConstants.oo(13), (byte)ByteConstants.oo(20), toWrite, node, ByteConstants.oo(0) != 0);
    }

    private void SetOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        byte[] toWrite = new byte[ByteConstants.oo(0)];
        toWrite[ByteConstants.oo(1)] = (byte)(overrideEnabled ? ByteConstants.oo(1) : ByteConstants.oo(0));
        this.WriteCommandEntry((UInt16)ByteConstants.oo(13), (byte)ByteConstants.oo(21), toWrite, node, ByteConstants.oo(0) != 0);
    }

    private void ReadEnabledState(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)ByteConstants.oo(8), (byte)ByteConstants.oo(22), (byte)ByteConstants.oo(0),
            this.ValidateSwitchFlag, node);
    }

    private void ReadOverrideState(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)ByteConstants.oo(8), (byte)ByteConstants.oo(23), (byte)ByteConstants.oo(0),
            this.ValidateOverrideFlag, node);
    }

    private void ReadMidnightLine(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)ByteConstants.oo(8), (byte)ByteConstants.oo(3), (byte)ByteConstants.oo(2),
            this.ValidateFlag, node);
    }

    private void ProcessStatusMessage(CommunicationMessage message)
    {
        // Masks one reply byte and passes the comparison result to ds.
        this.ds((message.Data[ByteConstants.oo(1)] & ByteConstants.oo(24)) > ByteConstants.oo(1));
    }

    private void ProcessSceneHeader(CommunicationMessage message, NetworkNode node)
    {
        // The count is stored before the check below, so on the early return it still holds the
        // header's value, but no record reads are queued and ProcessSceneRecord never runs.
        this.ExpectedSceneCount = (int)message.Data[ByteConstants.oo(1)];
        if (message.Data[ByteConstants.oo(1)] != ByteConstants.oo(2))
        {
            return;
        }
        List<Action> actions = new List<Action>();
        actions.Add(() => this.ReadEnabledState(node));
        actions.Add(() => this.ReadOverrideState(node));
        actions.Add(() => this.ReadMidnightLine(node));
        for (int sceneIndex = ByteConstants.oo(1); sceneIndex < this.ExpectedSceneCount; sceneIndex += ByteConstants.oo(0))
        {
            actions.Add(() => this.ReadSceneRecord(node));
        }
        // Added to the sub-queue already running this read, so the flag reads complete before any
        // record read and the validation flag is settled by the time the last record arrives.
        this.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ByteConstants.oo(2), node);
    }

    private void ProcessSceneRecord(CommunicationMessage message)
    {
        int index = this.SceneIndex;
        this.SceneIndex = index + ByteConstants.oo(0);
        // The byte pair read into levelValue reverses the scaling in SetScenes, and the pair in
        // timeValue joins two bytes with the same shift.
        int secondField = message.Data[ByteConstants.oo(1)];
        int firstField = message.Data[ByteConstants.oo(0)];
        int thirdField = message.Data[ByteConstants.oo(2)];
        int levelValue = ((message.Data[ByteConstants.oo(7)] << ByteConstants.oo(14)) + message.Data[ByteConstants.oo(3)]) / ByteConstants.oo(5);
        int timeValue = (message.Data[ByteConstants.oo(17)] << ByteConstants.oo(14)) + message.Data[ByteConstants.oo(4)];
        // A record whose first or third field holds the sentinel constant is counted but not
        // added, so Scenes can end up shorter than ExpectedSceneCount.
        if (firstField != ByteConstants.oo(25) && thirdField != ByteConstants.oo(25))
        {
            this.Scenes.Add(new DynadimScriptScene(timeValue, levelValue, firstField, thirdField, secondField));
        }
        // The result is reported only when the reply count equals the expected count exactly; if
        // fewer replies arrive, ds is never called for this read.
        if (this.SceneIndex == this.ExpectedSceneCount)
        {
            this.ds(this.Scenes, this.ValidationPassed);
        }
    }

    private void ReadSceneRecord(NetworkNode node)
    {
        this.ReadMemoryBank((UInt16)ByteConstants.oo(8), (byte)ByteConstants.oo(14), (byte)ByteConstants.oo(15),
            this.ProcessSceneRecord, node);
    }

    private void ReadSceneHeader(NetworkNode node)
    {
        // The lambda captures node because ProcessSceneHeader needs it to queue the follow-up
        // reads.
        this.ReadMemoryBank((UInt16)ByteConstants.oo(8), (byte)ByteConstants.oo(15), (byte)ByteConstants.oo(0),
            message => this.ProcessSceneHeader(message, node), node);
    }
}
