/*
 * Reads and writes a device's dynamic-dimming scene table, all held in one memory bank. Reading is
 * a chain of callbacks: ReadSceneTable resets the shared counters and asks for the scene count,
 * the count reply queues a configuration read plus one read per scene, and each scene reply adds a
 * scene until the received count matches the total, at which point the table is passed to
 * SetScenes. Writing first validates every formatted scene, then queues one action that unlocks
 * the bank, writes default settings, the count and the time-sorted scenes, and locks the bank
 * again.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;

/// <summary>
/// The lumiStep device to communicate to.
/// </summary>
internal class DynadimScenesFeature : DynadimSceneScheduler
{
    internal DynadimScenesFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Every read and write in this class targets this one bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryConstants.oo(26) };
    }

    protected override void ReadSceneTable(NetworkNode node)
    {
        // HandleSceneResponse compares ReceivedSceneCount with TotalSceneCount, so stale values
        // from an earlier read would publish the table too early or never; Scenes is cleared so
        // results do not pile up across reads.
        ReceivedSceneCount = 0;
        TotalSceneCount = 0;
        AllScenesEnabled = true;
        Scenes.Clear();

        // Only the count is read here; the remaining reads are queued from
        // HandleSceneCountResponse once the count is known.
        ReadSceneCount(node);
    }

    /// <summary>
    /// Checks the scenes and queues writing them to the device.
    /// </summary>
    /// <param name="dimPeriod">The dim period.</param>
    /// <param name="dimLevel">The dim level.</param>
    protected override void DeviceQueueSetDynaDimScript(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<DynadimScriptScene> scenes = FormatScenes(dimPeriod, dimLevel);

        // Every scene is checked before anything is queued, so one invalid scene throws to the
        // caller and nothing at all is written.
        foreach (DynadimScriptScene scene in scenes)
        {
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ok(9564), TextResources.ok(9553)));
            }
            if (scene.DimLevel > MemoryConstants.oo(5) || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ok(9583), TextResources.ok(9571)));
            }
            // Hour must be zero or one of two other fixed values.
            if (scene.Hour != MemoryConstants.oo(11) && scene.Hour != 0 && scene.Hour != MemoryConstants.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ok(9593), TextResources.ok(9586)));
            }
            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextResources.ok(9346), TextResources.ok(9553)));
            }
        }


        // The write itself runs later from the queue, using the scene list captured by the lambda.
        QueueAction(() => { WriteSortedScenes(scenes, node); }, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// Writes the default settings and the scenes, sorted by time, to the device.
    /// </summary>
    /// <param name="scenes">The scenes to set.</param>
    protected void WriteSortedScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryConstants.oo(26), node);

        WriteDimmerSettings(0, false, false, node);

        int numberOfScenes = scenes.Count;
        // The count is written as one byte before the scene slots.
        WriteSceneCount(numberOfScenes, node);

        // OrderBy is stable, so scenes with equal hour and minute keep their list order; the
        // position in this sorted list chooses each scene's slot.
        List<DynadimScriptScene> sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        for (int sceneIndex = 0; sceneIndex < sortedScenes.Count; sceneIndex++)
        {
            WriteScene(sortedScenes[sceneIndex], sceneIndex, node);
        }

        LockMemoryBank((ushort)MemoryConstants.oo(26), node);
    }

    protected virtual void WriteDimmerSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The midnight line takes two bytes, high byte first.
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(3), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(4), new byte[] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(14), new byte[] { Convert.ToByte(overrideEnabled) }, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(27), new byte[] { (byte)scenesCount }, node);
    }

    protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Slots are packed back to back, so scene 2 starts at the base address plus two slot
        // sizes; the byte casts below keep only the low eight bits of each address.
        int memoryAddress = MemoryConstants.oo(28) + sceneNumber * MemoryConstants.oo(17);

        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)memoryAddress, new byte[] { (byte)scene.Hour }, node);
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)(memoryAddress + 1), new byte[] { (byte)scene.Minute }, node);
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)(memoryAddress + MemoryConstants.oo(2)), new byte[] { (byte)scene.DimLevel }, node);
        // Fade is written as two big-endian bytes at its slot offset.
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)(memoryAddress + MemoryConstants.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // A lambda is used because the count handler also needs the node.
        ReadMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(27), 1, message => { HandleSceneCountResponse(message, node); }, node);
    }

    protected virtual void ReadConfiguration(NetworkNode node)
    {
        // These read the same three locations that WriteDimmerSettings writes, each handled by its
        // own callback.
        ReadMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(14), 1, ApplyTimeBasedFlag, node);
        ReadMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(4), 1, ApplyTimeReference, node);
        ReadMemoryBank((ushort)MemoryConstants.oo(26), (byte)MemoryConstants.oo(3), (byte)MemoryConstants.oo(2), ApplyEnabledFlag, node);
    }

    protected virtual void ReadScene(int sceneIndex, NetworkNode node)
    {
        int address = MemoryConstants.oo(28) + sceneIndex * MemoryConstants.oo(17);
        // Reads one whole slot; HandleSceneResponse recovers the slot index from the reply's
        // address.
        ReadMemoryBank((ushort)MemoryConstants.oo(26), (byte)address, (byte)MemoryConstants.oo(17), HandleSceneResponse, node);
    }

    private void HandleSceneCountResponse(CommunicationMessage message, NetworkNode node)
    {
        // The count is the first data byte; above the limit, no further reads are queued and
        // SetScenes is not reached for this read.
        TotalSceneCount = message.Data[0];
        if (TotalSceneCount > MemoryConstants.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        // Configuration is read first, then the scenes in slot order.
        actions.Add(() => ReadConfiguration(node));

        for (int sceneIndex = 0; sceneIndex < TotalSceneCount; ++sceneIndex)
        {
            // A copy is needed because a for loop has one shared variable, so every closure would
            // otherwise see its final value.
            int index = sceneIndex;
            actions.Add(() => ReadScene(index, node));
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Reading, node);
    }

    private void HandleSceneResponse(CommunicationMessage message)
    {
        ReceivedSceneCount++;

        // This inverts ReadScene's address formula: (address − base) / slot size.
        int sceneNumber = (message.Addr - MemoryConstants.oo(28)) / MemoryConstants.oo(17);
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[MemoryConstants.oo(2)];
        // The stored scene's fade is built from the byte at the fade offset, shifted, plus a
        // second byte from another offset.
        int fade = (message.Data[MemoryConstants.oo(7)] << MemoryConstants.oo(14)) + message.Data[MemoryConstants.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        // Scenes are published only once every counted reply has arrived; with a count of zero no
        // scene reads are queued, so this is never reached.
        if (ReceivedSceneCount == TotalSceneCount)
        {
            SetScenes(Scenes, AllScenesEnabled);
        }
    }
}
