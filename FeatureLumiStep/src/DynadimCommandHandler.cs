using System;
using System.Collections.Generic;
using System.Linq;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;
using CommLayer;
using CommLayerInterface;

internal class DynadimCommandHandler : DynadimScenesFeature
{
    internal DynadimCommandHandler(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    /// <summary>Writes the enable config flag</summary>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {            
        // The enable write sits between unlock and lock of the same bank, and the bank is locked
        // again right after.
        UnlockMemoryBank((ushort)ValueLookup.oo(26), node);
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), new byte[] { Convert.ToByte(enabled) }, node);
        LockMemoryBank((ushort)ValueLookup.oo(26), node);
    }

    /// <summary>Reads the enable flag from the device</summary>
    protected override void ReadSceneCount(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(0), EnabledReadCallback, node);
    }

    /// <summary>Writes the config settings to the device</summary>
    protected override void WriteMidnightSchedule(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        int mlb = ValueLookup.oo(26);

        //Write midnight line
        byte[] midnightLineBytes = Conversion.ToBigEndianByteArray((ushort)midnightLine);
        // The midnight line is cast to ushort before it is converted, so a negative value is written
        // as its unsigned bit pattern.
        WriteMemoryBank((ushort)mlb, (byte)ValueLookup.oo(17), midnightLineBytes, node);

        //Prepare the config byte containing various flags
        int configFlag = (timeReference ? ValueLookup.oo(0) : ValueLookup.oo(1)) + (overrideEnabled ? ValueLookup.oo(1) : ValueLookup.oo(2));

        //Write the config flag
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(15), new byte[]{(byte)configFlag}, node);
    }

    /// <summary>Writes the number of scenes in this node configuration</summary>
    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {            
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), new byte[] { (byte)scenesCount }, node);
    }

    /// <summary>Writes the lumistep schedule configuration to a device</summary>
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        //Set memory offset to the sub address of this scene
        int memOffset = ValueLookup.oo(27) + (sceneNumber * ValueLookup.oo(17));

        //Write each value
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)memOffset, new byte[] { (byte)scene.Hour }, node);
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(memOffset + ValueLookup.oo(0)), new byte[] { (byte)scene.Minute }, node);
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(memOffset + ValueLookup.oo(2)), new byte[] { (byte)scene.DimLevel }, node);
        // Fade is written as a big-endian ushort at its own offset from the scene base.
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(memOffset + ValueLookup.oo(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    /// <summary>Read the scenes in from memory</summary>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        //Read scenes count
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(0), (message) =>
        {
            // The lambda carries the node through so the callback can queue the follow-up reads
            // for it.
            ScenesCountReadCallback(message, node);
        }, node);
    }

    /// <summary>Reads the schedule and config flags from the device</summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(17), (byte)ValueLookup.oo(2), UpdateScheduleFlag, node);

        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(15), (byte)ValueLookup.oo(0), ConfigFlagsReadCallback, node);
    }

    /// <summary>Read a scene configuration from the device</summary>
    protected override void ReadSceneAt(int sceneIndex, NetworkNode node)
    {
        //Do this one lumistep scene at a time, get the config address first
        int memOffset = ValueLookup.oo(27) + (sceneIndex * ValueLookup.oo(17));

        //Read the lumistep scene
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)memOffset, (byte)ValueLookup.oo(17), SceneReadCallback, node);
    }

    #region read queue actions

    void EnabledReadCallback(CommunicationMessage message)
    {
        ds(message.Data[ValueLookup.oo(1)] > ValueLookup.oo(1));
    }

    void ConfigFlagsReadCallback(CommunicationMessage message)
    {
        bool maskBitTimeReference = Convert.ToBoolean(message.Data[ValueLookup.oo(1)] & ValueLookup.oo(0));
        bool maskBitOverride = (Convert.ToBoolean(message.Data[ValueLookup.oo(1)] & ValueLookup.oo(2)) ? 1 : 0) == ValueLookup.oo(1);

        int flagValue = maskBitTimeReference ? ValueLookup.oo(1) : ((maskBitOverride ? 1 : 0) == ValueLookup.oo(1) ? 1 : 0);
        // The result is ANDed with the current value, so this read can clear AllConditionsMet but
        // never set it.
        AllConditionsMet = ((AllConditionsMet ? 1 : 0) & flagValue) != 0;
    }

    void SceneReadCallback(CommunicationMessage message)
    {
        // SceneNumber counts arrived callbacks, not indices, so scenes are committed only once the
        // number of replies equals SceneTotal.
        int previousSceneNumber = SceneNumber;
        SceneNumber = previousSceneNumber + ValueLookup.oo(0);

        //Parse lumi-step data into a Dynadim scene object
        int sceneIndex = (message.Addr - ValueLookup.oo(27)) / ValueLookup.oo(17);

        int hour = message.Data[ValueLookup.oo(1)];
        int min = message.Data[ValueLookup.oo(0)];
        int dim = message.Data[ValueLookup.oo(2)];
        // The two fade bytes are recombined with the first one shifted up, the reverse of the
        // big-endian fade write.
        int fade = (message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dim, hour, min, sceneIndex));

        //Commit the scenes once all of them are loaded
        if (SceneNumber == SceneTotal)
        {
            ds(Scenes, AllConditionsMet);
        }
    }

    /// <summary>Read config counts for all of the LumiStep scenes</summary>
    void ScenesCountReadCallback(CommunicationMessage message, NetworkNode node)
    {
        //Read scenes count
        SceneTotal = (int)message.Data[ValueLookup.oo(1)];

        // A count above the limit stops here with nothing queued, so no scenes are reported for
        // this node.
        if (SceneTotal > ValueLookup.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();

        // The schedule and flag reads are queued ahead of the per-scene reads.
        actions.Add(() =>
        {
            __n54f6c2c8befae0d0c8ac7725(node);
        });

        //For each scene count, enqueue read from address in memory
        for (int i = ValueLookup.oo(1); i < SceneTotal; i += ValueLookup.oo(0))
        {
            // The copy is needed because a for-loop variable is shared by every iteration, so the
            // lambdas would otherwise all read the final value of i.
            int sceneIndex = i;

            actions.Add(() =>
            {
                ReadSceneAt(sceneIndex, node);
            });
        }

        //Queue actions
        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, ReadWriteStatus.ReadingConfig, node);
    }

    #endregion
}
