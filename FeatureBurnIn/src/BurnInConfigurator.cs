/*
 * Maps a network node's burn-in settings onto reads of memory bank 9 and onto command writes. Each
 * readback request calls ReadMemoryBank with a callback that parses the reply's Data bytes and
 * passes the value to a base-class setter. Each write packs its value into a byte array and sends
 * it with WriteCommandEntry(11, 12, …).
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

internal class BurnInConfigurator : MemoryBankCommand
{
    public BurnInConfigurator(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Bank 9 is the bank that every readback request in this class reads.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (ushort)9 };
    }
    protected override void RequestEnabledReadback(NetworkNode node)
    {
        ReadMemoryBank((ushort)9, (byte)5, (byte)1, GetBurnInEnabled, node);
    }
    protected override void RequestLevelReadback(NetworkNode node)
    {
        ReadMemoryBank((ushort)9, (byte)2, (byte)1, GetBurnInLevel, node);
    }
    protected override void RequestTimeReadback(NetworkNode node)
    {
        ReadMemoryBank((ushort)9, (byte)10, (byte)3, GetBurnInTime, node);
    }

    protected override void RequestEnabledState(NetworkNode node)
    {
        _get_IsBurnInEnabled();
    }

    protected override void RequestLevelState(NetworkNode node)
    {
        _get_IsBurnInValid();
    }

    /// <summary>
    /// Splits the time into burnInTime / 60 and the remainder, so 125 gives bytes 2 and 5, and
    /// GetBurnInTime turns them back into 125. Convert.ToByte throws OverflowException for values
    /// of 15360 or more, and for negative values.
    /// </summary>
    protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
    {
        byte[] data = new byte[(ushort)4];
        data[(ushort)0] = Convert.ToByte(burnInTime / 60);
        data[(ushort)1] = Convert.ToByte(burnInTime % 60);
        data[(ushort)3] = (byte)0;
        WriteCommandEntry((ushort)11, (byte)12, data, node, true);
    }

    protected override void WriteFeatureEnabled(bool featureEnabled, NetworkNode node)
    {
        byte[] data = new byte[1]{featureEnabled ? (byte)3 : (byte)4};
        WriteCommandEntry((ushort)11, (byte)12, data, node, true);
    }

    /// <summary>
    /// Convert.ToByte throws OverflowException if the level is outside 0 to 255.
    /// </summary>
    protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
    {
        byte[] data = new byte[(ushort)3];
        data[(ushort)0] = Convert.ToByte(burnInLevel);
        data[(ushort)1] = (byte)5;
        WriteCommandEntry((ushort)11, (byte)12, data, node, true);
    }

    protected override void WriteChannelOneState(bool value, NetworkNode node)
    {
        byte[] data = new byte[(ushort)1];
        data[(ushort)0] = (byte)2;
        WriteCommandEntry((ushort)11, (byte)12, data, node, true);
    }

    protected override void WriteCombinedState(bool value, NetworkNode node)
    {
        byte[] data = new byte[(ushort)1];
        data[(ushort)0] = (byte)1;
        WriteCommandEntry((ushort)11, (byte)12, data, node, true);
    }

    /// <summary>
    /// Only a first byte equal to 1 counts as enabled, and any other value reads as disabled.
    /// </summary>
    private void GetBurnInEnabled(CommunicationMessage message)
    {
        byte burnInEnabled = message.Data[(ushort)0];
        SetBurnInEnabled(burnInEnabled == 1);  
    }        

    private void GetBurnInLevel(CommunicationMessage message)
    {
        byte burnInLevel = message.Data[(ushort)0];
        SetBurnInLevel(burnInLevel);  
    }        

    /// <summary>
    /// The time readback requests three bytes, but only the first two make up the time: 60 ×
    /// Data[0] + Data[1].
    /// </summary>
    private void GetBurnInTime(CommunicationMessage message)
    {
        int burnInTime = 60 * message.Data[(ushort)0] + message.Data[(ushort)1];
        SetBurnInTime(burnInTime);
    }
    
    /// <summary>
    /// Passes a constant false to SetIsBurnInEnabled, and RequestEnabledState calls it without
    /// reading the node.
    /// </summary>
    private void _get_IsBurnInEnabled()
    {
        SetIsBurnInEnabled((ushort)0 != 0);
    }


    private void _get_IsBurnInValid()
    {
        SetIsBurnInValid((ushort)0 != 0);
    }
}
