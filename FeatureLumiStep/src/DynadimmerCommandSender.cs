/*
 * Maps dimming-schedule operations onto reads and writes at offsets of one memory bank on a
 * network node. Writes go straight to fixed offsets. Reads pass callbacks that decode each reply
 * into the shared fields IsEnabled, Scenes, RecordIndex and RecordCount. A scene read starts with
 * the scene count. Its callback queues the operating-parameter reads and one read per scene, and
 * each scene reply is added to Scenes until RecordIndex reaches RecordCount.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

class DynadimmerCommandSender : DimmerScheduleController
{
    internal DynadimmerCommandSender(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteScriptEnabled(bool enabled, NetworkNode node)
    {
        // The flag write is enclosed by an unlock and a lock of the same bank. The flag byte is 1
        // for true and 0 for false.
        UnlockMemoryBank( 0x48c0, node);

        this.WriteMemoryBank(0x48c0, 0x03, new byte[] { Convert.ToByte(enabled) }, node);

        LockMemoryBank( 0x48c0, node);
    }

    protected override void ReadScriptStatus(NetworkNode node)
    {
        this.ReadMemoryBank(0x48c0, 0x03, 0x01, itemData_LumiStepEnabled_Received, node);
    }

    protected override void WriteMidnightLine(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
    {
        this.WriteMemoryBank(0x48c0, 0x11, Conversion.ToBigEndianByteArray((ushort)midnightLine), node);

        // Bit 0 is set for time reference, and bit 1 is set when override is disabled. For
        // example, timeReference true with overrideEnabled false gives 1|2 = 3.
        byte operationMode = (byte)((timeReference ? 1 : 0) | (overrideEnabled ? 0 : 2));

        this.WriteMemoryBank(0x48c0, 0x0f, new byte[] { operationMode }, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkNode node)
    {
        // Only the low 8 bits of the count are stored.
        this.WriteMemoryBank(0x48c0, 0x0e, new byte[] { (byte)scenesCount }, node);
    }

    protected override void WriteSceneData(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
    {
        // Each scene takes a 0x11-byte record starting at 0x1B, so scene 2 starts at 0x1B + 0x22 =
        // 0x3D. The byte casts below wrap any offset above 0xFF.
        UInt16 sceneMemoryAddress = (UInt16)(0x1B + (sceneNumber* 0x11));
        
        // Hour goes to +0, minute to +1, dim level to +2 and fade to two bytes at +7. Step 4
        // writes nothing.
        for (byte addressSpaceOffset = 0; addressSpaceOffset < 5; addressSpaceOffset++)
        {
            switch (addressSpaceOffset)
            {
                case 0:
                    this.WriteMemoryBank(0x48c0, (byte)sceneMemoryAddress, new byte[] { (byte)scene.Hour }, node);
                    break;
                case 1:
                    this.WriteMemoryBank(0x48c0, (byte)(sceneMemoryAddress + 0x01), new byte[] { (byte)scene.Minute }, node);
                    break;
                case 2:
                    this.WriteMemoryBank(0x48c0, (byte)(sceneMemoryAddress + 0x02), new byte[] { (byte)scene.DimLevel }, node);
                    break;
                case 3:
                    this.WriteMemoryBank(0x48c0, (byte)(sceneMemoryAddress + 0x07), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
                    break;
                case 4:
                    break;
            }
        }
    }

    protected override void GetLumiStepSceneNamesCountExecute(NetworkNode node)
    {
        // The node is captured in the lambda so that the callback can queue follow-up reads for
        // the same node.
        this.ReadMemoryBank(0x48c0, 0x0e, 0x01, message => itemData_ScenesCountData_Received(message, node), node);
    }

    protected override void GetLumiStepOperatingParametersExecute(NetworkNode node)
    {
        this.ReadMemoryBank(0x48c0, 0x11, 0x02, ApplyEnabledBits, node);
        this.ReadMemoryBank(0x48c0, 0x0f, 0x01, itemData_LumiStepMode_Received, node);
    }

    protected override void ReadSceneEntry(int sceneIndex, NetworkNode node)
    {
        var sceneAddress = 0x1B + (sceneIndex * 0x11);
        this.ReadMemoryBank(0x48c0, (byte)sceneAddress, 0x11, itemData_LumiStepScene_Received, node);
    }
    
    void itemData_LumiStepEnabled_Received(CommLayerInterface.CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled.
        br(message.Data[0x00] > 0x00);
    }

    void itemData_LumiStepMode_Received(CommLayerInterface.CommunicationMessage message)
    {
        bool timeReference = Convert.ToBoolean(message.Data[0x00] & 0x01 );
        bool overrideEnabled = Convert.ToBoolean(message.Data[0x00] & 0x02) == false;

        // This step can only keep IsEnabled or clear it. It stays true only when bit 0 is clear
        // and bit 1 is set, so mode 2 keeps it and mode 0 clears it.
        IsEnabled = IsEnabled && (timeReference ? false : !overrideEnabled);
    }

    void itemData_LumiStepScene_Received(CommunicationMessage message)
    {
        // The count of replies is compared with RecordCount to detect the last scene.
        RecordIndex = RecordIndex + 1;

        // For example, Addr 0x3D gives (0x3D - 0x1B) / 0x11 = 2.
        int sceneIndex = (message.Addr - 0x1B) / 0x11;

        int hour = message.Data[0x00];
        int minute = message.Data[0x01];
        int dimLevel = message.Data[0x02];
        // Fade is rebuilt from offset 0x03 plus offset 0x07 shifted left 14.
        int fadeTime = (message.Data[0x07] << 14) + message.Data[0x03];

        Scenes.Add(new DynadimScriptScene(fadeTime, dimLevel, hour, minute, sceneIndex));

        if (RecordIndex == RecordCount)
        {
            br(Scenes, IsEnabled);
        }
    }

    void itemData_ScenesCountData_Received(CommunicationMessage message, NetworkNode node)
    {
        RecordCount = (int)message.Data[0x00];

        // A count above 2 returns here, so no reads are queued.
        if (RecordCount > 2)
        {
            return;
        }

        List<Action> requestActionsQueueList = new List<Action>();

        int sceneIndex;

        // The operating-parameter reads are placed ahead of all scene reads in the list.
        requestActionsQueueList.Add(() => this.GetLumiStepOperatingParametersExecute(node));

        for (sceneIndex = 0x00; sceneIndex < RecordCount; sceneIndex++)
        {
            // sceneIndex is declared outside the loop, so without this copy every lambda would see
            // its final value.
            var iterateSceneIndex = sceneIndex;

            requestActionsQueueList.Add(()  => this.ReadSceneEntry(iterateSceneIndex, node));
        }

        base.QueueActionsToExistingSubQueue(requestActionsQueueList, FeatureSet.LumiStep.Scenes, CommLayerInterface.ReadWriteStatus.Read, node);
    }
}
