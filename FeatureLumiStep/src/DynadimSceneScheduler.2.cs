/*
 * Reads and writes a node's dimming scene script through queued actions and memory-bank reads
 * whose replies arrive in callbacks. ReadSceneTable resets the shared counters, flag and scene
 * list, then reads the scene count. That callback queues three flag reads and one read per scene
 * entry into the existing sub-queue. Each entry callback counts the reply, adds the decoded scene
 * unless it carries a marker value, and reports the list once the count reaches the total. The
 * flag callbacks AND their checks into AllScenesEnabled. Writing validates every scene first, then
 * queues three setting writes ahead of the sorted scene writes.
 */
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
///     Encapsulates a Dyanadimmer script.
/// </summary>
internal class DynadimSceneScheduler : FeatureLumiStepThreadUnit
{
    /// <summary>
    ///     CTor.
    /// </summary>
    /// <param name = "commManager"></param>
    internal DynadimSceneScheduler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Created empty here, so ReadSceneTable can clear it and _internalMemoryCallback can add
        // to it without a null check.
        Scenes = new List<DynadimScriptScene>();
    }

    /// <summary>
    ///     Scenes.
    /// </summary>
    protected List<DynadimScriptScene> Scenes
    {
        // Scenes decoded during one extraction; ReadSceneTable clears them and
        // FinishedExtractedScenes receives them when the counts meet.
        get;
        set;
    }

    /// <summary>
    ///     Scene entries.
    /// </summary>
    protected int TotalSceneCount
    {
        // Set from the node's reply to the scene-count read, before that reply is checked, and
        // compared against ReceivedSceneCount to detect the end of extraction.
        get;
        set;
    }

    /// <summary>
    ///     Index counter.
    /// </summary>
    protected int ReceivedSceneCount
    {
        // Advanced once per scene-entry reply, including entries that are not added, so completion
        // is still detected when marker entries are skipped.
        get;
        set;
    }

    /// <summary>
    ///     Combined bool value to indicate validity of scene extraction.
    /// </summary>
    protected bool AllScenesEnabled
    {
        // ReadSceneTable seeds this, and the three flag callbacks then only AND into it, so once
        // one check fails no later reply in the same extraction can set it again.
        get;
        set;
    }

    /// <summary>
    ///     Gets the memory banks used.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Lists only the bank that the count, flags and entries are read from; the status bank
        // read by ReadDimmerStatus and the command bank used for writes are not in this list.
        return new List<ushort>
        {
            (ushort) MemoryConstants.oo(8)
        };
    }

    #region Implemented Abstract Methods

    /// <summary>
    ///     Reads the dimmer status.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadDimmerStatus(NetworkNode node)
    {
        // The reply is handled by _internalBlockScenes, which masks bits of one status byte to
        // decide the argument it passes to _internalEndExtraction.
        ReadMemoryBank((ushort) MemoryConstants.oo(9),
            (byte) MemoryConstants.oo(10),
            (byte) MemoryConstants.oo(0),
            _internalBlockScenes, node);
    }

    /// <summary>
    ///     Reads entire script.
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadSceneTable(NetworkNode node)
    {
        // Counters and flag are reset before any read is issued, because the callbacks of the new
        // reads update them step by step.
        ReceivedSceneCount = MemoryConstants.oo(1);
        TotalSceneCount = MemoryConstants.oo(1);
        AllScenesEnabled = MemoryConstants.oo(0) != 0;
        // Without clearing, scenes from an earlier extraction would be reported again with the new
        // ones.
        Scenes.Clear();
        // Only the scene-count read is issued here; every other read is queued from its callback
        // once the count is known.
        _internalThreadBlockScenes(node);
    }

    /// <summary>
    ///     Writes script to the network node.
    /// </summary>
    /// <param name="dimPeriod"></param>
    /// <param name="dimLevel"></param>
    /// <param name="node"></param>
    protected override void _internalDimScenes(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var actions = new List<Action>();
        // The scene list comes from _scenesForScene with the requested period and level; the loop
        // below checks all of it before any action is queued, so the first invalid scene throws
        // ArgumentException and nothing is written.
        var scenes = _scenesForScene(dimPeriod, dimLevel);
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade",
                    "0"));
            }
            // DimLevel must lie in the inclusive range bounded by these two constants.
            if (scene.DimLevel > MemoryConstants.oo(5) ||
                scene.DimLevel < MemoryConstants.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "DimLevel",
                    "the amount of loads in system < LctValue < 1"));
            }
            // Hour is accepted only when it equals one of three values, zero being one of them.
            if (scene.Hour != MemoryConstants.oo(11) &&
                scene.Hour != 0 &&
                scene.Hour != MemoryConstants.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hour",
                    "less than 24 (we consider simulation time)"));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    TextResources.ok(9545), "0"));
            }
        }
        // These three setting writes are added to the list ahead of every scene write.
        actions.Add(() => _internalThreadBlockDisableOverride(MemoryConstants.oo(1) != 0, node));
        actions.Add(() => _internalThreadBlockDisableTimeDimming(MemoryConstants.oo(1) != 0, node));
        actions.Add(() => _internalThreadBlockWriteMidnightLine(MemoryConstants.oo(1), node));
        // Sorting after validation means the scene number passed to each write is its position in
        // hour-then-minute order.
        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (var tempj = MemoryConstants.oo(1);
             tempj < scenes.Count;
             tempj = tempj + MemoryConstants.oo(0))
        {
            // A C# for-loop shares one loop variable across iterations, so a lambda capturing
            // tempj directly would see its final value; copying it into a fresh object each pass
            // gives every action its own index.
            var tempSceneObject = new { tempj, scenes };
            // Wrap by value.
            actions.Add(() => _internalThreadBlockWriteScene(tempSceneObject.scenes[tempSceneObject.tempj],
                tempSceneObject.tempj, node));
        }
        // All writes go out as one batch tagged with the Scenes feature and the Write status.
        QueueActions(actions, FeatureSet.LumiStep.Scenes,
            CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    ///     Writes enabled state to the script.
    /// </summary>
    /// <param name="enabled"></param>
    /// <param name="node"></param>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The flag picks one of two constants, which is placed in a two-byte payload next to a
        // fixed command value.
        var tempByte = (byte) (enabled
            ? MemoryConstants.oo(0)
            : MemoryConstants.oo(1));
        var data = new byte[MemoryConstants.oo(2)];
        data[MemoryConstants.oo(1)] = tempByte;
        data[MemoryConstants.oo(0)] = (byte) MemoryConstants.oo(12);
        WriteCommandEntry((ushort) MemoryConstants.oo(13), (byte) MemoryConstants.oo(0), data, node,
            MemoryConstants.oo(0) != 0);
    }

    #endregion

    /// <summary>
    ///     Callback for enabled value.
    /// </summary>
    /// <param name="message"></param>
    protected void ApplyEnabledFlag(CommLayerInterface.CommunicationMessage message)
    {
        // One reply byte is shifted left and ORed with the other to form one value; a mismatch
        // with the expected constant clears the combined flag.
        AllScenesEnabled &= ((message.Data[MemoryConstants.oo(1)]
                              << MemoryConstants.oo(14)) |
                             message.Data[MemoryConstants.oo(0)]) ==
                            MemoryConstants.oo(1);
    }

    /// <summary>
    ///     Callback for override value.
    /// </summary>
    /// <param name="message"></param>
    protected void ApplyOverrideFlag(CommLayerInterface.CommunicationMessage message)
    {
        // Convert.ToBoolean on a byte is true for any non-zero value.
        var realValue = Convert.ToBoolean(message.Data[MemoryConstants.oo(1)]);
        AllScenesEnabled &= realValue == (MemoryConstants.oo(1) != 0);
    }

    /// <summary>
    ///     Callback for time-based value.
    /// </summary>
    /// <param name="message"></param>
    protected void ApplyTimeBasedFlag(CommLayerInterface.CommunicationMessage message)
    {
        // The byte's truth value is compared with a constant, and that result is compared again
        // before being ANDed into the combined flag.
        var realStateResult = Convert.ToBoolean(message.Data[MemoryConstants.oo(1)]) == (MemoryConstants.oo(1) != 0);
        AllScenesEnabled &= realStateResult == (MemoryConstants.oo(1) != 0);
    }

    #region ThreadBlocks

    /// <summary>
    ///     Writes scene entry.
    /// </summary>
    /// <returns></returns>
    private void _internalThreadBlockWriteScene(DynadimScriptScene scene, int sceneNumber,
        NetworkNode node)
    {
        // The payload holds fade as two bytes, the scaled level as two bytes, then minute, hour
        // and scene number each masked to a single byte.
        var data = new byte[MemoryConstants.oo(15)];
        data[MemoryConstants.oo(1)] =
            (byte) ((scene.Fade >> MemoryConstants.oo(14)) &
                    MemoryConstants.oo(16)); //Fade
        data[MemoryConstants.oo(0)] =
            (byte) (scene.Fade & MemoryConstants.oo(16)); //Fade
        // The level is multiplied by the same constant that _internalMemoryCallback divides by, so
        // a written level reads back unchanged when the product fits the two bytes.
        data[MemoryConstants.oo(2)] =
            (byte)
                ((scene.DimLevel*MemoryConstants.oo(5) >>
                  MemoryConstants.oo(14)) & MemoryConstants.oo(16));
        data[MemoryConstants.oo(7)] =
            (byte)
                ((scene.DimLevel*MemoryConstants.oo(5) &
                  MemoryConstants.oo(16))); // c_power
        data[MemoryConstants.oo(3)] =
            (byte) (scene.Minute & MemoryConstants.oo(16)); // minute
        data[MemoryConstants.oo(17)] =
            (byte) (scene.Hour & MemoryConstants.oo(16)); // hour
        data[MemoryConstants.oo(4)] =
            (byte) (sceneNumber & MemoryConstants.oo(16)); //scene
        // Scene entries go to their own entry index in the command bank that every write in this
        // class uses.
        WriteCommandEntry((ushort) MemoryConstants.oo(13),
            (byte) MemoryConstants.oo(18), data, node, MemoryConstants.oo(0) != 0);
    }

    /// <summary>
    ///     Writes the waiting value.
    /// </summary>
    /// <returns></returns>
    private void _internalThreadBlockWriteMidnightLine(int midnightLine, NetworkNode node)
    {
        // One byte comes from shifting and masking; the other is a plain cast, which keeps only
        // the lowest eight bits of midnightLine.
        var value = (byte) ((midnightLine >> MemoryConstants.oo(14)) &
                            MemoryConstants.oo(16));
        var high = (byte) midnightLine;
        var data = new byte[MemoryConstants.oo(2)];
        data[MemoryConstants.oo(1)] = value;
        data[MemoryConstants.oo(0)] = high;
        WriteCommandEntry((ushort) MemoryConstants.oo(13),
            (byte) MemoryConstants.oo(19), data, node, MemoryConstants.oo(0) != 0);
    }

    /// <summary>
    ///     Disables timed based behavior.
    /// </summary>
    /// <returns></returns>
    private void _internalThreadBlockDisableTimeDimming(bool timeBased, NetworkNode node)
    {
        // When timeBased is set, one payload byte is written; otherwise the new array keeps its
        // default zero bytes.
        byte[] data;
        if (timeBased)
        {
            data = new byte[MemoryConstants.oo(0)];
            data[MemoryConstants.oo(1)] = (byte) MemoryConstants.oo(0);
        }
        else
        {
            data = new byte[MemoryConstants.oo(0)];
        }
        WriteCommandEntry((ushort) MemoryConstants.oo(13),
            (byte) MemoryConstants.oo(20), data, node, MemoryConstants.oo(0) != 0);
    }

    /// <summary>
    ///     Disables forced override.
    /// </summary>
    /// <returns></returns>
    private void _internalThreadBlockDisableOverride(bool overrideEnabled, NetworkNode node)
    {
        var data = new byte[MemoryConstants.oo(0)];
        // The flag selects one of two constants for the single payload byte.
        data[MemoryConstants.oo(1)] =
            (byte)
                (overrideEnabled
                    ? MemoryConstants.oo(1)
                    : MemoryConstants.oo(0));
        WriteCommandEntry((ushort) MemoryConstants.oo(13),
            (byte) MemoryConstants.oo(21), data, node, MemoryConstants.oo(0) != 0);
    }

    /// <summary>
    ///     Reads for timebased operation.
    /// </summary>
    /// <returns></returns>
    private void _internalGetTimeBased(NetworkNode node)
    {
        // The time-based, override and enabled reads share one bank at different offsets, and each
        // routes its reply to the matching Apply callback.
        ReadMemoryBank((ushort) MemoryConstants.oo(8),
            (byte) MemoryConstants.oo(22),
            (byte) MemoryConstants.oo(0), ApplyTimeBasedFlag, node);
    }

    /// <summary>
    ///     Reads override state.
    /// </summary>
    /// <returns></returns>
    private void _internalGetOverride(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryConstants.oo(8),
            (byte) MemoryConstants.oo(23),
            (byte) MemoryConstants.oo(0), ApplyOverrideFlag, node);
    }

    /// <summary>
    ///     Reads enabled state.
    /// </summary>
    /// <returns></returns>
    private void _internalGetImmediateState(NetworkNode node)
    {
        // This read requests a different length from the other two flag reads.
        ReadMemoryBank((ushort) MemoryConstants.oo(8),
            (byte) MemoryConstants.oo(3),
            (byte) MemoryConstants.oo(2), ApplyEnabledFlag, node);
    }

    #endregion

    #region Script extraction

    /// <summary>
    ///     Callback for reading the dimmer status.
    /// </summary>
    /// <param name="message"></param>
    private void _internalBlockScenes(CommLayerInterface.CommunicationMessage message)
    {
        // The masked status bits are compared with a constant, and the resulting bool alone is
        // passed on.
        _internalEndExtraction((message.Data[MemoryConstants.oo(1)] & MemoryConstants.oo(24)) >
                               MemoryConstants.oo(1));
    }

    /// <summary>
    ///     Thread block for reading scene count.
    /// </summary>
    /// <returns></returns>
    private void _internalThreadBlockScenes(NetworkNode node)
    {
        // The lambda captures node so the count callback can queue follow-up reads for the same
        // node.
        ReadMemoryBank((ushort) MemoryConstants.oo(8),
            (byte) MemoryConstants.oo(15),
            (byte) MemoryConstants.oo(0),
            message => _internalSceneCountCallback(message, node), node);
    }

    /// <summary>
    ///     Callback for the scene count; schedules reading of the flags and every scene entry.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="node"></param>
    /// <returns></returns>
    private void _internalSceneCountCallback(CommLayerInterface.CommunicationMessage message, NetworkNode node)
    {
        TotalSceneCount = message.Data[MemoryConstants.oo(1)];
        // Extraction continues only when the count byte equals this constant; otherwise the method
        // returns with nothing queued, and FinishedExtractedScenes is not reached through this
        // path.
        if (message.Data[MemoryConstants.oo(1)] != MemoryConstants.oo(2))
        {
            return;
        }

        // The flag reads are listed first, followed by one scene read per loop step, all reading
        // the same bank, offset and length.
        var waitingLines = new List<Action>();
        waitingLines.Add(() => _internalGetTimeBased(node));
        waitingLines.Add(() => _internalGetOverride(node));
        waitingLines.Add(() => _internalGetImmediateState(node));
        for (var i = MemoryConstants.oo(1); i < TotalSceneCount; i += MemoryConstants.oo(0))
        {
            waitingLines.Add(() => _internalThreadBlockReadScene(node));
        }

        // The reads join the existing Scenes read sub-queue instead of starting a new batch.
        QueueActionsToExistingSubQueue(waitingLines, FeatureSet.LumiStep.Scenes,
            CommLayerInterface.ReadWriteStatus.Read, node);
    }

    #endregion

    #region Helpers

    /// <summary>
    ///     Schedules thread block for reading a scene entry.
    /// </summary>
    /// <param name="node"></param>
    private void _internalThreadBlockReadScene(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryConstants.oo(8),
            (byte) MemoryConstants.oo(14),
            (byte) MemoryConstants.oo(15),
            _internalMemoryCallback, node);
    }

    /// <summary>
    ///     Callback for reading memory values
    /// </summary>
    /// <param name="message"></param>
    private void _internalMemoryCallback(CommLayerInterface.CommunicationMessage message)
    {
        // The counter advances before filtering, so skipped entries still count toward completion.
        ReceivedSceneCount += MemoryConstants.oo(0);

        // Extract timetype.
        var timetype = message.Data[MemoryConstants.oo(1)];

        // Extract minute.
        var minute = message.Data[MemoryConstants.oo(0)];

        // Extract fade.
        var fade = message.Data[MemoryConstants.oo(2)];

        // Combine high register and low register.
        var lctint = ((message.Data[MemoryConstants.oo(7)] << MemoryConstants.oo(14)) +
                      message.Data[MemoryConstants.oo(3)]) /
                     MemoryConstants.oo(5);

        // Combine high register and low register.
        var hour = (message.Data[MemoryConstants.oo(17)] << MemoryConstants.oo(14)) +
                   message.Data[MemoryConstants.oo(4)];

        // An entry is dropped when its minute or its fade byte equals the marker constant.
        if (minute != MemoryConstants.oo(25) && fade != MemoryConstants.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(hour, lctint, minute, fade, timetype));
        }

        // Equality rather than a greater-or-equal test means the list is reported only on the
        // reply where the counter meets the total, together with the combined flag.
        if (ReceivedSceneCount == TotalSceneCount)
        {
            FinishedExtractedScenes(Scenes, AllScenesEnabled);
        }
    }

    #endregion
}
