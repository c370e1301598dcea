/*
 * Stores line-switch settings directly in a device memory bank, replacing the base class's write
 * and read paths. Each write override unlocks the bank selected by ConstantTable.oi(9), writes its
 * values at fixed offsets, then locks it again. Reads request single bytes and route each reply to
 * a handler. The base class's queued actions, such as the one QueueFadeWrite enqueues, reach these
 * overrides through virtual dispatch.
 */
using System;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using FeatureGenerics;

internal class ConfiguredFadeLightDevice : FadeLightDevice
{
    #region Constructor

    internal ConfiguredFadeLightDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    #endregion

    #region Overrides

    protected override void WriteLevels2(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        // Every write path unlocks first and locks last, so the bank is left locked once the
        // values are written.
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        // Levels are narrowed to ushort and sent high byte first. For example, 300 becomes 0x01,
        // 0x2C, and values above 65535 lose their upper bits.
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(7), new byte[] { (byte)polarity }, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void WriteFadeCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        // Each fade time is narrowed to one byte and the delay to two bytes big-endian. These are
        // the same widths that ReadFadeValues requests at these offsets.
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), new byte[] { (byte)fadeOnTime }, node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), new byte[] { (byte)fadeOffTime }, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void WriteLineState(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void ReadLineState(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), 1, OnLineStateReceived, node);
    }

    protected override void ReadLevels(NetworkNode node)
    {
        // Reads one byte from a different bank than the one the writes use.
        ReadMemoryBank((ushort)ConstantTable.oi(26), (byte)ConstantTable.oi(1), 1, HandleLevelReadResponse, node);
    }

    protected override void OnLineStateReceived(CommunicationMessage message)
    {
        // Any nonzero first byte counts as enabled.
        AddLineStateRow(Convert.ToBoolean(message.Data[0]));
    }

    protected void HandleLevelReadResponse(CommunicationMessage message)
    {
        ee((int)message.Data[0]);
    }

    #endregion
}
