/*
 * Reads and writes a node's dimming schedule through one memory bank: an enable flag, a midnight
 * line with option bits, a scene count and per-scene entries of hour, minute, dim level and
 * big-endian fade. Writes go out directly as memory-bank writes. Reads are asynchronous, and each
 * result is decoded in a callback. Reading scenes is a chain: ReadScenes fetches the count,
 * ReceiveSceneCount queues a schedule-state read plus one ReadSceneAt per scene, and DecodeScene
 * counts replies until it can report the whole list.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimmerController : DynadimmerScenesFeature {
    internal DynadimmerController(ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// The bank is unlocked before the one-byte write and locked again after it. Convert.ToByte
    /// turns the flag into 0 or 1.
    /// </summary>
    protected override void WriteScheduleEnable(bool enabled, NetworkNode node) {
        base.UnlockMemoryBank((ushort)ConstantProvider.Get(26), node);
        byte[] data = new byte[ConstantProvider.Get(0)];
        data[ConstantProvider.Get(1)] = System.Convert.ToByte(enabled);
        base.WriteMemoryBank(
                                                       (ushort)ConstantProvider.Get(26),
                                                       (byte)ConstantProvider.Get(3), data, node);
        base.LockMemoryBank((ushort)ConstantProvider.Get(26), node);
    }

    protected override void ReadSceneStatus(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantProvider.Get(26), (byte)ConstantProvider.Get(3), (byte)ConstantProvider.Get(0), this.ReceiveSceneStatus, node);
    }

    /// <summary>
    /// Writes the midnight line as two big-endian bytes, then a one-byte bitfield at a separate
    /// address. The bitfield is the sum of one constant chosen by timeReference and one chosen by
    /// overrideEnabled. Unlike WriteScheduleEnable, this method does no unlock or lock.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node) {
        int bank = ConstantProvider.Get(26);
        int address = ConstantProvider.Get(17);
        var data = Conversion.ToBigEndianByteArray((ushort)midnightLine);
        base.WriteMemoryBank((ushort)bank, (byte)address, data, node);

        var bitfield = (timeReference ? ConstantProvider.Get(0) : ConstantProvider.Get(1)) + (overrideEnabled ? ConstantProvider.Get(1) : ConstantProvider.Get(2));
        byte[] bitfieldData = new byte[ConstantProvider.Get(0)];
        bitfieldData[ConstantProvider.Get(1)] = (byte)bitfield;
        base.WriteMemoryBank(
                                                       (ushort)ConstantProvider.Get(26),
                                                       (byte)ConstantProvider.Get(15), bitfieldData, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node) {
        int bank = ConstantProvider.Get(26);
        byte[] data = new byte[ConstantProvider.Get(0)];
        data[ConstantProvider.Get(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)bank, (byte)ConstantProvider.Get(14), data, node);
    }

    /// <summary>
    /// Each scene occupies a block that starts at Get(27) plus sceneNumber times Get(17). Hour,
    /// minute and dim level are written as single bytes at offsets within that block, and fade as
    /// two big-endian bytes. The casts to byte keep only the low eight bits of each value.
    /// </summary>
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node) {
        int baseAddr = ConstantProvider.Get(27) + sceneNumber * ConstantProvider.Get(17);
        int bank = ConstantProvider.Get(26);

        byte[] hData = new byte[ConstantProvider.Get(0)];
        hData[ConstantProvider.Get(1)] = (byte)scene.Hour;
        base.WriteMemoryBank((ushort)bank, (byte)baseAddr, hData, node);

        byte[] mData = new byte[ConstantProvider.Get(0)];
        mData[ConstantProvider.Get(1)] = (byte)scene.Minute;
        base.WriteMemoryBank((ushort)bank, (byte)(baseAddr + ConstantProvider.Get(0)), mData, node);

        byte[] lData = new byte[ConstantProvider.Get(0)];
        lData[ConstantProvider.Get(1)] = (byte)scene.DimLevel;
        base.WriteMemoryBank((ushort)bank, (byte)(baseAddr + ConstantProvider.Get(2)), lData, node);

        base.WriteMemoryBank((ushort)bank, (byte)(baseAddr + ConstantProvider.Get(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected override void ReadScenes(NetworkNode node) {
        // The delegate captures node so that ReceiveSceneCount can queue the per-scene reads for
        // the same node.
        base.ReadMemoryBank((ushort)ConstantProvider.Get(26), (byte)ConstantProvider.Get(14), (byte)ConstantProvider.Get(0), delegate (CommunicationMessage message) {
            this.ReceiveSceneCount(message, node);
        }, node);
    }

    protected override void ReadScheduleState(NetworkNode node) {
        // These are two separate reads. The second reads back the bitfield written by
        // WriteMidnightLine. ApplyOverrideBits then combines that bitfield with the IsEnabled
        // value that is already set.
        base.ReadMemoryBank((ushort)ConstantProvider.Get(26), (byte)ConstantProvider.Get(17), (byte)ConstantProvider.Get(2), this.ApplyEnabledBit, node);
        base.ReadMemoryBank((ushort)ConstantProvider.Get(26), (byte)ConstantProvider.Get(15), (byte)ConstantProvider.Get(0), this.ApplyOverrideBits, node);
    }

    protected override void ReadSceneAt(int sceneIndex, NetworkNode node) {
        int baseAddr = ConstantProvider.Get(27) + sceneIndex * ConstantProvider.Get(17);
        // Uses the same block arithmetic as WriteSceneEntry and reads the whole block in one
        // request. This lets DecodeScene recover the index from message.Addr.
        base.ReadMemoryBank((ushort)ConstantProvider.Get(26), (byte)baseAddr, (byte)ConstantProvider.Get(17), this.DecodeScene, node);
    }

    void ReceiveSceneStatus(CommunicationMessage message) {
        this.OnSceneStatusReceived(message.Data[ConstantProvider.Get(1)] > ConstantProvider.Get(1));
    }

    void ApplyOverrideBits(CommunicationMessage message) {
        bool timerEnabled = Convert.ToBoolean(message.Data[ConstantProvider.Get(1)] & ConstantProvider.Get(0));
        bool backlightOff = (Convert.ToBoolean(message.Data[ConstantProvider.Get(1)] & ConstantProvider.Get(2)) ? 1 : 0) == ConstantProvider.Get(1);
        // The bitwise AND with the current IsEnabled means this method can clear IsEnabled but can
        // never turn a false value true.
        IsEnabled = ((IsEnabled ? 1 : 0) & (timerEnabled ? ConstantProvider.Get(1) : ((backlightOff ? 1 : 0) == ConstantProvider.Get(1) ? 1 : 0))) != 0;
    }

    void DecodeScene(CommunicationMessage message) {
        // The list is reported only when this count equals SceneTotal, so the report waits until
        // every queued scene read has replied.
        SceneReadIndex = SceneReadIndex + ConstantProvider.Get(0);

        // decode index of scene
        int sceneIndex = (message.Addr - ConstantProvider.Get(27)) / ConstantProvider.Get(17);

        int hour = message.Data[ConstantProvider.Get(1)];
        int minute = message.Data[ConstantProvider.Get(0)];
        int dimLevel = message.Data[ConstantProvider.Get(2)];

        // decode fade
        int fade = (message.Data[ConstantProvider.Get(7)] << ConstantProvider.Get(14)) + message.Data[ConstantProvider.Get(3)];

        // Entries are appended in the order replies arrive, and each one carries its decoded
        // sceneIndex.
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // report the list on the last query
        if(SceneReadIndex == SceneTotal)
            this.OnSceneStatusReceived(Scenes, IsEnabled);
    }

    void ReceiveSceneCount(CommunicationMessage message, NetworkNode node) {
        // decode # of scenes
        SceneTotal = (int)message.Data[ConstantProvider.Get(1)];

        // If the count is above Get(2), the chain stops here: nothing is queued and no list is
        // reported.
        if(SceneTotal > ConstantProvider.Get(2))
            return;

        // The schedule-state read is placed first in the sub-queue, ahead of the scene reads whose
        // final reply reports IsEnabled.
        List<Action> subQueue = new List<Action>();
        subQueue.Add(delegate () {
            this.ReadScheduleState(node);
        });

        for(int scene = ConstantProvider.Get(1); scene < SceneTotal; scene += ConstantProvider.Get(0)) {
            // Copies the loop variable because a for loop shares one variable across iterations.
            // Without the copy, every delegate would read the final value.
            int sceneIndex = scene;
            subQueue.Add(delegate () {
                this.ReadSceneAt(sceneIndex, node);
            });
        }

        // Appends these reads to the node's existing sub-queue under FeatureSet.LumiStep.Scenes.
        base.QueueActionsToExistingSubQueue(
                                                                      subQueue, FeatureSet.LumiStep.Scenes,
            (ReadWriteStatus)ConstantProvider.Get(2), node);
    }
}
