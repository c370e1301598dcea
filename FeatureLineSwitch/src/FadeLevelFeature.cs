/*
 * Writes the same settings as its base classes, but straight into memory bank 9, with each group
 * of writes between UnlockMemoryBank and LockMemoryBank. The enabled state is read from bank 9
 * address 25 as a plain byte. Active levels are read from bank 26 address 4.
 */
using System;
using FeatureGenerics;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FadeLevelFeature : FadeFeature
{
    internal FadeLevelFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        this.UnlockMemoryBank(9, node);
        
        // Levels are written as big-endian ushorts: active at 4..5 and inactive at 8..9. Polarity
        // is one byte at 7.
        this.WriteMemoryBank(9, 4, ((ushort)activeLevel).ToBigEndianByteArray(), node);
        this.WriteMemoryBank(9, 8, ((ushort)inactiveLevel).ToBigEndianByteArray(), node);
        this.WriteMemoryBank(9, 7, new byte[] { (byte)polarity }, node);

        this.LockMemoryBank(9, node);
    }

    protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        this.UnlockMemoryBank(9, node);
        
        this.WriteMemoryBank(9, 22, new byte[] { (byte)fadeOnTime }, node);
        // Unlike the 7-bit split in the base class, the delay is stored as a big-endian ushort:
        // 1800 = 0x0708 gives bytes 0x07, 0x08.
        this.WriteMemoryBank(9, 23, ((ushort)switchOffDelayTime).ToBigEndianByteArray(), node);
        this.WriteMemoryBank(9, 24, new byte[] { (byte)fadeOffTime }, node);
        
        this.LockMemoryBank(9, node);
    }

    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        this.UnlockMemoryBank(9, node);

        this.WriteMemoryBank(9, 25, new byte[] { enabled.ToByte() }, node);

        this.LockMemoryBank(9, node);
    }

    protected override void ReadLineSwitch(NetworkNode node)
    {
        this.ReadMemoryBank(9, 25, 1, this.OnEnabledReceived, node);
    }

    protected override void ReadActiveLevels(NetworkNode node)
    {
        this.ReadMemoryBank(26, 4, 1, this.OnLevelsReceived, node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // Convert.ToBoolean treats any nonzero byte as true, whereas the base handler tests only
        // bit 0x02.
        this.AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void OnLevelsReceived(CommunicationMessage message)
    {
        // Only the first byte of the reply reaches ParseLevels.
        this.ParseLevels(message.Data[0]);
    }
}
