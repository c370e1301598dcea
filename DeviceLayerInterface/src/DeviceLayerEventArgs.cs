using System;
using CommLayerInterface;
using NetworkLayout;

namespace DeviceLayerInterface {
    /// <summary>
    /// Raised when another device is selected; both values stay empty when no device was selected
    /// before.
    /// </summary>
    public class DeviceEventArgs : EventArgs {
        public IDevice PreviousDevice { get; set; }
        public CommType CommType { get; set; }
    }

    public class VirtualDeviceEventArgs : EventArgs {
        public IDevice VirtualDevice { get; set; }
    }

    /// <summary>
    /// The node whose short address was set.
    /// </summary>
    public class AddressSetEventArgs : EventArgs {
        public NetworkNode NetworkNode { get; set; }
    }

    /// <summary>
    /// The reply to a data container read or write.
    /// </summary>
    public class DataChangedEventArgs : EventArgs {
        public DataChangedEventArgs(CommunicationMessage communicationMessage) {
            CommunicationMessage = communicationMessage;
        }

        public CommunicationMessage CommunicationMessage { get; }
    }

    /// <summary>
    /// The transaction id a data container request got, which its reply will carry.
    /// </summary>
    public class TransactionIdAssignedEventArgs : EventArgs {
        public TransactionIdAssignedEventArgs(int transactionId) {
            TransactionId = transactionId;
        }

        public int TransactionId { get; }
    }
}
