/*
 * Reads and writes a dimming schedule held in one memory bank of a network node, using the base
 * class's ReadMemoryBank and WriteMemoryBank with addresses and sizes taken from AddressMap.oo.
 * Reads are asynchronous: each request names a callback that parses the CommunicationMessage reply
 * and updates the shared state ScheduleEnabled, Scenes, ExpectedSceneCount and ReceivedSceneCount.
 * Reading scenes starts in getNumberOfScenes, whose reply queues a readFromBoard pass and then one
 * ReadScene per scene. ProcessSceneFromMessage counts the replies and passes the collected list to
 * ds once the count matches. Each scene sits in a fixed-size slot, so one
 * base-plus-index-times-stride formula locates it for reads, writes and reply parsing.
 */
using System;
using System.Collections.Generic;

using Utility;
using NetworkLayout;
using FeatureDynadimmer;
using CommLayerInterface;

class DynadimmerFeature : DynadimScriptFeature
{
    internal DynadimmerFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    #region Read
    /// <summary>
    /// Issues two reads on the same bank, and each reply is parsed by its own callback.
    /// </summary>
    protected override void readFromBoard(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(17),
            (byte)AddressMap.oo(2),
            ApplyEnabledResponse,
            node
        );

        base.ReadMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(15),
            (byte)AddressMap.oo(0),
            ProcessTimeFlagsMessage,
            node
        );
    }

    protected override void getNumberOfScenes(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(14),
            (byte)AddressMap.oo(0),
            delegate (CommunicationMessage message)
            {
                // The node is captured here because the callback only receives the message, and
                // QueueActions_Scenes needs the node to address the follow-up reads.
                QueueActions_Scenes(message, node);
            },
            node
        );
    }

    protected override void ReadSceneSchedule(NetworkNode node)
    {
        base.ReadMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(3),
            (byte)AddressMap.oo(0),
            ProcessEnabledStateMessage,
            node
        );
    }

    protected override void ReadScene(int sceneIndex, NetworkNode node)
    {
        // Scene slots are laid out back to back, as a fixed start plus sceneIndex times the slot
        // stride. ProcessSceneFromMessage inverts this from message.Addr to recover the index, so
        // the two formulas must change together.
        int address = AddressMap.oo(27) + sceneIndex * AddressMap.oo(17);

        base.ReadMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)address,
            (byte)AddressMap.oo(17),
            ProcessSceneFromMessage,
            node
        );
    }
    #endregion

    #region Write
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // The single write below is bracketed by an unlock before it and a lock after it.
        base.UnlockMemoryBank((ushort)AddressMap.oo(26), node);

        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = Convert.ToByte(enabled);
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(3),
            data,
            node
        );

        base.LockMemoryBank((ushort)AddressMap.oo(26), node);
    }
    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // A negative midnightLine wraps when cast to ushort before the big-endian write.
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(17),
            Conversion.ToBigEndianByteArray((ushort)midnightLine),
            node
        );

        // Both booleans are folded into one flags byte by adding a value chosen by each, and the
        // byte is written to its own address after the midnight line.
        int flags = timeReference ? AddressMap.oo(0) : AddressMap.oo(1);
        flags += overrideEnabled ? AddressMap.oo(1) : AddressMap.oo(2);

        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)flags;
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(15),
            data,
            node
        );
    }
    protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Uses the same slot address as ReadScene. The fields are then written one by one at fixed
        // offsets within the slot: hour, minute, dim level, then fade.
        int address = AddressMap.oo(27) + sceneNumber * AddressMap.oo(17);

        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)scene.Hour;
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)address,
            data,
            node
        );

        int offsetAdddress = address + AddressMap.oo(0);
        data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)scene.Minute;
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)offsetAdddress,
            data,
            node
        );

        offsetAdddress = address + AddressMap.oo(2);
        data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)scene.DimLevel;
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)offsetAdddress,
            data,
            node
        );

        // Fade is the only multi-byte field; it is cast to ushort and written big-endian.
        offsetAdddress = address + AddressMap.oo(7);
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)offsetAdddress,
            Conversion.ToBigEndianByteArray((ushort)scene.Fade),
            node
        );
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = (byte)scenesCount;
        base.WriteMemoryBank(
            (ushort)AddressMap.oo(26),
            (byte)AddressMap.oo(14),
            data,
            node
        );
    }
    #endregion
    #region Process Responses
    private void ProcessEnabledStateMessage(CommunicationMessage message)
    {
        // Turns the first data byte into a boolean by comparison and passes it to ds.
        ds(message.Data[AddressMap.oo(1)] > AddressMap.oo(1));
    }

    private void ProcessTimeFlagsMessage(CommunicationMessage message)
    {
        bool enableTimePlus = Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(0));
        bool overrideEnabled = (Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(2)) ? 1 : 0) == AddressMap.oo(1);

        int timeFlag = enableTimePlus ? AddressMap.oo(1) : ((overrideEnabled ? 1 : 0) == AddressMap.oo(1) ? 1 : 0);
        // The bitwise AND yields true only when ScheduleEnabled was already true and timeFlag is
        // odd, so this callback can clear the flag but never set it.
        ScheduleEnabled = ((ScheduleEnabled ? 1 : 0) & timeFlag) != 0;
    }

    private void ProcessSceneFromMessage(CommunicationMessage message)
    {
        // Counted before parsing, so the completion check below already includes this reply.
        ReceivedSceneCount += AddressMap.oo(0);

        // Recovers the scene index from the reply address, the inverse of the slot formula in
        // ReadScene.
        int index = (message.Addr - AddressMap.oo(27)) / AddressMap.oo(17);
        int hour = message.Data[AddressMap.oo(1)];
        int minute = message.Data[AddressMap.oo(0)];
        int dimLevel = message.Data[AddressMap.oo(2)];
        // Fade is rebuilt from two data bytes: the first is shifted left and the second is added.
        int fade = (message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));

        // Only the reply that brings the count to exactly ExpectedSceneCount triggers ds, with the
        // collected scenes and the current ScheduleEnabled. This method appends to Scenes and
        // never resets it.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            ds(Scenes, ScheduleEnabled);
        }
    }
    #endregion

    #region Queue Actions
    private void QueueActions_Scenes(CommunicationMessage message, NetworkNode node)
    {
        // The first data byte of the count reply sets how many scene replies
        // ProcessSceneFromMessage waits for.
        ExpectedSceneCount = message.Data[AddressMap.oo(1)];
        if (ExpectedSceneCount > AddressMap.oo(2))
        {
            // A count above the limit queues nothing, so no scene reads follow and ds is not
            // reached from this path.
            return;
        }

        List<Action> actions = new List<Action>();

        // readFromBoard is placed ahead of the scene reads in the list, so its time-flag reply can
        // update ScheduleEnabled before the scenes complete.
        actions.Add(
            delegate ()
            {
                readFromBoard(node);
            }
        );

        for (int sceneIndex = AddressMap.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += AddressMap.oo(0))
        {
            // Copies the loop variable, because a C# for-loop variable is shared across
            // iterations; without the copy every delegate would read its final value.
            int index = sceneIndex;
            actions.Add(
                delegate ()
                {
                    ReadScene(index, node);
                }
            );
        }

        // The reads are appended to an existing sub-queue for the LumiStep Scenes feature, with a
        // status cast from a number.
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
    }
    #endregion
}
