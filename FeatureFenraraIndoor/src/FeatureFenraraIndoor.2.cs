/*
 * Reads and writes a node's beta and resistance values and an enabled flag by queueing memory-bank
 * operations, and keeps the read results as rows in per-feature DataTables in FeatureData. Each
 * Refresh or Set method empties its table and then queues a READ or WRITE action for the node.
 * Read callbacks decode each reply by its address and add rows. The resistance row takes its beta
 * from the field filled by the earlier beta reply, so it relies on that reply arriving first.
 * EnabledFeatureDevice builds on the resistance device and adds a one-byte flag.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

#region Resistance

/// <summary>
/// This feature enables Resistance and Beta values of a node to be read and updated.
/// </summary>
internal class ResistanceFeatureDevice : DimmerControllerAlt
{
    /// <summary>
    /// Beta from the most recent beta reply, held until the resistance reply arrives so both can go
    /// into one row.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeatureDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        //Initialize variables.
        DataTable dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        // Rows are added by position as (beta, resistance), so this column order must match
        // LoadResistance.
        dataTable.Columns.Add("Beta", typeof(int));
        dataTable.Columns.Add("Resistance", typeof(int));

        base.FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, dataTable);

    }

    internal void RefreshResistance(NetworkNode node)
    {
        base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(
            () => { LoadResistanceNow(node); },
            FeatureSet.FenraraIndoor.Resistance, (int)ReadWriteStatus.READ, node);
    }

    internal void SetResistanceValues(int resistance, int betaValue, NetworkNode node)
    {
        // Resistance must lie in 0 to Fenrara_Indoor_Resistance_Max, and beta in 0 to
        // Factory_Beta_Max, or an ArgumentException is thrown before anything is queued.
        if (resistance > NetworkLayoutConstants.Fenrara_Indoor_Resistance_Max)
        {
            throw new ArgumentException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Resistance, NetworkLayoutConstants.Fenrara_Indoor_Resistance_Min));
        }
        else if (resistance < 0)
        {
            throw new ArgumentException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Resistance, NetworkLayoutConstants.Fenrara_Indoor_Resistance_Min));
        }

        if (betaValue < 0)
        {
            throw new ArgumentException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.BetaValue, NetworkLayoutConstants.Factory_Beta_Min));
        }
        else if (betaValue > NetworkLayoutConstants.Factory_Beta_Max)
        {
            throw new ArgumentException(string.Format(global::FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.BetaValue, NetworkLayoutConstants.Factory_Beta_Max));
        }
        else
        {
            // The rows are cleared only after both values pass, so a rejected call leaves the
            // earlier rows in place.
            base.FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Clear();
        }

        QueueAction(
            () => { LoadResistanceNow(resistance, betaValue, node); },
            FeatureSet.FenraraIndoor.Resistance, (int)ReadWriteStatus.WRITE, node
            );

    }

    private void LoadResistanceNow(NetworkNode node)
    {
        // Beta is requested before resistance because the resistance callback writes the row using
        // the cached beta.
        ReadMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Beta, (byte)deviceLayer.FENRARA_Indoor_BetaTag, LoadResistance, node);
        ReadMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Resistance, (byte)deviceLayer.FENRARA_Indoor_ResistanceTag, LoadResistance, node);
    }

    private void LoadResistanceNow(int resistance, int betaValue, NetworkNode node)
    {
        byte[] resistanceBytes = default(byte[]);
        // Convert.ToUInt16 throws for values outside 0 to 65535, so each value must fit in two
        // bytes.
        byte[] betaBytes = BitConverter.GetBytes(System.Convert.ToUInt16(betaValue));

        // Both writes happen between LockMemoryBank and UnlockMemoryBank, with beta written before
        // resistance.
        LockMemoryBank((ushort)deviceLayer.Indoor, node);
        resistanceBytes = BitConverter.GetBytes(System.Convert.ToUInt16(resistance));
        // On a little-endian host GetBytes puts the low byte first, and the reverse sends the high
        // byte first to match the decoding in LoadResistance. For example, 1000 (0x03E8) becomes
        // {0xE8, 0x03} and is then reversed to {0x03, 0xE8}.
        Array.Reverse(resistanceBytes);
        Array.Reverse(betaBytes);
        WriteMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Beta, betaBytes, node);
        WriteMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Resistance, resistanceBytes, node);
        UnlockMemoryBank((ushort)deviceLayer.Indoor, node);
    }

    private void LoadResistance(CommunicationMessage message)
    {

        byte addr = message.Addr;

        if (addr == (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Beta)
        {
            // Big-endian decode: for Data {0x03, 0xE8}, 3 * 256 + 232 gives 1000.
            _betaValue = (message.Data[0] << 8) + message.Data[1];

        }
        else if (message.Addr == (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Resistance)
        {
            int resistance = (message.Data[0] << 8) + message.Data[1];
            // A row is added only on the resistance reply, so a full refresh yields one row.
            FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);

        }
    }

}

#endregion Resistance

#region Enabled

internal class EnabledFeatureDevice : ResistanceFeatureDevice
{
    internal EnabledFeatureDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        //Initialize variables.
        DataTable dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        dataTable.Columns.Add(FeatureSet.FenraraIndoor.Enabled, typeof(bool));

        base.FeatureData.Add(FeatureSet.FenraraIndoor.Enabled, dataTable);

    }

    internal void RefreshEnabled(NetworkNode node)
    {
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(
           () => { LoadResistEnabledNow(node); },
           FeatureSet.FenraraIndoor.Enabled, (int)ReadWriteStatus.READ, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Clear();
        QueueAction(
           () => { LoadResistDetectionNow(enabled, node); },
           FeatureSet.FenraraIndoor.Enabled, (int)ReadWriteStatus.WRITE, node);

    }

    private void LoadResistEnabledNow(NetworkNode node)
    {
        // Reads a single byte from the detection address and passes it to enableDNNModeIndoor.
        ReadMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Detection, (byte)1, enableDNNModeIndoor, node);
    }

    private void LoadResistDetectionNow(bool enabled, NetworkNode node)
    {
        // The flag is stored as one byte, 1 for enabled and 0 for disabled.
        byte[] enabledBytes = new byte[] { (byte)(enabled ? 1 : 0) };

        // Here the write happens between UnlockMemoryBank and LockMemoryBank, which is the reverse
        // of the resistance write.
        UnlockMemoryBank((ushort)deviceLayer.Indoor, node);
        WriteMemoryBank((ushort)deviceLayer.Indoor, (byte)RFIDMemoryBankAddressIndoor.FENRARA_Indoor_Detection, enabledBytes, node);
        LockMemoryBank((ushort)deviceLayer.Indoor, node);
    }

    private void enableDNNModeIndoor(CommunicationMessage message)
    {
        // Only a byte equal to 1 counts as enabled, so any other value gives false.
        bool enabled = message.Data[0] == 1;

        base.FeatureData[FeatureSet.FenraraIndoor.Enabled].Rows.Add(enabled);
    }

}
#endregion
