/*
 * Holds state for a partial class implementing IZigbeeCoordinator: collections keyed by 64-bit
 * ids, five events for subscribers, a command channel and mock memory records under 16-bit keys.
 */
using System;
using System.Collections.Generic;

using System.Timers;

/// <summary>
/// Implementation of a fake device for testing and development purpose
/// </summary>
partial class DeviceClient : IZigbeeCoordinator
{
    #region Fake Network types

    /// <summary>
    /// Readonly fixes only the reference, so the dictionary's contents can still change.
    /// </summary>
    private readonly Dictionary<UInt64, ZigbeeNode> _nodes;
    private readonly List<UInt64> _networks;
    private readonly Dictionary<UInt64, ZoneIdPair> _deviceZoneInfo;

    #endregion

    #region Public Events

    public event EventHandler<AreaScanEventArgs> AreaScanCompleted;
    public event EventHandler<DeviceEventArgs2> NetworkOpened;
    public event EventHandler<DeviceEventArgs> NetworkShutdown;
    public event EventHandler<AddToNetworkResult> MemberAddedToNetwork;
    public event EventHandler<RemoveEventArgs> MemoryBankWritten;

    #endregion

    private AdapterInfo commandChannel;
    /// <summary>
    /// Each 16-bit key maps to a list, so several records can share one key.
    /// </summary>
    private readonly Dictionary<UInt16, List<MemoryRecord>> _memoryBankMockData;
}
