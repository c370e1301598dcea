/*
 * Adds an actual-power-consumption reading to the energy counter reader. The constructor registers
 * a one-column ulong table in FeatureData under that feature's key. A refresh clears the table and
 * queues a memory-bank read for the node, and the reply callback decodes an integer from the reply
 * and appends it as a row. Refresh and row-add both index FeatureData by that key, so the
 * constructor's registration must exist first.
 */
using System.Data;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

internal class ActualPowerConsumptionReader : EnergyCounterReader
{
    #region Constructor
    public ActualPowerConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable measurementData = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
        measurementData.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, measurementData);
    }
    #endregion

    #region Actual Power Consumption
    internal void RefreshActualPowerConsumption(NetworkNode node)
    {
        // Clearing first means a refresh replaces the old reading instead of appending to it, and
        // the table stays empty until the queued read replies.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        QueueAction(() => ReadActualPowerBank(node), FeatureSet.EnergyMeter.ActualPowerConsumption, (ReadWriteStatus)ConstantPool.pp(5), node);
    }

    protected virtual void ReadActualPowerBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(14), (byte)ConstantPool.pp(5), ActualPowerConsumption, node);
    }

    protected virtual void ActualPowerConsumption(CommunicationMessage message)
    {
        // Shift binds tighter than OR, so one reply byte becomes the high part and another byte is
        // OR-ed in below it.
        int actualPowerConsumption = message.Data[ConstantPool.pp(0)] << ConstantPool.pp(9) | message.Data[ConstantPool.pp(1)];
        AddActualPowerRow(actualPowerConsumption);
    }

    protected void AddActualPowerRow(int actualPowerConsumption)
    {
        DataRowCollection rows = FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows;
        rows.Add(actualPowerConsumption);
    }
    #endregion
}
