using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class BankNineWriteHandler : BankNineHandler
{
	internal BankNineWriteHandler(ICommunicationManager commManager) : base(commManager)
	{
	}
	
	protected override void OnValueWrite(int value, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConfigValues.Get(9), node);
		WriteMemoryBank(
			(ushort)ConfigValues.Get(9), 
			(byte)ConfigValues.Get(6), 
			Conversion.ToBigEndianByteArray((ushort)value),
			node);
		LockMemoryBank((ushort)ConfigValues.Get(9), node);
	}
}
