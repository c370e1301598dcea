/*
 * Declares the contracts for a DMX lighting network stack. A provider starts with a cancellation
 * token and hands out a primary and a secondary lighting controller. A network interface sends
 * Art-Net packets and RDM requests and reports status through events. A discovery service reports
 * results and status through events. Controllers expose their universe, priority, name and DMX
 * port.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;

interface IControllerProvider {
    void Start(CancellationToken token);
    ILightingController GetPrimaryController();
    ILightingController GetSecondaryController();
}

interface IDmxNetwork {
    event EventHandler<ControllerEventArgs> StatusChanged;
    void StartListening(CancellationToken token);
    void StopListening();
    void Restart();
    void Flush();
    /// <summary>
    /// Binds a packet handler to a controller given as an IP byte array, a port byte and a universe
    /// number.
    /// </summary>
    void RegisterController(PacketHandler packetHandler, byte[] controllerIpAddress, byte port, int universe);
    void SubscribeUniverse(int universe);
    void SetPacketDelay(int delayTimeBetweenPackets);
    /// <summary>
    /// The device argument may be omitted, in which case it arrives as null.
    /// </summary>
    int GetNodeCount(DeviceRecord device = null);
    void SendPoll(DeviceRecord device = null);
    void SendPacket(ArtNetPacket packet, DeviceRecord device = null);
    /// <summary>
    /// Unlike SendRequest below, this overload can target a device record.
    /// </summary>
    byte SendDeviceRequest(RdmDataPacket packet, int transactionId, DeviceRecord device = null);
    byte SendRequest(RdmDataPacket packet, int transactionId);
}

/// <summary>
/// Unknown has value zero, so an unassigned field of this type reads as Unknown.
/// </summary>
enum ResponseState {
    Unknown,
    Answered,
}

enum DiscoveryMode {
    None,
    DiscoverControllers,
    DiscoverDevices
}

interface IDiscoveryService {
    event EventHandler<DiscoverResultEventArgs> DiscoverResultReceived;
    event EventHandler<DiscoverStatusEventArgs> DiscoverStatusChanged;
    /// <summary>
    /// Because this is a HashSet, each universe number appears at most once.
    /// </summary>
    HashSet<int> DiscoveredUniverses {
        get;
    }
    void StartDiscovery();
    void LoadNetworkLayout(NetworkNode rootNode);
}

interface ILightingController {
    event EventHandler<ControllerEventArgs> StatusChanged;
    event EventHandler<EventArgs> Stopped;
    int Universe {
        get;
    }
    /// <summary>
    /// Priority is the only settable property here.
    /// </summary>
    int Priority {
        get;
        set;
    }
    string Name {
        get;
    }
    byte DmxPort {
        get;
    }
    void Connect();
    void RunAsync(CancellationToken token);
    void Disconnect();
    void MergePriority(ILightingController priorityController);
    void Refresh();
    void SendPacket(ArtNetPacket packet);
    byte SendRequest(RdmDataPacket packet, int transactionId);
}
