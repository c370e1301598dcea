namespace NetworkLayout
{
	/// <summary>
	/// Node info of a device that is not read from a network, such as a virtual device.
	/// </summary>
	public class DefaultNodeInfo: NodeInfo
	{
	}
}
