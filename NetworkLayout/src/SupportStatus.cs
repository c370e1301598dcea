namespace NetworkLayout
{
	/// <summary>
	/// Whether the program supports a device.
	/// </summary>
	public enum SupportStatus
	{
		Supported,
		NotSupported,
		NotSupportedByProfile
	}
}
