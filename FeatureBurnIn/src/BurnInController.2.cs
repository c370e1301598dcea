/*
 * Turns burn-in read and write requests for a network node into memory-bank traffic. Each read
 * calls ReadMemoryBank on the bank key that UsedMemoryBanks reports and names a private callback.
 * That callback decodes the reply's Data and passes the result to BurnInOnReceived,
 * BurnInLevelReceived or BurnInTimeReceived. Each write builds a small byte payload and sends it
 * with WriteCommandEntry using identical target arguments, so the writes differ only in payload.
 * The apply methods send nothing and report straight back.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class BurnInController : MemoryBankCommandBase
{
  public BurnInController(ICommunicationManager commManager) : base(commManager)
  {
  }

  /// <summary>
  /// This holds the same ConstantSource.Get(9) key the three read methods pass to ReadMemoryBank,
  /// so a read from another bank must be listed here too.
  /// </summary>
  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { (ushort)ConstantSource.Get(9) };
  }

  protected override void ReadStatusFlag(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantSource.Get(9), (byte)ConstantSource.Get(5), (byte)ConstantSource.Get(1), BurnInOnReceivedCallback, node);
  }

  protected override void ReadStatusValue(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantSource.Get(9), (byte)ConstantSource.Get(2), (byte)ConstantSource.Get(1), BurnInLevelReceivedCallback, node);
  }

  protected override void ReadBurnInTime(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConstantSource.Get(9), (byte)ConstantSource.Get(10), (byte)ConstantSource.Get(3), BurnInTimeReceivedCallback, node);
  }

  protected override void ApplyStatusFlag(NetworkNode node)
  {
    ClearStatusFlag();
  }

  protected override void ApplyStatusValue(NetworkNode node)
  {
    ClearStatusValue();
  }

  /// <summary>
  /// Convert.ToByte throws OverflowException when burnInLevel is outside 0 to 255.
  /// </summary>
  protected override void WriteBurnInLevel(int burnInLevel, NetworkNode node)
  {
    byte[] data = new byte[ConstantSource.Get(3)];
    data[ConstantSource.Get(0)] = Convert.ToByte(burnInLevel);
    data[ConstantSource.Get(1)] = (byte)ConstantSource.Get(5);

    WriteCommandEntry((ushort)ConstantSource.Get(11), (byte)ConstantSource.Get(12), data, node, ConstantSource.Get(1) != 0);
  }

  protected override void WriteBurnInTime(int burnInTime, NetworkNode node)
  {
    byte[] data = new byte[ConstantSource.Get(4)];

    // With divisor D from ConstantSource.Get(13), a time t is sent as t / D and t % D, and
    // BurnInTimeReceivedCallback rebuilds D * high + low, so both must use the same D and t / D
    // must fit a byte.
    data[ConstantSource.Get(0)] = Convert.ToByte(burnInTime / ConstantSource.Get(13));
    data[ConstantSource.Get(1)] = Convert.ToByte(burnInTime % ConstantSource.Get(13));
    data[ConstantSource.Get(3)] = (byte)ConstantSource.Get(0);

    WriteCommandEntry((ushort)ConstantSource.Get(11), (byte)ConstantSource.Get(12), data, node, ConstantSource.Get(1) != 0);
  }

  protected override void WriteFeatureFlag(bool featureEnabled, NetworkNode node)
  {
    byte[] data = new byte[ConstantSource.Get(1)];

    data[ConstantSource.Get(0)] = (byte)(featureEnabled ? ConstantSource.Get(3) :
      ConstantSource.Get(4));

    WriteCommandEntry((ushort)ConstantSource.Get(11), (byte)ConstantSource.Get(12), data, node, ConstantSource.Get(1) != 0);
  }

  protected override void WriteDisabledState(bool value, NetworkNode node)
  {
    byte[] data = new byte[ConstantSource.Get(1)];

    data[ConstantSource.Get(0)] = (byte)ConstantSource.Get(2);

    WriteCommandEntry((ushort)ConstantSource.Get(11), (byte)ConstantSource.Get(12), data, node, ConstantSource.Get(1) != 0);
  }

  protected override void WriteEnabledState(bool value, NetworkNode node)
  {
    byte[] data = new byte[ConstantSource.Get(1)];

    // Same command as WriteDisabledState; only the payload constant differs.
    data[ConstantSource.Get(0)] = (byte)ConstantSource.Get(1);

    WriteCommandEntry((ushort)ConstantSource.Get(11), (byte)ConstantSource.Get(12), data, node, ConstantSource.Get(1) != 0);
  }

  private void BurnInOnReceivedCallback(CommunicationMessage message)
  {
    byte burnInOnByte = message.Data[ConstantSource.Get(0)];

    // Only a byte equal to ConstantSource.Get(1) reports true; any other value reports false.
    BurnInOnReceived(burnInOnByte == ConstantSource.Get(1));
  }

  private void BurnInLevelReceivedCallback(CommunicationMessage message)
  {
    byte burnInLevelByte = message.Data[ConstantSource.Get(0)];

    BurnInLevelReceived(burnInLevelByte);
  }

  private void BurnInTimeReceivedCallback(CommunicationMessage message)
  {
    // Reverses the split in WriteBurnInTime: the byte at the Get(0) index counts whole divisors,
    // the byte at Get(1) is the remainder.
    int burnInTime = (ConstantSource.Get(13) * message.Data[ConstantSource.Get(0)]) +
                     message.Data[ConstantSource.Get(1)];

    BurnInTimeReceived(burnInTime);
  }

  private void ClearStatusFlag()
  {
    // No message goes to the node; the result is the comparison ConstantSource.Get(0) != 0, and
    // ClearStatusValue reports the same way.
    OnStatusFlagApplied(ConstantSource.Get(0) != 0);
  }

  private void ClearStatusValue()
  {
    OnStatusValueApplied(ConstantSource.Get(0) != 0);
  }
}
