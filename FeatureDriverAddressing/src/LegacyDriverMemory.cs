/*
 * Handles legacy driver nodes, whose settings sit in bank `me(6)` under different property
 * numbers, and adds reading and writing of a personality byte. It reuses the parent's reply
 * decoders and row storage. The group size and address therefore still pass through the inherited
 * `_groupSize` field. Every write keeps the unlock, write, lock order used by the parent.
 */
using NetworkLayout;

internal class LegacyDriverMemory : DriverMemory
{
  internal LegacyDriverMemory(CommLayer.ICommunicationManager commManager) : base(commManager) { }

  /// <summary>
  /// Replaces the parent's bank with `me(6)`, the only bank this class touches.
  /// </summary>
  public override System.Collections.Generic.List<ushort> UsedMemoryBanks() => new System.Collections.Generic.List<ushort>() { (ushort)MemoryOffsets.me(6) };

  protected override void ReadDmxAddress(NetworkNode node)
  {
    // Same `me(0)`-byte read as the parent, but at property `me(4)`; `OnDmxAddressReceived`
    // decodes it unchanged.
    ReadMemoryBank((ushort)MemoryOffsets.me(6), (byte)MemoryOffsets.me(4), (byte)MemoryOffsets.me(0), (message) => OnDmxAddressReceived(message), node);
  }

  protected override void ReadPersonality(NetworkNode node)
  {
    // Reads one byte at property `me(7)`, the property `WritePersonality` writes.
    ReadMemoryBank((ushort)MemoryOffsets.me(6), (byte)MemoryOffsets.me(7), (byte)MemoryOffsets.me(1), (message) => OnPersonalityReceived(message), node);
  }

  protected override void ReadGrouping(NetworkNode node)
  {
    // The size read again precedes the address read, since `OnGroupAddressReceived` combines the
    // address with the `_groupSize` that `OnGroupSizeReceived` leaves behind; size is read from
    // `me(8)` and address from `me(9)`.
    ReadMemoryBank((ushort)MemoryOffsets.me(6), (byte)MemoryOffsets.me(8), (byte)MemoryOffsets.me(1), (message) => OnGroupSizeReceived(message), node);
    ReadMemoryBank((ushort)MemoryOffsets.me(6), (byte)MemoryOffsets.me(9), (byte)MemoryOffsets.me(1), (message) => OnGroupAddressReceived(message), node);
  }

  protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
  {
    byte[] payload = new byte[MemoryOffsets.me(0)];
    // The byte split matches the parent, so a value written here decodes through the inherited
    // `OnDmxAddressReceived`.
    payload[MemoryOffsets.me(2)] = (byte)(dmxAddress >> MemoryOffsets.me(5) & MemoryOffsets.me(10));
    payload[MemoryOffsets.me(1)] = (byte)(dmxAddress & MemoryOffsets.me(10));
    UnlockMemoryBank((ushort)MemoryOffsets.me(6), node);
    WriteMemoryBank((ushort)MemoryOffsets.me(6), (byte)MemoryOffsets.me(4), payload, node);
    LockMemoryBank((ushort)MemoryOffsets.me(6), node);
  }

  protected override void WritePersonality(byte personality, NetworkNode node)
  {
    // Unlocks before the one-byte write to property `me(7)` and locks again afterwards.
    UnlockMemoryBank((ushort)MemoryOffsets.me(6), node);
    int memBank = MemoryOffsets.me(6);
    int property = MemoryOffsets.me(7);
    byte[] payload = new byte[MemoryOffsets.me(1)];
    payload[MemoryOffsets.me(2)] = personality;
    WriteMemoryBank((ushort)memBank, (byte)property, payload, node);
    LockMemoryBank((ushort)MemoryOffsets.me(6), node);
  }

  protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
  {
    // Address goes to `me(9)` and size to `me(8)`, matching `ReadGrouping`; the byte casts drop
    // any bits above the low 8.
    UnlockMemoryBank((ushort)MemoryOffsets.me(6), node);
    int addressBank = MemoryOffsets.me(6);
    int addressProperty = MemoryOffsets.me(9);
    byte[] addressPayload = new byte[MemoryOffsets.me(1)];
    addressPayload[MemoryOffsets.me(2)] = (byte)groupAddress;
    WriteMemoryBank((ushort)addressBank, (byte)addressProperty, addressPayload, node);
    int sizeBank = MemoryOffsets.me(6);
    int sizeProperty = MemoryOffsets.me(8);
    byte[] sizePayload = new byte[MemoryOffsets.me(1)];
    sizePayload[MemoryOffsets.me(2)] = (byte)groupSize;
    WriteMemoryBank((ushort)sizeBank, (byte)sizeProperty, sizePayload, node);
    LockMemoryBank((ushort)MemoryOffsets.me(6), node);
  }

  /// <summary>
  /// Takes only the byte at index `me(2)` of the reply.
  /// </summary>
  protected void OnPersonalityReceived(CommLayerInterface.CommunicationMessage message) => StorePersonality(message.Data[MemoryOffsets.me(2)]);

  protected void StorePersonality(byte personality)
  {
    // Appends a one-cell row to the Personality table on every reply received.
    object[] row = new object[MemoryOffsets.me(1)];
    row[MemoryOffsets.me(2)] = personality;
    FeatureData[Utility.FeatureSet.DriverAddressing.Personality].Rows.Add(row);
  }
}
