using System;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Definition of the unit of energy consumed feature
/// </summary>
internal class EnergyUnitFeature : MeterUnitFeatureBase {
  /// <summary>
  /// Initializes a new instance of the <see cref="EnergyUnitFeature" /> class.
  /// </summary>
  /// <param name="commManager">The communication manager.</param>
  public EnergyUnitFeature(CommLayer.ICommunicationManager commManager)
      : base(commManager) {
    // Each unit has its own table, so the plain and total reads clear and fill independently of
    // each other.
    DataTable dataTable = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed);

    // The SByte column matches the signed value the callbacks produce.
    dataTable.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));

    FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, dataTable);

    DataTable totalTable = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

    totalTable.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

    FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, totalTable);
  }

  /// <summary>
  /// Clears the stored values and queues a read of the unit of energy consumed
  /// </summary>
  /// <param name="node">The node</param>
  internal void RequestUnitOfEnergyConsumed(NetworkNode node)
  {
    // Only this unit's table is cleared; the total table keeps its rows.
    FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
    QueueAction(() => ReadUnitOfEnergyConsumed(node), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, (ReadWriteStatus)ProtocolConstants.pp(5), node);
  }

  /// <summary>
  /// Clears the stored values and queues a read of the unit of energy consumed total
  /// </summary>
  /// <param name="node">The node</param>
  internal void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
  {
    // Clearing the total table leaves the plain unit table untouched.
    FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
    QueueAction(() => ReadUnitOfEnergyConsumedTotal(node), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, (ReadWriteStatus)ProtocolConstants.pp(5), node);
  }

  /// <summary>
  /// Initiates memory read for unit_of_energy_consumed
  /// </summary>
  /// <param name="node">The node</param>
  protected virtual void ReadUnitOfEnergyConsumed(NetworkNode node)
  {
    // Same first and third arguments as the total read; only the second differs, and the callback
    // decides which table receives the result.
    this.ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(15), (byte)ProtocolConstants.pp(1), this.OnUnitOfEnergyConsumedReceived, node);
  }

  /// <summary>
  /// Initiates memory read for unit_of_energy_consumed_total
  /// </summary>
  /// <param name="node">The node</param>
  protected virtual void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
  {
    this.ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(16), (byte)ProtocolConstants.pp(1), this.OnUnitOfEnergyConsumedTotalReceived, node);
  }

  /// <summary>
  /// Callback function for unit_of_energy_consumed
  /// </summary>
  /// <param name="message">The communication message</param>
  protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
  {
    // In the default unchecked context this cast wraps: byte values above 127 become negative,
    // e.g. 0xFE gives -2, while 0x7F stays 127.
    SByte unitOfEnergyConsumed = (SByte)message.Data[ProtocolConstants.pp(0)];
    AddUnitOfEnergyConsumedRow(unitOfEnergyConsumed);
  }

  /// <summary>
  /// Callback function for unit_of_energy_consumed_total
  /// </summary>
  /// <param name="message">The communication message</param>
  protected virtual void OnUnitOfEnergyConsumedTotalReceived(CommunicationMessage message)
  {
    // Same signed conversion as the plain unit; only one entry of Data is read, so any further
    // bytes are ignored.
    SByte unitOfEnergyConsumedTotal = (SByte)message.Data[ProtocolConstants.pp(0)];
    AddUnitOfEnergyConsumedTotalRow(unitOfEnergyConsumedTotal);
  }

  /// <summary>
  /// Insert values into datatable
  /// </summary>
  /// <param name="unitOfEnergyConsumed">The unit of energy consumed</param>
  protected void AddUnitOfEnergyConsumedRow(SByte unitOfEnergyConsumed)
  {
    FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
  }

  /// <summary>
  /// Insert values into datatable
  /// </summary>
  /// <param name="unitOfEnergyConsumedTotal">The unit of energy consumed total</param>
  protected void AddUnitOfEnergyConsumedTotalRow(SByte unitOfEnergyConsumedTotal)
  {
    FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
  }
}
