/// <summary>
/// Base of the classes that send and receive Art-Net packets on a network.
/// </summary>
internal abstract class PacketHandler
{
}
