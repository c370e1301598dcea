/*
 * Overrides the base line switch writes and reads so that each setting goes straight to its own
 * memory-bank field instead of through a command entry. Every write unlocks the bank, writes one
 * field per value at its own offset, then locks the bank again. Reads fetch one field and pass the
 * reply to a handler that uses a single data byte. Bank numbers, offsets, lengths and byte
 * positions all come from ConstantTable.oi.
 */
using System;

using CommLayer;

using NetworkLayout;
using Utility;
using CommLayerInterface;

internal class ExtendedLineSwitchFeature : LineSwitchFeature2
{
    internal ExtendedLineSwitchFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// The unlock comes before the field writes and the lock after them, so every field is written
    /// while the bank is unlocked.
    /// </summary>
    protected override void WriteLevelConfig(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        // Both levels are cast to ushort and sent big-endian, so an input of 65536 wraps to 0.
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Utility.Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(8), Utility.Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);

        // The polarity is cast to byte, which keeps only its low 8 bits, and placed at index oi(2)
        // of a zeroed buffer of length oi(0).
        Byte[] polarityBytes = new byte[ConstantTable.oi(0)];
        polarityBytes[ConstantTable.oi(2)] = (byte)polarity;
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(7), polarityBytes, node);

        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void WriteFadeValuesCommand(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        Byte[] fadeOnTimeBytes = new byte[ConstantTable.oi(0)];
        fadeOnTimeBytes[ConstantTable.oi(2)] = (byte)fadeOnTime;
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), fadeOnTimeBytes, node);

        // The switch-off delay is written as a two-byte big-endian value, while each fade time is
        // cast to a single byte.
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), Utility.Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);

        Byte[] fadeOffTimeBytes = new byte[ConstantTable.oi(0)];
        fadeOffTimeBytes[ConstantTable.oi(2)] = (byte)fadeOffTime;
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), fadeOffTimeBytes, node);

        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        Byte[] enabledBytes = new byte[ConstantTable.oi(0)];
        // The flag is converted to a byte and written to the same offset oi(25) that
        // RequestEnabledRead reads back.
        enabledBytes[ConstantTable.oi(2)] = Utility.Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), enabledBytes, node);

        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    protected override void RequestEnabledRead(NetworkNode node)
    {
        // This reads offset oi(25) in bank oi(9), the field WriteEnabledCommand writes, and sends
        // the reply to OnStatusReceived.
        base.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), (byte)ConstantTable.oi(0), OnStatusReceived, node);
    }

    protected override void RequestLevelRead(NetworkNode node)
    {
        // The level is read from bank oi(26), not from bank oi(9) that WriteLevelConfig writes to.
        base.ReadMemoryBank((ushort)ConstantTable.oi(26), (byte)ConstantTable.oi(1), (byte)ConstantTable.oi(0), OnLevelMessageReceived, node);
    }

    protected override void OnStatusReceived(CommLayerInterface.CommunicationMessage message)
    {
        // Only byte oi(2) of the reply is used, and any nonzero value becomes true.
        AddFeatureRow(Convert.ToBoolean(message.Data[ConstantTable.oi(2)]));
    }

    protected void OnLevelMessageReceived(CommLayerInterface.CommunicationMessage message)
    {
        // Byte oi(2) of the reply is widened to int and passed to ee.
        ee((int)message.Data[ConstantTable.oi(2)]);
    }
}
