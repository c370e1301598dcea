using System;
using CapabilitiesModule;
using CommLayer;
using NetworkLayout;

namespace MultiOne
{
    /// <summary>
    /// Finds out which access mechanism guards a device's protected features before they are read
    /// or written, and reports it through <see cref="AccessMechanismReturned"/>.
    /// No part of the program names where a device keeps its access mechanism, so a read reports
    /// <see cref="AccessMechanism.None"/>, the undefined mechanism, which the callers handle as
    /// needing no access step.
    /// </summary>
    public class AccessMechanismReader
    {
        private readonly ICommunicationManager _commManager;

        public AccessMechanismReader(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        /// <summary>
        /// Raised once per <see cref="ReadAccessMechanism"/>, when <see cref="DeviceAccessMechanism"/>
        /// holds the result. Callers subscribe before the read and unsubscribe in their handler.
        /// </summary>
        public event EventHandler AccessMechanismReturned;

        /// <summary>
        /// The mechanism of the device last read; None before any read.
        /// </summary>
        public AccessMechanism DeviceAccessMechanism { get; private set; }

        public void ReadAccessMechanism(NetworkNode node)
        {
            DeviceAccessMechanism = AccessMechanism.None;
            AccessMechanismReturned?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A feature is open, reachable without an access step, when the device has no access
        /// mechanism.
        /// </summary>
        public bool IsOpoenFeature(string featureLongName)
        {
            return DeviceAccessMechanism == AccessMechanism.None;
        }
    }
}
