using System;
using System.Data;
using System.Linq;
using System.Text;
using Utility.FeatureSet;

/// <summary>
/// Handles the resistance and beta calibration values of the fenrara tag. Its constructor registers the
/// Resistance table, so every derived handler carries it too.
/// </summary>
internal class ResistanceFeatureHandler : DimmerCommandSetB
{
    /// <summary>
    /// Holds the beta reading until the resistance response arrives. A row is added only on the
    /// resistance response, so the beta read must be issued first.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeatureHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        var resistanceTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Resistance, resistanceTable);
        // The column order must match the Rows.Add(_betaValue, resistance) call in
        // OnMemoryBankRead. Beta comes first, then resistance.
        resistanceTable.Columns.Add(StringTable.sy(6471), typeof(int));
        resistanceTable.Columns.Add(StringTable.sy(6473), typeof(int));
    }

    /// <summary>
    /// Clears the table and queues the read of the resistance and beta value.
    /// </summary>
    internal void ResetAndReadResistance(NetworkLayout.NetworkNode node)
    {
        // clear the table
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

        // queue the actions on the comm manager
        QueueAction(() => this.ReadResistanceAndBetaValue(node), Utility.FeatureSet.FenraraIndoor.Resistance, (CommLayerInterface.ReadWriteStatus)MemoryAddressMap.tb(3), node);
    }

    /// <summary>
    /// Read the resistance and beta value of the fenrara tag.
    /// </summary>
    private void ReadResistanceAndBetaValue(NetworkLayout.NetworkNode node)
    {
        // read the beta value
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(31), (byte)MemoryAddressMap.tb(3), new Action<CommLayerInterface.CommunicationMessage>(OnMemoryBankRead), node);

        // read the resistance value
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(32), (byte)MemoryAddressMap.tb(3), new Action<CommLayerInterface.CommunicationMessage>(OnMemoryBankRead), node);
    }

    /// <summary>
    /// Write the resistance and beta value to the fenrara tag.
    /// </summary>
    /// <param name="resistance">The resistance value.</param>
    /// <param name="betaValue">The beta value.</param>
    internal void WriteResistanceValues(int resistance, int betaValue, NetworkLayout.NetworkNode node)
    {
        // check the values
        if (resistance < MemoryAddressMap.tb(2))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.sy(6489), StringTable.sy(6498)));

        // Both values share the same bounds. The upper bound must fit in a UInt16, or
        // Convert.ToUInt16 throws OverflowException later, inside the queued write.
        if (resistance > MemoryAddressMap.tb(11))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.sy(6489), StringTable.sy(6498)));

        // The beta check uses the same bounds and message as resistance; only the value name
        // differs.
        if (betaValue < MemoryAddressMap.tb(2))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.sy(6516), StringTable.sy(6498)));

        if (betaValue > MemoryAddressMap.tb(11))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.sy(6516), StringTable.sy(6498)));

        // clear the table
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

        // queue the actions on the comm manager
        QueueAction(() => this.WriteMemoryBanksAndLock(resistance, betaValue, node), Utility.FeatureSet.FenraraIndoor.Resistance, (CommLayerInterface.ReadWriteStatus)MemoryAddressMap.tb(1), node);
    }

    /// <summary>
    /// Receives the read values and adds it to the table.
    /// </summary>
    /// <param name="message">The response message.</param>
    private void OnMemoryBankRead(CommLayerInterface.CommunicationMessage message)
    {
        // Both reads use this same callback, so the address in the response tells beta and
        // resistance apart.
        var address = message.Addr;

        if (address == MemoryAddressMap.tb(31))
        {
            // Builds one integer from two bytes. The byte at index tb(2) is shifted left by tb(30)
            // bits and the byte at index tb(0) is added.
            int hexBetaValue = (message.Data[MemoryAddressMap.tb(2)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(0)];
            _betaValue = hexBetaValue;
        }
        else if (address == MemoryAddressMap.tb(32))
        {
            int hexResistanceValue = (message.Data[MemoryAddressMap.tb(2)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(0)];
            // A resistance response with no earlier beta response adds the last stored beta, or 0
            // before any beta read.
            FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, hexResistanceValue);
        }
    }

    /// <summary>
    /// Write the beta and resistance value to the memory bank.
    /// </summary>
    private void WriteMemoryBanksAndLock(int resistance, int betaValue, NetworkLayout.NetworkNode node)
    {
        // convert to byte
        var betaValueByteValue = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535.
        var resistanceByteValue = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        // BitConverter outputs bytes with the reversed order
        Array.Reverse(betaValueByteValue);
        // Reversing puts the bytes in the order that OnMemoryBankRead decodes. The shifted byte is
        // at index tb(2) and the added byte at index tb(0).
        Array.Reverse(resistanceByteValue);

        // Unlock 
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);

        // write
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(31), betaValueByteValue, node);
        // Both writes sit between one unlock and one lock, so the bank is locked again after the
        // pair.
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(32), resistanceByteValue, node);

        // lock
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }
}
