using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// The resets of IAddressing, beside SetAddress: they program the default short address.
/// </summary>
internal sealed partial class DaliCommLayer : IAddressing
{
    /// <summary>
    /// Gives every device on the bus the default short address at once, by broadcast, and raises
    /// AllAddressesReset with the result.
    /// </summary>
    public void ResetAllAddresses(NetworkNode rootNode)
    {
        RaiseShortAddressResult(IsDaliAddressedNode(rootNode) && AssignDefaultShortAddress(BROADCAST_ADDRESS));
    }

    /// <summary>
    /// Gives one device the default short address and raises AddressReset with the result. As in
    /// SetAddress, the node's own address object takes the new value once the device accepted it.
    /// </summary>
    public void ResetAddress(NetworkNode nodeToReset)
    {
        DaliAddress address = nodeToReset?.Address as DaliAddress;
        bool result = IsDaliAddressedNode(nodeToReset) && AssignDefaultShortAddress(address.Address);
        if (result)
        {
            address.Address = (byte)ConstantTable.td(16);
        }

        RaiseProgramResult(result);
    }
}
