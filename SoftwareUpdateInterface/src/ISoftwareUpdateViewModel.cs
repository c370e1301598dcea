using System;
using System.Collections.Generic;
using NetworkLayout;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// State of a software update shared by the executor, its data handler and the update form.
    /// </summary>
    public interface ISoftwareUpdateViewModel
    {
        /// <summary>
        /// Raised when the loaded file's validity, details or parts change.
        /// </summary>
        event EventHandler ViewModelChanged;

        /// <summary>
        /// Raised when a device is added or removed, or a device's selection or support changes.
        /// </summary>
        event EventHandler DeviceSelectionChanged;

        List<IUpdateDevice> Devices { get; }
        IUpdateDevice DeviceInProgress { get; set; }
        SoftwareUpdateState SoftwareUpdateState { get; set; }
        NetworkNode BroadCastNode { get; set; }
        int NumberOfAttempts { get; set; }
        bool UpdateValid { get; set; }
        Dictionary<string, string> UpdateFileDetails { get; set; }
        Dictionary<int, string> UpdateParts { get; set; }

        void AddSelectedDevice(IUpdateDevice device);
        void ClearSelectedDevices();
    }
}
