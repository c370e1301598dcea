/*
 * Reads and writes a device's scene schedule and option flags in a memory bank on a NetworkNode,
 * using the base class's queue and memory-bank helpers. SetScenes, QueueTimeBasedUpdate and
 * SetOverride only queue work, and reads finish later through callbacks that parse message.Data.
 * The time-based and override flags share one option byte, so each setter queues a read of that
 * byte first; its callback fills _timeBasedBuffer and _overrideModeBuffer, which lets the write
 * keep the flag it is not changing. Reading scenes takes two steps: a count read stores
 * StoredSceneCount, then queues an entry read sized by that count.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using FeatureDynadimmer;

/// <summary>
/// Every bank number, address, length, index and mask comes from ConstantResolver.vc rather than a
/// literal, so a layout change means changing the arguments passed to vc.
/// </summary>
internal class DynadimmerFeature2 : OverrideController
{
    internal DynadimmerFeature2(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Sizes the entry read in ReadSceneEntries and bounds the parse loop in HandleSceneEntryRead,
    /// so ParseSceneMessage must store it before the entries are read.
    /// </summary>
    protected int StoredSceneCount
    {
        get { return lb; }
        set { lb = value; }
    }

    public override void SetScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // The lambda captures the caller's list itself, and SaveSortedScenes adds padding scenes
        // to that same list when it runs.
        base.QueueAction(() => SaveSortedScenes(scenes, node, maxNumberOfScenes), FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantResolver.vc(3), node);
    }

    public override void QueueTimeBasedUpdate(bool timeBased, NetworkNode node)
    {
        // The write lambda reads this._overrideModeBuffer when it runs, not when it is queued, so
        // it sees whatever the read's callback has stored by then.
        List<Action> operations = new List<Action>
        {
            () => ReadTimeBasedOption(node),
            () => SetTimeBasedOption(node, timeBased, this._overrideModeBuffer)
        };
        base.QueueActions(operations, FeatureSet.Dynadim.TimeBased, (ReadWriteStatus)ConstantResolver.vc(3), node);
        // The cached rows for this feature are cleared right after queueing, before the queued
        // read and write run.
        base.FeatureData[FeatureSet.Dynadim.TimeBased].Clear();
    }

    public override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node, int maxNumberOfScenes)
    {
        // Each scene has a fixed-size slot: a base address plus sceneNumber times the slot width,
        // and that width is also the length of the data array.
        var address = (byte)(ConstantResolver.vc(18) + sceneNumber * ConstantResolver.vc(4));
        var data = new byte[ConstantResolver.vc(4)];

        // Each field is masked to one byte; Fade goes into two bytes, its low part here and a
        // right-shifted part below, which HandleSceneEntryRead joins again by shifting and adding.
        data[ConstantResolver.vc(0)] = (byte)(scene.Minute & ConstantResolver.vc(90));
        data[ConstantResolver.vc(1)] = (byte)(scene.Hour & ConstantResolver.vc(90));
        data[ConstantResolver.vc(2)] = (byte)(scene.DimLevel & ConstantResolver.vc(90));
        data[ConstantResolver.vc(3)] = (byte)(scene.Fade & ConstantResolver.vc(90));
        data[ConstantResolver.vc(6)] = (byte)((scene.Fade >> ConstantResolver.vc(14)) & ConstantResolver.vc(90));

        // This write is not wrapped in UnlockMemoryBank and LockMemoryBank, unlike
        // SetMidnightLine.
        this.WriteMemoryBank((ushort)ConstantResolver.vc(99), address, data, node);
    }

    internal override void SetOverride(bool overrideEnabled, NetworkNode node)
    {
        // Uses the same read-then-write pattern as QueueTimeBasedUpdate, but keeps the time-based
        // flag from _timeBasedBuffer and supplies the new override flag.
        List<Action> operations = new List<Action>
        {
            () => ReadTimeBasedOption(node),
            () => SetTimeBasedOption(node, this._timeBasedBuffer, overrideEnabled)
        };
        base.QueueActions(operations, FeatureSet.Dynadim.Override, (ReadWriteStatus)ConstantResolver.vc(3), node);
        base.FeatureData[FeatureSet.Dynadim.Override].Clear();
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it.
        this.UnlockMemoryBank((ushort)ConstantResolver.vc(99), node);
        var data = new byte[ConstantResolver.vc(0)];
        data[ConstantResolver.vc(1)] = Utility.Conversion.ToByte(enabled);
        this.WriteMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(3), data, node);
        this.LockMemoryBank((ushort)ConstantResolver.vc(99), node);
    }

    protected override void ReadEnabledState(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(3), (byte)ConstantResolver.vc(0), this.HandleEnabledRead, node);
    }

    protected override void ReadSceneCount(NetworkNode node)
    {
        // Reads from a different bank than the other reads, and passes the node on to
        // HandleDimLevelRead.
        this.ReadMemoryBank((ushort)ConstantResolver.vc(110), (byte)ConstantResolver.vc(3), (byte)ConstantResolver.vc(0), message => this.HandleDimLevelRead(message, node), node);
    }

    protected override void RequestSceneList(NetworkNode node, int maxNumberOfScenes)
    {
        // A fresh list per request means HandleSceneEntryRead appends only entries from this read;
        // StoredSceneCount is reset until the count reply replaces it.
        _scenes = new List<DynadimScriptScene>();
        StoredSceneCount = ConstantResolver.vc(1);
        this.ReadScenesFromMemory(node, maxNumberOfScenes);
    }

    protected override void SetMidnightLine(int midnightLine, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)ConstantResolver.vc(99), node);
        // ToBytes splits midnightLine into two bytes: the value truncated, and the value shifted
        // right.
        this.WriteMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(4), ToBytes((short)midnightLine), node);
        this.LockMemoryBank((ushort)ConstantResolver.vc(99), node);
    }

    protected override void ReadSceneEntries(NetworkNode node, int maxNumberOfScenes)
    {
        // The read length is the slot width times StoredSceneCount, cast to byte, so it depends on
        // the count that ParseSceneMessage stored.
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(18), (byte)(ConstantResolver.vc(4) * StoredSceneCount), message => this.HandleSceneEntryRead(message, maxNumberOfScenes), node);
    }

    protected override void ReadOverrideBank(NetworkNode node)
    {
        // Reads the same address as ReadSceneEnabled and ReadTimeBasedOption; each handler tests
        // different bits of the byte returned.
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(15), (byte)ConstantResolver.vc(0), this.OnOverrideRead, node);
    }

    protected override void ReadSceneEnabled(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(15), (byte)ConstantResolver.vc(0), this.HandleSceneEnabledRead, node);
    }

    protected override void HandleEnabledRead(CommunicationMessage message)
    {
        this.AddEnabledRow(Convert.ToBoolean(message.Data[ConstantResolver.vc(1)]));
    }

    protected override void ReadMidnightLine(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(4), (byte)ConstantResolver.vc(2), this.HandleMidnightLineRead, node);
    }

    protected override void ReadScenesFromMemory(NetworkNode node, int maxNumberOfScenes)
    {
        // This count read starts the chain: ParseSceneMessage handles the reply and queues the
        // entry read.
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(14), (byte)ConstantResolver.vc(0), message => this.ParseSceneMessage(message, maxNumberOfScenes), node);
    }

    protected override void HandleSceneEnabledRead(CommunicationMessage message)
    {
        this.ib(Convert.ToBoolean(message.Data[ConstantResolver.vc(1)] & ConstantResolver.vc(0)));
    }

    protected override void OnOverrideRead(CommunicationMessage message)
    {
        this.AddOverrideRow((message.Data[ConstantResolver.vc(1)] & ConstantResolver.vc(2)) == ConstantResolver.vc(1));
    }

    protected void ParseSceneMessage(CommunicationMessage message, int maxNumberOfScenes)
    {
        // The count comes from one data byte of the reply and is passed to id before the entry
        // read is queued.
        StoredSceneCount = message.Data[ConstantResolver.vc(1)];
        this.id(StoredSceneCount);
        List<Action> operations = new List<Action>
        {
            () => ReadSceneEntries(message.Node, maxNumberOfScenes)
        };
        // The entry read goes into the existing Scenes sub-queue rather than a new one, so it
        // stays in the same Scenes sequence.
        base.QueueActionsToExistingSubQueue(operations, FeatureSet.Dynadim.Scenes, (ReadWriteStatus)ConstantResolver.vc(2), message.Node);
    }

    protected override void HandleSceneEntryRead(CommunicationMessage message, int maxNumberOfScenes)
    {
        // isValid depends only on comparing StoredSceneCount with maxNumberOfScenes; when it is
        // false nothing is parsed and _scenes is passed on unchanged.
        bool isValid = (StoredSceneCount > maxNumberOfScenes ? 1 : 0) == ConstantResolver.vc(1);
        if (isValid)
        {
            int offset = ConstantResolver.vc(1);
            for (int index = ConstantResolver.vc(1); index < StoredSceneCount; index += ConstantResolver.vc(0))
            {
                // Fields are read relative to the slot offset, and fade is rebuilt from two bytes
                // as WriteSceneEntry split it.
                int hour = message.Data[offset];
                int minute = message.Data[ConstantResolver.vc(0) + offset];
                int dimLevel = message.Data[ConstantResolver.vc(2) + offset];
                int fade = (message.Data[ConstantResolver.vc(6) + offset] << ConstantResolver.vc(14)) + message.Data[ConstantResolver.vc(3) + offset];
                // A slot is skipped if either hour or minute holds the marker that
                // SaveSortedScenes passes as the third and fourth constructor arguments of its
                // padding scenes.
                if (hour != ConstantResolver.vc(105) && minute != ConstantResolver.vc(105))
                {
                    _scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));
                }
                offset += ConstantResolver.vc(4);
            }
        }
        // Called whether or not the entries were parsed, with isValid passed alongside the list.
        this.ib(_scenes, isValid);
    }

    private static byte[] ToBytes(short value)
    {
        var bytes = new byte[ConstantResolver.vc(2)];
        bytes[ConstantResolver.vc(0)] = (byte)value;
        bytes[ConstantResolver.vc(1)] = (byte)(value >> ConstantResolver.vc(14));
        return bytes;
    }

    private void SetTimeBasedOption(NetworkNode node, bool timeReference = false, bool overrideEnabled = false)
    {
        var nodeAddress = ConstantResolver.vc(99);
        // Each flag picks one of two constants, and the sum becomes the single option byte; both
        // flags default to false.
        var firstByte = (timeReference ? ConstantResolver.vc(0) : ConstantResolver.vc(1)) + (overrideEnabled ? ConstantResolver.vc(1) : ConstantResolver.vc(2));
        this.UnlockMemoryBank((ushort)nodeAddress, node);
        var value = new byte[ConstantResolver.vc(0)];
        value[ConstantResolver.vc(1)] = (byte)firstByte;
        this.WriteMemoryBank((ushort)nodeAddress, (byte)ConstantResolver.vc(15), value, node);
        this.LockMemoryBank((ushort)nodeAddress, node);
    }

    private void ReadTimeBasedOption(NetworkNode node)
    {
        // The reply handler is an overload with the same name, so it is wrapped in an explicit
        // Action<CommunicationMessage>.
        this.ReadMemoryBank((ushort)ConstantResolver.vc(99), (byte)ConstantResolver.vc(15), (byte)ConstantResolver.vc(0), new Action<CommunicationMessage>(this.ReadTimeBasedOption), node);
    }

    private void ReadTimeBasedOption(CommunicationMessage message)
    {
        var messageAddr = message.Addr;
        // Replies for other addresses leave both buffers at their previous values.
        if (messageAddr == ConstantResolver.vc(15))
        {
            this._timeBasedBuffer = (message.Data[ConstantResolver.vc(1)] & ConstantResolver.vc(0)) == ConstantResolver.vc(0);
            this._overrideModeBuffer = (message.Data[ConstantResolver.vc(1)] & ConstantResolver.vc(2)) == ConstantResolver.vc(1);
        }
    }

    private void SetNumberOfScenes(int scenesCount, NetworkNode node)
    {
        var nodeAddress = ConstantResolver.vc(99);
        var value = new byte[ConstantResolver.vc(0)];
        value[ConstantResolver.vc(1)] = (byte)scenesCount;
        // Does not unlock the bank itself; SaveSortedScenes calls it after its own
        // UnlockMemoryBank.
        this.WriteMemoryBank((ushort)nodeAddress, (byte)ConstantResolver.vc(14), value, node);
    }

    protected virtual void SaveSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node, int maxNumberOfScenes)
    {
        // Every scene is validated before the bank is unlocked or written.
        foreach (var scene in scenes)
            this.ValidateScene(scene);
        this.UnlockMemoryBank((ushort)ConstantResolver.vc(99), node);
        var numberOfScenes = scenes.Count;
        // The count is written before padding, so it excludes the padding scenes added below.
        SetNumberOfScenes(numberOfScenes, node);
        // Pads the caller's list in place the same way PadScenesToMinimum does, without calling
        // it.
        while (numberOfScenes < ConstantResolver.vc(4))
        {
            scenes.Add(new DynadimScriptScene(ConstantResolver.vc(1), ConstantResolver.vc(86), ConstantResolver.vc(105), ConstantResolver.vc(105)));
            numberOfScenes += ConstantResolver.vc(0);
        }
        base.FeatureData[FeatureSet.Dynadim.Scenes].Rows.Clear();
        // Slot positions follow the order by hour then minute, not the caller's order; each sorted
        // scene is passed to id together with its index.
        var sortedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (var index = ConstantResolver.vc(1); index < sortedScenes.Count; index += ConstantResolver.vc(0))
            this.id(sortedScenes[index], index, node, maxNumberOfScenes);
        this.LockMemoryBank((ushort)ConstantResolver.vc(99), node);
    }

    protected virtual int PadScenesToMinimum(int scenesCount, List<DynadimScriptScene> scenes)
    {
        // Adds marker scenes to the list in place until the count reaches the minimum, then
        // returns the padded count; a list already at or above the minimum is left unchanged.
        while (scenesCount < ConstantResolver.vc(4))
        {
            scenes.Add(new DynadimScriptScene(ConstantResolver.vc(1), ConstantResolver.vc(86), ConstantResolver.vc(105), ConstantResolver.vc(105)));
            scenesCount = scenesCount + ConstantResolver.vc(0);
        }
        return scenesCount;
    }
}
