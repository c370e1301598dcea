/*
 * Reads and writes a resistance and beta pair, held as two 16-bit values in one device memory
 * bank, and keeps results as rows in the table under the Resistance key. Calls are queued rather
 * than run at once. A read sends both replies to Resistance, which stores beta in _betaValue and
 * adds a row only when the resistance reply arrives, pairing it with the last stored beta.
 */
using System;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics;
using Utility;

internal partial class ResistanceFeature : DimmerNodeBeta
{
    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        var table = new DataTable(FeatureSet.FenraraIndoor.FeatureId);

        table.Columns.Add(FeatureSet.FenraraIndoor.Resistance, typeof(int));

        table.Columns.Add(FeatureSet.FenraraIndoor.Beta, typeof(int));

        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, table);
    }

    internal void ReadResistance(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();

        QueueAction(() => ReadResistanceFromDevice(node), FeatureSet.FenraraIndoor.Resistance,
            ReadWriteStatus.Read, node);
    }

    internal void WriteResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Both values are rejected below zero or above ConstantLookup.tb(11) before anything is
        // cleared or queued.
        if (resistance < 0 || resistance > ConstantLookup.tb(11))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Resistance", "0 - 255"));

        if (betaValue < 0 || betaValue > ConstantLookup.tb(11))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,"Beta", "0 - 255"));

        FeatureData[Utility.FeatureSet.FenraraIndoor.Resistance].Clear();

        QueueAction(() => WriteResistanceToDevice(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance,
            ReadWriteStatus.Write, node);
    }

    private void ReadResistanceFromDevice(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(31), 2, Resistance, node);

        ReadMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(32), 2, Resistance, node);
    }

    private void WriteResistanceToDevice(int resistance, int betaValue, NetworkNode node)
    {
        // On a little-endian host GetBytes puts the low byte first, so the reverse below makes it
        // high byte first: 300 (0x012C) becomes 0x01, 0x2C.
        var betaConv = BitConverter.GetBytes(Convert.ToUInt16(betaValue));
        var resConv = BitConverter.GetBytes(Convert.ToUInt16(resistance));

        Array.Reverse(betaConv);
        Array.Reverse(resConv);

        UnlockMemoryBank((ushort)ConstantLookup.tb(29), node);

        // Beta goes to the tb(31) address and resistance to tb(32), matching how Resistance
        // decodes the replies.
        WriteMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(31), betaConv, node);

        WriteMemoryBank((ushort)ConstantLookup.tb(29), (byte)ConstantLookup.tb(32), resConv, node);

        LockMemoryBank((ushort)ConstantLookup.tb(29), node);
    }

    private void Resistance(CommunicationMessage message)
    {
        var fromLsB = message.Addr == ConstantLookup.tb(31);

        // Replies from any other address are ignored.
        if (!fromLsB && message.Addr != ConstantLookup.tb(32))
            return;

        if (fromLsB)
        {
            // Rebuilds the value high byte first, so 0x01, 0x2C gives 256 + 44 = 300.
            var beta = (message.Data[0] << 8) + message.Data[1];
            _betaValue = beta;
            return;
        }

        var resistanceValue = (message.Data[0] << 8) + message.Data[1];

        FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(resistanceValue, _betaValue);
    }
}
