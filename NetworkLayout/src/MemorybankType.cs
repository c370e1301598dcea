namespace NetworkLayout
{
	/// <summary>
	/// The memory bank layout of a device.
	/// </summary>
	public enum MemorybankType
	{
		NoMemorybank,
		OnlyPrimaryMemorybank,
		BYTEBASED,
		WORDBASED,
		Header1,
		Header1_v2,
		Nfc,
		NTag,
		Type2_Bit,
		Arria10,
		Spi,
		Volatile
	}
}
