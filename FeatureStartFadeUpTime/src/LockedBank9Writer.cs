using CommLayer;
using NetworkLayout;
using Utility;

internal class LockedBank9Writer : Bank9Accessor
{
    internal LockedBank9Writer(ICommunicationManager commManager)
      : base(commManager)
    {
    }

    protected override void WriteBankValue(int value, NetworkNode node)
    {
      this.UnlockMemoryBank((ushort) ValueLookup.kz(9), node);
      this.WriteMemoryBank((ushort) ValueLookup.kz(9), (byte) ValueLookup.kz(6), Conversion.ToBigEndianByteArray((ushort) value), node);
      this.LockMemoryBank((ushort) ValueLookup.kz(9), node);
    }
}
