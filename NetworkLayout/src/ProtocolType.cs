namespace NetworkLayout
{
	/// <summary>
	/// The protocol a network node is reached by. The address spaces of the memory-bank interfaces
	/// start at MemoryBank1 and follow CommType: MemoryBank1 + (int)commType is the address space
	/// of that communication type, so the protocols reached through a CommType stand from
	/// MemoryBank1 on, in CommType's order.
	/// </summary>
	public enum ProtocolType
	{
		EGON,
		DaliOverIpProtocol,
		BluetoothLowEnergyLight,
		MemoryBank1,
		Nfc = MemoryBank1,
		Dali,
		Zigbee,
		ArtNetProtocol
	}
}
