/*
 * Reads and writes two settings of a network node through a memory bank: a resistance paired with
 * a beta value, and an enabled flag. Each class adds its own DataTable to the inherited
 * FeatureData map when it is constructed. Each public Read or Write method clears that table and
 * hands a private action to QueueAction, so the bank traffic runs later, when the queued action
 * runs. Writes unlock the nominal bank, write big-endian bytes and lock it again. Read replies
 * come back through callbacks that decode the bytes and add one row to the matching table.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using Utility;



using CommunicationManager = CommLayer.ICommunicationManager;
using CommunicationMessage = CommLayerInterface.CommunicationMessage;
using CommunicationMessageAction = System.Action<CommLayerInterface.CommunicationMessage>;

using ReadWriteStatus = CommLayerInterface.ReadWriteStatus;
using NetworkNode = NetworkLayout.NetworkNode;


using FeatureGenericStrings = FeatureGenerics.FeatureGenericStrings;
using STS = FeatureGenerics.FeatureGenericStrings;
using AR = FeatureGenerics.FeatureGenericAttributes;

// Read-Feature Class
#region Read_Feature_Class
internal class ResistanceFeature : DimmerControllerRevised
{
    #region Constructor and Variables

    /// <summary>
    /// Holds the beta value decoded from the I31 reply until the I32 reply arrives and both are
    /// stored as one row. It is 0 if no I31 reply has been parsed yet.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeature(CommunicationManager commManager)
        : base(commManager)
    {
        #region Resistance

        // Setup DataTable and a placeholder command for each feature
        DataTable resistanceData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        // Column order matters: the reply callback adds rows by position, beta value first and
        // resistance second.
        resistanceData.Columns.Add(FeatureGenericStrings.Script_BetaValue, typeof(int));
        resistanceData.Columns.Add(FeatureGenericStrings.Script_ResistanceValue, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, resistanceData);

        #endregion

    }
    #endregion

    #region public methods

    /// <summary>
    /// The table is emptied at call time, so any new row appears only after the queued read has run
    /// and its replies have been parsed.
    /// </summary>
    internal void ReadResistance(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(new System.Action(() => ReadResistanceBanks(node)), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Read, node);
    }

    internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are checked before anything is queued, so a bad value throws to the caller
        // at once rather than inside the queued action.
        if (resistance < 0 || resistance > StatusCodes.tb(11))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(27314), ResourceLookup.sy(27321)));

        if (betaValue < 0 || betaValue > StatusCodes.tb(11))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.sy(27271), ResourceLookup.sy(27321)));

        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(new System.Action(() => WriteResistanceBanks(resistance, betaValue, node)), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    private void ReadResistanceBanks(NetworkNode node)
    {
        //read Beta value at addr 31 and Resistance at addr 32
        ReadMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I31, 2, ReadActivationConfigurationResponse, node);
        // Both reads share one callback, which tells them apart by message.Addr. The row is added
        // on the I32 reply using whatever beta value the I31 reply last stored, so I31 must be
        // parsed first.
        ReadMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I32, 2, ReadActivationConfigurationResponse, node);

    }

    private void WriteResistanceBanks(int resistance, int betaValue, NetworkNode node)
    {
        //Convert to aseries of bytes to send and reverse the order of bytes when using network order
        byte[] valX;
        // Convert.ToUInt16 limits each value to two bytes, matching the two-byte reads.
        byte[] valY = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        valX = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        Array.Reverse(valY);
        // On a little-endian host, 300 becomes [0x2C, 0x01], and the reverse turns it into [0x01,
        // 0x2C], high byte first.
        Array.Reverse(valX);

        //BetaValue is at I31; Resistance is at I32
        UnlockMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, node);
        WriteMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I31, valY, node);
        WriteMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I32, valX, node);
        // The lock comes after both writes, so the I31 and I32 writes both fall inside one
        // unlocked window of the same bank.
        LockMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, node);

    }
    #endregion

    #region  state management


    // this method is a response for read request of MRB remote addresses 31 and 32
    private void ReadActivationConfigurationResponse(CommunicationMessage message)
    {
        byte i = message.Addr;
        if (i == (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I31)
        {
            // Decodes high byte first: Data [0x01, 0x2C] gives 256 + 44 = 300, the reverse of the
            // write encoding.
            _betaValue = (message.Data[0] << 8) + message.Data[1];
            return;
        }

        if (message.Addr == (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I32)
        {
            int resistance = (message.Data[0] << 8) + message.Data[1];
            // A reply from any address other than I31 or I32 adds nothing.
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);


        }

    }

    #endregion

}
#endregion

// Write-Feature Class
#region Write_Feature_Class
internal class EnabledFeature : ResistanceFeature
{
    #region Constructor

    internal EnabledFeature(CommunicationManager commManager)
        : base(commManager)
    {
        #region Enabled

        {
            // Setup DataTable and a placeholder command for each feature
            DataTable enabledData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
            // The table holds a single bool column, filled by ParseEnabledResponse.
            enabledData.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));
            FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, enabledData);
        }

        #endregion

    }

    #endregion

    #region  public methods


    internal void ReadEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(new System.Action(() => ReadEnabledBank(node)), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Read, node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(new System.Action(() => WriteEnabledBank(enabled, node)), FeatureSet.FenraraIndoor.Enabled, ReadWriteStatus.Write, node);
    }

    private void ReadEnabledBank(NetworkNode node)
    {
        //Telegram-callback function
        ReadMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I33, 1, ParseEnabledResponse, node);


    }
    private void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        byte[] enabledData = new byte[1];

        // true is sent as byte 1 and false as byte 0, in the single byte at I33.
        enabledData[0] = (byte)((enabled == true) ? 1 : 0);

        UnlockMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, node);
        WriteMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, (byte)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_I33, enabledData, node);
        LockMemoryBank((ushort)AR.M4FenraraMRAddresses.M4_ADDRESS_MRB_NOMINAL_BANK, node);

    }

    #endregion

    #region  state management

    // Parse functions for features
    private void ParseEnabledResponse(CommunicationMessage message)
    {
        bool val;

        // Only a byte equal to 1 reads as true; 0, 2 or any other value gives false.
        val = (message.Data[0] == 1 ? true : false);

        FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(val);


    }

    #endregion
}
#endregion
