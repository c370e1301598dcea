using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using Utility;

/// <inheritdoc />
internal sealed partial class DaliCommLayer : ICommissioning
{
    /// <inheritdoc />
    public event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone
    {
        add
        {
            var current = scanSingleDeviceCommissionHandler;
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<ScanSingleDeviceAndCommissionEventArgs>)Delegate.Combine(previous, value);
                // CompareExchange stores the combined delegate only if the field still holds the
                // value read; if another thread changed it in between, the loop retries with the
                // newer value, so no concurrent subscription is lost.
                current = Interlocked.CompareExchange(ref scanSingleDeviceCommissionHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            var current = scanSingleDeviceCommissionHandler;
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                // Delegate.Remove returns a new delegate, or null when the last handler goes; the
                // loop retries the same way as in add if the field changed meanwhile.
                var remaining = (EventHandler<ScanSingleDeviceAndCommissionEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref scanSingleDeviceCommissionHandler, remaining, previous);
            }
            while (current != previous);
        }
    }

    /// <inheritdoc />
    public event EventHandler<BooleanResultEventArgs> CompleteResetDone
    {
        add
        {
            var current = booleanResultHandler;
            EventHandler<BooleanResultEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<BooleanResultEventArgs>)Delegate.Combine(previous, value);
                // Same lock-free retry as the other event accessors, so concurrent subscribers to
                // this event are never dropped.
                current = Interlocked.CompareExchange(ref booleanResultHandler, combined, previous);
            }
            while (current != previous);
        }
        remove
        {
            var current = booleanResultHandler;
            EventHandler<BooleanResultEventArgs> previous;
            do
            {
                previous = current;
                var remaining = (EventHandler<BooleanResultEventArgs>)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref booleanResultHandler, remaining, previous);
            }
            while (current != previous);
        }
    }

    /// <inheritdoc />
    public void ScanByRandomAddressAndCommission(byte customAddress = 255)
    {
        // Always clear the cancellation source
        // when a scan operation is beginning.
        CancellationTokenAllocation();

        var numberOfDevices = _comm.ScanByRandomAddress(customAddress);

        // No devices found still counts as a successful scan, reported with an empty map.
        if (numberOfDevices == 0)
        {
            OnScanByRandomAddressAndCommissionDone(new Dictionary<byte, bool>(), true);
            return;
        }

        // With exactly one device, no short-address scan follows; the result is keyed by
        // customAddress (255 by default) with false.
        if (numberOfDevices == NumberOfDevices.One)
        {
            OnScanByRandomAddressAndCommissionDone(new Dictionary<byte, bool>
            {
                { customAddress, false }
            }, true);
            return;
        }

        // Get all short addresses.
        var discoveredDevices = _comm.ScanByShortAddress(_cancellationToken);

        // Map all short addresses to a boolean value that indicates whether the commissioning was
        // successful (knowing that it already existed on the network or was successfully commissioned
        // in a second attempt).
        var existingShortAddresses = discoveredDevices.DevicesByShortAddress
            .Where(e => e.Value == NumberOfDevices.One)
            .Select(e => e.Key)
            .ToDictionary(k => k, v => true);

        // Every short address with devices is listed, except those already counted as existing
        // above.
        var shortAddressesToCommission = discoveredDevices.DevicesByShortAddress
            .Where(e => e.Value>0 && e.Value != NumberOfDevices.One)
            .Select(e => e.Key)
            .ToList();

        // Commissioning also runs when no short address answered but uncommissioned devices were
        // counted.
        if (shortAddressesToCommission.Any() ||
            discoveredDevices.UncommissionedDevices != 0)
        {
            // Commission all uncommissioned devices,
            // then wait for them to be assigned new random addresses,
            // then commission devices on all short addresses.
            var shortAddressesAssigned = _comm.CommissionUncommissionedDevicesAndDevicesOnShortAddress(
                shortAddressesToCommission
            );

            // Add the newly commissioned addresses to the list.
            foreach (var shortAddress in shortAddressesAssigned)
            {
                // Dictionary.Add throws ArgumentException if an assigned address is already a key.
                existingShortAddresses.Add(shortAddress, true);
            }
        }

        OnScanByRandomAddressAndCommissionDone(existingShortAddresses, true);
    }

    /// <inheritdoc />
    public void ScanByShortAddress()
    {
        // Always clear the cancellation source
        // when a scan operation is beginning.
        CancellationTokenAllocation();

        var discoveredDevices = _comm
            .ScanByShortAddress(_cancellationToken);
        OnScanByShortAddressDone(discoveredDevices, true);
    }

    /// <inheritdoc />
    public void ScanSingleDeviceAndCommission()
    {
        // Always clear the cancellation source
        // when a scan operation is beginning.
        CancellationTokenAllocation();

        // Scan for a single device that already has a short address.
        var shortAddress = _comm.ScanSingleDeviceByShortAddress(_cancellationToken);

        // A device that already has a short address is reported as is, without commissioning.
        if (shortAddress.HasValue)
        {
            OnScanSingleDeviceAndCommissionDone(shortAddress, true);
            return;
        }

        // Commission the device and receive the new short address.
        var newShortAddress = _comm.CommissionSingleDevice();

        if (newShortAddress.HasValue)
        {
            OnScanSingleDeviceAndCommissionDone(newShortAddress, true);
            return;
        }

        // Reached only when no device already had an address and commissioning returned none.
        OnScanSingleDeviceAndCommissionDone(null, false);
    }

    /// <inheritdoc />
    public void CompleteReset()
    {
        // Always clear the cancellation source
        // when a scan operation is beginning.
        CancellationTokenAllocation();

        var success = _comm.CompleteReset();
        OnCompleteResetDone(success);
    }

    /// <inheritdoc />
    public void AbortScan()
    {
        // Only calls that take _cancellationToken observe this; the commissioning and reset calls
        // in this class are given no token.
        _cancellationSource.Cancel();
    }

    /// <inheritdoc />
    public bool AbortScanSupported()
    {
        // Always true, since AbortScan only cancels the shared source.
        return true;
    }

    /// <summary>
    /// Handles the event when a scan operation by short address is done.
    /// </summary>
    /// <param name="discoveredDevices">The discovered devices.</param>
    /// <param name="success">true if the scan was successful; otherwise, false.</param>
    private void OnScanByShortAddressDone(DiscoveredDevices discoveredDevices, bool success)
    {
        scanShortAddressHandler?.Invoke(this, new ScanByShortAddressEventArgs(discoveredDevices, success));
    }

    /// <summary>
    /// Handles the event when a scan and commission operation
    /// by random address is done.
    /// </summary>
    /// <param name="shortAddresses">The short addresses, with their commissioning success.</param>
    /// <param name="success">true if the scan was successful; otherwise, false.</param>
    private void OnScanByRandomAddressAndCommissionDone(Dictionary<byte, bool> shortAddresses, bool success)
    {
        // The ?. reads the field once, so a handler removed concurrently cannot cause a
        // NullReferenceException here.
        scanByRandomAddressDone?.Invoke(this, 
            new ScanByRandomAddressAndCommissionEventArgs(shortAddresses, success));
    }

    /// <summary>
    /// Handles the event when a single device scan and commission operation is done.
    /// </summary>
    /// <param name="shortAddress">The discovered short address.</param>
    /// <param name="success">true if the scan was successful; otherwise, false.</param>
    private void OnScanSingleDeviceAndCommissionDone(byte? shortAddress, bool success)
    {
        scanSingleDeviceCommissionHandler?.Invoke(this, 
            new ScanSingleDeviceAndCommissionEventArgs(shortAddress, success));
    }

    /// <summary>
    /// Handles the status event.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="DiscoverStatusEventArgs"/> instance containing the event data.</param>
    private void CommHandler_DiscoverStatus(object sender, DiscoverStatusEventArgs e)
    {
        // Re-raised with this layer as sender, not the underlying comm object.
        discoverStatusHandler?.Invoke(this, new DiscoverStatusEventArgs(e.StatusMessage, e.NumberOfDevicesFound));
    }

    /// <summary>
    /// Handles the event when a complete reset is done.
    /// </summary>
    /// <param name="success">true if the complete reset was successful; otherwise, false.</param>
    private void OnCompleteResetDone(bool success)
    {
        booleanResultHandler?.Invoke(this, new BooleanResultEventArgs(success));
    }

    /// <summary>
    /// Raises the device initialization done event and clears the cancellation source.
    /// </summary>
    private void OnDeviceInitDone()
    {
        deviceInitDoneHandler?.Invoke(this, new EventArgs { });
        CancellationTokenAllocation();
    }
}
