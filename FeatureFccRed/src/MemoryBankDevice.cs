using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

// ReSharper disable once CheckNamespace
internal class MemoryBankDevice : MemoryBankDeviceBase
{
  #region public methods

  public MemoryBankDevice(ICommunicationManager commManager) : base(commManager)
  {      
  }

  /// <summary>
  /// Returns a list of used memory banks by the command.    
  /// </summary>
  public override System.Collections.Generic.List<System.UInt16> UsedMemoryBanks()
  {
    // The bank listed here has to match the bank that ReadDeviceProperties and WriteAndRelockBank
    // use.
    return new List<ushort>
    {
      (ushort)BankIndexTable.md(13)
    };
  }

  #endregion

  #region protected methods
   
  /// <summary>Reads the current device settings from the node's memory bank.</summary>
  /// <param name="node">Indicates which node to retrieve information from.</param>
  protected override void ReadDeviceProperties(NetworkNode node)
  {
    ReadMemoryBank((ushort)BankIndexTable.md(13), (byte)BankIndexTable.md(5), (byte)BankIndexTable.md(6), cv, node);
  }

  /// <summary>Configures and sets the new device settings.</summary>
  /// <param name="values">The values to be set to the device.</param>
  /// <param name="node">Indicates which node to configure.</param>
  protected override void WriteAndRelockBank(byte[] values, NetworkNode node)
  {
    // The bank is unlocked before the write and locked again after it, so the write is wrapped
    // between the two.
    UnlockMemoryBank((ushort)BankIndexTable.md(13), node);
    WriteMemoryBank((ushort)BankIndexTable.md(13), (byte)BankIndexTable.md(5), values, node);
    LockMemoryBank((ushort)BankIndexTable.md(13), node);
  }

  /// <summary>Receives event and updates the DataTables</summary>
  /// <param name="message">Event from Network
  /// <para>Data[ 0 ] Execution state</para>
  /// <para>Data[ 1 ] Test id</para>
  /// <para>Data[ 3 ] Wireless interface</para>
  /// <para>Data[ 4 ] Channel</para>
  /// <para>Data[ 5 ] Light level</para>
  /// </param>
  protected override void StoreFeatureValues(CommunicationMessage message)
  {
    // Each row array must not be longer than the target table has columns, or Rows.Add throws; the
    // message value goes into one slot.
    var executionStateRow = new object[BankIndexTable.md(1)];
    executionStateRow[BankIndexTable.md(0)] = message.Data[BankIndexTable.md(0)];
    // Each event appends a new row, so repeated events add rows rather than replacing the previous
    // value.
    FeatureData[FccRed.FRTExecutionState].Rows.Add(executionStateRow);

    var testIdRow = new object[BankIndexTable.md(1)];
    testIdRow[BankIndexTable.md(0)] = message.Data[BankIndexTable.md(1)];
    FeatureData[FccRed.FRTTestId].Rows.Add(testIdRow);

    var wirelessInterfaceRow = new object[BankIndexTable.md(1)];
    wirelessInterfaceRow[BankIndexTable.md(0)] = message.Data[BankIndexTable.md(3)];
    FeatureData[FccRed.WirelessInterface].Rows.Add(wirelessInterfaceRow);

    var channelRow = new object[BankIndexTable.md(1)];
    channelRow[BankIndexTable.md(0)] = message.Data[BankIndexTable.md(4)];
    FeatureData[FccRed.Channel].Rows.Add(channelRow);

    var lightLevelRow = new object[BankIndexTable.md(1)];
    lightLevelRow[BankIndexTable.md(0)] = message.Data[BankIndexTable.md(5)];
    FeatureData[FccRed.LightLevel].Rows.Add(lightLevelRow);
  }
  #endregion
}
