/*
 * Reads and writes one node's dimming schedule through a single memory bank: an enabled flag, a
 * midnight-line value with its control byte, a scene count and fixed-stride scene entries. Reading
 * starts with the scene-count read, whose callback queues the control-byte reads and one read per
 * scene. Each scene reply is appended to the inherited Scenes list and advances SceneIndex. Once
 * SceneIndex reaches SceneTotal, the list and the AllConfirmed flag go to ds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class DynadimmerController : DynadimSceneScheduler {
    internal DynadimmerController(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteEnabledState(bool enabled, NetworkNode node) {
        // The one-byte write is bracketed by unlock and lock on the same bank, so the unlock has
        // to come first.
        UnlockMemoryBank((ushort) AddressMap.oo(26), node);

        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(3), new [] { Convert.ToByte(enabled) }, node);

        LockMemoryBank((ushort) AddressMap.oo(26), node);
    }

    protected override void ReadEnabledBank(NetworkNode node) {
        ReadMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(3), (byte) AddressMap.oo(0), EnabledBankCallback, node);
    }

    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node) {
        // A negative midnightLine wraps when cast to ushort before it is converted to bytes.
        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(17), Conversion.ToBigEndianByteArray((ushort) midnightLine), node);

        // Each flag picks one of two constants, and their sum is stored as a single control byte.
        var control = (timeReference ? AddressMap.oo(0) : AddressMap.oo(1)) + (overrideEnabled ? AddressMap.oo(1) : AddressMap.oo(2));

        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(15), new[] { (byte) control }, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node) {
        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(14), new [] { (byte) scenesCount }, node);
    }

    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node) {
        // The entry address is a base plus sceneNumber times a fixed stride, the same formula
        // ReadSceneAt uses, so a read addresses the entry that was written.
        var offset = AddressMap.oo(27) + (sceneNumber * AddressMap.oo(17));

        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) offset, new [] { (byte) scene.Hour }, node);

        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) (offset + AddressMap.oo(0)), new [] { (byte) scene.Minute }, node);

        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) (offset + AddressMap.oo(2)), new [] { (byte) scene.DimLevel }, node);

        // Fade is the only multi-byte field and is written as two big-endian bytes.
        WriteMemoryBank((ushort) AddressMap.oo(26), (byte) (offset + AddressMap.oo(7)), Conversion.ToBigEndianByteArray((ushort) scene.Fade), node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node) {
        // The lambda captures node so that SceneCountCallback can queue the follow-up reads for
        // the same node.
        ReadMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(14), (byte) AddressMap.oo(0),
            message => SceneCountCallback(message, node), node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(

        NetworkNode node) {
        // Two independent reads are issued: one goes to ApplyRawEnabledFlag and the other to
        // EnableDisableCallback.
        ReadMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(17), (byte) AddressMap.oo(2),
            ApplyRawEnabledFlag, node);

        ReadMemoryBank((ushort) AddressMap.oo(26), (byte) AddressMap.oo(15), (byte) AddressMap.oo(0),
            EnableDisableCallback, node);
    }

    protected override void ReadSceneAt(
        int sceneIndex, NetworkNode node) {
        var offset = AddressMap.oo(27) + (sceneIndex * AddressMap.oo(17));

        ReadMemoryBank((ushort) AddressMap.oo(26), (byte) offset, (byte) AddressMap.oo(17),
            SceneReadCallback, node);
    }

    private void EnabledBankCallback(CommunicationMessage message) {
        ds(message.Data[AddressMap.oo(1)] > AddressMap.oo(1));
    }

    private void EnableDisableCallback(CommunicationMessage message) {
        // Two bits of the same data byte are tested with different masks.
        var userField = Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(0));
        var enabled = Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(2));

        // AllConfirmed is only ever ANDed, so once any reply clears it, it stays false for the
        // rest of the read.
        AllConfirmed = AllConfirmed && !userField && enabled;
    }

    private void SceneReadCallback(
        CommunicationMessage message) {
        var sceneIndex = SceneIndex;

        SceneIndex = sceneIndex + AddressMap.oo(0);

        // The scene number comes from the reply address by reversing the offset formula, not from
        // SceneIndex, so it matches the entry that was actually read.
        var sceneNumber = (message.Addr - AddressMap.oo(27)) / AddressMap.oo(17);
        int hour = message.Data[AddressMap.oo(1)];
        int minute = message.Data[AddressMap.oo(0)];
        int dimLevel = message.Data[AddressMap.oo(2)];
        // The high byte is shifted and the low byte added, which mirrors the big-endian write in
        // WriteSceneEntry.
        var fade = (message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        if(SceneIndex != SceneTotal)
            return;

        ds(Scenes, AllConfirmed);
    }

    private void SceneCountCallback(CommunicationMessage message, NetworkNode node) {
        SceneTotal = (int) message.Data[AddressMap.oo(1)];

        // Counts above this limit return without queueing any reads, so SceneReadCallback never
        // reaches SceneTotal and ds is not called.
        if(SceneTotal > AddressMap.oo(2))
            return;

        var actions = new List<Action>();
        actions.Add(() => __n54f6c2c8befae0d0c8ac7725(node));

        for(var sceneIndex = AddressMap.oo(1); sceneIndex < SceneTotal; sceneIndex += AddressMap.oo(0)) {
            // The copy gives each lambda its own index; capturing the loop variable directly would
            // leave every queued read with its final value.
            var index = sceneIndex;

            actions.Add(() => ReadSceneAt(index, node));
        }

        // The control-byte reads are queued ahead of the scene reads, so AllConfirmed is updated
        // before the last scene reply reports it.
        QueueActionsToExistingSubQueue(actions, LumiStep.Scenes, (ReadWriteStatus) AddressMap.oo(2), node);
    }
}
