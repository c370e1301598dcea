using System;
using System.Globalization;

namespace ZigbeeIoLib
{
    /// <summary>
    /// Class containing node related information.  Implements IEquatable interface.
    /// </summary>
    [Serializable]
    public class ZigBeeNode : IEquatable<ZigBeeNode>
    {
        /// <summary>
        /// Enumeration to specify the type of device.
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// The numbering begins at 0, so a raw value cast to this enum maps in declaration
            /// order.
            /// </summary>
            DEVICETYPE_COORDINATOR = (0),
            DEVICETYPE_ROUTER,
            DEVICETYPE_ENDDEVICE,
            DEVICETYPE_NONE
        };

        /// <summary>
        /// Type of the device.
        /// </summary>
        public DeviceType Devicetype { get; set; }

        /// <summary>
        /// 64 bit extended Unique MAC address of the device.
        /// </summary>
        public ulong IeeeAddress { get; set; }

        /// <summary>
        /// Network of the device.
        /// </summary>
        public ulong ExtendedPanId { get; set; }

        /// <summary>
        /// InterPanScanResult is set if the zigbee node is retrieved during an interpan scan.
        /// <para>If this value is <c>True</c> then the zigbee node supports inter-pan communication.</para>
        /// </summary>
        public bool InterPanScanResult { get; set; }

        /// <summary>
        /// Constructor without inter-pan scan result.
        /// </summary>
        public ZigBeeNode(ulong ieeeAddress, ulong extendedPanId, DeviceType deviceType) : this(ieeeAddress, extendedPanId, deviceType, false) // default interpan is false
        {
        }

        /// <summary>
        /// Constructor with arguments..
        /// </summary>
        /// <param name="ieeeAddress">Device MAC address.</param>
        /// <param name="extendedPanId">Network identifier.</param>
        /// <param name="devicetype">Device type.</param>
        /// <param name="interPanScanResult">True if the device supports inter-pan communication.</param>

        public ZigBeeNode(ulong ieeeAddress, ulong extendedPanId, DeviceType devicetype, bool interPanScanResult)
        {
            Devicetype = devicetype;
            IeeeAddress = ieeeAddress;
            ExtendedPanId = extendedPanId;
            InterPanScanResult = interPanScanResult;
        }

        /// <summary>
        ///  Checks if the two ZigBeeNode are equal.
        /// </summary>
        /// <param name="other">the other zigbeenode to compare with</param>
        /// <returns>True if the zigbeenode is equal</returns>
        public bool Equals(ZigBeeNode other)
        {
            // The == here is reference equality, as no operator is overloaded.
            if (other == null)
                return false;
            // InterPanScanResult is not compared, so a node found by an inter-pan scan equals the
            // same node found otherwise.
            return ((this.Devicetype == other.Devicetype) &&
                    (this.IeeeAddress == other.IeeeAddress) &&
                    (this.ExtendedPanId == other.ExtendedPanId));
        }

        /// <summary>
        /// Compute a 32 bit hash code from the IEEE address.
        /// </summary>
        /// <returns>the 32 bit hash code</returns>
        public override int GetHashCode()
        {
            // The hash uses the IEEE address only, which equal nodes always share, so it stays
            // consistent with Equals.
            return IeeeAddress.GetHashCode();
        }

        /// <summary>
        ///  Default formatting of the ZigBeeNode.
        /// </summary>
        /// <returns>string formatted representation of the node</returns>
        public override string ToString()
        {
            // Addresses print as 16 hex digits, e.g. 0x1A prints as 000000000000001A.
            return String.Format(CultureInfo.InvariantCulture,
                                 "(Devicetype: {0}, IeeeAddress: {1:X16}, ExtendedPanId: {2:X16})",
                                 Devicetype, IeeeAddress, ExtendedPanId);
        }
    }
}
