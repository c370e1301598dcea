/*
 * Reads and writes a node's dimming-scene settings as fields in a single memory bank, using the
 * base class's memory-bank read and write helpers. The write methods store the enabled flag, the
 * midnight line and its options byte, the scene count, and each scene's hour, minute, dim level
 * and fade at fixed offsets. Each scene record starts at a base offset plus its scene number times
 * a fixed stride. Reading is asynchronous: the scene-count reply stores TotalSceneCount, then
 * queues the header reads and the scene reads. Each scene reply is decoded into Scenes, and once
 * ReceivedSceneCount equals TotalSceneCount the collected scenes and FlagsVerified are handed on.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class DynadimmerScenes : DynadimScenesFeature
{
    #region Implementation of DynadimScenesFeature
    internal DynadimmerScenes(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Unlike the other writers here, this one places its write between an unlock and a lock of the
    /// same bank.
    /// </summary>
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.oo(26), node);

        var enabledData = new byte[ConstantTable.oo(0)];
        // Convert.ToByte maps true to 1 and false to 0.
        enabledData[ConstantTable.oo(1)] = Convert.ToByte(enabled);
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(3), enabledData, node);

        LockMemoryBank((ushort)ConstantTable.oo(26), node);
    }

    protected override void ReadDimmingHeader(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(3), (byte)ConstantTable.oo(0), ReadEnabledStateCallback, node);
    }

    protected override void WriteSceneTime(int midnightLine, bool  timeReference, bool overrideEnabled, NetworkNode node)
    {
        // The cast to ushort keeps only the low 16 bits, so 65537 would be written as 1.
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(17), Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        int additionalMidnightOptions = 0;
        // Each flag adds one of two table values to the options byte, which gives four possible
        // sums.
        additionalMidnightOptions += timeReference ? ConstantTable.oo(0) : ConstantTable.oo(1);
        additionalMidnightOptions += overrideEnabled ? ConstantTable.oo(1) : ConstantTable.oo(2);

        var optionsData = new byte[ConstantTable.oo(0)];
        optionsData[ConstantTable.oo(1)] = (byte)additionalMidnightOptions;
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(15), optionsData, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        var countData = new byte[ConstantTable.oo(0)];
        // The byte cast keeps the low 8 bits, so a count of 256 would be stored as 0.
        countData[ConstantTable.oo(1)] = (byte) scenesCount;
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(14), countData, node);
    }

    protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // The record address is the base plus sceneNumber times the stride. ReadScene uses the
        // same formula, and ReadSingleSceneCallback inverts it.
        int sceneStartAdd = ConstantTable.oo(27) + (sceneNumber * ConstantTable.oo(17));

        var hourData = new byte[ConstantTable.oo(0)];
        hourData[ConstantTable.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)sceneStartAdd, hourData, node);

        var minuteData = new byte[ConstantTable.oo(0)];
        minuteData[ConstantTable.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(sceneStartAdd + ConstantTable.oo(0)), minuteData, node);

        var dimLevelData = new byte[ConstantTable.oo(0)];
        dimLevelData[ConstantTable.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(sceneStartAdd + ConstantTable.oo(2)), dimLevelData, node);

        // Fade is cut to 16 bits and written as two bytes at its offset inside the record.
        WriteMemoryBank((ushort)ConstantTable.oo(26), (byte)(sceneStartAdd + ConstantTable.oo(7)), Conversion.ToBigEndianByteArray((ushort) scene.Fade), node);
    }

    protected override void ReadScenesCount(NetworkNode node)
    {
        // The lambda captures node so the callback can queue the follow-up reads for the same
        // node.
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(14), (byte)ConstantTable.oo(0), message => ReadScenesCountCallback(message, node), node);
    }

    protected override void ReadSceneHeaders(NetworkNode node)
    {
        // Both reads are issued one after the other. CheckFlagMessage and ReadIsMidnightEnabled
        // handle their replies separately.
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(17), (byte)ConstantTable.oo(2), CheckFlagMessage, node);
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)ConstantTable.oo(15), (byte)ConstantTable.oo(0), ReadIsMidnightEnabled, node);
    }

    protected override void ReadScene(int sceneIndex, NetworkNode node)
    {
        var sceneAddressIndex = ConstantTable.oo(27) + (sceneIndex * ConstantTable.oo(17));
        // The read length equals the record stride, so a single reply holds every field of the
        // scene.
        ReadMemoryBank((ushort)ConstantTable.oo(26), (byte)sceneAddressIndex, (byte)ConstantTable.oo(17), ReadSingleSceneCallback, node);
    }
    #endregion

    #region Callbacks

    private void ReadEnabledStateCallback(CommunicationMessage message)
    {
        ds(message.Data[ConstantTable.oo(1)] > ConstantTable.oo(1));
    }

    private void ReadIsMidnightEnabled(CommunicationMessage message)
    {
        // Two masks pick separate bits out of the same options byte.
        var midnightTimeReference = Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(0));
        var midnightOverrideEnabled = ((Convert.ToBoolean(message.Data[ConstantTable.oo(1)] & ConstantTable.oo(2)) ? 1 : 0) == ConstantTable.oo(1));
        // Because of the AND, FlagsVerified stays false for good once any check fails.
        FlagsVerified = FlagsVerified
                        & (midnightTimeReference ? ConstantTable.oo(1) != 0 : (midnightOverrideEnabled ? 1 : 0) == ConstantTable.oo(1));
    }

    private void ReadSingleSceneCallback(CommunicationMessage message)
    {
        ReceivedSceneCount += ConstantTable.oo(0);

        // Integer division turns the reply address back into the scene number, as long as the
        // address lies on a record boundary.
        var sceneNumber = (message.Addr - ConstantTable.oo(27)) / ConstantTable.oo(17);
        var hour = message.Data[ConstantTable.oo(1)];
        var minute = message.Data[ConstantTable.oo(0)];
        var dimLevel = message.Data[ConstantTable.oo(2)];
        // One byte is shifted left and the other is added to it, which rebuilds the two-byte fade
        // written by WriteScene.
        var fade = (message.Data[ConstantTable.oo(7)] << ConstantTable.oo(14)) + message.Data[ConstantTable.oo(3)];

        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));

        // Equality means the result is handed on only when the expected final reply arrives. Extra
        // replies move the count past the total and do not trigger it again.
        if (ReceivedSceneCount == TotalSceneCount)
        {
            ds(Scenes, FlagsVerified);
        }
    }

    private void ReadScenesCountCallback(CommunicationMessage message, NetworkNode node)
    {
        TotalSceneCount = message.Data[ConstantTable.oo(1)];
        // A count above the table limit stops here, and no header or scene reads are queued.
        if (TotalSceneCount > ConstantTable.oo(2))
            return;

        // The header read goes first in the list, before the scene reads.
        var queueActionsHandler = new List<Action> { () => ReadSceneHeaders(node) };

        for (int sceneIndex = ConstantTable.oo(1); sceneIndex < TotalSceneCount; sceneIndex += ConstantTable.oo(0))
        {
            // A for-loop variable is shared by every iteration. Without this copy, every lambda
            // would read the final index.
            var index = sceneIndex;
            queueActionsHandler.Add(() => ReadScene(index, node));
        }

        // The actions are added to an existing sub-queue for the LumiStep scenes feature rather
        // than to a new one.
        QueueActionsToExistingSubQueue(queueActionsHandler, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantTable.oo(2), node);
    }
    #endregion
}
