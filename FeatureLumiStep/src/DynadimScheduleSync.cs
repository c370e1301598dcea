/*
 * Reads and writes a node's schedule of dim scenes, held in one memory bank, one field per memory
 * write. Writing validates each scene from ds, then queues one action that unlocks the bank,
 * writes the settings, the scene count and every scene sorted by time, and locks it again. Reading
 * resets SceneIndex, SceneCount, IsEnabled and Scenes, then reads the count. Its reply queues a
 * settings read and one read per scene. Each scene reply adds to Scenes, and once as many replies
 * as SceneCount have arrived, the list goes to ds with IsEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class DynadimScheduleSync : DynadimFeatureBase2
{
    internal DynadimScheduleSync(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueLookup.oo(26) };
    }

    protected override void ProcessSceneCommands(NetworkNode node)
    {
        // State is reset before the count read because HandleSceneReply increments SceneIndex and
        // compares it to SceneCount, and any stale entries left in Scenes would mix with the new
        // ones.
        SceneIndex = ValueLookup.oo(1);
        SceneCount = ValueLookup.oo(1);
        IsEnabled = ValueLookup.oo(0) != 0;
        Scenes.Clear();
        ReadSceneCount(node);
    }

    protected override void __n5af0acca57065538ce20fc86(int dimPeriod, int dimLevel, NetworkNode node)
    {
        List<DynadimScriptScene> scenes = ds(dimPeriod, dimLevel);

        // Every scene is checked before anything is queued, so one bad scene throws and nothing at
        // all is written to the node.
        int j;
        for (j = 0; j < scenes.Count; ++j)
        {
            if (scenes[j].Fade != 0)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "fade", "only 0"));
            }

            if (scenes[j].DimLevel > ValueLookup.oo(5) || scenes[j].DimLevel < ValueLookup.oo(1))
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "dimLevel", "1-5"));
            }

            if (scenes[j].Hour != ValueLookup.oo(11) && scenes[j].Hour != 0 && scenes[j].Hour != ValueLookup.oo(4))
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "hour", "0, 4, 11"));
            }

            if (scenes[j].Minute != 0)
            {
                throw new ArgumentException(
                    string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "minute", "only 0"));
            }
        }

        // The write is deferred to the queue, and the lambda captures the list that has already
        // been validated.
        QueueAction(() => WriteScenes(scenes, node), Utility.FeatureSet.LumiStep.Scenes, ReadWriteStatus.Write, node);
    }

    protected void WriteScenes(List<DynadimScriptScene> scenes, NetworkNode node)
    {
        // All writes happen between this unlock and the lock at the end of the method.
        UnlockMemoryBank((ushort)ValueLookup.oo(26), node);

        // The settings come from fixed lookup values, not from the caller's scenes.
        WriteSettings(ValueLookup.oo(1), ValueLookup.oo(1) != 0, ValueLookup.oo(1) != 0, node);

        int scenesCount = scenes.Count;
        WriteSceneCount(scenesCount, node);

        // OrderBy is stable, so scenes with the same hour and minute keep their input order. A
        // scene's position in this sorted list decides its address in WriteScene.
        List<DynadimScriptScene> orderedScenes = scenes.OrderBy(x => x.Hour).ThenBy(x => x.Minute).ToList();
        for (int i = ValueLookup.oo(1); i < orderedScenes.Count; i += ValueLookup.oo(0))
        {
            WriteScene(orderedScenes[i], i, node);
        }

        LockMemoryBank((ushort)ValueLookup.oo(26), node);
    }

    protected virtual void WriteSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        // midnightLine goes out as a two-byte big-endian ushort, while the other two settings each
        // go out as a byte buffer.
        WriteMemoryBank((ushort)ValueLookup.oo(26),
            (byte)ValueLookup.oo(3), Utility.Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        byte[] timeReferenceData = new byte[ValueLookup.oo(0)];
        // Convert.ToByte turns true into 1 and false into 0.
        timeReferenceData[ValueLookup.oo(1)] = Convert.ToByte(timeReference);
        WriteMemoryBank((ushort)ValueLookup.oo(26),
            (byte)ValueLookup.oo(4), timeReferenceData, node);

        byte[] overrideData = new byte[ValueLookup.oo(0)];
        overrideData[ValueLookup.oo(1)] = Convert.ToByte(overrideEnabled);
        WriteMemoryBank((ushort)ValueLookup.oo(26),
            (byte)ValueLookup.oo(14), overrideData, node);
    }

    protected virtual void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        byte[] data = new byte[ValueLookup.oo(0)];
        data[ValueLookup.oo(1)] = (byte)scenesCount;
        WriteMemoryBank((ushort)ValueLookup.oo(26),
            (byte)ValueLookup.oo(27), data, node);
    }

    protected virtual void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // A scene's address is a base offset plus its number times a fixed stride, so scene 2
        // starts two strides past the base. ReadScene uses the same formula, and HandleSceneReply
        // inverts it.
        int sceneOffset = ValueLookup.oo(28) +
                          sceneNumber * ValueLookup.oo(17);

        byte[] hourData = new byte[ValueLookup.oo(0)];
        // The byte cast keeps only the low eight bits, and the validation in the caller keeps the
        // hour within the allowed set.
        hourData[ValueLookup.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)sceneOffset, hourData, node);

        byte[] minuteData = new byte[ValueLookup.oo(0)];
        minuteData[ValueLookup.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(sceneOffset + ValueLookup.oo(0)), minuteData, node);

        byte[] dimLevelData = new byte[ValueLookup.oo(0)];
        dimLevelData[ValueLookup.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(sceneOffset + ValueLookup.oo(2)), dimLevelData, node);

        // Fade is written as a big-endian ushort and read back in HandleSceneReply from its two
        // bytes.
        WriteMemoryBank((ushort)ValueLookup.oo(26), (byte)(sceneOffset + ValueLookup.oo(7)),
            Utility.Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected virtual void ReadSceneCount(NetworkNode node)
    {
        // The lambda captures node so that the count reply can queue follow-up reads for the same
        // node.
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(27), (byte)ValueLookup.oo(0),
            message => HandleSceneCountReply(message, node), node);
    }

    protected virtual void ReadSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(14), (byte)ValueLookup.oo(0),
            UpdateEnabledFromBoolCompare, node);
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(4), (byte)ValueLookup.oo(0),
            __n5af0acca57065538ce20fc86, node);
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)ValueLookup.oo(3), (byte)ValueLookup.oo(2),
            UpdateEnabledFromBit, node);
    }

    protected virtual void ReadScene(int sceneIndex, NetworkNode node)
    {
        int readAddr = ValueLookup.oo(28) +
                       sceneIndex * ValueLookup.oo(17);
        // The read length is one stride, so each reply carries exactly one scene's fields.
        ReadMemoryBank((ushort)ValueLookup.oo(26), (byte)readAddr,
            (byte)ValueLookup.oo(17), HandleSceneReply, node);
    }

    private void HandleSceneCountReply(CommunicationMessage message, NetworkNode node)
    {
        SceneCount = (int)message.Data[ValueLookup.oo(1)];
        // When the count is above the lookup limit, nothing more is queued, no scene replies
        // arrive and ds is never called.
        if (SceneCount > ValueLookup.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        // The settings read is queued ahead of the scene reads.
        actions.Add(() => ReadSettings(node));

        for (int index = ValueLookup.oo(1); index < SceneCount; index += ValueLookup.oo(0))
        {
            // The loop variable is copied so that each lambda captures its own index rather than
            // the shared, final value.
            int sceneIndex = index;
            actions.Add(() => ReadScene(sceneIndex, node));
        }

        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }

    private void HandleSceneReply(CommunicationMessage message)
    {
        int previousIndex = SceneIndex;
        SceneIndex = previousIndex + ValueLookup.oo(0);

        // The scene index is recovered from the reply address; an address of base plus two strides
        // gives 2.
        int index = (message.Addr - ValueLookup.oo(28)) /
                    ValueLookup.oo(17);
        int hour = message.Data[ValueLookup.oo(1)];
        int minute = message.Data[ValueLookup.oo(0)];
        int dimLevel = message.Data[ValueLookup.oo(2)];
        // The first fade byte is shifted up as the high byte and the second byte is added as the
        // low byte.
        int fade = (message.Data[ValueLookup.oo(7)] << ValueLookup.oo(14)) + message.Data[ValueLookup.oo(3)];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, index));

        // Scenes are stored in arrival order, each carrying its own index. If any reply never
        // arrives, this condition is never met and ds is not called.
        if (SceneIndex == SceneCount)
        {
            ds(Scenes, IsEnabled);
        }
    }
}
