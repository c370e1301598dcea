/*
 * Reads and writes a node's dimming scene schedule through the communication manager passed to the
 * base class. A read begins at LoadSceneSchedule, which resets the shared counters and scene list
 * and then starts a bank read. Its callback, GetNearestScenes, learns the scene count and queues
 * three flag reads plus one entry read per scene. Each entry callback decodes one scene, and once
 * CurrentSceneIndex reaches TotalSceneCount it hands Scenes and ValidationPassed to ds. A write
 * begins at HandleSetScript, which validates the scenes it gets from ds and then queues override,
 * time-based and midnight-line writes ahead of one SetScene write per scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using FeatureDynadimmer;

internal class DynadimSceneController : SceneControllerBase
{
    internal DynadimSceneController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        Scenes = new List<DynadimScriptScene>();
    }

    //Propeties

    protected List<DynadimScriptScene> Scenes
    {
        get;
        set;
    }

    /// <summary>
    /// Set from a reply byte in GetNearestScenes; it is the number of entry reads to queue and the
    /// index at which ClearNearestScenesStep finishes.
    /// </summary>
    protected int TotalSceneCount
    {
        get;
        set;
    }

    /// <summary>
    /// Advanced once per entry reply, whether or not the entry is kept, so completion counts
    /// replies rather than stored scenes.
    /// </summary>
    protected int CurrentSceneIndex
    {
        get;
        set;
    }

    /// <summary>
    /// Combined with &amp;= by the three flag-read callbacks, so one failed check stays failed for
    /// the rest of the read; only LoadSceneSchedule resets it.
    /// </summary>
    protected bool ValidationPassed
    {
        get;
        set;
    }

    //Methods

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Reports the bank that the flag and scene-entry reads use; ReadDimScenesBank reads a
        // different bank number.
        return new List<ushort> { (ushort)ConstantTable.oo(8) };
    }

    protected override void ReadDimScenesBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(9), (byte)ConstantTable.oo(10), (byte)ConstantTable.oo(0), GetSceneCountStepOverride, node);
    }

    protected override void LoadSceneSchedule(NetworkNode node)
    {
        // Resets the shared read state first, because ClearNearestScenesStep keeps appending to
        // Scenes and comparing CurrentSceneIndex with TotalSceneCount, so leftovers from an
        // earlier read would corrupt the new one.
        CurrentSceneIndex = ConstantTable.oo(1);
        TotalSceneCount = ConstantTable.oo(1);
        ValidationPassed = ConstantTable.oo(0) != 0;
        Scenes.Clear();
        ClearNearestScenes(node);
    }

    protected override void HandleSetScript(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var actions = new List<Action>();
        // Every scene is checked before any action is queued, so one invalid scene throws
        // ArgumentException and nothing is written.
        IList<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        //Validate.
        foreach (var item in scenes)
        {
            if (item.Fade != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        StringLookup.ok(5642),
                        StringLookup.ok(5663)
                        ));
            }
            if (item.DimLevel > ConstantTable.oo(5) || item.DimLevel < ConstantTable.oo(1))
            {
                throw new ArgumentException(
                    string.Format(
                        global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        StringLookup.ok(5657),
                        StringLookup.ok(5677)
                        ));
            }
            // Hour must match one of exactly three accepted values, zero among them.
            if (item.Hour != ConstantTable.oo(11) && item.Hour != 0 && item.Hour != ConstantTable.oo(4))
            {
                throw new ArgumentException(
                    string.Format(
                        global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        StringLookup.ok(5671),
                        StringLookup.ok(5692)
                        ));
            }
            if (item.Minute != 0)
            {
                throw new ArgumentException(
                    string.Format(
                        global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                        StringLookup.ok(6092),
                        StringLookup.ok(5663)
                        ));
            }
        }

        //Enact Clear Scripts.

        actions.Add(new Action(() => SetOverrideEnabled(ConstantTable.oo(1) != 0, node)));
        // These writes are queued ahead of the scene writes, so they run first, in the order
        // listed.
        actions.Add(new Action(() => SetTimeBased(ConstantTable.oo(1) != 0, node)));
        actions.Add(new Action(() => SetMidnightLine(ConstantTable.oo(1), node)));

        //Enact Each Scene.

        scenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = ConstantTable.oo(1); i < scenes.Count; i += ConstantTable.oo(0))
        {
            // C# for-loop lambdas all capture the same i, so without this copy every queued
            // SetScene would run with the value i has after the loop ends.
            var tempI = i;
            actions.Add(new Action(() => SetScene(scenes[tempI], tempI, node)));
        }

        QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(3), node);
    }

    protected override void SetSceneEnabled(bool enabled, NetworkNode node)
    {
        byte enabledValue = (byte)(enabled ? ConstantTable.oo(0) : ConstantTable.oo(1));
        byte[] @params = new byte[ConstantTable.oo(2)];
        @params[ConstantTable.oo(1)] = enabledValue;
        @params[ConstantTable.oo(0)] = (byte)ConstantTable.oo(12);
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(0), @params, node, ConstantTable.oo(0) != 0);
    }

    //Memory Actions

    protected void HandleGetCycleSceneStep(CommunicationMessage message)
    {
        // Joins two reply bytes into one word, with the byte at index oo(1) as the high part, and
        // requires that word to equal oo(1).
        ValidationPassed &= (message.Data[ConstantTable.oo(1)] << ConstantTable.oo(14) | message.Data[ConstantTable.oo(0)]) == ConstantTable.oo(1);
    }

    protected void GetCycleSceneStepOverride(CommunicationMessage message)
    {
        // Convert.ToBoolean turns any non-zero byte into true, so this check only sees zero versus
        // non-zero.
        bool response = Convert.ToBoolean(message.Data[ConstantTable.oo(1)]);
        ValidationPassed &= (response ? 1 : 0) == ConstantTable.oo(1);
    }

    protected void GetTimeBasedOverride(CommunicationMessage message)
    {
        bool response = (Convert.ToBoolean(message.Data[ConstantTable.oo(1)]) ? 1 : 0) == ConstantTable.oo(1);
        ValidationPassed &= (response ? 1 : 0) == ConstantTable.oo(1);
    }

    private void SetScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        byte[] @params = new byte[ConstantTable.oo(15)];

        // DimLevel is scaled by ConstantTable.oo(5) and split into a low byte here and a shifted
        // high byte below. ClearNearestScenesStep reverses this by dividing by the same constant.
        @params[ConstantTable.oo(7)] = (byte)((scene.DimLevel * ConstantTable.oo(5)) & ConstantTable.oo(16));
        @params[ConstantTable.oo(2)] = (byte)(((scene.DimLevel * ConstantTable.oo(5)) >> ConstantTable.oo(14)) & ConstantTable.oo(16));

        //Fade. Hour, Minute
        @params[ConstantTable.oo(3)] = (byte)(scene.Minute & ConstantTable.oo(16));
        @params[ConstantTable.oo(0)] = (byte)(scene.Fade & ConstantTable.oo(16));
        @params[ConstantTable.oo(1)] = (byte)((scene.Fade >> ConstantTable.oo(14)) & ConstantTable.oo(16));
        @params[ConstantTable.oo(17)] = (byte)(scene.Hour & ConstantTable.oo(16));
        // Only the masked low bits of sceneNumber are sent; the number is the scene's position in
        // the sorted list from HandleSetScript.
        @params[ConstantTable.oo(4)] = (byte)(sceneNumber & ConstantTable.oo(16));
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(18), @params, node, ConstantTable.oo(0) != 0);
    }

    private void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        byte[] @params;
        byte upperMNByte = (byte)((midnightLine >> ConstantTable.oo(14)) & ConstantTable.oo(16));
        // The cast keeps only the low byte, while the upper byte above comes from a shift and
        // mask.
        byte lowerMNByte = (byte)(midnightLine);
        @params = new byte[ConstantTable.oo(2)];
        @params[ConstantTable.oo(1)] = upperMNByte;
        @params[ConstantTable.oo(0)] = lowerMNByte;
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(19), @params, node, ConstantTable.oo(0) != 0);
    }

    private void SetTimeBased(bool timeBased, NetworkNode node)
    {
        byte[] @params = new byte[ConstantTable.oo(0)];
        if (timeBased)
        {
            @params[ConstantTable.oo(1)] = (byte)ConstantTable.oo(0);
        }
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(20), @params, node, ConstantTable.oo(0) != 0);
    }

    private void SetOverrideEnabled(bool overrideEnabled, NetworkNode node)
    {
        byte[] @params = new byte[ConstantTable.oo(0)];
        @params[ConstantTable.oo(1)] = (byte)(overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(0));
        WriteCommandEntry((ushort)ConstantTable.oo(13), (byte)ConstantTable.oo(21), @params, node, ConstantTable.oo(0) != 0);
    }

    private void ReadOverrideState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(22), (byte)ConstantTable.oo(0), GetTimeBasedOverride, node);
    }

    private void ReadBoolFlag(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(23), (byte)ConstantTable.oo(0), GetCycleSceneStepOverride, node);
    }

    private void ReadFlagWord(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(2), HandleGetCycleSceneStep, node);
    }

    private void ClearNearestScenes(NetworkNode node)
    {
        // Routes the reply to GetNearestScenes and captures node, so that callback can queue
        // follow-up reads for the same node.
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), message => GetNearestScenes(message, node), node);
    }

    private void GetSceneCountStepOverride(CommunicationMessage message)
    {
        // Masks one reply byte and passes the result of the comparison to ds.
        ds((message.Data[ConstantTable.oo(1)] & ConstantTable.oo(24)) > ConstantTable.oo(1));
    }

    private void GetNearestScenes(CommunicationMessage message, NetworkNode node)
    {
        // TotalSceneCount is stored even when the early return below is taken.
        TotalSceneCount = message.Data[ConstantTable.oo(1)];
        // Follow-up reads are queued only when this byte equals ConstantTable.oo(2); otherwise the
        // read stops here and ClearNearestScenesStep never reaches ds.
        if (message.Data[ConstantTable.oo(1)] != ConstantTable.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        actions.Add(new Action(() => ReadOverrideState(node)));
        actions.Add(new Action(() => ReadBoolFlag(node)));
        actions.Add(new Action(() => ReadFlagWord(node)));

        for (int i = ConstantTable.oo(1); i < TotalSceneCount; i += ConstantTable.oo(0))
        {
            // Each iteration queues the same read, so an entry's identity comes from its reply in
            // ClearNearestScenesStep, not from i.
            actions.Add(new Action(() => ReadSceneEntry(node)));
        }

        // Joins the sub-queue already in use for this feature, so these reads follow the read that
        // triggered this callback.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }

    private void ClearNearestScenesStep(CommunicationMessage message)
    {
        int sceneIndex = CurrentSceneIndex;
        CurrentSceneIndex = sceneIndex + ConstantTable.oo(0);

        int entryNumber = message.Data[ConstantTable.oo(1)];
        int hour = message.Data[ConstantTable.oo(0)];
        int minute = message.Data[ConstantTable.oo(2)];
        // Undoes SetScene's encoding by joining the high and low bytes and dividing by
        // ConstantTable.oo(5); integer division drops any remainder.
        int dimLevel = ((message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)]) / ConstantTable.oo(5);
        int fade = (message.Data[ConstantTable.oo(17)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(4)];

        // Because of the &&, an entry is kept only when hour and minute both differ from
        // ConstantTable.oo(25); a skipped entry still counts toward completion.
        if (hour != ConstantTable.oo(25) && minute != ConstantTable.oo(25))
        {
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, entryNumber));
        }

        // Runs once, when the count of handled replies reaches TotalSceneCount, and passes the
        // collected scenes and validation result to ds.
        if (CurrentSceneIndex == TotalSceneCount)
        {
            ds(Scenes, ValidationPassed);
        }
    }

    private void ReadSceneEntry(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(8), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(15), ClearNearestScenesStep, node);
    }
}
