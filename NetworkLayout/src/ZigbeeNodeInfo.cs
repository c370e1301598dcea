namespace NetworkLayout
{
	/// <summary>
	/// Node info of a ZigBee device.
	/// </summary>
	public class ZigbeeNodeInfo: NodeInfo
	{
		/// <summary>
		/// Gets or sets the model identifier the device reports.
		/// </summary>
		public string ModelIdentifier { get; set; }

		/// <summary>
		/// Gets or sets whether the device was found by an inter-PAN scan.
		/// </summary>
		public bool InterPanScanResult { get; set; }
	}
}
