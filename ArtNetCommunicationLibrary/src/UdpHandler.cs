using System;
using System.Net;
using System.Net.Sockets;
using ArtNetCommunicationLibrary;

/// <summary>
/// The UDP socket of the library: bound to the local port on every address, it sends datagrams to
/// the nodes' port and raises UDPPacketReceived for each datagram that arrives.
/// </summary>
internal class UdpHandler : IDisposable
{
    private readonly UdpClient _client;
    private readonly int _remotePort;

    internal UdpHandler(int localPort, int remotePort)
    {
        _remotePort = remotePort;
        _client = new UdpClient(new IPEndPoint(IPAddress.Any, localPort)) { EnableBroadcast = true };
        _client.BeginReceive(ReceiveCallback, null);
    }

    internal event EventHandler<ResultEventArgs> UDPPacketReceived;

    internal void SendPacket(byte[] data, byte[] destinationAddress)
    {
        _client.Send(data, data.Length, new IPEndPoint(new IPAddress(destinationAddress), _remotePort));
    }

    public void Dispose()
    {
        _client.Close();
    }

    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            IPEndPoint sender = null;
            byte[] data = null;
            try
            {
                data = _client.EndReceive(ar, ref sender);
            }
            catch (SocketException)
            {
                // An error report for an earlier send (e.g. port unreachable) carries no datagram.
            }

            if (data != null)
            {
                OnPacketReceived(data, sender.Address.GetAddressBytes());
            }

            _client.BeginReceive(ReceiveCallback, null);
        }
        catch (ObjectDisposedException)
        {
            // Closed: the receive loop ends here.
        }
    }

    private void OnPacketReceived(byte[] data, byte[] address)
    {
        try
        {
            UDPPacketReceived?.Invoke(this, new ResultEventArgs(ResultValue.Success, data, address));
        }
        catch (Exception e) when (e is ArgumentException || e is OverflowException || e is OutOfMemoryException)
        {
            // A datagram the packet classes cannot read (no Art-Net header, too short: a negative
            // array length, which Mono reports as OutOfMemoryException) is dropped, so it does not
            // end the receive loop.
        }
    }
}
