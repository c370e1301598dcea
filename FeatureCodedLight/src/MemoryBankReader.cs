/*
 * Extends BankAccessBase to read and set a state on a network node. __n5af0acca57065538ce20fc86
 * starts a memory bank read and passes ck as the callback. ApplyState sends a command entry built
 * from the flag. ProcessResponse reduces one response byte to a bool for ck. UsedMemoryBanks
 * reports no memory banks.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class MemoryBankReader : BankAccessBase
{
  public MemoryBankReader(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>();
  }

  protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ValueProvider.kq(4), (byte) ValueProvider.kq(5), (byte) ValueProvider.kq(0), new System.Action<CommunicationMessage>(this.ck), node);
  }

  protected override void ApplyState(bool enabled, NetworkNode node)
  {
    // The data array holds the flag byte at one index and a fixed ValueProvider value at another,
    // and goes out through WriteCommandEntry.
    byte value = (byte) (enabled ? ValueProvider.kq(0) : ValueProvider.kq(1));
    byte[] data = new byte[ValueProvider.kq(2)];
    data[ValueProvider.kq(1)] = value;
    data[ValueProvider.kq(0)] = (byte) ValueProvider.kq(2);
    this.WriteCommandEntry((ushort) ValueProvider.kq(6), (byte) ValueProvider.kq(0), data, node, ValueProvider.kq(0) != 0);
  }

  protected override void ProcessResponse(CommunicationMessage message)
  {
    // This masks the byte before comparing it, so only the masked bits decide the result.
    this.ck((message.Data[ValueProvider.kq(1)] & ValueProvider.kq(3)) > ValueProvider.kq(1));
  }
}
