/*
 * Subclasses MemoryBankReader but works on a single memory bank, the one UsedMemoryBanks reports.
 * It reads that bank with ck as the callback. ApplyState writes the flag byte into the bank
 * between UnlockMemoryBank and LockMemoryBank calls. ProcessResponse treats the state as on only
 * when one response byte matches exactly.
 */
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

internal class MemoryBankWriter : MemoryBankReader
{
  public MemoryBankWriter(CommLayer.ICommunicationManager commManager)
    : base(commManager)
  {
  }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort>() {
      (ushort) ValueProvider.kq(7)
    };
  }

  protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
  {
    this.ReadMemoryBank((ushort) ValueProvider.kq(7), (byte) ValueProvider.kq(8), (byte) ValueProvider.kq(0), new System.Action<CommunicationMessage>(this.ck), node);
  }

  protected override void ApplyState(bool enabled, NetworkNode node)
  {
    byte value = (byte) (enabled ? ValueProvider.kq(0) : ValueProvider.kq(1));
    // The unlock, write and lock calls all use the same bank, in that order.
    this.UnlockMemoryBank((ushort) ValueProvider.kq(7), node);
    int bank = ValueProvider.kq(7);
    int offset = ValueProvider.kq(8);
    byte[] data = new byte[ValueProvider.kq(0)];
    data[ValueProvider.kq(1)] = value;
    this.WriteMemoryBank((ushort) bank, (byte) offset, data, node);
    this.LockMemoryBank((ushort) ValueProvider.kq(7), node);
  }

  protected override void ProcessResponse(CommunicationMessage message)
  {
    // This is an exact match with no mask, unlike the reader, so any other byte value counts as
    // off.
    bool on = message.Data[ValueProvider.kq(1)] == ValueProvider.kq(0);
    this.ck(on);
  }
}
