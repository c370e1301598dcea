/*
 * Reads and writes a LumiStep script held in one memory bank of a network node: its enable byte,
 * midnight line with its flags byte, scene count and per-scene records of hour, minute, dim level
 * and fade. Reading is chained through callbacks. The scene-count reply queues a feature-flag read
 * followed by one scene read per index, and each scene reply is parsed into Scenes. The class
 * shares ExpectedSceneCount, ReceivedSceneCount, Scenes and AllFlagsValid with its base class, and
 * reports through ds once the received count reaches the expected count.
 */
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class DynadimScriptSync : DynadimmerSceneWriter
{
    internal DynadimScriptSync(CommLayer.ICommunicationManager commManager)
        : base(commManager) { }

    #region StartScript

    protected override void WriteEnableCommand(bool enabled, NetworkNode node)
    {
        // The single-byte write is enclosed between an unlock and a lock of the same bank id, and
        // both go to the same node.
        UnlockMemoryBank((ushort)AddressMap.oo(26), node);
        ushort memoryBankId = (ushort)AddressMap.oo(26);
        byte addr = (byte)AddressMap.oo(3);
        byte[] data = new byte[AddressMap.oo(0)];
        data[AddressMap.oo(1)] = Convert.ToByte(enabled);
        WriteMemoryBank(memoryBankId, addr, data, node);
        LockMemoryBank((ushort)AddressMap.oo(26), node);
    }

    protected override void ReadSceneBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(3), (byte)AddressMap.oo(0), OnEnableStateReceived, node);
    }

    private void OnEnableStateReceived(CommunicationMessage message)
    {
        // Reports the enabled state as a comparison of the returned byte, read at the same index
        // the write uses, against a mapped value.
        ds(message.Data[AddressMap.oo(1)] > AddressMap.oo(1));
    }

    #endregion

    #region MidnightLine

    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        ushort memoryBankId = (ushort)AddressMap.oo(26);
        // fill in memory bank of Lumistep feature.
        byte addr = (byte)AddressMap.oo(17);
        // The int is cast to ushort before conversion, so the written line is two big-endian
        // bytes; larger values wrap under C#'s default unchecked cast.
        byte[] dataLine = Conversion.ToBigEndianByteArray((ushort)midnightLine);

        WriteMemoryBank(memoryBankId, addr, dataLine, node);


        // The flags byte is the sum of two mapped values, one chosen by timeReference and one by
        // overrideEnabled, which gives four possible combinations.
        int addrByte = timeReference ? AddressMap.oo(0) : AddressMap.oo(1);
        addrByte += (overrideEnabled ? AddressMap.oo(1) : AddressMap.oo(2));

        addr = (byte)AddressMap.oo(15);
        int data = addrByte;
        byte[] dataArr = new byte[AddressMap.oo(0)];
        dataArr[AddressMap.oo(1)] = (byte)data;


        WriteMemoryBank(memoryBankId, addr, dataArr, node);
    }

    #endregion

    #region ScenesCount

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        ushort memoryBankId = (ushort)AddressMap.oo(26);

        byte addr = (byte)AddressMap.oo(14);
        byte[] data = new byte[AddressMap.oo(0)];
        // The count is stored in one byte, so the cast keeps only its low eight bits.
        data[AddressMap.oo(1)] = (byte)scenesCount;
        WriteMemoryBank(memoryBankId, addr, data, node);
    }

    protected override void ReadScenes(NetworkNode node)
    {
        // The lambda captures node so the reply handler can queue follow-up reads against the same
        // device.
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)AddressMap.oo(14), (byte)AddressMap.oo(0), message => OnSceneCountReceived(message, node), node);
    }

    private void OnSceneCountReceived(CommunicationMessage message, NetworkNode node)
    {
        ExpectedSceneCount = message.Data[AddressMap.oo(1)];
        // If the reported count exceeds the mapped limit, nothing is queued, so neither the flags
        // nor any scenes are read for this reply.
        if (ExpectedSceneCount > AddressMap.oo(2))
        {
            return;
        }

        List<Action> actions = new List<Action>();
        // The feature-flag read is queued ahead of the scene reads, so AllFlagsValid is updated
        // before the last scene reply arrives.
        actions.Add(() => ReadFeatureFlags(node));

        for (int sceneIndex = AddressMap.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += AddressMap.oo(0))
        {
            // A C# for loop shares one variable across iterations, so each lambda needs its own
            // copy; otherwise every queued read would use the final index.
            int tempSceneIndex = sceneIndex;
            actions.Add(() => ReadScene(tempSceneIndex, node));
        }

        QueueActionsToExistingSubQueue(actions, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)AddressMap.oo(2), node);
    }

    #endregion

    #region Scene

    /// <summary>
    /// Writes scene into the lumistep memory bank of the device.
    /// </summary>
    protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        ushort memoryBankId = (ushort)AddressMap.oo(26);

        // Each scene occupies a fixed-stride block after a base address, and ReadScene and
        // OnSceneReceived use the same formula.
        int sceneAddrStart = AddressMap.oo(27) + (sceneNumber * AddressMap.oo(17));

        byte addrByte = (byte)sceneAddrStart;
        byte[] dataByte = new byte[AddressMap.oo(0)];

        dataByte[AddressMap.oo(1)] = (byte)scene.Hour;
        WriteMemoryBank(memoryBankId, addrByte, dataByte, node);

        dataByte = new byte[AddressMap.oo(0)];
        dataByte[AddressMap.oo(1)] = (byte)scene.Minute;
        WriteMemoryBank(memoryBankId,
            (byte)(addrByte + AddressMap.oo(0)),
            dataByte,
            node);

        dataByte = new byte[AddressMap.oo(0)];
        dataByte[AddressMap.oo(1)] = (byte)scene.DimLevel;
        WriteMemoryBank(memoryBankId,
            (byte)(addrByte + AddressMap.oo(2)),
            dataByte,
            node);

        // Fade is truncated to 16 bits and written big-endian at its own offset within the scene
        // block.
        byte[] fade = Conversion.ToBigEndianByteArray((UInt16)scene.Fade);
        WriteMemoryBank(memoryBankId,
            (byte)(addrByte + AddressMap.oo(7)),
            fade,
            node);
    }

    protected override void ReadScene(int sceneIndex, NetworkNode node)
    {
        int sceneAddrStart = AddressMap.oo(27) + sceneIndex * AddressMap.oo(17);
        // The read length equals the scene stride, so one reply carries the whole scene record.
        ReadMemoryBank((ushort)AddressMap.oo(26), (byte)sceneAddrStart, (byte)AddressMap.oo(17), OnSceneReceived, node);
    }

    private void OnSceneReceived(CommunicationMessage message)
    {
        int receivedCount = ReceivedSceneCount;
        // The received count is incremented before it is compared below, so the reply that brings
        // it to the expected count triggers the report.
        ReceivedSceneCount = receivedCount + AddressMap.oo(0);

        // Recovers the scene number by reversing the address formula, using integer division on
        // the reply's start address.
        int sceneNumber = (message.Addr - AddressMap.oo(27)) / AddressMap.oo(17);
        int dim_level = message.Data[AddressMap.oo(1)];
        int fade = message.Data[AddressMap.oo(0)];
        int minutes = message.Data[AddressMap.oo(2)];
        // Hours combine a shifted high byte with a second byte from the same reply.
        int hours = (message.Data[AddressMap.oo(7)] << AddressMap.oo(14)) + message.Data[AddressMap.oo(3)];

        Scenes.Add(new DynadimScriptScene(hours, minutes, dim_level, fade, sceneNumber));

        if (ReceivedSceneCount == ExpectedSceneCount)
        {
            ds(Scenes, AllFlagsValid);
        }
    }

    #endregion

    #region FeatureFlags

    protected override void ReadFeatureFlags(NetworkNode node)
    {
        ushort memoryBankId = (ushort)AddressMap.oo(26);
        // The first read covers the midnight-line address and is handled by UpdateFlagFromData.
        // The second reads the single flags byte.
        ReadMemoryBank(memoryBankId, (byte)AddressMap.oo(17), (byte)AddressMap.oo(2), UpdateFlagFromData, node);
        ReadMemoryBank(memoryBankId, (byte)AddressMap.oo(15), (byte)AddressMap.oo(0), OnFeatureFlagsReceived, node);
    }

    private void OnFeatureFlagsReceived(CommunicationMessage message)
    {
        // flagValue is 1 when the first masked bit is set. Otherwise it comes from comparing the
        // second masked bit with a mapped value.
        bool flagSet = Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(0));
        bool secondFlagMatches = (Convert.ToBoolean(message.Data[AddressMap.oo(1)] & AddressMap.oo(2)) ? 1 : 0) == AddressMap.oo(1);

        int flagValue = flagSet ? AddressMap.oo(1) : ((secondFlagMatches ? 1 : 0) == AddressMap.oo(1) ? 1 : 0);
        // AND-accumulating means AllFlagsValid stays true only while every flags reply yields a
        // nonzero flagValue.
        AllFlagsValid = ((AllFlagsValid ? 1 : 0) & flagValue) != 0;
    }

    #endregion
}
