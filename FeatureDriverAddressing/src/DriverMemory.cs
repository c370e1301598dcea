/*
 * Reads and writes a driver node's DMX address and grouping, all held in the single memory bank
 * `me(11)`, through the bank operations of `DeviceMemoryBase`. Each read passes a callback that
 * decodes the reply message and appends a row to the matching `FeatureData` table. Group size and
 * group address arrive as two separate replies joined through the shared `_groupSize` field. Every
 * write is placed between an unlock and a lock of the bank.
 */
using NetworkLayout;

internal class DriverMemory : DeviceMemoryBase
{
  internal DriverMemory(CommLayer.ICommunicationManager commManager) : base(commManager) { }

  /// <summary>
  /// Reports the one bank that every read and write in this class targets; the legacy subclass
  /// overrides this with its own bank.
  /// </summary>
  public override System.Collections.Generic.List<ushort> UsedMemoryBanks() => new System.Collections.Generic.List<ushort>() { (ushort)MemoryOffsets.me(11) };

  protected override void ReadDmxAddress(NetworkNode node)
  {
    // Requests `me(0)` bytes at property `me(12)`, which `WriteDmxAddress` also writes, so the
    // reply decodes with the same byte split.
    ReadMemoryBank((ushort)MemoryOffsets.me(11), (byte)MemoryOffsets.me(12), (byte)MemoryOffsets.me(0), (message) => OnDmxAddressReceived(message), node);
  }

  protected override void ReadGrouping(NetworkNode node)
  {
    // The size read is issued before the address read because `OnGroupAddressReceived` takes the
    // size from `_groupSize`, which only `OnGroupSizeReceived` sets.
    ReadMemoryBank((ushort)MemoryOffsets.me(11), (byte)MemoryOffsets.me(9), (byte)MemoryOffsets.me(1), (message) => OnGroupSizeReceived(message), node);
    ReadMemoryBank((ushort)MemoryOffsets.me(11), (byte)MemoryOffsets.me(7), (byte)MemoryOffsets.me(1), (message) => OnGroupAddressReceived(message), node);
  }

  protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
  {
    byte[] payload = new byte[MemoryOffsets.me(0)];
    // Splits the address into two masked bytes: the value shifted right by `me(5)` goes at index
    // `me(2)`, and the unshifted value goes at index `me(1)`; `OnDmxAddressReceived` reverses
    // this.
    payload[MemoryOffsets.me(2)] = (byte)(dmxAddress >> MemoryOffsets.me(5) & MemoryOffsets.me(10));
    payload[MemoryOffsets.me(1)] = (byte)(dmxAddress & MemoryOffsets.me(10));
    // The bank is unlocked before the write and locked again afterwards, the same pattern every
    // write here follows.
    UnlockMemoryBank((ushort)MemoryOffsets.me(11), node);
    WriteMemoryBank((ushort)MemoryOffsets.me(11), (byte)MemoryOffsets.me(12), payload, node);
    LockMemoryBank((ushort)MemoryOffsets.me(11), node);
  }

  protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
  {
    // One unlock/lock pair covers both writes, which go to the same properties `ReadGrouping`
    // reads back.
    UnlockMemoryBank((ushort)MemoryOffsets.me(11), node);
    int addressBank = MemoryOffsets.me(11);
    int addressProperty = MemoryOffsets.me(7);
    byte[] addressPayload = new byte[MemoryOffsets.me(1)];
    // The cast keeps only the low 8 bits, so a group address above 255 is stored truncated; the
    // same applies to the group size below.
    addressPayload[MemoryOffsets.me(2)] = (byte)groupAddress;
    WriteMemoryBank((ushort)addressBank, (byte)addressProperty, addressPayload, node);
    int sizeBank = MemoryOffsets.me(11);
    int sizeProperty = MemoryOffsets.me(9);
    byte[] sizePayload = new byte[MemoryOffsets.me(1)];
    sizePayload[MemoryOffsets.me(2)] = (byte)groupSize;
    WriteMemoryBank((ushort)sizeBank, (byte)sizeProperty, sizePayload, node);
    LockMemoryBank((ushort)MemoryOffsets.me(11), node);
  }

  /// <summary>
  /// Rebuilds the address: the byte at `me(2)` is shifted left by `me(5)` and OR-ed with the byte
  /// at `me(1)`.
  /// </summary>
  protected void OnDmxAddressReceived(CommLayerInterface.CommunicationMessage message) => StoreDmxAddress((message.Data[MemoryOffsets.me(2)] << MemoryOffsets.me(5)) | message.Data[MemoryOffsets.me(1)]);

  protected void OnGroupSizeReceived(CommLayerInterface.CommunicationMessage message) => _groupSize = message.Data[MemoryOffsets.me(2)];

  /// <summary>
  /// The row pairs this address with whatever `_groupSize` holds now, so it is only correct if the
  /// size reply was handled first.
  /// </summary>
  protected void OnGroupAddressReceived(CommLayerInterface.CommunicationMessage message) => StoreGrouping(this._groupSize, (int)message.Data[MemoryOffsets.me(2)]);

  protected void StoreGrouping(int groupSize, int groupAddress)
  {
    // The Grouping table row carries the size at index `me(2)` and the address at index `me(1)`.
    object[] row = new object[MemoryOffsets.me(0)];
    row[MemoryOffsets.me(2)] = groupSize;
    row[MemoryOffsets.me(1)] = groupAddress;
    FeatureData[Utility.FeatureSet.DriverAddressing.Grouping].Rows.Add(row);
  }

  protected void StoreDmxAddress(int groupAddress)
  {
    // Each call appends a new single-cell row rather than replacing an earlier one.
    object[] row = new object[MemoryOffsets.me(1)];
    row[MemoryOffsets.me(2)] = groupAddress;
    FeatureData[Utility.FeatureSet.DriverAddressing.DmxAddress].Rows.Add(row);
  }
}
