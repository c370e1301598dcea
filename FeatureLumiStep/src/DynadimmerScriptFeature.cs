/*
 * Reads and writes a node's scripted dimming scenes through memory-bank reads and command-entry
 * writes. A read starts at RequestScenes, which resets the shared counters and enabled flag and
 * then reads a scene count. The count handler queues three state checks and one entry read per
 * expected scene. Each reply handler narrows IsEnabled, and the entry handler collects scenes
 * until the received count reaches the expected one. A write starts at SetScenes, which checks the
 * scenes returned by ds(dimPeriod, dimLevel), then queues override, mode and daylight-period
 * writes ahead of one write per scene in time order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerScriptFeature: FeatureBase
{
    internal DynadimmerScriptFeature(CommLayer.ICommunicationManager commManager): base(commManager) {
        Scenes = new List<DynadimScriptScene>();
    }
    protected List<DynadimScriptScene> Scenes { get; set; }
    /// <summary>
    /// Compared with ReceivedSceneCount in SceneEntryHandler to decide when the last entry has
    /// arrived; RequestScenes resets both to zero.
    /// </summary>
    protected int ExpectedSceneCount { get; set; }
    protected int ReceivedSceneCount { get; set; }
    /// <summary>
    /// Set to true in RequestScenes and afterwards only ANDed by the reply handlers, so one failing
    /// check leaves it false for the rest of that read.
    /// </summary>
    protected bool IsEnabled { get; set; }
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> {(ushort)ConstantProvider.oo(8)};
    }
    protected override void ReadSceneCount(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.oo(9), (byte)ConstantProvider.oo(10), 0, _active, node);
    }
    protected override void RequestScenes(NetworkNode node) {
        // Reset before reading so that counts and scenes from an earlier read cannot reach the
        // completion check in SceneEntryHandler.
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        IsEnabled = true;
        Scenes.Clear();
        sceneCountReader(node);
    }
    protected override void SetScenes(int dimPeriod, int dimLevel, NetworkNode node) {
        var actions = new List<Action>();
        var tScenes = ds(dimPeriod, dimLevel);
        // Every scene is checked before any action is queued, so one out-of-range scene throws and
        // nothing is written to the node.
        foreach (var scene in tScenes) {
            if (scene.Fade != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene fade time", "0"));
            if (scene.DimLevel > ConstantProvider.oo(5) || scene.DimLevel < 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene dimlevel", "1-100%"));
            if (scene.Hour != ConstantProvider.oo(11) && scene.Hour != 0x00 && scene.Hour != ConstantProvider.oo(4))
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene time", "0-23"));
            if (scene.Minute != 0)
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Scene minutes", "0"));
        }
        // These three writes are queued ahead of the scene writes, and the list runs in order.
        actions.Add(() => _override(false, node));
        actions.Add(() => _mode(false, node));
        actions.Add(() => _activeDaylightPeriod(0, node));
        // Sorting by hour and then minute makes each scene's written index follow its time order,
        // not the order in which the scenes were returned.
        var sceneList = tScenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();

        //Write each scene configuration
        var tempj = 0;
        foreach(var currentScene in sceneList) {
            // Copies the counter so each lambda captures its own index; capturing tempj directly
            // would give every queued write the final count.
            var sceneIndex = tempj;
            actions.Add(() => _scenes(sceneList[sceneIndex], sceneIndex, node));
            tempj += 1;
        }
        QueueActions(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.oo(3), node);
    }
    protected override void WriteEnableState(bool enabled, NetworkNode node) {
        var enabledByte = (byte)(enabled ? 1 : 0);
        var commandData = new byte[ConstantProvider.oo(2)];
        commandData[0] = enabledByte;
        commandData[1] = (byte)ConstantProvider.oo(12);
        WriteCommandEntry((ushort)ConstantProvider.oo(13), 0x01, commandData, node, true);
    }
    //Process
    protected void CheckEnabledReply(CommunicationMessage message) {
        // Joins two reply bytes into one value, high byte first; a nonzero bit in either byte
        // clears IsEnabled, and two zero bytes leave it unchanged.
        IsEnabled &= ((message.Data[0] << ConstantProvider.oo(14) | message.Data[1]) == 0);
    }
    protected void ActiveFeaturesHandler(CommunicationMessage message) {
        // A nonzero first byte clears IsEnabled, and a zero byte leaves it unchanged.
        var lumiStepScriptEnabled = Convert.ToBoolean(message.Data[0]) == true;
        IsEnabled &= lumiStepScriptEnabled == false;
    }
    protected void CheckStateReply(CommunicationMessage message) {
        // Here the test is the reverse of ActiveFeaturesHandler: a zero first byte clears
        // IsEnabled, and a nonzero byte leaves it unchanged.
        var stateCleared = Convert.ToBoolean(message.Data[0]) == false;
        IsEnabled &= stateCleared == false;
    }
    private void _scenes(DynadimScriptScene scene, int sceneNumber, NetworkNode node) {
        var parameterBytes = new byte[ConstantProvider.oo(15)];
        parameterBytes[ConstantProvider.oo(17)] = (byte)(scene.Hour & ConstantProvider.oo(16));
        parameterBytes[ConstantProvider.oo(3)] = (byte)(scene.Minute & ConstantProvider.oo(16));
        parameterBytes[ConstantProvider.oo(4)] = (byte)(sceneNumber & ConstantProvider.oo(16));
        // Fade and the scaled dim level are each split into a masked high byte and low byte.
        parameterBytes[0] = (byte)(scene.Fade >> ConstantProvider.oo(14) & ConstantProvider.oo(16));
        parameterBytes[1] = (byte)(scene.Fade & ConstantProvider.oo(16));
        parameterBytes[ConstantProvider.oo(7)] = (byte)(scene.DimLevel * ConstantProvider.oo(5) & ConstantProvider.oo(16));
        parameterBytes[ConstantProvider.oo(2)] = (byte)(scene.DimLevel * ConstantProvider.oo(5) >> ConstantProvider.oo(14) & ConstantProvider.oo(16));
        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(18), parameterBytes, node, true);
    }
    private void _activeDaylightPeriod(int midnightLine, NetworkNode node) {
        // Splits the value into a high byte and a low byte; the argument 0, which SetScenes
        // passes, gives two zero bytes.
        var midHigh = (byte)(midnightLine >> ConstantProvider.oo(14) & ConstantProvider.oo(16));
        var midLow = (byte)midnightLine;
        var commandData = new byte[ConstantProvider.oo(2)];
        commandData[0] = midHigh;
        commandData[1] = midLow;
        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(19), commandData, node, true);
    }
    private void _mode(bool timeBased, NetworkNode node) {
        byte[] commandData;
        if (timeBased == false)
            commandData = new byte[1] { 0x00 };
        else
            commandData = new byte[1] { 0x01 };
        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(20), commandData, node, true);
    }
    private void _override(bool overrideEnabled, NetworkNode node) {
        var commandData = new byte[1] { 0x00 };
        commandData[0] = (byte)(overrideEnabled == true ? 0 : 1);
        WriteCommandEntry((ushort)ConstantProvider.oo(13), (byte)ConstantProvider.oo(21), commandData, node, true);
    }
    //ReadActions
    private void enabledReader(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(22), 0, CheckStateReply, node);
    }
    private void overrideReader(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(23), 0, ActiveFeaturesHandler, node);
    }
    private void stateReader(NetworkNode node) {
        ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(3), (byte)ConstantProvider.oo(2), CheckEnabledReply, node);
    }
    private void _active(CommunicationMessage message) {
        ds((message.Data[0] & ConstantProvider.oo(24)) > 0);
    }
    private void SceneCountHandler(CommunicationMessage message, NetworkNode node) {
        // The count is stored before the check, so ExpectedSceneCount is set even when the handler
        // returns without queuing any reads.
        ExpectedSceneCount = message.Data[0];
        if (message.Data[0] != ConstantProvider.oo(2))
            return;
        var queue = new List<Action>();
        queue.Add(() => enabledReader(node));
        queue.Add(() => overrideReader(node));
        queue.Add(() => stateReader(node));
        // Queues one entry read per expected scene; each reply goes to SceneEntryHandler, which
        // counts it.
        for (var i = 0; i < ExpectedSceneCount; i++) {
            queue.Add(() => sceneEntryReader(node));
        }
        base.QueueActionsToExistingSubQueue(queue, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.oo(2), node);
    }
    private void SceneEntryHandler(CommunicationMessage message) {
        // Every reply is counted, including skipped entries, so the completion check matches the
        // number of entry readers queued.
        var received = ReceivedSceneCount;
        ReceivedSceneCount = received + 1;
        var sceneNumber = message.Data[0];
        var hour = message.Data[1];
        var minute = message.Data[ConstantProvider.oo(2)];
        // Rebuilds a two-byte value with the high byte first and divides it down to a dim level;
        // fade is rebuilt from two bytes in the same way, without dividing.
        var dimLevel = ((message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(3)]) / ConstantProvider.oo(5);
        var fade = (message.Data[ConstantProvider.oo(17)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(4)];
        // An entry whose hour or minute equals this constant is counted but not added to Scenes.
        if (hour != ConstantProvider.oo(25) && minute != ConstantProvider.oo(25)) {
            Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));
        }
        // Runs once, when the last expected reply arrives; with an expected count of zero no
        // entries are read, so it is not reached from here.
        if (ReceivedSceneCount == ExpectedSceneCount)
            ds(Scenes, IsEnabled);
    }
    private void sceneEntryReader(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(14), (byte)ConstantProvider.oo(15), SceneEntryHandler, node);
    }
    private void sceneCountReader(NetworkNode node) {
        // The lambda carries the node through to SceneCountHandler, which needs it to queue the
        // follow-up reads.
        base.ReadMemoryBank((ushort)ConstantProvider.oo(8), (byte)ConstantProvider.oo(15), 0, (message) => SceneCountHandler(message, node), node);
    }
}
