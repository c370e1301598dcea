using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using FeatureGenerics;

/// <summary>
/// Writes the dimming scenes to a device and reads them back.
/// </summary>
internal class DynadimmerSceneWriter : DynadimScriptDevice
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DynadimmerSceneWriter"/> class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    internal DynadimmerSceneWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Gets the memory banks used by the feature.
    /// </summary>
    /// <returns>A list with the memory banks used by the feature.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)AddressMap.oo(26) };
    }

    /// <summary>
    /// Resets the read state and starts reading the scenes from the node.
    /// </summary>
    /// <param name="node">The node to read the scenes from.</param>
    protected override void BeginSceneRead(NetworkNode node)
    {
        ReceivedSceneCount = 0;
        ExpectedSceneCount = 0;
        AllFlagsValid = true;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    /// <summary>
    /// Creates a script, checks its scenes and uploads it to the node.
    /// </summary>
    /// <param name="dimPeriod">Dim ramp time in seconds.</param>
    /// <param name="dimLevel">Dim level %.</param>
    /// <param name="node">The node to set the scenes in.</param>
    protected override void CreateScript(int dimPeriod, int dimLevel, NetworkNode node)
    {
        var scenes = GenerateControlScript(dimPeriod, dimLevel);

        foreach (var scene in scenes)
        {
            // Only fade 0 is accepted. Every scene is checked before anything is queued, so one
            // bad scene throws and nothing is written to the node.
            if (scene.Fade != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(32123), ResourceLookup.ok(32118)));
            }

            // The dim level must lie from 0 up to and including AddressMap.oo(5).
            if (scene.DimLevel > AddressMap.oo(5) || scene.DimLevel < 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(32072), ResourceLookup.ok(32068)));
            }

            // The hour must be 0, AddressMap.oo(11) or AddressMap.oo(4). Any other hour is
            // rejected.
            if (scene.Hour != AddressMap.oo(11) && scene.Hour != 0 && scene.Hour != AddressMap.oo(4))
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(32094), ResourceLookup.ok(32085)));
            }

            if (scene.Minute != 0)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ok(32037), ResourceLookup.ok(32118)));
            }
        }

        // The write runs later from the queue, not here, and uses the list that was checked above.
        QueueAction(() => WriteSceneList(scenes, node), Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(3), node);
    }

    /// <summary>
    /// Uploads the scenes to the node, sorted by time.
    /// </summary>
    /// <param name="scenes">The scenes to upload.</param>
    /// <param name="node">The node to set the scenes in.</param>
    protected void WriteSceneList(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        UnlockMemoryBank((ushort)AddressMap.oo(26), node);

        // The settings are always written as midnight line 0, astronomical reference and override
        // off. The caller cannot change them.
        WriteSettings(0, false, false, node);

        var scenesCount = scenes.Count;

        // The count comes from the list before sorting. Sorting keeps every scene, so the count
        // still matches the slots written.
        WriteSceneCount(scenesCount, node);

        // OrderBy is a stable sort, so scenes with equal times keep their generated order. The
        // position in this sorted list becomes the slot number on the device.
        var sortedScenes = scenes.OrderBy(scene => scene.Hour).ThenBy(scene => scene.Minute).ToList();

        var i = 0;

        while (i < sortedScenes.Count)
        {
            WriteScene(sortedScenes[i], i, node);

            i++;
        }

        LockMemoryBank((ushort)AddressMap.oo(26), node);
    }

    /// <summary>
    /// Writes the midnight line, the reference mode and the override setting.
    /// </summary>
    /// <param name="midnightLine">The midnight line in minutes.</param>
    /// <param name="timeReference">Whether we use time reference (True) or astronomical reference (False).</param>
    /// <param name="overrideEnabled">Whether override is enabled (True) or disabled (False).</param>
    /// <param name="node">The node.</param>
    protected virtual void WriteSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The midnight line is cast to ushort and stored as two big-endian bytes, so values above
        // 65535 wrap.
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(3), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(4), new byte[] { Convert.ToByte(timeReference) }, node);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(14), new byte[] { Convert.ToByte(overrideEnabled) }, node);
    }

    /// <summary>
    /// Writes the number of scenes.
    /// </summary>
    /// <param name="scenesCount">The number of scenes.</param>
    /// <param name="node">The node.</param>
    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // The count is cast to a single byte, so a count above 255 wraps.
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(27), new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>
    /// Writes the scene in the node.
    /// </summary>
    /// <param name="scene">The scene to be written.</param>
    /// <param name="sceneNumber">The index of the scene to be written.</param>
    /// <param name="node">The node.</param>
    protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Slots lie back to back, each AddressMap.oo(17) bytes long. Scene 2 starts two slot
        // lengths after scene 0. The byte cast wraps offsets past 255.
        var offset = AddressMap.oo(28) + sceneNumber * AddressMap.oo(17);

        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)offset, new byte[] { (byte)scene.Hour }, node);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(offset + 1), new byte[] { (byte)scene.Minute }, node);
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(offset + AddressMap.oo(2)), new byte[] { (byte)scene.DimLevel }, node);
        // Fade is written as two big-endian bytes.
        WriteMemoryBank((ushort)AddressMap.oo(26), (byte)(offset + AddressMap.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    /// <summary>
    /// Reads the number of scenes from the node.
    /// </summary>
    /// <param name="node">The node.</param>
    protected virtual void ReadSceneCount(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(27), (byte)1, message => OnSceneCountReceived(message, node), node);
    }

    /// <summary>
    /// Reads the override setting, the reference mode and the midnight line from the node.
    /// </summary>
    /// <param name="node">The node.</param>
    protected virtual void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(14), (byte)1, ApplyFlagBit, node);
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(4), (byte)1, UpdateModeFromData, node);
        // Each setting is read with its own request and callback, so they are applied one by one
        // as the replies arrive.
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(3), (byte)AddressMap.oo(2), UpdateFlagFromData, node);
    }

    /// <summary>
    /// Reads the specified scene.
    /// </summary>
    /// <param name="sceneIndex">Index of the scene.</param>
    /// <param name="node">The node.</param>
    protected virtual void ReadScene(int sceneIndex, NetworkNode node)
    {
        var offset = AddressMap.oo(28) + sceneIndex * AddressMap.oo(17);

        // A whole slot is read in one request, so the callback gets all fields of a scene
        // together.
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)offset, (byte)AddressMap.oo(17), OnSceneReceived, node);
    }

    /// <summary>
    /// Called when the number of scenes is received; queues the reads of the settings and the scenes.
    /// </summary>
    /// <param name="message">The message containing the number of scenes.</param>
    /// <param name="node">The node the scenes belong to.</param>
    private void OnSceneCountReceived(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[0];

        // Above AddressMap.oo(2), no settings or scenes are read and ScriptRefreshed is not
        // called.
        if (ExpectedSceneCount > AddressMap.oo(2))
        {
            return;
        }

        var actions = new List<Action>();
        // The settings read is queued ahead of the scene reads.
        actions.Add(() => ReadSettings(node));

        for (int i = 0; i < ExpectedSceneCount; i++)
        {
            // The loop variable is shared by all the lambdas, so each lambda needs its own copy of
            // the index.
            var sceneIndex = i;
            actions.Add(() => ReadScene(sceneIndex, node));
        }

        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
    }

    /// <summary>
    /// Called when scene is received.
    /// </summary>
    /// <param name="message">The message that contains the scene.</param>
    private void OnSceneReceived(CommunicationMessage message)
    {
        // Scenes are added in the order their replies arrive, not sorted by index.
        ReceivedSceneCount++;

        // Calculate scene number based on scene start address
        var sceneIndex = (int)((message.Addr - AddressMap.oo(28)) / AddressMap.oo(17));

        var hour = message.Data[0];
        var minute = message.Data[1];
        var dimLevel = message.Data[AddressMap.oo(2)];
        // Fade is rebuilt from two bytes of the slot, with the first shifted left by
        // AddressMap.oo(14).
        var fade = (message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // The refresh fires once, when the last expected scene arrives.
        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            ScriptRefreshed(Scenes, AllFlagsValid);
        }
    }
}
