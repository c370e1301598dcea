/*
 * Reads and writes a node's dimming-curve selection and its enabled flag through one memory bank,
 * and stores read results in a one-column byte table kept in FeatureData. Each queue method
 * empties that table and then queues its read or write action for the node. A read reply reaches
 * the table through HandleCurveMessage. Every write unlocks the bank, writes a single byte and
 * locks it again.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface.Interfaces;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

internal class CurveDataDevice : DimToOffDriver
{
    public CurveDataDevice(ICommunicationManager commManager) : base(commManager)
    {
        // The table is registered under the same key it is named with; its column is added after
        // registration, which still works because FeatureData holds this same table instance.
        var table = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);

        FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, table);
        table.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
    }

    #region Public Methods

    #region Queueing methods

    internal void QueueCurveRead(NetworkNode node)
    {
        // Emptying the table first means a completed read leaves exactly one row, unless other
        // replies also append.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();

        QueueAction(() =>
                    {
                        ReadCurveSelection(node);
                    }, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Read, node);
    }

    internal void QueueCurveWrite(byte curveSelection, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();

        QueueAction(() =>
                    {
                        WriteCurveSelection(curveSelection, node);
                    }, MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Write, node);
    }

    #endregion

    [ExcludeFromCodeCoverage]
    protected override void ReadEnabledState(NetworkNode node)
    {
        // The enabled flag is read from the CurveSelection address, while the curve value itself
        // is read from TenVoltMinDimLevelCurveBase.
        ReadMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, (byte)Addresses.CurveSelection, (byte)ExtensionMemory.BankOne, ParseEnabledReply, node);
    }

    [ExcludeFromCodeCoverage]
    protected override void WriteEnabledState(bool enabled, NetworkNode node)
    {
        // Unlock, write and lock must run in this order, or the write would target a locked bank
        // or leave it unlocked.
        UnlockMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, node);
        WriteMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, (byte)Addresses.CurveSelection, new byte[ExtensionMemory.BankOne] { Conversion.ToByte(enabled) }, node);
        LockMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, node);
    }

    protected void ReadCurveSelection(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, (byte)Addresses.TenVoltMinDimLevelCurveBase, (byte)ExtensionMemory.BankOne, HandleCurveMessage, node);
    }

    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, node);
        WriteMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, (byte)Addresses.TenVoltMinDimLevelCurveBase, new byte[ExtensionMemory.BankOne] { curveSelection }, node);
        LockMemoryBank((ushort)MemoryLocation.DimmingCurveDataSet, node);
    }

    #endregion

    #region Event Handlers

    #region Memory Bank handlers

    [ExcludeFromCodeCoverage]
    protected override void ParseEnabledReply(CommunicationMessage message)
    {
        // Only a first data byte equal to BankOne counts as enabled; every other value, including
        // zero, reads as disabled.
        UpdateEnabledState(message.Data[ExtensionMemory.BankZero] == ExtensionMemory.BankOne);
    }

    protected void HandleCurveMessage(CommunicationMessage message)
    {
        AppendCurveRow(message.Data[ExtensionMemory.BankZero]);
    }

    protected void AppendCurveRow(byte curveSelection)
    {
        // Each call appends a row and never replaces one, so replies between clears accumulate.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(new object[] { curveSelection });
    }

    #endregion
    #endregion
}
