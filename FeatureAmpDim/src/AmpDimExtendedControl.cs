/*
 * Variant of the amp-dim control that writes the voltage range and enabled flag directly into the
 * VoltageLevels memory bank instead of sending command entries, and reads the enabled flag from
 * that same bank. Validation, queueing, table handling and range reading are inherited unchanged.
 */
using System;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using FeatureGenerics;

internal class AmpDimExtendedControl : AmpDimControl
{
    internal AmpDimExtendedControl(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteRangeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int startAddress = startlevel * (int)AddressIncrement.Level;

        int stopAddress = stopLevel * (int)AddressIncrement.Level;

        // Every write sequence is bracketed by an unlock and a lock of the bank. Each value is
        // cast to ushort and written as two big-endian bytes at its own bank offset.
        UnlockMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, node);
        WriteMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)MemoryBankOffsets.StartVoltage, Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
        WriteMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)MemoryBankOffsets.StopVoltage, Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
        WriteMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, 8, Conversion.ToBigEndianByteArray((ushort)startAddress), node);
        WriteMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)MemoryBankOffsets.StopAddress, Conversion.ToBigEndianByteArray((ushort)stopAddress), node);
        LockMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, node);
        // The flag becomes one byte through Conversion.ToByte and goes to the Enabled offset that
        // ReadEnabledBank reads back.
        WriteMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)MemoryBankOffsets.Enabled, new byte[] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, node);
    }

    protected override void ReadEnabledBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBankOffsets.VoltageLevels, (byte)MemoryBankOffsets.Enabled, 1, ParseEnabledMessage, node);
    }

    protected override void ParseEnabledMessage(CommunicationMessage message)
    {
        // Any nonzero byte counts as enabled, unlike the base class, which tests only one bit.
        bool enabled = Convert.ToBoolean(message.Data[0]);

        AddEnabledRow(enabled);
    }
}
