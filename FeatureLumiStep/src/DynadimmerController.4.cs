/*
 * Maps dynadimmer settings onto memory bank 0x1A of a network node and reads them back. Reads are
 * asynchronous: each ReadMemoryBank call names a handler for its reply. A scene-count reply queues
 * a header read and then one read per scene. Each scene reply is appended to Scenes, and once
 * SceneCount replies have arrived the list is passed on with AllEnabled, which the header-flags
 * handler narrows.
 */
using FeatureDynadimmer;
using System;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using NetworkLayout;

internal class DynadimmerController : DynadimScenesFeature
{
    internal DynadimmerController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    protected override void SetDimmerEnabled(bool enabled, NetworkNode node)
    {
        // The write to offset 0x03 sits between unlocking and relocking bank 0x1A.
        UnlockMemoryBank(0x1A, node);
        WriteMemoryBank(0x1A, 0x03, new Byte[] { Convert.ToByte(enabled) }, node);
        LockMemoryBank(0x1A, node);
    }
    protected override void ReadDimmerConfig(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x03, 0x01, ParseEnabled, node);
    }
    protected override void WriteMidnightSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        WriteMemoryBank(0x1A, 0x11, Conversion.ToBigEndianByteArray((UInt16)midnightLine), node);
        // Bit 0 holds the time reference and bit 1 is set when override is disabled; for example,
        // time reference on and override off gives 1 + 2 = 3.
        byte v = timeReference ? (byte)1 : (byte)0;
        v += overrideEnabled ? (byte)0 : (byte)2;
        WriteMemoryBank(0x1A, 0x0F, new Byte[] { v }, node);
    }
    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        WriteMemoryBank(0x1A, 0x0E, new Byte[] { (Byte)scenesCount }, node);
    }
    protected override void WriteSceneEntry(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene takes 0x11 bytes starting at 0x1B, so scene 2 starts at 0x3D. The byte casts
        // keep only the low 8 bits, which fit the offset only for scene numbers 0 to 13.
        UInt16 address = (UInt16)(0x1B + sceneNumber * 0x11);
        WriteMemoryBank(0x1A, (byte)address, new Byte[] { (Byte)scene.Hour }, node);
        WriteMemoryBank(0x1A, (byte)(address + 0x01), new Byte[] { (Byte)scene.Minute }, node);
        WriteMemoryBank(0x1A, (byte)(address + 0x02), new Byte[] { (Byte)scene.DimLevel }, node);
        WriteMemoryBank(0x1A, (byte)(address + 0x07), Conversion.ToBigEndianByteArray((UInt16)scene.Fade), node);
    }
    protected override void ReadScenesCount(NetworkNode node)
    {
        // The delegate captures node so the count handler can queue further reads for the same
        // node.
        ReadMemoryBank(0x1A, 0x0E, 0x01, delegate (CommunicationMessage message)
        {
            ParseScenesCount(message, node);
        }, node);
    }
    protected override void ReadHeaders(NetworkNode node)
    {
        ReadMemoryBank(0x1A, 0x11, 0x02, ApplyStatusReply, node);
        ReadMemoryBank(0x1A, 0x0F, 0x01, ParseHeaderFlags, node);
    }
    protected override void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        var address = (0x1B + sceneIndex * 0x11);
        ReadMemoryBank(0x1A, (byte)address, 0x11, ParseScene, node);
    }
    private void ParseEnabled(CommunicationMessage message)
    {
        ds(message.Data[0] > 0);
    }
    private void ParseHeaderFlags(CommunicationMessage message)
    {
        bool timeReference = Convert.ToBoolean(message.Data[0] & 0x01);
        // True when bit 1 is clear, matching the encoding in WriteMidnightSettings.
        bool overrideEnabled = (Convert.ToBoolean(message.Data[0] & 0x02) ? 1 : 0) == 0x00;
        AllEnabled = AllEnabled && !timeReference && !overrideEnabled;
    }
    private void ParseScene(CommunicationMessage message)
    {
        int sceneIndex = SceneIndex;
        SceneIndex = sceneIndex + 1;
        // The scene number comes from the reply address: 0x2C gives (0x2C - 0x1B) / 0x11 = 1.
        int sceneNumber = (message.Addr - 0x1B) / 0x11;
        int hour = message.Data[0];
        int minute = message.Data[1];
        int dimLevel = message.Data[2];
        int fade = (message.Data[7] << 14) + message.Data[3];
        Scenes.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));
        if (SceneIndex != SceneCount) return;
        ds(Scenes, AllEnabled);
    }
    private void ParseScenesCount(CommunicationMessage message, NetworkNode node)
    {
        SceneCount = (int)message.Data[0];
        if (SceneCount > 2) return;
        var scenesCA = new List<Action>();
        scenesCA.Add(() =>
        {
            ReadHeaders(node);
        });
        for (int i = 0; i < SceneCount; i++)
        {
            // Copying i gives each closure its own index, because the loop variable is shared
            // across iterations.
            int sceneIndex = i;
            scenesCA.Add(() =>
            {
                ReadSceneEntry(sceneIndex, node);
            });
        }
        QueueActionsToExistingSubQueue(scenesCA, FeatureSet.LumiStep.Scenes, ReadWriteStatus.Read, node);
    }
}
