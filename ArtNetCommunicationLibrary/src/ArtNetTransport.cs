/*
 * Bridges a UDP handler and Art-Net packet objects. Outgoing packets are serialized by PacketCodec
 * and passed to the UDP handler. Each incoming datagram is parsed by PacketCodec and raised again
 * as PacketArrived, together with its address and result. Subscribers live in one delegate field,
 * which the event accessors update without locks.
 */
using ArtNetCommunicationLibrary;
using System;
using System.Threading;

internal class ArtNetTransport
    : PacketHandler
{
    private readonly UdpHandler _udpHandler;
    private EventHandler<ControllerEventArgs> PacketReceived;

    internal ArtNetTransport(UdpHandler udpHandler)
    {
        _udpHandler = udpHandler;
        _udpHandler.UDPPacketReceived += UdpHandlerOnUDPPacketReceived;
    }

    #region Events

    public event EventHandler<ControllerEventArgs> PacketArrived
    {
        add
        {
            EventHandler<ControllerEventArgs> previousHandler = PacketReceived;

            EventHandler<ControllerEventArgs> currentHandler;
            // This is a lock-free update. The combined delegate is stored only if the field still
            // holds the value it was built from. If another thread changed the field in the
            // meantime, CompareExchange returns the newer value and the loop retries with it, so
            // no concurrent subscription is lost.
            do
            {
                currentHandler = previousHandler;
                EventHandler<ControllerEventArgs> handler = (EventHandler<ControllerEventArgs>)Delegate.Combine(currentHandler, value);
                previousHandler = Interlocked.CompareExchange(ref PacketReceived, handler, currentHandler);
            } while (previousHandler != currentHandler);
        }

        remove
        {
            EventHandler<ControllerEventArgs> previousHandler = PacketReceived;

            EventHandler<ControllerEventArgs> currentHandler;
            // Uses the same retry loop as add, but with Delegate.Remove. Removing a handler that
            // was never subscribed leaves the list unchanged.
            do
            {
                currentHandler = previousHandler;
                EventHandler<ControllerEventArgs> handler = (EventHandler<ControllerEventArgs>)Delegate.Remove(currentHandler, value);
                previousHandler = Interlocked.CompareExchange(ref PacketReceived, handler, currentHandler);
            } while (previousHandler != currentHandler);
        }
    }

    #endregion

    #region General

    public void SendPacket(ArtNetPacket packet, byte[] destinationAddress)
    {
        var data = PacketCodec.Serialize(packet);

        _udpHandler.SendPacket(data, destinationAddress);
    }

    #endregion

    #region Private Methods

    private void UdpHandlerOnUDPPacketReceived(object sender, ResultEventArgs args)
    {
        var data = args.Data;
        var packet = PacketCodec.ParsePacket(data);

        OnPacketReceived(packet, args.Address, args.Result);
    }

    private void OnPacketReceived(ArtNetPacket packet, byte[] address, ResultValue result)
    {
        // The field is read once into a local. That way, a concurrent unsubscribe between the null
        // check and the call cannot leave a null delegate to invoke.
        EventHandler<ControllerEventArgs> handler = PacketReceived;
        if (handler == null)
        {
            return;
        }

        handler(this, new ControllerEventArgs(packet, address, result));
    }
    #endregion
}
