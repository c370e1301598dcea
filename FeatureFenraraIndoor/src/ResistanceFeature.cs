using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using Utility.FeatureSet;
using FeatureGenerics;
using CommLayer;

/// <summary>
/// Represents the indoor thermistor resistance feature.
/// </summary>
internal partial class ResistanceFeature : DimmerProfileTwo
{
    #region Constructors
    /// <summary>
    /// Creates an instance of class ResistanceFeature
    /// </summary>
    /// <param name="commManager">COM port manager object.</param>
    internal ResistanceFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Each feature keeps its own table, keyed in FeatureData by its feature name, so every key
        // added here must be unique across the class hierarchy.
        DataTable resistanceData = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        resistanceData.Columns.Add(FenraraIndoor.MeasuredResistance, typeof(System.Int32));
        resistanceData.Columns.Add(FenraraIndoor.AlphaCoeffecient, typeof(System.Int32));

        // Derived features add their own keys to this same dictionary, so this key must not be
        // reused by them.
        this.FeatureData.Add(FenraraIndoor.Resistance, resistanceData);
    }
    #endregion

    #region Methods
    #region Feature Interface
    /// <summary>
    /// Clears the stored resistance data and queues a read of the themistor values from the hardware.
    /// </summary>
    /// <param name="node">The node who's feature is to be read.</param>
    internal void RefreshResistance(NetworkNode node)
    {
        FeatureData[FenraraIndoor.Resistance].Clear();

        // Clearing first means an empty table signals that the read has not completed yet.
        QueueAction(() => ReadResistanceFromHardware(node), FenraraIndoor.Resistance, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Reads the themistor resistance measurement and the beta value from the themistor.
    /// </summary>
    /// <param name="node">The node who's feature is to be read.</param>
    private void ReadResistanceFromHardware(NetworkNode node)
    {
        // Read the beta value
        ReadMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, FenraraIndoor.FirstWordAddress, 2,
            new Action<CommunicationMessage>(ParseResistanceReply), node);
        
        // Read the measured themistor resistance
        ReadMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, FenraraIndoor.SecondWordAddress, 2,
            new Action<CommunicationMessage>(ParseResistanceReply), node);
    }
    #endregion

    #region Features
    /// <summary>
    /// Stores the specified themistor resistance values.  A typical themistor will have a resistance of 400 Ohms
    /// at 0 degrees C, 500 Ohms at 20 degrees C and 1390 Ohms at 100 degrees C.
    /// </summary>
    /// <param name="resistance">Measured themistor resistance in ohms.</param>
    /// <param name="betaValue">Themistor resistance at a background temperature when ambient temperature is equal to the background temperature.</param>
    /// <param name="node">The node to apply the script to.</param>
    internal void SetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are later stored as unsigned 16-bit words, so 0 to 65535 is the only range
        // that converts without throwing.
        if((resistance < 0) || (resistance > ushort.MaxValue))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FenraraIndoor.AlphaCoeffecient, (int)FenraraIndoor.SetResistanceResistanceList.Min));

        if((betaValue < 0) || (betaValue > ushort.MaxValue))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FenraraIndoor.MeasuredResistance, (int)FenraraIndoor.SetResistanceBetaValueList.Max));

        // Have to clear the feature data because this base class will not automatically refresh the data.
        FeatureData[FenraraIndoor.Resistance].Clear();

        // Writing runs through the queue, so validation errors surface here at once, while
        // hardware errors surface only when the action runs.
        QueueAction(() => WriteResistanceToHardware(resistance, betaValue, node),
            FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Parses the themistor resistance from a reply message.
    /// </summary>
    /// <param name="message">The reply message to be parsed.</param>
    private void ParseResistanceReply(CommunicationMessage message)
    {
        // Both reads share this handler, so the reply address decides which word it holds. The row
        // is only added after the second word arrives, which relies on the first-word reply being
        // parsed before the second.
        switch (message.Addr)
        {
            case FenraraIndoor.FirstWordAddress:
                // The node sends each word big-endian, high byte first. For example, bytes 0x01,
                // 0xF4 give (1 << 8) + 244 = 500.
                _betaValue = (message.Data[0] << 8) + message.Data[1];
                break;
            case FenraraIndoor.SecondWordAddress:
                int measuredThemistorResistance = (message.Data[0] << 8) + message.Data[1];
                // Each completed pair of reads adds one row. A second-word reply with no earlier
                // first-word reply in the same refresh pairs with whatever value was stored
                // before.
                FeatureData[FenraraIndoor.Resistance].Rows.Add(measuredThemistorResistance, _betaValue);
                break;
        }
    }

    /// <summary>
    /// Writes the specified themistor resistance and beta value to the node's memory bank.
    /// </summary>
    /// <param name="resistance">Measured themistor resistance in ohms.</param>
    /// <param name="betaValue">Themistor resistance at a background temperature when ambient temperature is equal to the background temperature.</param>
    /// <param name="node">The node to send the script.</param>
    private void WriteResistanceToHardware(int resistance, int betaValue, NetworkNode node)
    {
        // The range checks in SetResistance keep these conversions from overflowing.
        byte[] betaValueBytes = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        byte[] resistanceBytes = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        // BitConverter follows the machine's byte order, which is little-endian on Windows.
        // Reversing gives the high-byte-first order that ParseResistanceReply expects, so 500 is
        // sent as 0x01, 0xF4.
        Array.Reverse(betaValueBytes);
        Array.Reverse(resistanceBytes);

        // Both words are written inside a single unlock/lock pair, so the bank is not left
        // unlocked between the two writes.
        UnlockMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, node);
        WriteMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, FenraraIndoor.FirstWordAddress, betaValueBytes, node);
        WriteMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, FenraraIndoor.SecondWordAddress, resistanceBytes, node);
        LockMemoryBank(FenraraIndoor.ThemistorResistanceBcbBit, node);
    }
    #endregion
    #endregion
}//end class ResistanceFeature
