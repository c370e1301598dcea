using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Feature module that reads and writes the indoor sensor's resistance and beta values as two
/// 16-bit words in the system config memory bank.
/// </summary>
internal class ResistanceFeature : DimmerNodeSecondary
{
    /// <summary>
    /// Holds the beta word from the first read reply until the resistance reply arrives, so one row
    /// carries both values.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Columns are added in the order resistance-then-beta of the callback's Rows.Add call, so
        // the row values line up by position.
        var table = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        table.Columns.Add(Resources.ColumnResistance, typeof(int));
        table.Columns.Add(Resources.ColumnResistanceBeta, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, table);
    }

    /// <summary>
    /// Method used to queue read operation for resistance.
    /// </summary>
    /// <param name="node">Node on which resistance read operation is to be performed.</param>
    internal void RequestResistanceRead(NetworkNode node)
    {
        // Cleared before queueing so the table only ever holds the result of the latest request.
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => ExecuteGetResistance(node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Method used to queue write operation for resistance.
    /// </summary>
    /// <param name="resistance">Resistance value.</param>
    /// <param name="betaValue">Beta value.</param>
    /// <param name="node">Node on which resistance write operation is to be performed.</param>
    /// <exception cref="ArgumentException">
    /// Thrown when resistance or beta value is outside the allowed range.
    /// </exception>
    internal void RequestResistanceWrite(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are stored as unsigned 16-bit words, so anything outside 0 to 65535 is
        // rejected before any bus traffic is queued.
        if (resistance < 0 || resistance > ushort.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.ColumnResistance, Resources.UnitKiloOhm));
        }
        if (betaValue < 0 || betaValue > ushort.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Resources.ColumnResistanceBeta, Resources.UnitKiloOhm));
        }
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => ExecuteSetResistance(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Initiates a read operation for resistance.
    /// </summary>
    /// <param name="node">Node on which resistance read operation is to be performed.</param>
    private void ExecuteGetResistance(NetworkNode node)
    {
        // The beta word is requested before the resistance word; the callback only adds a row on
        // the resistance reply, relying on this order.
        ReadMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.Resistance600Ohm, (byte)ReadLength.OneWord, ResistanceReadCallback, node);
        ReadMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.Resistance100Ohm, (byte)ReadLength.OneWord, ResistanceReadCallback, node);

    }

    /// <summary>
    /// Writes the specified resistance value to the memory bank.
    /// </summary>
    /// <param name="resistance">Resistance value.</param>
    /// <param name="betaValue">Beta value.</param>
    /// <param name="node">Node on which resistance write operation is to be performed.</param>
    private void ExecuteSetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // BitConverter gives little-endian bytes on this platform; reversing makes them
        // big-endian, e.g. 4700 (0x125C) is sent as 0x12, 0x5C, matching how the callback rebuilds
        // it.
        byte[] resistanceInByte = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        byte[] betaValueInByte = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        Array.Reverse(resistanceInByte);
        Array.Reverse(betaValueInByte);
        // Both writes sit between one unlock and one lock, so the bank is relocked only after both
        // words are written.
        UnlockMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, node);
        WriteMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.Resistance600Ohm, betaValueInByte, node);
        WriteMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, FenraraIndoorMtype.Resistance100Ohm, resistanceInByte, node);
        LockMemoryBank((ushort)MemoryBanks.FenraraIndoorSystemConfig, node);
    }

    /// <summary>
    /// Resistance will be updated to table when response message is received.
    /// </summary>
    /// <param name="message">Response message.</param>
    private void ResistanceReadCallback(CommunicationMessage message)
    {
        var address = message.Addr;
        byte[] data = message.Data;

        // save here for setting both properties later
        if (address == FenraraIndoorMtype.Resistance600Ohm)
        {
            // Big-endian decode: bytes 0x12, 0x5C give 0x12 << 8 + 0x5C = 4700.
            _betaValue = (data[0] << 8) + data[1];
        }
        // 600 resistance will be read first but update only after both are read so both are written at same time
        else if (address == FenraraIndoorMtype.Resistance100Ohm)
        {
            // If the beta reply never arrived, the row uses whatever beta value was kept from an
            // earlier read.
            var normalResistance = (data[0] << 8) + data[1];
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(normalResistance, _betaValue);
        }
    }
}
