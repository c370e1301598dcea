/*
 * Describes a USB device by numeric vendor and product ids, an optional serial number and a
 * display name. Devices count as equal when both ids match and the serial numbers match, ignoring
 * letter case; the name plays no part.
 */
namespace Utility.IO
{
    using System;

    public class UsbDevice : IEquatable<UsbDevice>
    {
        /// <summary>
        /// Set only in the constructor, so the ids cannot change after construction, unlike
        /// SerialNumber and Name.
        /// </summary>
        readonly int _vendorId;
        readonly int _productId;

        public UsbDevice(int vendorId, int productId, string? serialNumber, string name)
        {
            _vendorId = vendorId;
            SerialNumber = serialNumber;
            Name = name;
            _productId = productId;
        }

        public int VendorId
        {
            get { return _vendorId; }
        }

        public string VendorIdAsString
        {
            get { return string.Format(cg.pw(17982), _vendorId.ToString(cg.pw(17958))); }
        }

        public int ProductId
        {
            get { return _productId; }
        }

        public string ProductIdAsString
        {
            get { return string.Format(cg.pw(17955), _productId.ToString(cg.pw(17963))); }
        }

        public string? SerialNumber
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public bool Equals(int vendorId, int productId, string? serialNumber)
        {
            if (_vendorId == vendorId && _productId == productId)
            {
                // Both serials are upper-cased before comparing, so "ab1" matches "AB1". Two null
                // serials count as equal, but null against any string does not.
                return SerialNumber?.ToUpperInvariant() == serialNumber?.ToUpperInvariant();
            }

            return false;
        }

        public bool Equals(UsbDevice other)
        {
            return this.Equals(other.VendorId, other.ProductId, other.SerialNumber);
        }
    }
}
