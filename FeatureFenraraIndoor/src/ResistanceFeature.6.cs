/*
 * Reads and writes two 16-bit settings on a node, resistance and beta, each limited to 0–99, and
 * keeps read results in a two-column integer table. A read queues two memory-bank reads, beta
 * first and then resistance, and both replies go to EndGetResistanceSettings. That method stores
 * beta in _betaValue and adds a table row only when the resistance reply arrives, pairing it with
 * the stored beta. A write checks both ranges, turns each value into two bytes, and writes both
 * banks between one unlock and one lock.
 */
using System;
using System.Data;
using Utility;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

/// <summary>
/// Class representing the Fenrara Indoor resistance and beta value feature
/// </summary>
internal class ResistanceFeature : SecondaryDimmerDriver
{
    private const byte ResistanceReadSize = 2;

    /// <summary>
    /// Holds beta between the two replies. If the resistance reply were handled before the beta
    /// reply, the row would carry the beta from an earlier read.
    /// </summary>
    private int _betaValue;

    internal ResistanceFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        var dataTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        dataTable.Columns.Add(FeatureSet.FenraraIndoor.Resistance, typeof(int));
        dataTable.Columns.Add(Beta, typeof(int));
        FeatureData.Add(FeatureSet.FenraraIndoor.Resistance, dataTable);
    }

    #region Public Functions

    /// <summary>
    /// Called to request retrieval of the confiration setting of this feature
    /// </summary>
    /// <param name="node">Node to perform the operation on</param>
    internal void ReadResistance(NetworkNode node)
    {
        // Empties the table, so it holds no row until the resistance reply of the queued read
        // arrives.
        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => ReadBanks(node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Called to set the configuration settings of this feature
    /// </summary>
    /// <param name="resistance">Value of the resistance setting</param>
    /// <param name="betaValue">Value of the beta value setting</param>
    /// <param name="node">Node to perform the operation on</param>
    internal void SetResistance(int resistance, int betaValue, NetworkNode node)
    {
        // Checks run before anything is queued, so an out-of-range value throws at the call and
        // sends nothing to the node.
        if (resistance > 99 || resistance < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Ot.Gt((int)Ip.Md), "0 - 99"));
        }

        if (betaValue < 0 || betaValue > 99)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                Ot.Gt((int)Ip.Ni), "0 - 99"));
        }

        FeatureData[FeatureSet.FenraraIndoor.Resistance].Clear();
        QueueAction(() => SendSetting(resistance, betaValue, node), FeatureSet.FenraraIndoor.Resistance, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Private Functions

    private void ReadBanks(NetworkNode node)
    {
        // Beta is requested first because EndGetResistanceSettings adds the row on the resistance
        // reply and needs _betaValue already set.
        ReadMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.BetaMemBank, ResistanceReadSize,
            (message) => EndGetResistanceSettings(message), node);

        ReadMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.ResistanceMemBank, ResistanceReadSize,
            (message) => EndGetResistanceSettings(message), node);
    }

    private void SendSetting(int resistance, int betaValue, NetworkNode node)
    {
        // Range checks keep the values within 0–99, so the conversion to UInt16 cannot overflow.
        byte[] resistanceByte = BitConverter.GetBytes(Convert.ToUInt16(resistance));
        byte[] betaByte = BitConverter.GetBytes(Convert.ToUInt16(betaValue));

        // On a little-endian host, 42 becomes {0x2A, 0x00}, and reversing it gives {0x00, 0x2A},
        // so the high byte is sent first.
        Array.Reverse(betaByte);
        Array.Reverse(resistanceByte);

        // Both writes sit between the unlock and the lock, so the two banks are written in one
        // unlocked span.
        UnlockMemoryBank((ushort)InventoryCommand.MemInfo.Tid, node);
        WriteMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.BetaMemBank, betaByte, node);
        WriteMemoryBank((ushort)InventoryCommand.MemInfo.Tid, (byte)C202Hc.ResistanceMemBank, resistanceByte, node);
        LockMemoryBank((ushort)InventoryCommand.MemInfo.Tid, node);
    }

    /// <summary>
    /// Called to complete the read configuration operation
    /// </summary>
    /// <param name="message">Response message</param>
    private void EndGetResistanceSettings(CommunicationMessage message)
    {
        // The reply's address tells which bank it answers; replies from any other address fall
        // through the switch and are ignored.
        byte addr = message.Addr;

        switch (addr)
        {
            case C202Hc.BetaMemBank:
                // For example, Data[MemBankLSB]=0x00 and Data[MemBankMSB]=0x2A give (0 <<
                // MoveNext) + 42 = 42.
                _betaValue = (message.Data[C202Hc.MemBankLSB] << MoveNext) + message.Data[C202Hc.MemBankMSB];
                break;
            case C202Hc.ResistanceMemBank:
            {
                int resistanceValue = (message.Data[C202Hc.MemBankLSB] << MoveNext) + message.Data[C202Hc.MemBankMSB];
                // Values are added in column order, resistance then beta, as set up in the
                // constructor.
                FeatureData[FeatureSet.FenraraIndoor.Resistance].Rows.Add(new object[] {resistanceValue, _betaValue});
                break;
            }
        }
    }

    #endregion
}
