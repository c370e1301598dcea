/*
 * Reads and writes a node's scripted dimming schedule through one memory bank, ValueLookup.oo(26),
 * at fixed offsets. Write methods turn settings, the midnight offset and flags, the scene count
 * and each scene into small big-endian or single-byte writes. Reading runs as a chain: the
 * scene-count reply queues the midnight reads and one read per scene. Each scene reply is appended
 * to Scenes. Once the number of replies reaches SceneCount, the collected list and IsEnabled are
 * handed to ds.
 */
using System;
using System.Collections.Generic;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using CommLayerInterface;

internal class DynadimScriptProtocol : DynadimScheduleSync
{
    internal DynadimScriptProtocol(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    #region Methods

    #region Write

    /// <summary>
    /// Only this write is bracketed by UnlockMemoryBank and LockMemoryBank. Convert.ToByte turns
    /// the flag into 1 or 0.
    /// </summary>
    protected override void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)ValueLookup.oo(26), node);
        var data = new byte[ValueLookup.oo(0)];
        data[ValueLookup.oo(1)] = Convert.ToByte(enabled);
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), data, node);
        this.LockMemoryBank((ushort)ValueLookup.oo(26), node);
    }

    protected override void WriteMidnightOffset(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(17), Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        // Each flag picks one of two constants, and their sum is stored as a single byte.
        var midnightFlags = (timeReference ? ValueLookup.oo(0) : ValueLookup.oo(1))
                            + (overrideEnabled ? ValueLookup.oo(1) : ValueLookup.oo(2));
        var data = new byte[ValueLookup.oo(0)];
        data[ValueLookup.oo(1)] = (byte)midnightFlags;
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(15), data, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        var data = new byte[ValueLookup.oo(0)];
        // The cast keeps only the low 8 bits, so counts above 255 wrap.
        data[ValueLookup.oo(1)] = (byte)scenesCount;
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), data, node);
    }

    protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Scene slots have a fixed stride from a shared base, so scene 2 starts at base + 2 ×
        // stride. ReadScene uses the same formula and HandleSceneRead reverses it.
        var offset = ValueLookup.oo(27) + (sceneNumber * ValueLookup.oo(17));

        var hourData = new byte[ValueLookup.oo(0)];
        hourData[ValueLookup.oo(1)] = (byte)scene.Hour;
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)offset, hourData, node);

        var minuteData = new byte[ValueLookup.oo(0)];
        minuteData[ValueLookup.oo(1)] = (byte)scene.Minute;
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(offset + ValueLookup.oo(0)), minuteData, node);

        var levelData = new byte[ValueLookup.oo(0)];
        levelData[ValueLookup.oo(1)] = (byte)scene.DimLevel;
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(offset + ValueLookup.oo(2)), levelData, node);

        // The fade is written as a big-endian unsigned short inside the scene's slot.
        this.WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(offset + ValueLookup.oo(7)), Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }
    #endregion

    #region Read
    protected override void ReadSettings(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(0), (message) => this.HandleSettingsRead(message), node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        // The node is passed on to the handler so it can queue the follow-up reads against the
        // same node.
        this.ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(0), (message) => this.HandleSceneCountRead(message, node), node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        // Two separate reads are issued in this order, with UpdateEnabledFromBit handling the
        // first reply and HandleMidnightFlagsRead the second.
        this.ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(17), (byte)ValueLookup.oo(2), (message) => this.UpdateEnabledFromBit(message), node);
        this.ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(15), (byte)ValueLookup.oo(0), (message) => this.HandleMidnightFlagsRead(message), node);
    }

    protected override void ReadScene(int sceneIndex, NetworkNode node)
    {
        var offset = ValueLookup.oo(27) + (sceneIndex * ValueLookup.oo(17));
        // The whole slot is fetched in one read, and its reply address identifies the scene.
        this.ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)offset, (byte)ValueLookup.oo(17), (message) => this.HandleSceneRead(message), node);
    }
    #endregion

    #endregion

    #region Incoming

    private void HandleSettingsRead(CommunicationMessage message)
    {
        // ds receives the result of comparing the first returned byte with a constant.
        this.ds(message.Data[ValueLookup.oo(1)]
                > ValueLookup.oo(1));
    }

    private void HandleMidnightFlagsRead(CommunicationMessage message)
    {
        var overrideBit = Convert.ToBoolean(message.Data[ValueLookup.oo(1)] & ValueLookup.oo(0));
        var timerBit = (Convert.ToBoolean(message.Data[ValueLookup.oo(1)] & ValueLookup.oo(2)) ? 1 : 0) == ValueLookup.oo(1);
        // IsEnabled is ANDed with its previous value, so this handler can only clear it, never set
        // it.
        this.IsEnabled = ((this.IsEnabled ? 1 : 0)
                          & (overrideBit ? ValueLookup.oo(1) : ((timerBit ? 1 : 0) == ValueLookup.oo(1) ? 1 : 0))) != 0;
    }

    private void HandleSceneRead(CommunicationMessage message)
    {
        // SceneIndex counts replies received, not slot positions, so replies arriving out of order
        // still complete the set.
        var previousIndex = this.SceneIndex;
        this.SceneIndex = previousIndex + ValueLookup.oo(0);

        // Reverses the slot formula: a reply at base + 2 × stride yields index 2.
        var index = (message.Addr - ValueLookup.oo(27)) / ValueLookup.oo(17);
        int hour = message.Data[ValueLookup.oo(1)];
        int minute = message.Data[ValueLookup.oo(0)];
        int level = message.Data[ValueLookup.oo(2)];
        // The fade is rebuilt from two reply bytes, the first shifted left before the second is
        // added.
        var fade = (message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)];
        this.Scenes.Add(new DynadimScriptScene(fade, level, hour, minute, index));

        // Only the reply that brings the counter up to SceneCount reports the full list.
        if (this.SceneIndex != this.SceneCount)
        {
            return;
        }
        this.ds(this.Scenes, this.IsEnabled);
    }

    #endregion

    #region Outgoing

    private void HandleSceneCountRead(CommunicationMessage message, NetworkNode node)
    {
        this.SceneCount = (int)message.Data[ValueLookup.oo(1)];
        // Counts above the limit stop here, so no midnight or scene reads are queued.
        if (this.SceneCount > ValueLookup.oo(2))
        {
            return;
        }

        var wait_reads = new List<Action>();
        // The midnight-offset and flag reads go first in the list, ahead of every scene read.
        wait_reads.Add(() => this.__n54f6c2c8befae0d0c8ac7725(node));
        for (var i = ValueLookup.oo(1); i < this.SceneCount; i += ValueLookup.oo(0))
        {
            // Copying the loop variable gives each lambda its own index, since a for-loop variable
            // is shared by all closures.
            var sceneIndex = i;
            wait_reads.Add(() => this.ReadScene(sceneIndex, node));
        }
        // The reads join an existing sub-queue for the LumiStep scenes feature instead of starting
        // a new one.
        this.QueueActionsToExistingSubQueue(wait_reads, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ValueLookup.oo(2), node);
    }
    #endregion
}
