/*
 * Reads two signed one-byte energy unit values, consumed and consumed total, from a node's memory
 * bank into two one-column tables in FeatureData. Each Read method clears its own table and queues
 * its Request method. That method reads one byte at its own offset and names a reply callback. The
 * callback casts the byte to sbyte and appends it as a row to the matching table.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;

internal class UnitOfEnergyLoader : EnergyDeviceBase
{
    public UnitOfEnergyLoader(ICommunicationManager commManager) : base(commManager)
    {
        #region EnergyMeter.UnitOfEnergyConsumed
        {
            System.Data.DataTable dataTable = new System.Data.DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
            // The column type is SByte, so the stored values range from -128 to 127.
            dataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));
            FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, dataTable);
        }
        #endregion

        #region EnergyMeter.UnitOfEnergyConsumedTotal
        {
            System.Data.DataTable dataTable = new System.Data.DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
            dataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));
            FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, dataTable);
        }
        #endregion
    }

    internal void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        // The request is passed as a delegate, so this method queues the memory bank read instead
        // of sending it itself, after the table has been emptied.
        QueueAction(() => RequestUnitOfEnergyConsumed(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, (ReadWriteStatus)ProtocolConstants.pp(5), node);
    }

    protected virtual void RequestUnitOfEnergyConsumed(NetworkNode node)
    {
        // Requests a single byte, and the reply handler reads only Data[0].
        ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(15), 1, OnUnitOfEnergyConsumedReceived, node);
    }

    internal void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        QueueAction(() => RequestUnitOfEnergyConsumedTotal(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, (ReadWriteStatus)ProtocolConstants.pp(5), node);
    }

    protected virtual void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(16), 1, UnitOfEnergyConsumedTotalReceived, node);
    }

    protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
    {
        // The cast reads the byte as signed, so 0x02 stays 2 while 0xFD becomes -3.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];
        AddUnitOfEnergyConsumedRow(unitOfEnergyConsumed);
    }

    protected virtual void UnitOfEnergyConsumedTotalReceived(CommunicationMessage message)
    {
        // Uses the same signed reading as the consumed unit, but the row goes to the total table.
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];
        AddUnitOfEnergyConsumedTotalRow(unitOfEnergyConsumedTotal);
    }

    protected void AddUnitOfEnergyConsumedRow(sbyte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void AddUnitOfEnergyConsumedTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
