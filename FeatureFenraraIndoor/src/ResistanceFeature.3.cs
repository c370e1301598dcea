/*
 * Reads and writes a pair of 16-bit values, a beta value and a resistance, held at two addresses
 * of one memory bank. A read issues two two-byte requests that share one handler. The handler
 * keeps the beta value in a field and adds a row only when the resistance arrives, so each row
 * pairs a resistance with the last beta value read. A write checks both ranges, then unlocks the
 * bank, writes both values high byte first and relocks it.
 */
using System;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class ResistanceFeature : DimmerBankHandlerAlt
{
    /// <summary>
    /// Holds the beta value between the two read replies; it is not reset between reads.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeature(ICommunicationManager commManager) : base(commManager)
    {
        var dataTable = new DataTable(Utility.FeatureSet.FenraraIndoor.FeatureId);
        dataTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.BetaValue, typeof(int));
        dataTable.Columns.Add(Utility.FeatureSet.FenraraIndoor.Resistance, typeof(int));
        FeatureData.Add(Utility.FeatureSet.FenraraIndoor.Resistance, dataTable);
    }

    internal void ReadResistance(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => ParseResistance(node), Utility.FeatureSet.FenraraIndoor.Resistance,
            ReadWriteStatus.VerifyAfterStabilization, node);
    }

    internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
    {
        // The range checks run before queueing, so invalid input throws here rather than inside
        // the queued action.
        if (resistance < 0 || resistance > ConstantProvider.Get(12))
            throw new ArgumentException(
                String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Resistance", "0 - 510"));
        if (betaValue < 0 || betaValue > ConstantProvider.Get(12))
            throw new ArgumentException(
                String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "BetaValue", "0 - 510"));

        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => WriteResistanceBank(resistance, betaValue, node), Utility.FeatureSet.FenraraIndoor.Resistance,
            ReadWriteStatus.VerifyAfterWrite, node);
    }

    private void ParseResistance(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(33), 2,
            OnReadResistanceBetaValue, node);
        ReadMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(34), 2,
            OnReadResistanceBetaValue, node);
    }

    private void WriteResistanceBank(int resistance, int betaValue, NetworkNode node)
    {
        // Example: 300 is 0x012C; on a little-endian host GetBytes gives {0x2C, 0x01}, and the
        // reverse makes it {0x01, 0x2C}, high byte first, as the read handler expects.
        byte[] betaValueBytes = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        byte[] resistanceBytes = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        Array.Reverse(betaValueBytes);
        Array.Reverse(resistanceBytes);
        UnlockMemoryBank((ushort)ConstantProvider.Get(31), node);
        WriteMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(33), betaValueBytes, node);
        WriteMemoryBank((ushort)ConstantProvider.Get(31), (byte)ConstantProvider.Get(34), resistanceBytes,
            node);
        LockMemoryBank((ushort)ConstantProvider.Get(31), node);
    }

    // Handler for parsing ResistanceFeature Data
    private void OnReadResistanceBetaValue(CommunicationMessage message)
    {
        // The reply address selects which value arrived; replies at any other address are ignored.
        if (message.Addr == ConstantProvider.Get(33))
        {
            _betaValue = (message.Data[0] << 8) + message.Data[1];
        }
        else if (message.Addr == ConstantProvider.Get(34))
        {
            var resistanceValue = (message.Data[0] << 8) + message.Data[1];
            FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Rows.Add(_betaValue, resistanceValue);
        }
    }
}
