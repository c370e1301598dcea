using System;
using System.Data;
using System.Text;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using FeatureGenerics;
using CommLayer;

///  <summary>
///  FENRARA INDOOR FEATURE Class
///  </summary>
internal partial class ResistanceFeature : DimmingControllerSecondary
{

    #region Private_Members
    #region Constructor

    ///<summary>
    ///Constructor for FENRARA INDOOR FEATURE 
    ///</summary>
    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Creating a new data table for the beta value and resistance.
        DataTable resistanceTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        // Column order matters: rows are added as { beta value, resistance }, so the beta column
        // must come first.
        resistanceTable.Columns.Add(ResourceStrings.sy(10748), typeof(int));
        resistanceTable.Columns.Add(ResourceStrings.sy(10722), typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, resistanceTable);
    }

    #endregion

    #region RefreshResistance

    /// <summary>
    /// RefreshResistance
    /// - Method will read the beta value and the resistance
    /// </summary>
    /// <param name="node">node value</param>
    internal void RefreshResistance(NetworkNode node)
    {
        // Old rows are cleared first so the table only shows the result of this read.
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => GetResistanceInternal(node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Default, node);
    }

    #endregion

    #region WriteResistance

    /// <summary>
    /// WriteResistance
    /// </summary>
    /// <param name="resistance">resistance value</param>
    /// <param name="betaValue">beta value</param>
    /// <param name="node">node value</param>
    internal void WriteResistance(int resistance,
                                  int betaValue,
                                  NetworkNode node)
    {
        // Check resistance within range 
        if(resistance < TestConstants.FenraraIndoor.ResistanceMin ||
            resistance > TestConstants.FenraraIndoor.ResistanceMax)
        {
            // Range checks run before anything is cleared or queued, so a rejected value leaves
            // the current table contents in place.
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.sy(11794), ResourceStrings.sy(11801)));
        }
        // Check beta value within range 
        if(betaValue < TestConstants.FenraraIndoor.BetaMin ||
           betaValue > TestConstants.FenraraIndoor.BetaMax)
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                ResourceStrings.sy(11791), ResourceStrings.sy(11801)));
        }

        // Cleared before a write so stale rows are not taken as the new values.
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => SetResistance(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    #endregion

    #region HelperMethods

    /// <summary>
    /// Helper Method : Reads the beta value and the resistance
    /// </summary>
    /// <param name="node">node value</param>
    private void GetResistanceInternal(NetworkNode node)
    {
        // First message gets the beta value 
        ReadMemoryBank(TestConstants.FenraraIndoor.BankNo,
            TestConstants.FenraraIndoor.MsbResistanceAddress,
            TestConstants.FenraraIndoor.Length3, GetResistanceValueReceived, node);

        // Second message gets the resistance value 
        ReadMemoryBank(TestConstants.FenraraIndoor.BankNo,
            TestConstants.FenraraIndoor.LsbResistanceAddress,
            TestConstants.FenraraIndoor.Length3, GetResistanceValueReceived, node);
    }


    /// <summary>
    /// Helper Method : Writes the beta value and the resistance
    /// </summary>
    /// <param name="resistance">resistance value</param>
    /// <param name="betaValue">beta value</param>
    /// <param name="node">node value</param>
    private void SetResistance(int resistance,
                               int betaValue,
                               NetworkNode node)
    {
        byte[] resistanceData;
        // Convert.ToUInt16 throws OverflowException outside 0..65535, so only values that fit two
        // bytes can be written.
        byte[] betaValueconverted = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        // Both writes happen while the bank is locked; the bank is unlocked only after the
        // resistance write.
        LockMemoryBank(TestConstants.FenraraIndoor.BankNo, node);

        // BitConverter gives little-endian bytes on the usual platforms; reversing sends the high
        // byte first, as the read handler expects.
        Array.Reverse(betaValueconverted);

        WriteMemoryBank(TestConstants.FenraraIndoor.BankNo,
            TestConstants.FenraraIndoor.MsbResistanceAddress, betaValueconverted, node);

        resistanceData = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        Array.Reverse(resistanceData);

        WriteMemoryBank(TestConstants.FenraraIndoor.BankNo,
                                TestConstants.FenraraIndoor.LsbResistanceAddress, resistanceData, node);

        UnlockMemoryBank(TestConstants.FenraraIndoor.BankNo, node);
    }

    /// <summary>
    /// Event Handler : To acquire the beta value and the resistance
    /// </summary>
    /// <param name="message">Received Message</param>
    private void GetResistanceValueReceived(CommunicationMessage message)
    {
        if(message.Addr == TestConstants.FenraraIndoor.LsbResistanceAddress)
        {
            // The two bytes are combined big-endian, matching the reversed order used when
            // writing; e.g. Data {0x01, 0x2C} gives 300.
            int resistance = (message.Data[0] << 8) + message.Data[1];

            // Relies on the beta-value reply arriving before this one, as GetResistanceInternal
            // queues it first; otherwise _betaValue still holds an older read.
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(new object[] { _betaValue, resistance });
        }
        else if(message.Addr == TestConstants.FenraraIndoor.MsbResistanceAddress)
        {
            // Only stored here; the row is added when the resistance reply arrives, so one row
            // holds both values.
            _betaValue = (message.Data[0] << 8) + message.Data[1];
        }
    }

    #endregion

    #endregion
}
