/*
 * Reads and writes one memory bank on a network node. A read passes the response to dc as a single
 * true or false check. Setting node power writes one byte to the same bank, with an unlock before
 * the write and a lock after it.
 */
using CommLayer.InterfaceProxy;

internal class NodeMemoryBankController : MemoryBankOperation
{
	public NodeMemoryBankController(CommLayer.ICommunicationManager commManager): base(commManager)
	{
		_commInterfaceProxy = new CommunicationInterfaceProxy(commManager);
	}

	public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
	{
		// The list holds one bank number, the same one that the read and write below use.
		return new System.Collections.Generic.List<ushort> {
			(ushort)ConstantTable.lw(5)
		};
	}

	protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank((ushort)ConstantTable.lw(5), (byte)ConstantTable.lw(3), (byte)ConstantTable.lw(0), dc, node);
	}
	protected override void EvaluateResponse(CommLayerInterface.CommunicationMessage message)
	{
		System.Byte b = message.Data[ConstantTable.lw(2)];

		// dc gets true only when the byte at offset lw(2) equals lw(0).
		dc(b == ConstantTable.lw(0));
	}

	protected override void ConfigureNodePower(System.Boolean enabled, NetworkLayout.NetworkNode node)
	{
		// The proxy call runs only when disabling, and it comes before the bank write.
		if (!enabled)
		{
			_commInterfaceProxy.EnablePowerSupply(node);
		}
		System.Int32 value = enabled ? ConstantTable.lw(0) : ConstantTable.lw(2);
		// The write happens only between this unlock and the lock that follows it.
		base.UnlockMemoryBank((ushort)ConstantTable.lw(5), node);
		System.Byte[] array = new System.Byte[ConstantTable.lw(0)];
		array[ConstantTable.lw(2)] = (byte)value;
		base.WriteMemoryBank((ushort)ConstantTable.lw(5), (byte)ConstantTable.lw(3), array, node);
		base.LockMemoryBank((ushort)ConstantTable.lw(5), node);
	}
}
