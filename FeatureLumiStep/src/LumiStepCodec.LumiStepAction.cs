/*
 * Reads a scene schedule from one device memory bank and writes a validated schedule back to it.
 * Reading starts in ReadSceneTable, which resets SceneReadIndex, SceneTotal, IsEnabled and Scenes.
 * It then requests the scene count. OnSceneCountRead queues a settings read plus one read per
 * scene, and each OnSceneRead reply adds a decoded scene until the counter reaches SceneTotal,
 * when Scenes and IsEnabled go to ds. Writing gets scenes from ds, checks every one, then queues
 * WriteSortedScenes, which writes the settings, count and entries sorted by time.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class DynadimmerScenesFeature : SceneScheduleNode {
    internal DynadimmerScenesFeature(CommLayer.ICommunicationManager commManager) : base(commManager) {
    }
    /// <summary>
    /// Only this one bank is reported, the same bank every read and write in the class addresses.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>() { (ushort)ConstantProvider.oo(26) };
    }
    #region Request
    /// <summary>
    /// Resetting the counters and clearing Scenes here is needed because OnSceneRead appends to
    /// Scenes and compares SceneReadIndex with SceneTotal to detect completion.
    /// </summary>
    protected override void ReadSceneTable(NetworkNode node) {
        SceneReadIndex = ConstantProvider.oo(1);
        SceneTotal = ConstantProvider.oo(1);
        IsEnabled = ConstantProvider.oo(0) != 0;
        Scenes.Clear();
        RequestSceneCount(node);
    }
    protected virtual void RequestSceneCount(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(27), (byte)ConstantProvider.oo(0), message => OnSceneCountRead(message, node), node);
    }
    /// <summary>
    /// These addresses are the same ones WriteScheduleSettings writes, so each reply is routed to
    /// the handler for that setting.
    /// </summary>
    protected virtual void RequestScheduleSettings(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(14), (byte)ConstantProvider.oo(0), ApplyTimeBasedBit, node);
        base.ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(4), (byte)ConstantProvider.oo(0), new Action<CommunicationMessage>(__n5af0acca57065538ce20fc86), node);
        base.ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(3), (byte)ConstantProvider.oo(2), ApplyEnabledBit, node);
    }
    /// <summary>
    /// Reads the data of a single scene from the device.
    /// </summary>
    protected virtual void ReadSceneAt(int sceneIndex, NetworkNode node) {
        // Each scene occupies a fixed-size record after a base offset; WriteSceneEntry uses the
        // same formula and OnSceneRead inverts it.
        int currentAddress = ConstantProvider.oo(28) + sceneIndex * ConstantProvider.oo(17);
        base.ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)currentAddress, (byte)ConstantProvider.oo(17), OnSceneRead, node);
    }
    #endregion
    #region Methods
    /// <summary>
    /// Every scene is checked before anything is queued, so one out-of-range fade, dim level, hour
    /// or minute throws and leaves the device unwritten.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node) {
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        foreach (DynadimScriptScene scene in scenes) {
            if (scene.Fade != 0) {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.ok(21577), StringProvider.ok(21628)));
            }
            if (scene.DimLevel > ConstantProvider.oo(5) || scene.DimLevel < ConstantProvider.oo(1)) {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.ok(21622), StringProvider.ok(21610)));
            }
            if (scene.Hour != ConstantProvider.oo(11) && scene.Hour != 0 && scene.Hour != ConstantProvider.oo(4)) {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.ok(21604), StringProvider.ok(21531)));
            }
            if (scene.Minute != 0) {
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringProvider.ok(21515), StringProvider.ok(21628)));
            }
        }

        base.QueueAction(
            () => WriteSortedScenes(scenes, node),
            FeatureSet.LumiStep.Scenes,
            (ReadWriteStatus)ConstantProvider.oo(3),
            node);
    }
    /// <summary>
    /// Expects to run from the queue set up above; the other writes sit between the unlock and the
    /// lock of the same bank.
    /// </summary>
    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantProvider.oo(26), node);

        // The schedule settings are written from constants, not from the scenes passed in.
        WriteScheduleSettings(ConstantProvider.oo(1), ConstantProvider.oo(1) != 0, ConstantProvider.oo(1) != 0, node);
        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // OrderBy is stable, so scenes with equal hour and minute keep their input order; a
        // scene's index in this sorted list becomes its record slot.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();
        for (int i = ConstantProvider.oo(1); i < sortedScenes.Count; i += ConstantProvider.oo(0)) {
            WriteSceneEntry(sortedScenes[i], i, node);
        }

        base.LockMemoryBank((ushort)ConstantProvider.oo(26), node);
    }
    /// <summary>
    /// The midnight line goes out as a big-endian ushort, while the two flags are each converted to
    /// a byte.
    /// </summary>
    protected virtual void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node) {
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(3), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);   //Write midnight line

        byte[] timeReferenceData = new byte[ConstantProvider.oo(0)];
        timeReferenceData[ConstantProvider.oo(1)] = System.Convert.ToByte(timeReference);
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(4), timeReferenceData, node);    //Write timereference

        byte[] overrideData = new byte[ConstantProvider.oo(0)];
        overrideData[ConstantProvider.oo(1)] = System.Convert.ToByte(overrideEnabled);
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(14), overrideData, node);  //Write override
    }
    /// <summary>
    /// The count is cast to a byte, so only its low byte reaches the device.
    /// </summary>
    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node) {
        byte[] data = new byte[ConstantProvider.oo(0)];
        data[ConstantProvider.oo(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(27), data, node);    //Write number of scenes
    }
    /// <summary>
    /// Writes the scene to the given node.
    /// </summary>
    protected virtual void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node) {
        // Same address formula as ReadSceneAt, so a scene written at slot n is read back with
        // sceneNumber n.
        int currentAddress = ConstantProvider.oo(28) + sceneNumber * ConstantProvider.oo(17);

        byte[] hourData = new byte[ConstantProvider.oo(0)];
        hourData[ConstantProvider.oo(1)] = (byte)scene.Hour;
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)currentAddress, hourData, node);                                   //Write hour

        byte[] minuteData = new byte[ConstantProvider.oo(0)];
        minuteData[ConstantProvider.oo(1)] = (byte)scene.Minute;
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(currentAddress + ConstantProvider.oo(0)), minuteData, node);      //Write min

        byte[] dimLevelData = new byte[ConstantProvider.oo(0)];
        dimLevelData[ConstantProvider.oo(1)] = (byte)scene.DimLevel;
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(currentAddress + ConstantProvider.oo(2)), dimLevelData, node);    //Write dimstep

        // Fade is stored big-endian, which OnSceneRead reverses by shifting one byte and adding
        // the other.
        base.WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(currentAddress + ConstantProvider.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);  //Write fade
    }
    #endregion
    #region Get
    private void OnSceneCountRead(CommunicationMessage message, NetworkNode node) {
        // Stores the count that OnSceneRead later compares against to decide when all scenes have
        // arrived.
        SceneTotal = (int)message.Data[ConstantProvider.oo(1)];

        // When the count is above the limit, no reads are queued, Scenes stays empty and ds is not
        // called.
        if (SceneTotal > ConstantProvider.oo(2)) {
            return;
        }

        List<Action> actions = new List<Action>();
        // Added first, so the settings reads run before any scene read.
        actions.Add(() => RequestScheduleSettings(node));

        for (int i = ConstantProvider.oo(1); i < SceneTotal; i += ConstantProvider.oo(0)) {
            // The copy gives each lambda its own index; capturing i directly would share one
            // variable across all queued reads.
            int sceneIndex = i;
            actions.Add(() => ReadSceneAt(sceneIndex, node));
        }

        // Appends to the sub-queue already running for LumiStep.Scenes instead of starting a new
        // one.
        base.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.oo(2), node);
    }
    /// <summary>
    /// Obtains the scene data from the device.
    /// </summary>
    private void OnSceneRead(CommunicationMessage message) {
        // Replies are counted rather than matched by slot, so completion depends on how many
        // replies arrive, not on their order.
        int readIndex = SceneReadIndex;
        SceneReadIndex = readIndex + ConstantProvider.oo(0);

        // The slot is recovered from the reply's address, so each scene keeps its device position
        // even if replies come out of order.
        int sceneNumber = (message.Addr - ConstantProvider.oo(28)) / ConstantProvider.oo(17);
        int minute = message.Data[ConstantProvider.oo(1)];
        int hour = message.Data[ConstantProvider.oo(0)];
        int dimLevel = message.Data[ConstantProvider.oo(2)];
        // Rebuilds the fade from two data bytes, mirroring the big-endian ushort written by
        // WriteSceneEntry.
        int fade = (message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(3)];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, minute, hour, sceneNumber));

        // Only the reply that brings the counter level with SceneTotal passes on the collected
        // scenes.
        if (SceneReadIndex != SceneTotal) {
            return;
        }

        //all scenes are loaded
        ds(Scenes, IsEnabled);
    }
    #endregion
}
