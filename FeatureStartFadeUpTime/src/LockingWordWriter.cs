using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class LockingWordWriter : SecondaryBankHandler
{ 
    internal LockingWordWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteCommandValue(int value, NetworkNode node)
    {
        //Write the value to the node.
        UnlockMemoryBank(BankNumber(), node);
        WriteMemoryBank(BankNumber(), StartOffset(), Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank(BankNumber(), node);
    }
}
