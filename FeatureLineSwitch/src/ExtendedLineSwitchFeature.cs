/*
 * Reimplements the line-switch settings as direct memory-bank accesses at fixed offsets, where the
 * base fade write sends one command entry. Each write method unlocks the line-switch bank, writes
 * its fields, then locks the bank again, with every field write placed between the two. Reads pass
 * a callback: OnFeatureRead or HandleLevelResponse receives the reply and turns its first data
 * byte into a row through AddFeatureRow or AddLevelRow.
 */
using System;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class ExtendedLineSwitchFeature : LineSwitchFeature2
{
    internal ExtendedLineSwitchFeature(CommLayer.ICommunicationManager commManager) :
        base(commManager)
    {
    }

    #region Block/Section Feature Base protected methods

    /// <summary>
    /// Writes both levels as big-endian 16-bit values at offsets 4 and 6, and polarity as one byte
    /// at 8; for example, activeLevel 300 is written as 0x01, 0x2C at offsets 4 and 5.
    /// </summary>
    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)BankName.LineSwitch, node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, 4, Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, 6, Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, 8, new byte[] { (byte)polarity }, node);
        this.LockMemoryBank((ushort)BankName.LineSwitch, node);
    }

    /// <summary>
    /// Writes offsets 24, 25-26 and 27 of the bank, instead of sending one
    /// command; the delay takes two bytes at 25 and 26, so fade-off sits at 27
    /// after the delay's two bytes.
    /// </summary>
    protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)BankName.LineSwitch, node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3), new byte[] { (byte)fadeOnTime }, node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3 + (int)Bits.BIT_0), Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
        this.WriteMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_4 + (int)Bits.BIT_3 + (int)Bits.BIT_1 + (int)Bits.BIT_0), new byte[] { (byte)fadeOffTime }, node);
        this.LockMemoryBank((ushort)BankName.LineSwitch, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)BankName.LineSwitch, node);
        // Offset 9 (BIT_3 + BIT_0 = 8 + 1) follows the polarity byte, and ReadEnabledCommand reads
        // this same offset back.
        this.WriteMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_3 + (int)Bits.BIT_0), new byte[] { Conversion.ToByte(enabled) }, node);
        this.LockMemoryBank((ushort)BankName.LineSwitch, node);
    }

    protected override void ReadEnabledCommand(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankName.LineSwitch, (byte)((int)Bits.BIT_3 + (int)Bits.BIT_0), 1, OnFeatureRead, node);
    }

    protected override void ReadLevelSettings(NetworkNode node)
    {
        // Reads one byte from the feature-status bank rather than the line-switch bank, so
        // HandleLevelResponse sees a single-byte level.
        this.ReadMemoryBank((ushort)BankName.FeatureStatus, 4, 1, HandleLevelResponse, node);
    }

    protected override void OnFeatureRead(CommunicationMessage message)
    {
        // Any non-zero first byte counts as enabled.
        AddFeatureRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void HandleLevelResponse(CommunicationMessage message)
    {
        AddLevelRow((int)message.Data[0]);
    }

    #endregion
}
