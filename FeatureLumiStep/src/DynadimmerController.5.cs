/*
 * Reads and writes a dimming schedule for a network node through one memory bank: an enable flag,
 * a midnight line with option flags, a scene count, and per-scene hour, minute, dim level and
 * fade. Scenes are read as a chain. ReadScenes fetches the count, OnScenesReply queues a settings
 * read plus one ReadScene per scene, and OnSceneReceived collects replies into Scenes. Once
 * ReceivedSceneCount reaches TotalSceneCount, the results go to ds. That shared count state,
 * Scenes and AllScenesEnabled all come from the base class.
 */
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class DynadimmerController : DynadimScenesFeature
{
    internal DynadimmerController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Only this write is bracketed by unlocking and then relocking the bank; the other writes here
    /// send no unlock.
    /// </summary>
    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryConstants.oo(26), node);

        byte[] data = new byte[MemoryConstants.oo(0)];
        data[MemoryConstants.oo(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)MemoryConstants.oo(26), 
            (byte)MemoryConstants.oo(3), data, node);

        LockMemoryBank((ushort)MemoryConstants.oo(26), node);
    }

    protected override void ReadDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)MemoryConstants.oo(3), (byte)MemoryConstants.oo(0), OnDimmerStatusReceived, node);
    }

    /// <summary>
    /// Passes ds the result of comparing the first reply byte against a constant, not the raw byte.
    /// </summary>
    private void OnDimmerStatusReceived(CommunicationMessage message)
    {
        ds(message.Data[MemoryConstants.oo(1)] > MemoryConstants.oo(1));
    }

    /// <summary>
    /// Writes the midnight line as a converted ushort, then a separate one-byte flags value at
    /// another offset.
    /// </summary>
    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        WriteMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)MemoryConstants.oo(17), Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        // The flags value is the sum of one term from timeReference and one from overrideEnabled.
        // OnOptionsReceived tests these same terms with bitwise AND.
        int flags = timeReference ? MemoryConstants.oo(0) : MemoryConstants.oo(1);
        flags = flags + (!overrideEnabled ? MemoryConstants.oo(2) : MemoryConstants.oo(1));

        byte[] data = new byte[MemoryConstants.oo(0)];
        data[MemoryConstants.oo(1)] = (byte)flags;
        WriteMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)MemoryConstants.oo(15), data, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[MemoryConstants.oo(0)];
        data[MemoryConstants.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)MemoryConstants.oo(14), data, node);
    }

    /// <summary>
    /// Every write uses the same bank. Each field sits at a fixed offset inside the scene's block.
    /// </summary>
    protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene's block starts at a base offset plus sceneNumber strides, so scene 2 starts
        // two strides past the base. ReadScene and OnSceneReceived use the same formula.
        int sceneAddress = MemoryConstants.oo(27) + sceneNumber * MemoryConstants.oo(17);

        byte[] hourData = new byte[MemoryConstants.oo(0)];
        hourData[MemoryConstants.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)MemoryConstants.oo(26), (byte)sceneAddress, hourData, node);

        byte[] minuteData = new byte[MemoryConstants.oo(0)];
        minuteData[MemoryConstants.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)MemoryConstants.oo(26), 
            (byte)(sceneAddress + MemoryConstants.oo(0)), minuteData, node);

        byte[] dimLevelData = new byte[MemoryConstants.oo(0)];
        dimLevelData[MemoryConstants.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)MemoryConstants.oo(26), 
            (byte)(sceneAddress + MemoryConstants.oo(2)), dimLevelData, node);

        // Fade is cast to ushort and converted to bytes. OnSceneReceived rebuilds it by shifting
        // one byte left and adding the other.
        WriteMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)(sceneAddress + MemoryConstants.oo(7)), Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected override void ReadScenes(NetworkNode node)
    {
        // The lambda captures node so that OnScenesReply can queue follow-up reads for the same
        // node.
        ReadMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)MemoryConstants.oo(14), (byte)MemoryConstants.oo(0), message => { OnScenesReply(message, node); }, node);
    }

    /// <summary>
    /// The first read targets the offset that WriteMidnightLine uses for the midnight line. The
    /// second reads the flags byte parsed by OnOptionsReceived.
    /// </summary>
    protected override void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryConstants.oo(26), 
            (byte)MemoryConstants.oo(17), (byte)MemoryConstants.oo(2), ApplyEnabledFlag, node);
        ReadMemoryBank((ushort)MemoryConstants.oo(26), 
            (byte)MemoryConstants.oo(15), (byte)MemoryConstants.oo(0), OnOptionsReceived, node);
    }

    protected override void ReadScene(int sceneIndex, NetworkNode node)
    {
        int sceneAddress = MemoryConstants.oo(27) + sceneIndex * MemoryConstants.oo(17);

        ReadMemoryBank((ushort)MemoryConstants.oo(26),
            (byte)sceneAddress, (byte)MemoryConstants.oo(17), OnSceneReceived, node);
    }

    private void OnOptionsReceived(CommunicationMessage message)
    {
        bool timeReferenceSet = Convert.ToBoolean(message.Data[MemoryConstants.oo(1)] & MemoryConstants.oo(0));
        bool overrideBitClear = (Convert.ToBoolean(message.Data[MemoryConstants.oo(1)] & MemoryConstants.oo(2)) ? 1 : 0) == MemoryConstants.oo(1);

        int enabledByOptions = timeReferenceSet 
            ? MemoryConstants.oo(1) 
            : ((overrideBitClear ? 1 : 0) == MemoryConstants.oo(1) ? 1 : 0);
        // Because the result is ANDed with the current value, this handler can clear
        // AllScenesEnabled but never set it.
        AllScenesEnabled = ((AllScenesEnabled ? 1 : 0) & enabledByOptions) != 0;
    }

    private void OnSceneReceived(CommunicationMessage message)
    {
        int receivedBefore = ReceivedSceneCount;

        // The counter advances before the completion check below, so the reply that reaches the
        // total triggers ds.
        ReceivedSceneCount = receivedBefore + MemoryConstants.oo(0);

        // Inverts the address formula from WriteScene, so the index comes from the reply address,
        // not from the order replies arrive in.
        int sceneIndex = (message.Addr - MemoryConstants.oo(27)) / MemoryConstants.oo(17);
        int hour = message.Data[MemoryConstants.oo(1)];
        int minute = message.Data[MemoryConstants.oo(0)];
        int dimLevel = message.Data[MemoryConstants.oo(2)];
        int fade = (message.Data[MemoryConstants.oo(7)] << MemoryConstants.oo(14)) + message.Data[MemoryConstants.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneIndex));

        // Until every expected scene has arrived, the method only accumulates into Scenes.
        if (ReceivedSceneCount != TotalSceneCount)
        {
            return;
        }

        ds(Scenes, AllScenesEnabled);
    }

    private void OnScenesReply(CommunicationMessage message, NetworkNode node)
    {
        TotalSceneCount = (int)message.Data[MemoryConstants.oo(1)];

        // A count above this limit stops the chain here; no settings or scene reads are queued.
        if (TotalSceneCount > MemoryConstants.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        actions.Add(() => { ReadSettings(node); });

        for (int sceneCounter = MemoryConstants.oo(1); sceneCounter < TotalSceneCount; sceneCounter += MemoryConstants.oo(0))
        {
            // Copying the counter gives each lambda its own index. A C# for-loop variable is
            // shared across iterations, so capturing it directly would not.
            int sceneIndex = sceneCounter;
            actions.Add(() => { ReadScene(sceneIndex, node); });
        }

        // The settings read is queued ahead of the scene reads.
        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, (ReadWriteStatus)MemoryConstants.oo(2), node);
    }
}
