using NetworkLayout;

namespace ZigbeeCommunicationModule
{
    public partial class ZigbeeCommHandler
    {
        /// <summary>
        /// Carries the node whose groups QueryGroups rebuilds to its background thread.
        /// </summary>
        private sealed class GroupQueryContext
        {
            internal ZigbeeCommHandler owner;
            internal NetworkNode node;

            internal void RebuildOwnerGroups()
            {
                owner.RebuildGroupMembership(node);
            }
        }
    }

    /// <summary>
    /// Tells a node that is not on the IEEE address of a button event; the handler ends when any
    /// node is on that address.
    /// </summary>
    internal sealed class AddressMatcher
    {
        internal ButtonEventArgs target;

        internal bool IsTargetAddress(NetworkNode node)
        {
            return node.Address is ZigbeeDeviceAddress address && address.Address == target.IeeeAddress;
        }
    }

    /// <summary>
    /// True for a scanned device on another IEEE address than the network node, so a node that no
    /// scanned device matches is removed.
    /// </summary>
    internal sealed class DeviceAddressMatcher
    {
        internal NetworkNode networkNode;

        internal bool MatchesDeviceAddress(ZigbeeNode device)
        {
            return !(networkNode.Address is ZigbeeDeviceAddress address && address.Address == device.IeeeAddress);
        }
    }

    /// <summary>
    /// True for a network node on another IEEE address than the scanned device, so a device that
    /// no network node matches is added.
    /// </summary>
    internal sealed class DeviceNodeMatcher
    {
        internal ZigbeeNode node;

        internal bool MatchesNodeAddress(NetworkNode networkNode)
        {
            return !(networkNode.Address is ZigbeeDeviceAddress address && address.Address == node.IeeeAddress);
        }
    }

    /// <summary>
    /// The zone kind whose ids QueryGroups reads back for every device.
    /// </summary>
    internal static class IoConstants
    {
        internal const int GroupKindTypeCluster = (int)GroupKind.OccupancyControlZone;
    }

    /// <summary>
    /// Texts of the network structure, read from the part's resources by key; the .resx holds no
    /// text for them, so each reads as null.
    /// </summary>
    internal static class NetworkStructureStrings
    {
        internal static string LegacyPrefix => ExceptionStrings.ResourceManager.GetString(nameof(LegacyPrefix), ExceptionStrings.ResourceCulture);
    }
}
