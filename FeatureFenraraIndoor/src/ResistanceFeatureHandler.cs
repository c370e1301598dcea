using System;
using System.Data;
using FeatureGenerics;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

/// <summary>
/// Handles the resistance and beta (calibration) values for a node. Reads and writes are queued
/// through QueueAction, and results are stored in the table registered under the Resistance key.
/// </summary>
internal class ResistanceFeatureHandler : DimmerProfileB
{
    private int _betaValue;

    /// <summary>
    /// Builds the table that read callbacks fill. Each row holds one beta and resistance pair for
    /// the host.
    /// </summary>
    internal ResistanceFeatureHandler(ICommunicationManager commManager)
        : base(commManager)
    {
        // Initialize dataTable to store data for the feature
        DataTable dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        dataTable.Columns.Add(FeatureSet.FenraraIndoor.Resistance, typeof(int));
        dataTable.Columns.Add(FeatureSet.FenraraIndoor.BetaValue, typeof(int));

        // Both the read and the update paths clear and fill this entry, so the key must stay the
        // same in all of them.
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, dataTable);
    }

    /// <summary>
    /// This method refreshes the feature to reflect the reality of the node
    /// </summary>
    /// <param name="node">Node for which the feature must be refreshed</param>
    internal void ResetResistanceAndRead(NetworkNode node)
    {
        // Clear value for resistance and beta properties
        base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        //Read value for Resistance and Beta bank
        QueueAction(() => ReadResistanceBanks(node), FeatureSet.FenraraIndoor.Resistance, (ReadWriteStatus)ConstantTable.tb(3), node);
    }

    /// <summary>
    /// This method updates the resistance and beta value of the node.
    /// </summary>
    /// <param name="resistance">Value to assign to resistance in a decimal</param>
    /// <param name="betaValue">Value to assign to beta value(calibration value)in a decimal</param>
    /// <param name="node">Node to which the request must be sent</param>
    internal void UpdateResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Validate if the resistance is a valid range
        if (resistance < ConstantTable.tb(2) || resistance > ConstantTable.tb(12))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Resistance, ConstantStore.ResistanceMinValue));

        // Validate if the betaValue is a valid range
        if (betaValue < ConstantTable.tb(2) || betaValue > ConstantTable.tb(12))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.BetaValue, ConstantStore.BetaValueMinValue));

        // Clear Resistance, Beta data from dataTable as we must override the details with new data
        base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // Update resistance and beta value
        QueueAction(() => WriteResistanceBanks(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance, (ReadWriteStatus)ConstantTable.tb(1), node);
    }

    /// <summary>
    /// This method sends command to read 
    /// Calibration Bank, Resistance Bank and 
    /// updates data back to host
    /// </summary>
    /// <param name="node">Node for which the read must be sent</param>
    private void ReadResistanceBanks(NetworkNode node)
    {
        // Read calibration bank
        ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(33), (byte)ConstantTable.tb(3), ReadResistanceBankResponse, node);

        // Read resistance bank
        ReadMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(34), (byte)ConstantTable.tb(3), ReadResistanceBankResponse, node);
    }

    /// <summary>
    /// Write resistance, Beta data to tag memory and update host
    /// </summary>
    /// <param name="resistance">Value for Resistance</param>
    /// <param name="betaValue">Value for Beta</param>
    /// <param name="node">Node to which the request must be sent</param>
    private void WriteResistanceBanks(int resistance, int betaValue, NetworkNode node)
    {
        // Convert properties to byte format
        byte[] resistanceBytes = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        // Convert.ToUInt16 throws OverflowException for negative values or values above 65535.
        // UpdateResistance range-checks both values before this point.
        byte[] betaValueBytes = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        // BitConverter follows host byte order, which is little-endian on usual .NET Framework
        // hosts. Reversing puts the high byte first, so 300 is written as 0x01, 0x2C.
        Array.Reverse(betaValueBytes);
        Array.Reverse(resistanceBytes);

        //Write value for Beta and Resistance bank
        UnlockMemoryBank((ushort)ConstantTable.tb(31), node);
        // Both writes sit between unlock and lock, so the bank is locked again once the new values
        // are in.
        WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(33), betaValueBytes, node);
        WriteMemoryBank((ushort)ConstantTable.tb(31), (byte)ConstantTable.tb(34), resistanceBytes, node);
        LockMemoryBank((ushort)ConstantTable.tb(31), node);
    }

    /// <summary>
    /// Callback after reading Resistance bank and Calibration Beta Bank
    /// </summary>
    /// <param name="message">Response from commLayer</param>
    private void ReadResistanceBankResponse(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.tb(33))
        {
            // The beta value is kept in a field because it is only stored when the resistance
            // response arrives. This relies on the calibration bank being read before the
            // resistance bank.
            _betaValue = (message.Data[ConstantTable.tb(2)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(0)];
        }
        else if (message.Addr == ConstantTable.tb(34))
        {
            // Built the same way as beta: one byte shifted up and added to another, so bytes 0x01
            // and 0x2C give 300 when the shift is 8.
            int resistanceValue = (message.Data[ConstantTable.tb(2)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(0)];

            // Add the data to the datatable
            base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(new object[] { resistanceValue, _betaValue });
        }
    }
}
