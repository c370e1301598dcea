/*
 * Reads and writes a table of timed dimming scenes kept in one memory bank of a network node. A
 * read starts in BeginSceneReading, which resets the shared counters and the Scenes list and asks
 * for the scene count. The count reply then queues a settings read and one read per scene. Each
 * scene reply is decoded into Scenes, and once the received count equals the expected count the
 * list goes to ds. A write takes scenes from ds and checks every field, then queues
 * WriteSceneTable, which unlocks the bank, writes settings, count and time-sorted scenes, and
 * locks it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimScriptFeature : DimmerSceneFeature
{
    internal DynadimScriptFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// The bank listed here is the same one every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)AddressMap.oo(26) };
    }

    protected override void BeginSceneReading(NetworkNode node)
    {
        // Both counters and Scenes are reset before the count read so that the completion check in
        // ApplySceneResponse compares fresh values and replies from an earlier read are not mixed
        // in.
        ReceivedSceneCount = AddressMap.oo(1);
        ExpectedSceneCount = AddressMap.oo(1);
        ScheduleEnabled = AddressMap.oo(0) != 0;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        // Every scene is checked before anything is queued, so one invalid field throws
        // ArgumentException and nothing is written to the node.
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.ok(6805), cb.ok(6808)));
            }

            if (scene.DimLevel > AddressMap.oo(5) || scene.DimLevel < AddressMap.oo(1))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.ok(6790), cb.ok(6794)));
            }

            // Hour must equal one of exactly three allowed values; any other hour is rejected.
            if (scene.Hour != AddressMap.oo(11) && scene.Hour != 0 && scene.Hour != AddressMap.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.ok(7024), cb.ok(7035)));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.ok(7019), cb.ok(6808)));
            }
        }

        // The write itself is deferred through QueueAction, so the validated list is captured here
        // and written later on the node's queue.
        QueueAction(() => WriteSceneTable(scenes, node), Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(3), node);
    }

    protected void WriteSceneTable(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // The bank is unlocked before the settings, count and scene writes and locked after them,
        // so all of those writes fall between the two calls.
        UnlockMemoryBank((ushort)AddressMap.oo(26), node);

        // Settings are written with fixed values, not with anything taken from the scenes.
        WriteSettings(AddressMap.oo(1), AddressMap.oo(1) != 0, AddressMap.oo(1) != 0, node);
        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // Sort the script scenes to their appropriate order, corresponding to their index
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        // A scene's position in the sorted list becomes its slot number, so slots run in
        // time-of-day order whatever order the caller supplied.
        for (int i = AddressMap.oo(1); i < sortedScenes.Count; i += AddressMap.oo(0))
        {
            WriteScene(sortedScenes[i], i, node);
        }

        LockMemoryBank((ushort)AddressMap.oo(26), node);
    }

    /// <summary>
    /// The three settings go to three separate bank offsets, and the midnight line is sent as a
    /// two-byte big-endian value.
    /// </summary>
    protected virtual void WriteSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // First queue the midnight line value
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(3),
            Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        byte[] dayNightRestore = new byte[AddressMap.oo(0)];
        dayNightRestore[AddressMap.oo(1)] = Convert.ToByte(timeReference);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(4), dayNightRestore, node);

        byte[] overrideData = new byte[AddressMap.oo(0)];
        overrideData[AddressMap.oo(1)] = Convert.ToByte(overrideEnabled);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(14), overrideData, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] countData = new byte[AddressMap.oo(0)];
        countData[AddressMap.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(27), countData, node);
    }

    protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // The slot offset is the table base plus sceneNumber times the record size. ReadScene uses
        // the same formula and ApplySceneResponse inverts it, so all three must change together.
        int sceneSpaceOffset = AddressMap.oo(28) + sceneNumber * AddressMap.oo(17);

        byte[] hourData = new byte[AddressMap.oo(0)];
        hourData[AddressMap.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)sceneSpaceOffset, hourData, node);

        byte[] minuteData = new byte[AddressMap.oo(0)];
        minuteData[AddressMap.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(sceneSpaceOffset + AddressMap.oo(0)), minuteData, node);

        byte[] dimLevelData = new byte[AddressMap.oo(0)];
        dimLevelData[AddressMap.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(sceneSpaceOffset + AddressMap.oo(2)), dimLevelData, node);

        // Fade is written big-endian over two bytes; ApplySceneResponse rebuilds it by shifting
        // one byte and adding the other.
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(sceneSpaceOffset + AddressMap.oo(7)),
            Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // The lambda captures node because ApplySceneCountResponse needs it to queue the follow-up
        // reads.
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(27), (byte)AddressMap.oo(0), (message) =>
            {
                ApplySceneCountResponse(message, node);
            }, node);
    }

    /// <summary>
    /// The three reads are issued in this order, and each reply is handled by its own callback.
    /// </summary>
    protected virtual void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(14), (byte)AddressMap.oo(0), ApplyBoolResponse, node);
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(4), (byte)AddressMap.oo(0), __n5af0acca57065538ce20fc86, node);
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(3), (byte)AddressMap.oo(2), ApplyEnabledResponse, node);
    }

    protected virtual void ReadScene(int sceneIndex, NetworkNode node)
    {
        int bankOffset = AddressMap.oo(28) + sceneIndex * AddressMap.oo(17);
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)bankOffset, (byte)AddressMap.oo(17), ApplySceneResponse, node);
    }

    private void ApplySceneCountResponse(CommunicationMessage message, NetworkNode node)
    {
        // If the reported count is above the limit, nothing is queued, Scenes stays empty and ds
        // is never called for this read.
        ExpectedSceneCount = (int)message.Data[AddressMap.oo(1)];
        if (ExpectedSceneCount > AddressMap.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        // The settings read is queued ahead of every scene read.
        actions.Add(() => ReadSettings(node));
        for (int sceneIndex = AddressMap.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += AddressMap.oo(0))
        {
            // Collect this index by value
            int localSceneIndex = sceneIndex;
            actions.Add(() => ReadScene(localSceneIndex, node));
        }

        // The reads join the existing sub-queue instead of starting a new one.
        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
    }

    private void ApplySceneResponse(CommunicationMessage message)
    {
        int receivedScenes = ReceivedSceneCount;
        ReceivedSceneCount = receivedScenes + AddressMap.oo(0);

        // The scene index is recovered from the reply address by inverting the slot offset
        // formula, so it does not depend on the order replies arrive in.
        int scene = (message.Addr - AddressMap.oo(28)) / AddressMap.oo(17);
        int hour = message.Data[AddressMap.oo(1)];
        int minute = message.Data[AddressMap.oo(0)];
        int dimLevel = message.Data[AddressMap.oo(2)];
        // Fade is reassembled from its two big-endian bytes.
        int fade = (message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, scene));

        // Once all the scenes are back, actually process the information
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            ds(Scenes, ScheduleEnabled);
        }
    }
}
