using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the LumiStep schedule in the memory bank of a dynadimmer device.
/// </summary>
internal class DynadimmerController : DynadimSceneStore
{
    internal DynadimmerController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Writes the enabled state byte.
    /// The memory bank is unlocked before and locked again after writing.
    /// </summary>
    /// <param name="enabled">The enabled state to write</param>
    /// <param name="node">The node to write to</param>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // The enabled state is written only while the bank is unlocked, and the bank is locked
        // again right after.
        base.UnlockMemoryBank((ushort)ConstantTable.oo(26), node);
        byte[] data = new byte[ConstantTable.oo(0)];
        data[ConstantTable.oo(1)] = Convert.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(3), data, node);
        base.LockMemoryBank((ushort)ConstantTable.oo(26), node);
    }

    /// <summary>
    /// Reads the enabled state byte; the result is passed to ReadEnabled.
    /// </summary>
    /// <param name="node">The node to read from</param>
    protected override void ReadEnabledState(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(ReadEnabled), node);
    }

    /// <summary>
    /// Writes the midnight line followed by the time reference and override flags byte.
    /// </summary>
    protected override void WriteScheduleSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(17), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        int flags = timeReference ? ConstantTable.oo(0) : ConstantTable.oo(1);
        flags = flags + (overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(2));

        byte[] data = new byte[ConstantTable.oo(0)];
        data[ConstantTable.oo(1)] = (byte)flags;
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(15), data, node);
    }

    /// <summary>
    /// Writes the scene count byte.
    /// </summary>
    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.oo(0)];
        // Counts above 255 are truncated by the byte cast.
        data[ConstantTable.oo(1)] = (byte)scenesCount;
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(14), data, node);
    }

    /// <summary>
    /// Writes one scene: hour, minute, dim level and fade.
    /// </summary>
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene has a fixed-size block after a start offset; the read side and SceneReceived
        // depend on this exact formula.
        int memoryLocationStart = ConstantTable.oo(27) + sceneNumber * ConstantTable.oo(17);

        byte[] hour = new byte[ConstantTable.oo(0)];
        // The byte cast keeps only the low eight bits, so larger values are truncated without
        // error.
        hour[ConstantTable.oo(1)] = (byte)scene.Hour;
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)memoryLocationStart, hour, node);

        byte[] minute = new byte[ConstantTable.oo(0)];
        minute[ConstantTable.oo(1)] = (byte)scene.Minute;
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(memoryLocationStart + ConstantTable.oo(0)), minute, node);

        byte[] dimLevel = new byte[ConstantTable.oo(0)];
        dimLevel[ConstantTable.oo(1)] = (byte)scene.DimLevel;
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(memoryLocationStart + ConstantTable.oo(2)), dimLevel, node);

        // The fade is written big-endian, most significant byte first, which is the order
        // SceneReceived reassembles it in.
        base.WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(memoryLocationStart + ConstantTable.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    /// <summary>
    /// Reads the scene count byte; the result is passed to ReadSceneCount.
    /// </summary>
    /// <param name="node">The node to read from</param>
    protected override void ReadSceneCount(NetworkNode node)
    {
        // The lambda captures node so the reply handler can queue the follow-up reads for the same
        // node.
        base.ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(0), message => ReadSceneCount(message, node), node);
    }

    /// <summary>
    /// Reads the midnight line and the flags byte.
    /// </summary>
    /// <param name="node">The node to read from</param>
    protected override void ReadScheduleSettings(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(17), (byte)ConstantTable.oo(2), new Action<CommunicationMessage>(CheckScheduleFlags), node);
        base.ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), new Action<CommunicationMessage>(ReadFlags), node);
    }

    /// <summary>
    /// Reads the memory of an individual scene; the result is passed to SceneReceived.
    /// </summary>
    /// <param name="sceneIndex">Index of the scene to read</param>
    /// <param name="node">The node to read from</param>
    protected override void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        // Same fixed-size block layout as WriteSceneEntry; one read fetches the whole block of a
        // scene.
        int memoryLocationStart = ConstantTable.oo(27) + sceneIndex * ConstantTable.oo(17);
        base.ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)memoryLocationStart, (byte)ConstantTable.oo(17), new Action<CommunicationMessage>(SceneReceived), node);
    }

    /// <summary>
    /// The read enabled state handler.
    /// </summary>
    /// <param name="message">CommunicationMessage read from DALI interface</param>
    private void ReadEnabled(CommunicationMessage message)
    {
        AddEnabledRow(message.Data[ConstantTable.oo(1)] > ConstantTable.oo(1));
    }

    /// <summary>
    /// Read handler for the flags byte; updates whether the schedule is valid.
    /// </summary>
    /// <param name="message">CommunicationMessage from the DALI interface.</param>
    private void ReadFlags(CommunicationMessage message)
    {
        bool firstFlag = Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(0));
        bool secondFlag = (Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(2)) ? 1 : 0) == ConstantTable.oo(1);
        ScheduleValid = ((ScheduleValid ? 1 : 0) & (firstFlag ? ConstantTable.oo(1) : ((secondFlag ? 1 : 0) == ConstantTable.oo(1) ? 1 : 0))) != 0;
    }

    /// <summary>
    /// Read handler for individual scene memory bytes.
    /// When all scenes have been received they are printed.
    /// </summary>
    /// <param name="message">CommunicationMessage from the DALI interface</param>
    private void SceneReceived(CommunicationMessage message)
    {
        // Counted before the check below so that the reply for the last scene is the one that
        // triggers the rows.
        SceneIndex = SceneIndex + ConstantTable.oo(0);
        // The scene index is recovered from the reply's address, not from arrival order, so this
        // must stay the inverse of the offset formula in ReadSceneAt and WriteSceneEntry.
        int sceneIndex = (message.Addr - ConstantTable.oo(27)) / ConstantTable.oo(17);
        var bytes = message.Data;
        Scenes.Add(new DynadimScriptScene(
            (bytes[ConstantTable.oo(7)] << ConstantTable.oo(14)) + bytes[ConstantTable.oo(3)],
            bytes[ConstantTable.oo(2)],
            bytes[ConstantTable.oo(1)],
            bytes[ConstantTable.oo(0)],
            sceneIndex
        ));

        // Rows are added once, when the number of replies matches the stored count; Scenes holds
        // them in arrival order, each tagged with its own index.
        if (SceneIndex == SceneCount)
            AddSceneRows(Scenes, ScheduleValid);
    }

    /// <summary>
    /// Read handler for scene count memory.
    /// Queues the reads of the header bytes and of every scene.
    /// </summary>
    /// <param name="message">CommunicationMessage received from DALI Interface.</param>
    /// <param name="node">The node being read</param>
    private void ReadSceneCount(CommunicationMessage message, NetworkNode node)
    {
        // Stored before the limit check because SceneReceived compares its running count against
        // this value.
        SceneCount = message.Data[ConstantTable.oo(1)];
        // A count above the limit returns before anything is queued, so no header or scene reads
        // happen and no scene rows are added.
        if (SceneCount > ConstantTable.oo(2))
            return;

        List<Action> actions = new List<Action>();
        // Queued ahead of the scene reads so that, if the queue runs in list order, ReadFlags has
        // updated ScheduleValid before SceneReceived passes it to AddSceneRows.
        actions.Add(() => ReadScheduleSettings(node));
        for (int index = ConstantTable.oo(1); index < SceneCount; index += ConstantTable.oo(0))
        {
            // Copy the loop variable so that each queued lambda keeps its own scene index; a C#
            // for loop shares one variable across iterations, so capturing index directly would
            // make every lambda see its final value.
            int sceneIndex = index;
            actions.Add(() => ReadSceneAt(sceneIndex, node));
        }

        base.QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }
}
