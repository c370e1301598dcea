/*
 * Reads and writes dimming-scene settings on a network node through the base class's memory-bank
 * read and write calls, taking every bank, address, length and byte index from ConstantTable.
 * Reading starts at ReadScenes, which fetches the scene count. scenesCountReceived then queues a
 * general-state read plus one ReadSceneAt per expected scene. Each sceneReceived reply advances
 * CurrentSceneIndex and appends to Scenes. When the index equals ExpectedSceneCount, the scenes go
 * to scenesReceived together with AllChecksPassed, which generalStateReceived builds from status
 * bits.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

internal class DynadimmerController : DynadimScenesFeature
{
    internal DynadimmerController(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// The bank is unlocked before the enable flag is written and locked again afterwards, so the
    /// write is bracketed by the unlock and lock calls.
    /// </summary>
    protected override void WriteEnableState(bool enabled, NetworkLayout.NetworkNode node)
    {
        int bank = ConstantTable.Get(26);
        int addr = ConstantTable.Get(3);

        this.UnlockMemoryBank((ushort)bank, node);

        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = Convert.ToByte(enabled);
        this.WriteMemoryBank((ushort)bank, (byte)addr, data, node);

        this.LockMemoryBank((ushort)bank, node);
    }

    protected override void LoadSceneConfig(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.Get(26), (byte)ConstantTable.Get(3), (byte)ConstantTable.Get(0), generalStateReceived2, node);
    }

    protected override void WriteMidnightSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkLayout.NetworkNode node)
    {
        int bank = ConstantTable.Get(26);
        int addr = ConstantTable.Get(17);
        byte[] bytes = Conversion.ToBigEndianByteArray((ushort)midnightLine);

        NetworkLayout.NetworkNode n = node;

        this.WriteMemoryBank((ushort)bank, (byte)addr, bytes, n);

        // Both flags are folded into one status byte by adding a table term chosen by each flag,
        // and that byte is written at a separate address from the midnight line.
        int value = (timeReference ? ConstantTable.Get(0) : ConstantTable.Get(1)) + (overrideEnabled ? ConstantTable.Get(1) : ConstantTable.Get(2));
        addr = ConstantTable.Get(15);
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)] = (byte)(value);
        this.WriteMemoryBank((ushort)bank, (byte)addr, data, node);
    }

    protected override void WriteSceneCount(int scenesCount, NetworkLayout.NetworkNode node)
    {
        int bank  = ConstantTable.Get(26);
        int addr  = ConstantTable.Get(14);
        byte[] data = new byte[ConstantTable.Get(0)];
        data[ConstantTable.Get(1)]   = (byte)scenesCount;
        this.WriteMemoryBank((ushort)bank, (byte)addr, data, node);
    }

    protected override void WriteSceneEntry(
        FeatureDynadimmer.DynadimScriptScene scene, 
        int sceneNumber, 
        NetworkLayout.NetworkNode node)
    {
        int bank = ConstantTable.Get(26);
        // The scene slot address is a base plus sceneNumber times a stride. ReadSceneAt uses the
        // same formula and sceneReceived inverts it, so all three must change together.
        int addr = ConstantTable.Get(27) + (sceneNumber * ConstantTable.Get(17));
        this.WriteMemoryBank((ushort)bank, (byte)addr, new byte[1] { (byte)scene.Hour }, node);
        this.WriteMemoryBank((ushort)bank, (byte)(addr + ConstantTable.Get(0)), new byte[1] { (byte)scene.Minute }, node);
        this.WriteMemoryBank((ushort)bank, (byte)(addr + ConstantTable.Get(2)), new byte[1] { (byte)scene.DimLevel }, node);
        // The fade is written as a big-endian ushort; sceneReceived rebuilds it by shifting one
        // byte and adding the other.
        this.WriteMemoryBank((ushort)bank, (byte)(addr + ConstantTable.Get(7)), Conversion.ToBigEndianByteArray((ushort)scene.Fade), node);
    }

    protected override void ReadScenes(NetworkLayout.NetworkNode node)
    {
        int bank = ConstantTable.Get(26);
        int addr = ConstantTable.Get(14);
        // The lambda captures node so that the count reply can queue the follow-up reads for the
        // same node.
        this.ReadMemoryBank((ushort)bank, (byte)addr, (byte)ConstantTable.Get(0), message => scenesCountReceived(message, node), node);
    }

    protected override void ReadGeneralState(NetworkLayout.NetworkNode node)
    {
        int bank = ConstantTable.Get(26);
        // Two reads go to the same bank: the first reply feeds UpdateFeatureEnabled and the second
        // feeds generalStateReceived.
        this.ReadMemoryBank((ushort)bank, (byte)ConstantTable.Get(17), (byte)ConstantTable.Get(2), UpdateFeatureEnabled, node);
        this.ReadMemoryBank((ushort)bank, (byte)ConstantTable.Get(15), (byte)ConstantTable.Get(0), generalStateReceived, node);
    }

    protected override void ReadSceneAt(int sceneIndex, NetworkLayout.NetworkNode node)
    {
        int addr = ConstantTable.Get(27) + (sceneIndex * ConstantTable.Get(17));
        this.ReadMemoryBank((ushort)ConstantTable.Get(26), (byte)addr, (byte)ConstantTable.Get(17), sceneReceived, node);
    }

    private void generalStateReceived2(CommunicationMessage message)
    {
        // The lamp state is reported as true when the status byte exceeds a table value.
        lampStateReceived((message.Data[ConstantTable.Get(1)] > ConstantTable.Get(1)));
    }

    private void generalStateReceived(CommunicationMessage message)
    {
        bool OnOffChanged = Convert.ToBoolean(message.Data[ConstantTable.Get(1)] & ConstantTable.Get(0));
        bool LampStateChanged = ((Convert.ToBoolean(message.Data[ConstantTable.Get(1)] & ConstantTable.Get(2))) ? 1 : 0) == ConstantTable.Get(1);

        // OnOffChanged decides check first; only when it is false does the LampStateChanged
        // comparison decide.
        int check = OnOffChanged ? ConstantTable.Get(1) : (((LampStateChanged ? 1 : 0) == ConstantTable.Get(1)) ? 1 : 0);
        // AND-ing into AllChecksPassed means that once it is false, every later reply leaves it
        // false.
        this.AllChecksPassed = ((this.AllChecksPassed ? 1 : 0) & check) != 0;
    }

    private void sceneReceived(CommunicationMessage message)
    {
        int currentIndex = this.CurrentSceneIndex;
        // The counter is bumped before the completion test below, so the reply that reaches
        // ExpectedSceneCount is the one that triggers scenesReceived.
        this.CurrentSceneIndex = currentIndex + ConstantTable.Get(0);

        // The scene number comes from the reply's address, not from the order in which replies
        // arrive.
        int scene = (message.Addr - ConstantTable.Get(27)) / ConstantTable.Get(17);
        int hour = message.Data[ConstantTable.Get(1)];
        int minute = message.Data[ConstantTable.Get(0)];
        int dimLevel = message.Data[ConstantTable.Get(2)];
        int fade = (message.Data[ConstantTable.Get(7)] << ConstantTable.Get(14)) + message.Data[ConstantTable.Get(3)];

        this.Scenes.Add(new FeatureDynadimmer.DynadimScriptScene(
            fade, 
            dimLevel, 
            hour, 
            minute,
            scene));

        // The test is for equality, so if fewer replies arrive than expected, scenesReceived is
        // not called from here.
        if (this.CurrentSceneIndex == this.ExpectedSceneCount)
        {
            scenesReceived(this.Scenes, this.AllChecksPassed);
        }
    }

    private void scenesCountReceived(CommunicationMessage message, NetworkLayout.NetworkNode node)
    {
        List<Action> actions;
        int sceneIndex;

        this.ExpectedSceneCount = (int)message.Data[ConstantTable.Get(1)];
        // A count above the table limit returns without queuing any reads, so this request ends
        // without scenesReceived.
        if (this.ExpectedSceneCount > ConstantTable.Get(2))
        {
            return;
        }

        actions = new List<Action>();
        actions.Add(() => ReadGeneralState(node));

        sceneIndex = ConstantTable.Get(1);
        while (sceneIndex < this.ExpectedSceneCount)
        {
            //
            // Hold scene index
            //
            var message1 = sceneIndex;

            actions.Add(() => ReadSceneAt(message1, node));
            sceneIndex += ConstantTable.Get(0);
        }

        // The general-state read and the per-scene reads are appended to the existing Scenes
        // sub-queue under the SubSettingsReached status for this node.
        QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.LumiStep.Scenes, ReadWriteStatus.SubSettingsReached, node);
    }
}
