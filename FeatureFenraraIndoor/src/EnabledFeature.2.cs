using System.Data;
using Utility;
using NetworkLayout;
using FeatureGenerics;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// Adds the indoor-test on/off flag on top of the beta value and resistance kept by
/// ResistanceFeature.
/// </summary>
internal class EnabledFeature : ResistanceFeature
{
    #region Private_Members
    #region Constructor

    ///<summary>
    ///Constructor for FENRARA INDOOR FEATURE 
    ///</summary>
    internal EnabledFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable enabledTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        // A single bool column; each read reply adds one row.
        enabledTable.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, enabledTable);
    }

    #endregion

    #region RefreshEnabled

    /// <summary>
    /// RefreshEnabled
    /// - Method will give the indoor enabled information
    /// </summary>
    /// <param name="node">node value</param>
    internal void RefreshEnabled(NetworkNode node)
    {
        // Emptied before queuing so only the reply to this request fills the table.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => GetEnabled(node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Default, node);
    }

    #endregion

    #region WriteEnabled

    /// <summary>
    /// WriteEnabled
    /// </summary>
    /// <param name="enabled">enabled flag</param>
    /// <param name="node">node value</param>
    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        // A write does not read back, so the table stays empty until the next refresh.
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(() => SetEnabled(enabled, node), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }
    #endregion

    #region HelperMethods

    /// <summary>
    /// This Method will read the indoor test enabled status 
    /// </summary>
    /// <param name="node">node value</param>
    private void GetEnabled(NetworkNode node)
    {
        // The reply is handled by the GetEnabled(CommunicationMessage) overload, not by this
        // method.
        ReadMemoryBank(TestConstants.FenraraIndoor.BankNo, TestConstants.FenraraIndoor.EnableAddress,
                TestConstants.FenraraIndoor.Length0, GetEnabled, node);
    }

    /// <summary>
    /// This Method will set the indoor test enable status 
    /// </summary>
    /// <param name="enabled">specifies indoor status</param>
    /// <param name="node">node value</param>
    private void SetEnabled(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[TestConstants.FenraraIndoor.Length0];
        // The flag is stored as the first byte; LengthOne means on and LengthZero means off.
        data[0] = (byte)(enabled ? TestConstants.FenraraIndoor.LengthOne : TestConstants.FenraraIndoor.LengthZero);
        // Unlock the memory bank
        UnlockMemoryBank(TestConstants.FenraraIndoor.BankNo, node);
        // Set the indoor test enable status
        WriteMemoryBank(TestConstants.FenraraIndoor.BankNo, TestConstants.FenraraIndoor.EnableAddress, data, node);
        // Lock the memory bank
        LockMemoryBank(TestConstants.FenraraIndoor.BankNo, node);
    }


    /// <summary>
    /// This event handler will get the indoor test enable status 
    /// </summary>
    /// <param name="message">specifies the received  message</param>
    private void GetEnabled(CommunicationMessage message)
    {
        bool enabled;
        // Only a byte equal to LengthOne counts as enabled; any other value reads as off.
        enabled = (message.Data[0] == TestConstants.FenraraIndoor.LengthOne);
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(new object[] { enabled });
    }

    #endregion

    #endregion
}
