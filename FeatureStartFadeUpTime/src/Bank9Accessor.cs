using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class Bank9Accessor : MemoryBankHandler
{
    public Bank9Accessor(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort) ValueLookup.kz(9) };

    protected override void ReadBankValue(NetworkNode node) => this.ReadMemoryBank((ushort) ValueLookup.kz(9), (byte) ValueLookup.kz(6), (byte) ValueLookup.kz(5), new Action<CommunicationMessage>(this.cl), node);

    protected override void WriteBankValue(int value, NetworkNode node)
    {
      byte[] bytes1 = BitConverter.GetBytes(Convert.ToUInt16(value));
      Array.Reverse(bytes1);
      byte[] data = new byte[ValueLookup.kz(10)];
      data[ValueLookup.kz(0)] = bytes1[ValueLookup.kz(0)];
      data[ValueLookup.kz(2)] = bytes1[ValueLookup.kz(2)];
      this.WriteCommandEntry((ushort) ValueLookup.kz(11), (byte) ValueLookup.kz(12), data, node, ValueLookup.kz(2) != 0);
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
