using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class Bank7Accessor : MemoryBankHandler
{
    public Bank7Accessor(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort) ValueLookup.kz(7) };

    protected override void ReadBankValue(NetworkNode node) => this.ReadMemoryBank((ushort) ValueLookup.kz(7), (byte) ValueLookup.kz(8), (byte) ValueLookup.kz(5), new Action<CommunicationMessage>(this.cl), node);

    protected override void WriteBankValue(int value, NetworkNode node)
    {
      byte[] bytes = BitConverter.GetBytes(Convert.ToUInt16(value));
      Array.Reverse(bytes);
      this.UnlockMemoryBank((ushort) ValueLookup.kz(7), node);
      this.WriteMemoryBank((ushort) ValueLookup.kz(7), (byte) ValueLookup.kz(8), bytes, node);
      this.LockMemoryBank((ushort) ValueLookup.kz(7), node);
    }

    protected override void HandleResponse(
      CommunicationMessage message)
    {
      byte[] data = message.Data;
      Array.Reverse(data);
      int value = BitConverter.ToUInt16(data, ValueLookup.kz(0));
      this.cl(value);
    }

}
