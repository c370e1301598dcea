/*
 * Keeps the OEM traceability values of a device in named tables and turns each set or reset
 * request into a queued action. The constructor builds one single-column DataTable per value
 * (GTIN, identification number, use-device-UID flag, format identifier, additional info) and
 * registers it in FeatureData. Set methods queue a write of the caller's value. Reset methods
 * first empty the matching table, then queue an action with Reset status. Subclasses supply the
 * actual writes and the BankIndex used when reading the additional info block.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using static Utility.FeatureSet;

/// <summary>
/// Base class of the traceability functions.
/// </summary>
internal abstract class OemTraceabilityScript : FeatureScript
{
    /// <summary>
    /// Memory bank for all traceability parameters
    /// </summary>
    protected const ushort FEATURE_MB = 0x100;

    /// <summary>
    /// Starting address of the element "additional info"
    /// </summary>
    protected const byte ADD_INFO_START_ADDR = 0x13;

    /// <summary>
    /// Picks which bank instance ReadMemoryBank reads for the additional info block; each subclass
    /// supplies its own value.
    /// </summary>
    protected abstract byte BankIndex { get; }

    /// <summary>
    /// Create an instance of the base class and setup the required tables in the data base.
    /// </summary>
    protected OemTraceabilityScript(ICommunicationManager commManager) : base(commManager)
    {
        // Each table's name, its only column's name and its FeatureData key are the same
        // OemTraceability key, which is also the key passed to QueueAction, so an action and its
        // table refer to one value.
        var oemGtin = new DataTable(OemTraceability.OemGtin);
        oemGtin.Columns.Add(OemTraceability.OemGtin, typeof(string));

        var oemIdNb = new DataTable(OemTraceability.OemIdentificationNumber);
        oemIdNb.Columns.Add(OemTraceability.OemIdentificationNumber, typeof(string));

        var useDeviceUid = new DataTable(OemTraceability.UseDeviceUid);
        useDeviceUid.Columns.Add(OemTraceability.UseDeviceUid, typeof(bool));

        var formatIdentifier = new DataTable(OemTraceability.FormatIdentifier);
        formatIdentifier.Columns.Add(OemTraceability.FormatIdentifier, typeof(ushort));

        var additionalInfo = new DataTable(OemTraceability.AdditionalInfo);
        additionalInfo.Columns.Add(OemTraceability.AdditionalInfo, typeof(byte[]));

        FeatureData.Add(OemTraceability.FormatIdentifier, formatIdentifier);
        FeatureData.Add(OemTraceability.OemGtin, oemGtin);
        FeatureData.Add(OemTraceability.OemIdentificationNumber, oemIdNb);
        FeatureData.Add(OemTraceability.UseDeviceUid, useDeviceUid);
        FeatureData.Add(OemTraceability.AdditionalInfo, additionalInfo);
    }

    internal void ResetGtin(NetworkNode node)
    {
        // The table is emptied at once, before the queued action runs, so any reader of the GTIN
        // table sees no rows from this call on.
        FeatureData[OemTraceability.OemGtin].Clear();
        // Reset is queued as a reset, unlike Set, which is write only and leaves the table
        // untouched.
        QueueAction(() => WriteGtin(node), OemTraceability.OemGtin, CommLayerInterface.ReadWriteStatus.Reset, node);
    }
    protected abstract void WriteGtin(NetworkNode node);

    internal void SetGtin(string value, NetworkNode node)
    {
        // The value is captured by the lambda and handed to WriteGtinValue only when the queued
        // action runs.
        QueueAction(() => WriteGtinValue(value, node), OemTraceability.OemGtin, ReadWriteStatus.Write, node);
    }
    protected abstract void WriteGtinValue(string value, NetworkNode node);

    internal void ResetIdentificationNumber(NetworkNode node)
    {
        FeatureData[OemTraceability.OemIdentificationNumber].Clear();
        QueueAction(() => WriteIdentificationNumber(node), OemTraceability.OemIdentificationNumber, CommLayerInterface.ReadWriteStatus.Reset, node);
    }
    protected abstract void WriteIdentificationNumber(NetworkNode node);

    internal void SetIdentificationNumber(string value, NetworkNode node)
    {
        QueueAction(() => WriteIdentificationNumberValue(value, node), OemTraceability.OemIdentificationNumber, ReadWriteStatus.Write, node);
    }
    protected abstract void WriteIdentificationNumberValue(string value, NetworkNode node);

    internal void ResetFormatIdentifier(NetworkNode node)
    {
        FeatureData[OemTraceability.FormatIdentifier].Clear();
        QueueAction(() => WriteFormatIdentifier(node), OemTraceability.FormatIdentifier, CommLayerInterface.ReadWriteStatus.Reset, node);
    }
    protected abstract void WriteFormatIdentifier(NetworkNode node);

    internal void SetFormatIdentifier(ushort value, NetworkNode node)
    {
        QueueAction(() => WriteFormatIdentifierValue(value, node), OemTraceability.FormatIdentifier, ReadWriteStatus.Write, node);
    }
    protected abstract void WriteFormatIdentifierValue(ushort value, NetworkNode node);

    internal void ResetAdditionalInfo(NetworkNode node)
    {
        FeatureData[OemTraceability.AdditionalInfo].Clear();
        // Here the reset queues a read rather than a write: after the clear, ReadAdditionalInfo
        // fetches the block and AppendAdditionalInfoRow refills the empty table.
        QueueAction(() => ReadAdditionalInfo(node), OemTraceability.AdditionalInfo, CommLayerInterface.ReadWriteStatus.Reset, node);
    }

    protected void ReadAdditionalInfo(NetworkNode node)
    {
        // Reads memory bank FEATURE_MB (0x100) from address ADD_INFO_START_ADDR (0x13) with the
        // subclass's BankIndex, passing AppendAdditionalInfoRow as the callback for the received
        // data.
        ReadMemoryBank(FEATURE_MB, ADD_INFO_START_ADDR, BankIndex, AppendAdditionalInfoRow, node);
    }

    protected void AppendAdditionalInfoRow(CommunicationMessage message)
    {
        // Stores the raw payload as a single byte[] cell; nothing clears the table here, so two
        // reads without a reset in between leave two rows.
        FeatureData[OemTraceability.AdditionalInfo].Rows.Add(new object[] { message.Data });
    }

    internal void SetAdditionalInfo(byte[] value, NetworkNode node)
    {
        // The array is passed on as given, with no length check here, so any size limit rests with
        // the subclass's WriteAdditionalInfoValue.
        QueueAction(() => WriteAdditionalInfoValue(value, node), OemTraceability.AdditionalInfo, ReadWriteStatus.Write, node);
    }
    protected abstract void WriteAdditionalInfoValue(byte[] value, NetworkNode node);
}
