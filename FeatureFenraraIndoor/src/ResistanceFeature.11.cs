using System;
using System.Linq;
using System.Text;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using System.Data;
using Utility;

/// <summary>
/// Reads and writes the probe's internal resistance and Beta value.
/// </summary>
internal partial class ResistanceFeature : DimmerProfileB
{
    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // One table per feature, with Beta first and resistance second; row values are added in
        // that order.
        DataTable featureData = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        featureData.Columns.Add(Script_Strings.BETA_VALUE, typeof(int));
        featureData.Columns.Add(Script_Strings.INTERNAL_RESISTANCE, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, featureData);
    }

    /// <summary>
    /// Reads the probe's current resistance.
    /// </summary>
    /// <param name="node">The node containing the sensor to query.</param>
    internal void RequestResistance(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => ReadMemoryBanks(node),
            FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.RequestSent, node);
    }

    /// <summary>
    /// Sets the probe's resistance and Beta value.
    /// </summary>
    /// <param name="resistance">The resistance.</param>
    /// <param name="betaValue">The beta value.</param>
    /// <param name="node">The node containing the sensor to configure.</param>
    /// <exception cref="System.ArgumentException">Raised for invalid values.</exception>
    internal void ApplyResistance(int resistance, int betaValue, NetworkNode node)
    {
        if (resistance < FENRARA_RESISTANCE_MIN || resistance > FENRARA_RESISTANCE_MAX)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Script_Strings.RESISTANCE, FeatureGenerics.Script_Strings.FEATURE_PROBE));
        if (betaValue < FENRARA_BETA_MIN || betaValue > FENRARA_BETA_MAX)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, Script_Strings.RESISTANCE_BETA_VALUE, FeatureGenerics.Script_Strings.FEATURE_PROBE));

        // Old rows are cleared so the table holds no values from before this write request.
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => WriteMemoryBank(resistance, betaValue, node),
            FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.RequestAccepted, node);
    }

    void ReadMemoryBanks(NetworkNode node)
    {
        // Beta at ADDR + 1 is read before resistance at ADDR so that the cached Beta is set when
        // the resistance reply adds the row.
        ReadMemoryBank(ADDR_MEMBANK_GENERAL, (byte)(ADDR + 1), 2, ReceiveResponse, node);
        ReadMemoryBank(ADDR_MEMBANK_GENERAL, ADDR, 2, ReceiveResponse, node);
    }

    void WriteMemoryBank(int resistance, int betaValue, NetworkNode node)
    {
        byte[] writeResistance;
        // Convert.ToUInt16 throws OverflowException outside 0..65535; the range checks in
        // ApplyResistance are expected to keep values inside it.
        byte[] writeBeta = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        writeResistance = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        Array.Reverse(writeBeta); // because memory bank is stored as big endian
        Array.Reverse(writeResistance); // because memory bank is stored as big endian

        // The bank is unlocked before both writes and locked only after them, so neither write
        // lands on a locked bank.
        UnlockMemoryBank(ADDR_MEMBANK_GENERAL, node);
        WriteMemoryBank(ADDR_MEMBANK_GENERAL, (byte)(ADDR + 1), writeBeta, node);
        WriteMemoryBank(ADDR_MEMBANK_GENERAL, ADDR, writeResistance, node);
        LockMemoryBank(ADDR_MEMBANK_GENERAL, node);
    }

    void ReceiveResponse(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case ADDR:

                // Bytes arrive big endian: Data[0] is the high byte, so 0x0F,0xA0 gives 4000.
                int resistance = (((int)message.Data[0]) << 8) + ((int)message.Data[1]);
                // The Beta value read from ADDR + 1 is paired here, so a row appears only once the
                // ADDR reply arrives, using the Beta held from the earlier reply.
                FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistance);
                break;

            case ADDR + 1:

                _betaValue = (((int)message.Data[0]) << 8) + ((int)message.Data[1]);
                break;
        }
    }
}
