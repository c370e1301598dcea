namespace NetworkLayout
{
	/// <summary>
	/// Node info of an NFC tag.
	/// </summary>
	public class NfcNodeInfo: NodeInfo
	{
		/// <summary>
		/// Gets or sets the kind of UID the tag carries.
		/// </summary>
		public UidType UidType { get; set; }
	}
}
