using System.Collections.Generic;
using System.Linq;
using NetworkLayout;

namespace MultiOne.Forms.VirtualDevice
{
    /// <summary>
    /// A device picked from the database to be added as a virtual device: its name, version and
    /// the features the database lists for it.
    /// </summary>
    internal class DeviceSelection
    {
        private readonly List<string> _featureIds;

        internal DeviceSelection(string displayName, string version, IEnumerable<string> featureIds)
        {
            DisplayName = displayName;
            Version = version;
            _featureIds = featureIds.ToList();
        }

        internal string DisplayName { get; }

        internal string Version { get; }

        /// <summary>
        /// The driver family the device's features show (the Cct or Clo feature); NOT_AVAILABLE when
        /// it has neither.
        /// </summary>
        internal DeviceType GetDeviceType()
        {
            if (_featureIds.Contains("Cct"))
            {
                return DeviceType.CCT;
            }
            if (_featureIds.Contains("Clo"))
            {
                return DeviceType.CLO;
            }
            return DeviceType.NOT_AVAILABLE;
        }
    }
}
