namespace NetworkLayout
{
	/// <summary>
	/// How far a device has come in being found and read.
	/// </summary>
	public enum NetworkState
	{
		Commission,
		Loaded,
		OPERATIONAL,
		UnknownDevice,
		ERROR
	}
}
