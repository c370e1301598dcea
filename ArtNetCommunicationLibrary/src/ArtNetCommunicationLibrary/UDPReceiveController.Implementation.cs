using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// Provides UDP communications functions.
    /// </summary>
    internal class UdpListener : IUdpListener, IDisposable
    {
        #region Private Constant Fields

        /// <summary>
        /// Defines the received buffer space.
        /// </summary>
        private const int RECEIVED_BUFFER_SPACE = 2147483647; // maximum value

        #endregion

        #region Private Fields

        /// <summary>
        /// Define the object of UDP protocol.
        /// </summary>
        private UdselriNia _udselriNia;

        /// <summary>
        /// Define the IP address to be allocated to the device.
        /// </summary>
        private IPAddress _ipAddress;

        /// <summary>
        /// Define an end port information.
        /// </summary>
        private int _endPointPort;

        #endregion

        /// <summary>
        /// Finalizes an instance of the <see cref="UdpListener"/> class.
        /// </summary>
        ~UdpListener()
        {
            Dispose(false);
        }

        /// <summary>
        /// Called when a message received.
        /// </summary>
        public event EventHandler<UDPReceivedEventArgs> MessageReceived2;

        /// <summary>
        /// Indicates whether connection is open or not.
        /// </summary>
        public bool IsActive
        {
            get;
            private set;
        }

        #region Communication Functions

        /// <summary>
        /// Gather to the Ethernet adapter information of the local device and return it.
        /// </summary>
        /// <returns>EthernetAdapter information.</returns>
        public Dictionary<string, string> GetNetworkAdapter()
        {
            var nicEthernet = default(NetworkInterface[]);
            var count = default(int);
            var ipAddress = default(string);
            var dictionary = new Dictionary<string, string>();
            nicEthernet = NetworkInterface.GetAllNetworkInterfaces();
            count = 0;
            while (count < nicEthernet.Length)
            {
                switch (nicEthernet[count].NetworkInterfaceType)
                {
                    case NetworkInterfaceType.Ethernet:
                        ipAddress = StringDecoder.GetString(33531);
                        foreach (var netAdapter in nicEthernet[count].GetIPProperties().UnicastAddresses)
                        {
                            if (netAdapter.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                ipAddress = netAdapter.Address.ToString();
                            }
                        }

                        // An adapter with no IPv4 address keeps the default text. If an adapter
                        // has several IPv4 addresses, the last one listed wins. Add throws if two
                        // adapters report the same name.
                        dictionary.Add(nicEthernet[count].Name, ipAddress);
                        break;
                    default:
                        break;
                }

                count++;
            }

            return dictionary;
        }

        /// <summary>
        /// UDP connect.
        /// </summary>
        /// <param name="address">Address of IP.</param>
        /// <param name="port">Port.</param>
        public void UDPConnect(byte[] address, int port)
        {
            _endPointPort = port;
            try
            {
                // IPAddress accepts 4 bytes for IPv4 or 16 for IPv6; any other length throws
                // ArgumentException, which the SocketException handler below does not catch.
                _ipAddress = new IPAddress(address);
                var communicationEndPoint = new IPEndPoint(_ipAddress, _endPointPort);
                _udselriNia = new UdselriNia();
                _udselriNia.Client.SetSocketOption((SocketOptionLevel)ValueDecoder.GetValue(77), (SocketOptionName)ValueDecoder.GetValue(78), ValueDecoder.GetValue(79));
                _udselriNia.Client.SetSocketOption((SocketOptionLevel)ValueDecoder.GetValue(77), (SocketOptionName)ValueDecoder.GetValue(9), true);
                _udselriNia.Client.SetSocketOption((SocketOptionLevel)ValueDecoder.GetValue(77), (SocketOptionName)ValueDecoder.GetValue(80), false);
                _udselriNia.Client.SetSocketOption((SocketOptionLevel)ValueDecoder.GetValue(77), (SocketOptionName)ValueDecoder.GetValue(4), true);
                _udselriNia.Client.SetSocketOption(SocketOptionLevel.IP, (SocketOptionName)ValueDecoder.GetValue(49), true);
                _udselriNia.Client.SendTimeout = ValueDecoder.GetValue(8);
                _udselriNia.Client.EnableBroadcast = true;
                _udselriNia.Client.MulticastLoopback = false;
                // All socket options are set before Bind, because some options take effect only on
                // a socket that is not yet bound.
                _udselriNia.Client.Bind(communicationEndPoint);
                // IsActive becomes true only after Bind succeeds; if Bind throws a
                // SocketException, IsActive ends up false.
                IsActive = true;
                var state = new ReceiveState
                {
                    Client = _udselriNia,
                };
                EndPoint remoteEP = communicationEndPoint;
                // Starts the receive loop; each completion is handled by ReceiveCallback, which
                // posts the next receive.
                state.Client.Client.BeginReceiveMessageFrom(state.Buffer, 0, state.BufferLength, SocketFlags.None, ref remoteEP, new AsyncCallback(ReceiveCallback), state);
            }
            catch (SocketException)
            {
                IsActive = false;
            }
        }

        /// <summary>
        /// UDP disconnect.
        /// </summary>
        public void Close()
        {
            if (_udselriNia != null)
            {
                // Closing the socket also completes the outstanding receive, which then stops in
                // ReceiveCallback.
                _udselriNia.Client.Close();
            }

            IsActive = false;
        }

        /// <summary>
        /// Send command.
        /// </summary>
        /// <param name="packet">Packet information.</param>
        /// <param name="destinationAddress">Destination IP address.</param>
        public void SendPacket(byte[] packet, byte[] destinationAddress)
        {
            // The destination must be 4 or 16 bytes. The packet goes to the same port number this
            // listener bound; before UDPConnect that port is 0.
            var remoteIpAddress = new IPAddress(destinationAddress);

            var targetEndPoint = new IPEndPoint(remoteIpAddress, _endPointPort);

            // Calls made before UDPConnect send nothing and raise no error.
            if (_udselriNia != null)
            {
                try
                {
                    _udselriNia.Send(packet, packet.Length, targetEndPoint);
                }
                catch (SocketException)
                {
                    // A failed send marks the listener inactive but leaves the socket open and the
                    // receive loop running.
                    IsActive = false;
                }
            }
        }

        #endregion

        #region Receive_Dispose Functions

        /// <summary>
        /// Releases the resources used by the listener.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Receive Callback.
        /// </summary>
        /// <param name="ar">Status of an asynchronous operation.</param>
        private void ReceiveCallback(IAsyncResult ar)
        {
            var socketFlags = default(SocketFlags);
            try
            {
                var receivedBuffer = (ReceiveState)ar.AsyncState;
                socketFlags = SocketFlags.None;
                var communicationEndPoint = (EndPoint)new IPEndPoint(IPAddress.Any, _endPointPort);
                var ipInformation = default(IPPacketInformation);
                // The sender's endpoint is written into communicationEndPoint; its starting value
                // only has to be an IPv4 endpoint so the result can be cast to IPEndPoint.
                var targetByteLength = receivedBuffer.Client.Client.EndReceiveMessageFrom(ar, ref socketFlags, ref communicationEndPoint, out ipInformation);
                var address = ((IPEndPoint)communicationEndPoint).Address;
                // Broadcasts sent by this socket come back to it, so datagrams whose sender equals
                // the bound local address are dropped and raise no event.
                if (!address.Equals(_ipAddress))
                {
                    if (MessageReceived2 != null)
                    {
                        // The copy is trimmed to the received length, so handlers get only the
                        // payload and not the rest of the 2048-byte buffer.
                        var localMessage = new byte[targetByteLength];
                        Array.Copy(receivedBuffer.Buffer, localMessage, targetByteLength);
                        // An IPv4 sender gives 4 address bytes.
                        var addressLength = address.GetAddressBytes().Length;
                        var boxAddress = new byte[addressLength];
                        Array.Copy(address.GetAddressBytes(), boxAddress, addressLength);
                        // The handler runs on another thread, so a slow subscriber does not delay
                        // re-arming the receive below.
                        Utility.Threading.ThreadedExecution(() => MessageReceived2(this, new UDPReceivedEventArgs(ResultValue.Success, localMessage, boxAddress)), StringDecoder.GetString(33523));
                    }
                }

                // Each pending receive gets its own state and a fresh 2048-byte buffer, so the
                // next datagram never writes into a buffer from an earlier one.
                var newReceiveBuffer = new ReceiveState
                {
                    Client = receivedBuffer.Client,
                };
                EndPoint endPoint = new IPEndPoint(_ipAddress, _endPointPort);
                // This re-arms the loop; without it only the first datagram would ever be
                // received.
                newReceiveBuffer.Client.Client.BeginReceiveMessageFrom(newReceiveBuffer.Buffer, 0, newReceiveBuffer.BufferLength, SocketFlags.None, ref endPoint, new AsyncCallback(ReceiveCallback), newReceiveBuffer);
            }
            catch (ObjectDisposedException)
            {
            }
            catch (SocketException)
            {
                // A receive error such as a port-unreachable reply ends only this receive; post
                // the next one so the loop keeps running.
                var failedState = (ReceiveState)ar.AsyncState;
                var retryReceiveBuffer = new ReceiveState
                {
                    Client = failedState.Client,
                };
                EndPoint retryEndPoint = new IPEndPoint(_ipAddress, _endPointPort);
                try
                {
                    retryReceiveBuffer.Client.Client.BeginReceiveMessageFrom(retryReceiveBuffer.Buffer, 0, retryReceiveBuffer.BufferLength, SocketFlags.None, ref retryEndPoint, new AsyncCallback(ReceiveCallback), retryReceiveBuffer);
                }
                catch (ObjectDisposedException)
                {
                }
                catch (SocketException)
                {
                    IsActive = false;
                }
            }
        }

        /// <summary>
        /// Releases the resources used by the listener.
        /// </summary>
        /// <param name="disposing">Defines whether managed resources are released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // When called from the finalizer (disposing is false), Close is skipped and only the
            // client itself is released.
            if (disposing)
            {
                Close();
            }

            if (_udselriNia == null)
            {
                return;
            }

            _udselriNia.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Class that defines state information of a receive buffer.
    /// </summary>
    internal class ReceiveState
    {
        #region Private Constant Fields

        /// <summary>
        /// Defines the buffer size.
        /// </summary>
        private const int BUFFER_SIZE = 2048;

        #endregion

        #region Private Fields

        /// <summary>
        /// Define the length of an receive buffer.
        /// </summary>
        private readonly int _bufferLength;

        /// <summary>
        /// Define an object that stores the state of a socket interface and its asynchronous process.
        /// </summary>
        private UdselriNia _udselriNia;

        /// <summary>
        /// Define an array byte of receive buffer.
        /// </summary>
        private byte[] _bufer;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiveState"/> class.
        /// </summary>
        public ReceiveState()
        {
            _bufferLength = BUFFER_SIZE;
            // BufferLength reads _bufferLength, so the field must be assigned before the buffer is
            // created; datagrams longer than 2048 bytes do not fit.
            Buffer = new byte[BufferLength];
        }

        #endregion

        #region Encapsulated Functions

        /// <summary>
        /// Gets the length of an receive buffer.
        /// </summary>
        public int BufferLength
        {
            get
            {
                return _bufferLength;
            }
        }

        /// <summary>
        /// Gets or sets an object that stores the state of a socket interface and its asynchronous process.
        /// </summary>
        public UdselriNia Client
        {
            get
            {
                return _udselriNia;
            }

            set
            {
                _udselriNia = value;
            }
        }

        /// <summary>
        /// Gets or sets an array byte of receive buffer.
        /// </summary>
        public byte[] Buffer
        {
            get
            {
                return _bufer;
            }

            set
            {
                _bufer = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Class that holds a text.
    /// </summary>
    internal class TextHolder
    {
        #region Private Fields

        /// <summary>
        /// Define a text.
        /// </summary>
        private string _text;

        #endregion

        #region Encapsulated Functions

        /// <summary>
        /// Gets or sets a text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                _text = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TextHolder"/> class.
        /// </summary>
        /// <param name="text">Text.</param>
        public TextHolder(string text)
        {
            _text = text;
        }
    }
}
