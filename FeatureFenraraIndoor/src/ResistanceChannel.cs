using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using FeatureFenraraIndoor;
using Utility;

/// <summary>
/// Feature for FENRARA with support for discrimination and delegation.
/// </summary>
/// <requirement docId="CX.0281.0039.03" section="2.1.2" />
/// <requirement docId="CX.0281.0039.03" section="2.2.2" />
/// <requirement docId="CX.0281.0039.03" section="2.3.2" />
/// <requirement docId="CX.0281.0039.03" section="2.4.2" />
/// <requirement docId="CX.0281.0039.03" section="2.7.2" />
/// <requirement docId="CX.0281.0039.03" section="2.8.2" />
/// <requirement docId="CX.0281.0039.03" section="2.12.2" />
/// <requirement docId="CX.0281.0039.03" section="2.14.2" />
internal class ResistanceChannel : SecondaryDimmerChannel
{
    #region Constructor
    /// <summary>
    /// Initialize the ResistanceChannel class.
    /// </summary>
    /// <param name="commManager">CommManager instance</param>
    internal ResistanceChannel(ICommunicationManager commManager)
        : base(commManager)
    {
        //add a new table for resistance
        DataTable resistance = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId)
        {
            Columns = { { "Resistance", typeof(int) }, { "Beta Value", typeof(int) } }
        };       
        // The table is registered under the Resistance key and has two int columns.
        // RequestResistance and ProcessResistanceValues both use this key.
        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Resistance, resistance);
    }
    #endregion

    #region Public Operations
    /// <summary>
    /// Retrieves the resistance and beta values associated with the FENRARA measurement.
    /// </summary>
    /// <param name="node">The network node of the device being queried.</param>
    /// <requirement docId="CX.0281.0039.03" section="2.7.2" />
    internal void RequestResistance(NetworkNode node)
    {
        // The table is cleared before the read is queued, so after the response it holds only the
        // row from this request.
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();
        // ProcessResistanceValues adds the row, not this method. The table stays empty until the
        // BetaValue response has been handled.
        QueueAction(() => InternalGetResistanceConfiguration(node),
                     Utility.FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.ReadWrite, node);
    }

    /// <summary>
    /// Sets a resistance and beta value in the FENRARA measurement.
    /// </summary>
    /// <param name="resistance">The resistance value of the measurement in steps.</param>
    /// <param name="betaValue">The beta value of the measurement in steps.</param>
    /// <param name="node">The network node of the device being queried.</param>
    /// <exception cref="System.ArgumentException">Thrown if the resistance or beta value are incorrect.</exception>
    /// <requirement docId="CX.0281.0039.03" section="2.8.2" />
    internal void QueueResistanceUpdate(int resistance, int betaValue, NetworkNode node)
    {
        //validate resistance value
        if (resistance < 0 || resistance > 1023)
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                    Strings.FENRARAIndoorViewResistance, Strings.CommonStepsRange));
        //validate beta value
        if (betaValue < 0 || betaValue > 250)
            throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                                                    Strings.FENRARAIndoorViewBetaValue, Strings.CommonStepsRange));
        // The table is cleared on a write too, so rows read before the update are not shown as
        // current.
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();
        // The range checks above ensure resistance is 0 to 1023 and beta is 0 to 250. Both fit the
        // two-byte conversion, which therefore cannot overflow.
        QueueAction(() => InternalSetResistanceConfiguration(resistance, betaValue, node),
                     Utility.FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// <para>Reads the resistance value and beta values from memory.</para>
    /// <para>This allows the Device Configuration Tool to get the current values from the device from
    /// which user changes are made.</para>
    /// </summary>
    /// <param name="node">NetworkNode that contains this device</param>
    private void InternalGetResistanceConfiguration(NetworkNode node)
    {
        // This read must come first: its response only stores a value, and the row is added when
        // the BetaValue response arrives.
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.ResistanceStart, (byte)ConfigurationLength.ResistanceStart,
                          ProcessResistanceValues, node);
        ReadMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.BetaValue, (byte)ConfigurationLength.BetaValue,
                          ProcessResistanceValues, node);
    }

    /// <summary>
    /// Saves resistance/beta configuration values to the device.
    /// The byte order of the Resistance value and Beta value
    /// is reversed before they are written to memory.
    /// </summary>
    /// <param name="resistance">The resistance value.</param>
    /// <param name="betaValue">The beta value.</param>
    /// <param name="node">NetworkNode that contains this device.</param>
    private void InternalSetResistanceConfiguration(int resistance, int betaValue, NetworkNode node)
    {
        //will convert resistance from integer into 2-byte array
        byte[] _resistance = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        //will convert beta value from integer into 2-byte array
        byte[] _betaValue = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        //reverse byte[2] arrays 
        Array.Reverse(_resistance);
        // The reversal is unconditional. On a little-endian host, 1023 (0x03FF) becomes {0x03,
        // 0xFF}, with the high byte first.
        Array.Reverse(_betaValue);

        //we have to unlock config in order to write
        UnlockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);

        //write resistance and beta value
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.ResistanceStart, _resistance, node);
        WriteMemoryBank((ushort)MemoryBanks.ConfigurationMemory, (byte)ConfigurationAddress.BetaValue, _betaValue, node);

        //finished, lock config back
        LockMemoryBank((ushort)MemoryBanks.ConfigurationMemory, node);
    }

    /// <summary>
    /// Callback for processing resistance/beta values.
    /// </summary>
    /// <param name="message">A CommunicationMessage</param>
    /// <requirement docId="CX.0281.0039.03" section="2.4.2" />
    private void ProcessResistanceValues(CommunicationMessage message)
    {
        //seems we are getting responses from both messages at all times, 
        //so we have to check the current address on which the message was
        switch (message.Addr)
        {
            //RESISTANCE value
            case (byte)ConfigurationAddress.ResistanceStart:
                // This decodes with the LSB slot as the high byte, matching the big-endian write
                // above.
                _betaValue = (message.Data[(int)MessagePayLoad.LSB] << 8) + message.Data[(int)MessagePayLoad.MSB];
                break;
            //BETA value
            case (byte)ConfigurationAddress.BetaValue:
                int resistance = (message.Data[(int)MessagePayLoad.LSB] << 8) + message.Data[(int)MessagePayLoad.MSB];
                // A row is added only in this case, so a missing or early BetaValue response
                // yields no row or one built from a stale _betaValue.
                FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);
                break;
        }
        
    }
    #endregion
}
