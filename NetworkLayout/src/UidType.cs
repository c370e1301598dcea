namespace NetworkLayout
{
	/// <summary>
	/// The kind of unique id an NFC tag carries, coded in bits 7 to 5 of its device properties.
	/// </summary>
	public enum UidType
	{
		Default,
		ISO15693_Tag_UID,
		Zentevik_Legic_Prime_Tag_specific,
		Zentevik_Advant_Tag,
		/// <summary>
		/// A code no member stands for; outside the 0 to 7 range of the bits.
		/// </summary>
		Unknown = -1
	}
}
