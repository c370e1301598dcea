/*
 * Does the same addressing work as GroupingAddressFeature, but on a different memory bank with
 * different offsets, and adds reading and writing of a one-byte personality value. The inherited
 * callbacks still decode the DMX address and grouping replies, so this class only sets the bank,
 * the offsets and the personality path. Group size must still be read before group address,
 * because the inherited handler pairs each address with the stored size. Each write unlocks the
 * bank, writes the bytes, then locks it again.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class PersonalityFeature : GroupingAddressFeature
{
  internal PersonalityFeature(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  public override List<ushort> UsedMemoryBanks()
  {
    // Replaces the base bank rather than adding to it, so callers see only this bank in use.
    return new List<ushort> { (ushort)ParameterTable.me(6) };
  }

  #region DriverAddressing Implementation

  protected override void ReadDmxAddress(NetworkNode node)
  {
    // Uses the inherited decoder, so the two-byte layout written in WriteDmxAddress below must
    // match the one in GroupingAddressFeature.
    ReadMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(4), (byte)ParameterTable.me(0), HandleDmxAddressMessage, node);
  }

  protected override void ReadPersonality(NetworkNode node)
  {
    ReadMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(7), (byte)ParameterTable.me(1), HandlePersonalityMessage, node);
  }

  protected override void ReadGrouping(NetworkNode node)
  {
    // Here size sits at offset me(8) and address at me(9); WriteGrouping writes to the same pair
    // of offsets.
    ReadMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(8), (byte)ParameterTable.me(1), SetGroupSize, node);
    ReadMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(9), (byte)ParameterTable.me(1), HandleGroupAddressMessage, node);
  }

  protected override void WriteDmxAddress(int dmxAddress, NetworkNode node)
  {
    var dmx = new byte[ParameterTable.me(0)];
    dmx[ParameterTable.me(2)] = (byte)((dmxAddress >> ParameterTable.me(5)) & ParameterTable.me(10));
    dmx[ParameterTable.me(1)] = (byte)(dmxAddress & ParameterTable.me(10));

    UnlockMemoryBank((ushort)ParameterTable.me(6), node);

    //write settings
    WriteMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(4), dmx, node);

    LockMemoryBank((ushort)ParameterTable.me(6), node);
  }

  protected void HandlePersonalityMessage(CommunicationMessage message)
  {
    // Only the byte at index me(2) of the reply is used, and it is added as a single-value row of
    // the Personality table.
    AddPersonalityRow(message.Data[ParameterTable.me(2)]);
  }

  protected override void WritePersonality(byte personality, NetworkNode node)
  {
    UnlockMemoryBank((ushort)ParameterTable.me(6), node);

    //write settings
    var data = new byte[ParameterTable.me(1)];
    data[ParameterTable.me(2)] = personality;
    WriteMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(7), data, node);

    LockMemoryBank((ushort)ParameterTable.me(6), node);
  }

  protected override void WriteGrouping(int groupSize, int groupAddress, NetworkNode node)
  {
    UnlockMemoryBank((ushort)ParameterTable.me(6), node);

    //write settings
    var address = new byte[ParameterTable.me(1)];
    address[ParameterTable.me(2)] = (byte)groupAddress;
    WriteMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(9), address, node);

    var size = new byte[ParameterTable.me(1)];
    size[ParameterTable.me(2)] = (byte)groupSize;
    // The address is written before the size, the reverse of the read order in ReadGrouping.
    WriteMemoryBank((ushort)ParameterTable.me(6), (byte)ParameterTable.me(8), size, node);

    LockMemoryBank((ushort)ParameterTable.me(6), node);
  }

  #region Feature update callback

  protected void AddPersonalityRow(byte personality)
  {
    FeatureData[FeatureSet.DriverAddressing.Personality].Rows.Add(personality);
  }

  #endregion
  #endregion
}
