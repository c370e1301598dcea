/*
 * Reads and writes a node's burn-in settings through the memory-bank command base class. Each read
 * request passes ReadMemoryBank a callback, and that callback parses message.Data and hands the
 * result to dd. Each write builds a small byte array and sends it through WriteCommandEntry to the
 * same bank and entry. Two overrides skip the node and call the parameterless callbacks instead.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class BurnInConfigurator : MemoryBankCommand
{
  public BurnInConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager) { }

  public override List<UInt16> UsedMemoryBanks()
  {
    // This is the one bank that all three read requests address.
    return new List<ushort>() { (ushort)bo.mo(9) };
  }

  protected override void RequestEnableStatus(NetworkLayout.NetworkNode node)
  {
    ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(5), (byte)bo.mo(1), OnGetBurnInUninterrupted, node);
  }

  protected override void RequestValueStatus(NetworkLayout.NetworkNode node)
  {
    ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(2), (byte)bo.mo(1), OnGetBurnInLightsOn, node);
  }

  protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node)
  {
    ReadMemoryBank((ushort)bo.mo(9), (byte)bo.mo(10), (byte)bo.mo(3), OnGetBurnInDuration, node);
  }

  protected override void __n54f6c2c8befae0d0c8ac7725(NetworkLayout.NetworkNode node)
  {
    // The node argument is not used; this calls the parameterless overload rather than reading
    // from the node.
    OnGetBurnInUninterrupted();
  }

  protected override void SetValueStatus(NetworkLayout.NetworkNode node)
  {
    OnGetBurnInLightsOn();
  }

  protected override void WriteBurnInLevel(int burnInLevel, NetworkLayout.NetworkNode node)
  {
    Byte[] bytes = new Byte[bo.mo(3)];
    // Convert.ToByte throws OverflowException for a level outside 0 to 255.
    bytes[bo.mo(0)] = Convert.ToByte(burnInLevel);
    bytes[bo.mo(1)] = (byte)bo.mo(5);
    WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), bytes, node, bo.mo(1) != 0);
  }

  protected override void WriteBurnInTime(int burnInTime, NetworkLayout.NetworkNode node)
  {
    Byte[] bytes = new Byte[bo.mo(4)];
    bytes[bo.mo(3)] = (byte)bo.mo(0);
    // The duration is split into a quotient and a remainder by the same value that
    // OnGetBurnInDuration multiplies by. A quotient above 255 makes Convert.ToByte throw.
    bytes[bo.mo(0)] = Convert.ToByte(burnInTime / bo.mo(13));
    bytes[bo.mo(1)] = Convert.ToByte(burnInTime % bo.mo(13));
    WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), bytes, node, bo.mo(1) != 0);
  }

  protected override void WriteFeatureEnabled(Boolean featureEnabled, NetworkLayout.NetworkNode node)
  {
    Byte[] bytes = new Byte[bo.mo(1)];
    // The flag is encoded as one of two values rather than as 0 or 1.
    bytes[bo.mo(0)] = (byte)(featureEnabled ? bo.mo(3) : bo.mo(4));
    WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), bytes, node, bo.mo(1) != 0);
  }

  protected override void WriteEnableFlag(Boolean value, NetworkLayout.NetworkNode node)
  {
    Byte[] bytes = new Byte[bo.mo(1)];
    bytes[bo.mo(0)] = (byte)bo.mo(2);
    WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), bytes, node, bo.mo(1) != 0);
  }

  protected override void __nbc07fdc0d074166add6118ab(Boolean value, NetworkLayout.NetworkNode node)
  {
    Byte[] bytes = new Byte[bo.mo(1)];
    bytes[bo.mo(0)] = (byte)bo.mo(1);
    WriteCommandEntry((ushort)bo.mo(11), (byte)bo.mo(12), bytes, node, bo.mo(1) != 0);
  }

  void OnGetBurnInUninterrupted(CommunicationMessage message)
  {
    Byte value = message.Data[bo.mo(0)];
    // Only the byte equal to bo.mo(1) counts as true.
    dd(value == bo.mo(1));
  }

  void OnGetBurnInLightsOn(CommunicationMessage message)
  {
    Byte value = message.Data[bo.mo(0)];
    dd(value);
  }

  void OnGetBurnInDuration(CommunicationMessage message)
  {
    // Reverses WriteBurnInTime: quotient times the divisor plus the remainder, read from the same
    // two indexes the writer filled.
    Int32 value = bo.mo(13) * message.Data[bo.mo(0)] + message.Data[bo.mo(1)];
    dd(value);
  }

  void OnGetBurnInUninterrupted()
  {
    de(bo.mo(0) != 0);
  }

  void OnGetBurnInLightsOn()
  {
    df(bo.mo(0) != 0);
  }
}
