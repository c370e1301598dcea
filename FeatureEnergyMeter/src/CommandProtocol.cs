/*
 * Reads a network node's actual power consumption and keeps it in a one-column DataTable,
 * registered in the inherited FeatureData under the ActualPowerConsumption key. ReadActualPower
 * empties that table and queues a request. The request reads a double word from memory bank 3, and
 * its reply handler joins two data elements into one value and appends it as a row.
 */
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;

/// <summary>
/// This class is responsible for requesting the Actual Power Consumption from the device
/// and recording the results.
/// </summary>
internal class CommandProtocol : EnergyCounterReader {
    public CommandProtocol(ICommunicationManager commManager) : base(commManager) {
        DataTable actualPowerConsumption = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
        actualPowerConsumption.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumption);
    }

    internal void ReadActualPower(NetworkNode node) {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        // Clearing before queuing means the table holds only rows added by replies that arrive
        // after this call.
        QueueAction(() => RequestActualPowerBank(node), FeatureSet.EnergyMeter.ActualPowerConsumption, Convert.CommStatus.Free, node);
    }

    protected virtual void RequestActualPowerBank(NetworkNode node) {
        ReadMemoryBank(Convert.Bank3, Convert.Address.ActualPowerConsumption, Convert.DWordLength, OnActualPowerReceived, node);
    }

    protected virtual void OnActualPowerReceived(CommLayerInterface.CommunicationMessage message) {
        // The first element is shifted left by BitConversion.Sixteen and ORed with the second,
        // giving one int for the stored row.
        int rcvdData = (message.Data[Convert.DataLocation.FirstDataLocation] << Convert.BitConversion.Sixteen)
                                    | message.Data[Convert.DataLocation.SecondDataLocation];
        StoreActualPower(rcvdData);
    }

    protected void StoreActualPower(int actualPowerConsumption) {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
}
