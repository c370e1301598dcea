using System;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Definition of the actual power consumption feature
/// </summary>
internal class PowerConsumptionFeature : MeterFeatureBase {
  /// <summary>
  /// Initializes a new instance of the <see cref="PowerConsumptionFeature" /> class.
  /// </summary>
  /// <param name="commManager">The communication manager.</param>
  public PowerConsumptionFeature(CommLayer.ICommunicationManager commManager)
      : base(commManager) {
    // The table and its only column share the feature key, and every clear, read and add below
    // looks the table up in FeatureData by that same key.
    DataTable dataTable = new DataTable(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption);

    dataTable.Columns.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

    FeatureData.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, dataTable);
  }

  /// <summary>
  /// Clears the stored values and queues a read of the actual power consumption
  /// </summary>
  /// <param name="node">The node</param>
  internal void ReadActualPowerConsumption(NetworkNode node)
  {
    // Clearing before queueing means the table holds only rows added after this request, never
    // values from earlier reads.
    FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
    QueueAction(() => RequestActualPowerConsumption(node), Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, (ReadWriteStatus)ProtocolConstants.pp(5), node);
  }

  /// <summary>
  /// Initiates memory read for actual_power_consumption
  /// </summary>
  /// <param name="node">The node</param>
  protected virtual void RequestActualPowerConsumption(NetworkNode node)
  {
    this.ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(14), (byte)ProtocolConstants.pp(5), this.OnActualPowerConsumptionReceived, node);
  }

  /// <summary>
  /// Callback function for actual_power_consumption
  /// </summary>
  /// <param name="message">The communication message</param>
  protected virtual void OnActualPowerConsumptionReceived(CommunicationMessage message)
  {
    // The reply must hold both indexed entries of Data, or the indexing throws before any row is
    // added.
    int actualPowerConsumption = (message.Data[ProtocolConstants.pp(0)] << ProtocolConstants.pp(9)) | message.Data[ProtocolConstants.pp(1)];
    AddActualPowerConsumptionRow(actualPowerConsumption);
  }

  /// <summary>
  /// Insert values into datatable
  /// </summary>
  /// <param name="actualPowerConsumption">The actual power consumption</param>
  protected void AddActualPowerConsumptionRow(int actualPowerConsumption)
  {
    // The DataTable converts the int to the column's UInt64 type when the row is added.
    FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
  }
}
