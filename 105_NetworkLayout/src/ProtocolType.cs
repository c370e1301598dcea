namespace NetworkLayout
{
	/// <summary>
	/// The protocol a network node is reached by. The address spaces of the memory-bank interfaces
	/// start at MemoryBank1 and follow CommType: MemoryBank1 + (int)commType is the address space
	/// of that communication type, so the values from MemoryBank1 on stay last.
	/// </summary>
	public enum ProtocolType
	{
		Dali,
		Zigbee,
		Nfc,
		ArtNetProtocol,
		DaliOverIpProtocol,
		BluetoothLowEnergyLight,
		EGON,
		MemoryBank1
	}
}
