using System.Collections.Generic;
using Utility;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Reads and writes the configuration, battery capacity and battery type
/// of a self-contained emergency unit through its memory bank.
/// </summary>
class BatteryConfigDevice : SelfContainedEmergencyFeature
{
    /// <summary>
    /// Creates a new BatteryConfigDevice instance
    /// </summary>
    /// <param name="commManager">A communication manager that can be used to
    /// communicated with the network.</param>
    public BatteryConfigDevice(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    /// <summary>
    /// Sets what memory banks this feature uses.
    /// </summary>
    /// <returns>A list of memory banks that this feature reads and writes</returns>
    override public List<ushort> UsedMemoryBanks()
    {
      return new List<ushort>(){(ushort)ParameterCodeTable.mn(7)};
    }

    /// <summary>
    /// Reads the emergency configuration from the unit.
    /// </summary>
    override protected void UpdateNode(NetworkNode node)
    {
      ReadMemoryBank((ushort)ParameterCodeTable.mn(7), (byte)ParameterCodeTable.mn(5), (byte)ParameterCodeTable.mn(8), HandleMessage, node);
    }

    /// <summary>
    /// Writes the configuration values to the unit.
    /// </summary>
    override protected void UpdateValues(byte[] values, NetworkNode node)
    {
      UnlockMemoryBank((ushort)ParameterCodeTable.mn(7), node);
      WriteMemoryBank((ushort)ParameterCodeTable.mn(7), (byte)ParameterCodeTable.mn(5), values, node);
      LockMemoryBank((ushort)ParameterCodeTable.mn(7), node);
    }

    /// <summary>
    /// Sets the battery capacity on the emergency driver to the parameter value.
    /// </summary>
    /// <param name="value">The new value to set on the emergency driver battery capacity.</param>
    override protected void UpdateBatteryCapacity(byte value, NetworkNode node)
    {
      UnlockMemoryBank((ushort)ParameterCodeTable.mn(7), node);

      byte[] data = new byte[ParameterCodeTable.mn(2)];
      data[ParameterCodeTable.mn(1)] = value;
      WriteMemoryBank((ushort)ParameterCodeTable.mn(7), (byte)ParameterCodeTable.mn(9), data, node);

      LockMemoryBank((ushort)ParameterCodeTable.mn(7), node);
    }

    /// <summary>
    /// Sets the battery type on the emergency driver to the parameter value.
    /// </summary>
    /// <param name="value">The new value to set on the emergency driver battery type.</param>
    override protected void UpdateBatteryType(byte value, NetworkNode node)
    {
      UnlockMemoryBank((ushort)ParameterCodeTable.mn(7), node);

      byte[] data = new byte[ParameterCodeTable.mn(2)];
      data[ParameterCodeTable.mn(1)] = value;
      WriteMemoryBank((ushort)ParameterCodeTable.mn(7), (byte)ParameterCodeTable.mn(10), data, node);

      LockMemoryBank((ushort)ParameterCodeTable.mn(7), node);
    }

    /// <summary>
    /// Processes messages received from a unit.
    /// </summary>
    /// <param name="message">Message received from a unit.</param>
    override protected void HandleMessage(CommunicationMessage message)
    {
      byte battery_type_msb = message.Data[ParameterCodeTable.mn(1)];
      byte battery_type_lsb = message.Data[ParameterCodeTable.mn(2)];
      byte battery_capacity = message.Data[ParameterCodeTable.mn(3)];
      byte rch_status = message.Data[ParameterCodeTable.mn(4)];
      byte emergency_mask = message.Data[ParameterCodeTable.mn(5)];
      byte sce_status = message.Data[ParameterCodeTable.mn(6)];
      byte battery_type_chemistry = message.Data[ParameterCodeTable.mn(0)];
      byte battery_type = message.Data[ParameterCodeTable.mn(11)];

      object[] values = new object[ParameterCodeTable.mn(0)];
      values[ParameterCodeTable.mn(1)] = battery_type_msb;
      values[ParameterCodeTable.mn(2)] = battery_type_lsb;
      values[ParameterCodeTable.mn(3)] = battery_capacity;
      values[ParameterCodeTable.mn(4)] = rch_status;
      values[ParameterCodeTable.mn(5)] = emergency_mask;
      values[ParameterCodeTable.mn(6)] = sce_status;
      FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(values);

      object[] capacity = new object[ParameterCodeTable.mn(2)];
      capacity[ParameterCodeTable.mn(1)] = battery_type_chemistry;
      FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacity);

      object[] type = new object[ParameterCodeTable.mn(2)];
      type[ParameterCodeTable.mn(1)] = battery_type;
      FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(type);
    }
  }
