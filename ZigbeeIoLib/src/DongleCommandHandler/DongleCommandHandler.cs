using System;
using System.IO;
using Zentevik.FlexUnit;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.DongleCommandHandler
{
    internal enum ConnectionEventType
    {
        Opened,
        Closed
    }

    internal class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ConnectionEventType eventType)
        {
            EventType = eventType;
        }

        public ConnectionEventType EventType { get; private set; }
    }

    internal interface IConnectionObserver
    {
        void HandleConnectionEvent(object sender, ConnectionEventArgs args);
    }

    internal interface IDongleCmdHandler
    {
        void RegisterAckHandler(string component, DeviceMonitor.AckMessageHandler ackHandler);
        void RegisterMessageHandler(Command type, DeviceMessageParser parser, DeviceMessageReceivedDelegate handler);
        bool SendAndWaitForAck(Command command, int timeout);
    }

    /// <summary>
    /// Owns the port to the dongle and the monitor that watches it.
    /// </summary>
    internal class DongleCommandHandler : IDongleCmdHandler
    {
        private readonly DeviceMonitor deviceMonitor;
        private Port port;

        public DongleCommandHandler(IActionRunner actionRunner)
        {
            deviceMonitor = new DeviceMonitor(actionRunner);
        }

        /// <summary>
        /// False when the port cannot be opened, or one is open already.
        /// </summary>
        public bool Open(string comPort)
        {
            if (IsOpen())
            {
                return false;
            }
            try
            {
                Port newPort = Port.Factory(comPort);
                newPort.Open();
                port = newPort;
            }
            catch (Exception)
            {
                return false;
            }
            deviceMonitor.Start(port);
            return true;
        }

        /// <summary>
        /// False when no port is open.
        /// </summary>
        public bool Close()
        {
            if (port == null)
            {
                return false;
            }
            deviceMonitor.Stop();
            port.Close();
            port = null;
            return true;
        }

        public bool IsOpen()
        {
            return port != null && port.IsOpen;
        }

        public void RegisterAckHandler(string component, DeviceMonitor.AckMessageHandler ackHandler)
        {
            deviceMonitor.RegisterAckHandler(component, ackHandler);
        }

        public void RegisterMessageHandler(Command type, DeviceMessageParser parser, DeviceMessageReceivedDelegate handler)
        {
            deviceMonitor.RegisterMessageHandler(type, parser, handler);
        }

        /// <summary>
        /// True when no acknowledgement came within timeout milliseconds.
        /// </summary>
        public bool SendAndWaitForAck(Command command, int timeout)
        {
            // A closed or failing port gives no acknowledgement.
            if (!IsOpen())
            {
                return true;
            }
            try
            {
                return deviceMonitor.SendAndWaitForAck(command, timeout);
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException)
            {
                return true;
            }
        }
    }
}
