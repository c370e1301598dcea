/*
 * Settings are written field by field into the memory bank given by ConstantTable.Get(9), with
 * each write method unlocking that bank first and locking it again at the end. This replaces the
 * base class's single command entry for fade values. Reads of the enabled state use that bank,
 * while the level read uses bank ConstantTable.Get(26). Read responses come back through callbacks
 * that add rows through the base helpers.
 */
using System;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class LineSwitchConfig : FadeValueLineSwitch
{
    internal LineSwitchConfig(ICommunicationManager commManager) : base(commManager) { }

    /// <inheritdoc/>
    protected override void ApplyLevelSettings(int activeLevel,
                                               int inactiveLevel,
                                               int polarity,
                                               NetworkLayout.NetworkNode node)
    {
        // The lock at the end of this method is reached only if none of the writes between it and
        // this unlock throws.
        UnlockMemoryBank((ushort)ConstantTable.Get(9), node);

        // The cast to ushort keeps only the low 16 bits, so 70000 would be sent as 4464.
        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(1),
                        Conversion.ToBigEndianByteArray((ushort)activeLevel),
                        node);

        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(8),
                        Conversion.ToBigEndianByteArray((ushort)inactiveLevel),
                        node);

        // The cast to byte keeps only the low 8 bits, so a polarity of 257 would be sent as 1.
        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(7),
                        new byte[] { (byte)polarity },
                        node);

        LockMemoryBank((ushort)ConstantTable.Get(9), node);
    }

    /// <inheritdoc/>
    protected override void WriteFadeValuesCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.Get(9), node);

        // These three addresses match the ones ReadFadeValuesInternal reads, so a later refresh
        // reads back these values. SaveFadeValues has already range-checked them before queueing
        // this call.
        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(22),
                        new byte[] { (byte)fadeOnTime },
                        node);

        // The delay is written as two bytes, matching the two-byte read that rebuilds it from
        // Data[0] shifted and Data[1].
        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(23),
                        Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime),
                        node);

        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(24),
                        new byte[] { (byte)fadeOffTime },
                        node);

        LockMemoryBank((ushort)ConstantTable.Get(9), node);
    }

    /// <inheritdoc/>
    protected override void WriteEnabledCommand(bool enabled, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.Get(9), node);

        // This is the same address that ReadEnabledState reads.
        WriteMemoryBank((ushort)ConstantTable.Get(9),
                        (byte)ConstantTable.Get(25),
                        new byte[] { Conversion.ToByte(enabled) },
                        node);

        LockMemoryBank((ushort)ConstantTable.Get(9), node);
    }

    /// <inheritdoc/>
    protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)ConstantTable.Get(9),
                           (byte)ConstantTable.Get(25),
                           1,
                           HandleReadResponse,
                           node);
    }

    /// <inheritdoc/>
    protected override void RequestLevelSettings(NetworkLayout.NetworkNode node)
    {
        // Only one byte is requested, so OnLevelReceived sees a single data byte.
        _ = ReadMemoryBank((ushort)ConstantTable.Get(26),
                           (byte)ConstantTable.Get(1),
                           1,
                           OnLevelReceived,
                           node);
    }

    /// <inheritdoc/>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // A byte of zero gives false, and any other value gives true, so 2 reads as enabled.
        AddEnabledRow(Convert.ToBoolean(message.Data[0]));
    }

    /// <summary>
    /// Passes the level held in a read response on to the base handling
    /// </summary>
    protected void OnLevelReceived(CommunicationMessage message)
    {
        AddLevelRow(message.Data[0]);
    }
}
