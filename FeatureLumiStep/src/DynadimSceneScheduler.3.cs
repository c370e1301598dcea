/*
 * Reads and writes a node's list of timed dim scenes in one memory bank. Perform checks each
 * scene, then queues WriteScenes, which unlocks the bank, writes a fixed header, the scene count
 * and one fixed-size entry per scene in time order, then locks it again. Reading is a chain of
 * callbacks: ReloadScenes resets the shared SceneIndex, SceneTotal, AllConfirmed and Scenes state
 * and reads the count. The count callback then queues a header read and one read per scene.
 * OnSceneRead collects each scene and reports the list once the number of replies equals the
 * count.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

class DynadimSceneScheduler : DynadimScheduleController
{
    #region Constructor

    internal DynadimSceneScheduler(ICommunicationManager commManager) :
        base(commManager)
    {
    }

    #endregion //Constructor

    #region Overriden Base Methods

    /// <summary>
    /// Only the bank at AddressMap.Get(26) is used; every read and write in this class addresses
    /// it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)AddressMap.Get(26) };
    }

    protected override void ReloadScenes(NetworkNode node)
    {
        // These must be reset before the count read, because OnSceneRead compares SceneIndex to
        // SceneTotal and appends to Scenes; stale values would report early, never, or with old
        // entries.
        SceneIndex = 0;
        SceneTotal = 0;
        AllConfirmed = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void Perform(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // Every scene is checked before anything is queued, so one out-of-range scene throws and
        // nothing is written.
        List<DynadimScriptScene> scenes = GetScenesWithModifications(dimPeriod, dimLevel);
        foreach (var scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    LumiStepStrings.ScenesCurve_Fade, 0x100000));
            }
            if (scene.DimLevel > AddressMap.Get(5) ||
                scene.DimLevel < 0)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    LumiStepStrings.ScenesCurve_Dim, LumiStepConstants.DimMaximum));
            }
            // An hour passes only if it is 0 or equals one of the two AddressMap values.
            if (scene.Hour != AddressMap.Get(11)
                && scene.Hour != 0
                && scene.Hour != AddressMap.Get(4))
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    LumiStepStrings.ScenesCurve_Hour, LumiStepConstants.HoursRange24));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    LumiStepStrings.ScenesCurve_Minute, 0x100000));
            }
        }

        // The write runs later, when the queue reaches it, using the scenes list captured here.
        QueueAction(() => WriteScenes(scenes, node), FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
    }

    #endregion //Overriden Base Methods

    #region Send

    protected void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        UnlockMemoryBank((ushort)AddressMap.Get(26), node);

        WriteScheduleHeader(0, false, false, node);

        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        //Perform Sort & store
        List<DynadimScriptScene> orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = 0; i < orderedScenes.Count; i++)
        {
            WriteSceneEntry(orderedScenes[i], i, node);
        }

        LockMemoryBank((ushort)AddressMap.Get(26), node);
    }

    protected virtual void WriteScheduleHeader(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The midnight line takes two bytes, high byte first.
        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(3), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(4), new byte[1] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(14), new byte[1] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The count is cast to a byte, so only its low byte is stored.
        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(27), new byte[1] { (byte)scenesCount }, node);
    }

    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene takes AddressMap.Get(17) bytes from AddressMap.Get(28). Slot 2 starts at
        // Get(28) + 2 * Get(17). The address is cast to a byte, like every offset in this bank.
        int startingAddress = AddressMap.Get(28) + (sceneNumber * AddressMap.Get(17));

        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)(startingAddress), new byte[1] { (byte)scene.Hour }, node);

        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)(startingAddress + 1), new byte[1] { (byte)scene.Minute }, node);

        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)(startingAddress + AddressMap.Get(2)), new byte[1] { (byte)scene.DimLevel }, node);

        WriteMemoryBank((ushort)AddressMap.Get(26), (byte)(startingAddress + AddressMap.Get(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    #endregion //Send

    #region Receive

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // The callback captures node so the count handler can queue the follow-up reads for the
        // same node.
        ReadMemoryBank((ushort)AddressMap.Get(26),
            (byte)AddressMap.Get(27),
            1,
            message => OnSceneCountRead(message, node), node);
    }

    protected virtual void ReadHeader(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(14), 1, ApplyConvertedEnabledFlag, node);
        ReadMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(4), 1, ApplyTimeReference, node);
        // This reads AddressMap.Get(2) bytes, not one.
        ReadMemoryBank((ushort)AddressMap.Get(26), (byte)AddressMap.Get(3), (byte)AddressMap.Get(2), ApplyRawEnabledFlag, node);
    }

    protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        // The slot address uses the same formula as WriteSceneEntry, so read slot i matches
        // written slot i.
        int addresReadingScene = AddressMap.Get(28) + (sceneIndex * AddressMap.Get(17));

        ReadMemoryBank((ushort)AddressMap.Get(26),
            (byte)addresReadingScene,
            (byte)AddressMap.Get(17),
            OnSceneRead,
            node);
    }

    private void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
    {
        SceneTotal = message.Data[0];

        // When the count is above AddressMap.Get(2), no reads are queued and ReportScenes is not
        // called for this reload.
        if (SceneTotal > AddressMap.Get(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        actions.Add(() => ReadHeader(node));

        for (int i = 0; i < SceneTotal; i++)
        {
            // A for loop variable is shared by all iterations, so each lambda needs its own copy;
            // otherwise every read would use the final value SceneTotal.
            int sceneIndex = i;
            actions.Add(() => ReadSceneAt(sceneIndex, node));
        }

        // The header read is queued first, then scenes in index order, added to the Scenes
        // sub-queue that is already open.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    private void OnSceneRead(CommunicationMessage message)
    {
        // Replies are counted rather than matched by slot, so the report fires after SceneTotal
        // replies.
        SceneIndex++;

        // This reverses ReadSceneAt's address formula to get the slot number back from the reply
        // address.
        int sceneNo = (message.Addr - AddressMap.Get(28)) / AddressMap.Get(17);
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[AddressMap.Get(2)];
        int fade = (message.Data[AddressMap.Get(7)] << AddressMap.Get(14)) + message.Data[AddressMap.Get(3)];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNo));

        // This runs once, when the last expected reply arrives; if SceneTotal is 0, no scene reads
        // are queued and nothing is reported.
        if (SceneIndex == SceneTotal)
        {
            ReportScenes(Scenes, AllConfirmed);
        }
    }

    #endregion //Receive
}
