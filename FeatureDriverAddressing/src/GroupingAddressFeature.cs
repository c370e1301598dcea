/*
 * Reads and writes a node's DMX address, group size and group address, all kept in one memory
 * bank, and turns the replies into rows of the DriverAddressing feature tables. Each
 * ReadMemoryBank call names a callback that decodes the reply's Data bytes. Writes build small
 * byte arrays and place them between an unlock and a lock of the same bank. Group size and group
 * address come back in separate replies and are joined through _groupSize.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class GroupingAddressFeature : AddressingFeatureBase
{
  internal GroupingAddressFeature(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  /// <summary>
  /// Every read and write in this class targets this one bank.
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { (ushort)ParameterTable.me(11) };
  }

  #region DriverAddressing Implementation

  protected override void ReadDmxAddress(NetworkNode node)
  {
    ReadMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(12), (byte)ParameterTable.me(0), HandleDmxAddressMessage, node);
  }

  protected override void ReadGrouping(NetworkNode node)
  {
    // The size read is issued before the address read because HandleGroupAddressMessage pairs each
    // address with whatever SetGroupSize last stored.
    ReadMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(9), (byte)ParameterTable.me(1), SetGroupSize, node);
    ReadMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(7), (byte)ParameterTable.me(1), HandleGroupAddressMessage, node);
  }

  protected void SetGroupSize(CommunicationMessage message)
  {
    _groupSize = message.Data[ParameterTable.me(2)];
  }

  protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
  {
    // The address is split over two bytes: index me(2) takes the bits above the me(5) shift and
    // index me(1) the masked low part. HandleDmxAddressMessage rejoins them the same way.
    var dmx = new byte[ParameterTable.me(0)];
    dmx[ParameterTable.me(2)] = (byte)((dmxAddress >> ParameterTable.me(5)) & ParameterTable.me(10));
    dmx[ParameterTable.me(1)] = (byte)(dmxAddress & ParameterTable.me(10));

    UnlockMemoryBank((ushort)ParameterTable.me(11), node);

    //write settings
    WriteMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(12), dmx, node);

    LockMemoryBank((ushort)ParameterTable.me(11), node);
  }

  protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
  {
    UnlockMemoryBank((ushort)ParameterTable.me(11), node);

    //write settings
    var address = new byte[ParameterTable.me(1)];
    // The byte casts keep only the low 8 bits of groupAddress and groupSize.
    address[ParameterTable.me(2)] = (byte)groupAddress;
    WriteMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(7), address, node);

    var size = new byte[ParameterTable.me(1)];
    size[ParameterTable.me(2)] = (byte)groupSize;
    WriteMemoryBank((ushort)ParameterTable.me(11), (byte)ParameterTable.me(9), size, node);

    LockMemoryBank((ushort)ParameterTable.me(11), node);
  }

  #region Feature update callback

  /// <summary>
  /// Only SetGroupSize sets this and only HandleGroupAddressMessage reads it; it stays 0 until a
  /// size reply has arrived.
  /// </summary>
  private int _groupSize;

  protected void HandleDmxAddressMessage(CommunicationMessage message)
  {
    // Shifts the byte at me(2) back up and ORs in the byte at me(1), undoing the split made in
    // WriteDmxAddress.
    AddDmxAddressRow((message.Data[ParameterTable.me(2)] << ParameterTable.me(5)) | message.Data[ParameterTable.me(1)]);
  }

  protected void HandleGroupAddressMessage(CommunicationMessage message)
  {
    AddGroupingRow(_groupSize, Convert.ToInt32(message.Data[ParameterTable.me(2)]));
  }

  protected void AddDmxAddressRow(int dmxAddress)
  {
    FeatureData[FeatureSet.DriverAddressing.DmxAddress].Rows.Add(dmxAddress);
  }

  protected void AddGroupingRow(int groupSize, int groupAddress)
  {
    FeatureData[FeatureSet.DriverAddressing.Grouping].Rows.Add(groupSize, groupAddress);
  }

  #endregion
  #endregion
}
