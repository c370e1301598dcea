/*
 * Reads two one-byte unit codes from a meter node: the unit for energy consumed and the unit for
 * the consumed total. The constructor registers a separate SByte table for each under its own
 * feature key. Each of the two request methods clears only its own table and then queues a
 * memory-bank read. That read's callback takes the first data element, casts it to SByte and
 * appends it as a row. The two chains share no state beyond FeatureData, so either can be
 * requested alone, and the queue order decides which completes first.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureLayer;
using NetworkLayout;
using Utility;

class UnitOfEnergyConsumedFeed : MeterReadingBase
{
    public UnitOfEnergyConsumedFeed(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable unitOfEnergyConsumed = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        DataTable unitOfEnergyConsumedTotal = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

        // SByte columns match the casts in the response handlers, so rows hold signed single-byte
        // codes.
        unitOfEnergyConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));
        unitOfEnergyConsumedTotal.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed);
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Only the UnitOfEnergyConsumed table is cleared, so rows from an earlier total read stay in
    /// the other table.
    /// </summary>
    internal void RequestUnitOfEnergyConsumed(NetworkNode node)
    {
        // clearing old data
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        QueueAction(() => SendUnitOfEnergyConsumedReadCommand(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Read, node);
    }

    internal void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        // clearing old data
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        QueueAction(() => RequestUnitOfEnergyConsumedTotalRead(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Read, node);
    }

    protected virtual void SendUnitOfEnergyConsumedReadCommand(NetworkNode node)
    {
        // The two reads differ only in address, length and callback (MB15 here, MB16 for the
        // total), so each result lands in its own table.
        ReadMemoryBank(BankNumber.Bank1, Address.MB15_UnitOfEnergyConsumed_Address, Length.MB15_UnitOfEnergyConsumed_Length, 
            OnUnitOfEnergyConsumedReceived, node);
    }

    protected virtual void RequestUnitOfEnergyConsumedTotalRead(NetworkNode node)
    {
        ReadMemoryBank(BankNumber.Bank1, Address.MB16_UnitOfEnergyConsumedTotal_Address, Length.MB16_UnitOfEnergyConsumedTotal_Length,
            ReceiveUnitOfEnergyConsumedTotalResponse, node);
    }

    protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
    {
        // Only the first element of the response is used, and anything else the read returned is
        // ignored.
        SByte unitOfEnergyConsumed = (SByte)message.Data[0];

        AddUnitOfEnergyConsumedRow(unitOfEnergyConsumed);
    }

    protected virtual void ReceiveUnitOfEnergyConsumedTotalResponse(CommunicationMessage message)
    {
        // This decoding matches the non-total handler, but the row goes to the total's table.
        SByte unitOfEnergyConsumedTotal = (SByte)message.Data[0];

        AddUnitOfEnergyConsumedTotalRow(unitOfEnergyConsumedTotal);
    }

    protected void AddUnitOfEnergyConsumedRow(SByte unitOfEnergyConsumed)
    {
        // Rows accumulate on every response and are removed only by the clear in the matching
        // request method.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void AddUnitOfEnergyConsumedTotalRow(SByte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
    
}
