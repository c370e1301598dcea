using System;
using System.Data;
using System.Text;
using CommLayerInterface;
using CommLayerInterface.Common.MessageConstants;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the resistance and beta calibration values of the tag
/// </summary>
internal partial class ResistanceFeature : DimmerDeviceTypeTwo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ResistanceFeature"/> class.
    /// </summary>
    /// <param name="commManager">A refernce to the communication manager</param>
    internal ResistanceFeature(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is keyed as Resistance in FeatureData, and the read handler fills it with one
        // row per read, holding the beta and the resistance.
        DataTable resistanceData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        resistanceData.Columns.Add(FeatureSet.FenraraIndoor.Fenrara, typeof(int));
        resistanceData.Columns.Add(FeatureSet.FenraraIndoor.Beta, typeof(int));
        this.FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, resistanceData);
    }

    /// <summary>
    /// Reads the resistance and beta values from the tag
    /// </summary>
    /// <param name="node">Tag to read from</param>
    internal void RequestResistance(NetworkNode node)
    {
        // clear resistance 
        this.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // The read is queued per node rather than run here. The table was cleared first, so rows
        // from an earlier request never mix with this one.
        this.QueueAction(() => this.ReadMemoryBankResistanceInfo(node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Writes the Fenrara indoor setting to the tag
    /// </summary>
    /// <param name="resistance">resistance value</param>
    /// <param name="betaValue">Beta value</param>
    /// <param name="node">Tag to write the calibration data to</param>
    internal void SetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both range checks run before anything is cleared or queued. A rejected value leaves the
        // previous results and the tag untouched.
        if (resistance < FeatureSet.FenraraIndoor.MinResistance || resistance > FeatureSet.FenraraIndoor.MaxResistance)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.Resistance, FeatureSet.FenraraIndoor.FenraraIndoorBank1));
        }

        if (betaValue < FeatureSet.FenraraIndoor.MinBeta || betaValue > FeatureSet.FenraraIndoor.MaxBeta)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.FenraraIndoor.BetaValue, FeatureSet.FenraraIndoor.FenraraIndoorBank1));
        }

        // clear resistance 
        this.FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        // The lambda captures the already validated values. The write runs later, whenever the
        // queue reaches this node.
        this.QueueAction(() => this.WriteFenraraInformation(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
     }


    /// <summary>
    /// Reads the memory bank with resistance and beta data for the node
    /// </summary>
    /// <param name="node">node</param>
    private void ReadMemoryBankResistanceInfo(NetworkNode node)
    {
        // Reading the beta register 1
        this.ReadMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte) FeatureSet.FenraraIndoor.BetaAddress1, (byte)Status.Bytes.Two, this.RegisterHandler, node);

        // Reading the beta register 2
        this.ReadMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte)FeatureSet.FenraraIndoor.BetaAddress2, (byte)Status.Bytes.Two, this.RegisterHandler, node);
    }

    /// <summary>
    /// Writes the the calibration values to the node
    /// </summary>
    /// <param name="resistance">Resistance value</param>
    /// <param name="betaValue">Beta value</param>
    /// <param name="node">Node to use</param>
    private void WriteFenraraInformation(int resistance, int betaValue, NetworkNode node)
    {
        byte[] resistanceData;

        // Convert.ToUInt16 throws an OverflowException outside 0 to 65535. Each value is written
        // as exactly two bytes, for example 4100 becomes 0x10 0x04 on a little-endian host, and is
        // then reversed to 0x10 0x04 as sent.
        byte[] betaValueData = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        // The resistance goes through the same two-byte conversion and reversal as the beta value.
        resistanceData = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        // converting to big endian data for tag
        Array.Reverse(betaValueData);

        // converting to big endian data for tag
        Array.Reverse(resistanceData);

        // unlocking the required memory banks
        this.UnlockMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, node);
       
        // write calibration register #1
        this.WriteMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte)FeatureSet.FenraraIndoor.BetaAddress1, betaValueData, node);

        // Wwrite callibration register #2
        this.WriteMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, (byte)FeatureSet.FenraraIndoor.BetaAddress2, resistanceData, node);

        // locking user banks
        this.LockMemoryBank((ushort)FeatureSet.FenraraIndoor.Bank1, node);
    }

    /// <summary>
    /// Handles the register reading from the tag
    /// </summary>
    /// <param name="message">message</param>
    private void RegisterHandler(CommunicationMessage message)
    {
        // The reply address tells which of the two queued register reads this message answers.
        byte beta = message.Addr;

        if (beta == (byte)FeatureSet.FenraraIndoor.BetaAddress1)
        {
            // Big-endian decode, so bytes 0x10 0x04 give 4100. The value is only held here until
            // the second register arrives, so the row is complete only if address 1 is answered
            // before address 2.
            this._betaValue = (message.Data[0] << 8) + message.Data[1];
        }
        else if (message.Addr == (byte)FeatureSet.FenraraIndoor.BetaAddress2)
        {
            // Same big-endian decode as the first register.
            int resistanceValue = (message.Data[0] << 8) + message.Data[1];

            // A row is added only when the second register arrives. If the first register has not
            // been read since construction, the held beta is still 0.
            this.FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(resistanceValue, this._betaValue);
        }
    }
}
