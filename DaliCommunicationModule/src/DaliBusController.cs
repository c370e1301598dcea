/*
 * Drives a DALI bus through whichever DaliIoHandler in the shared list has IsActive set, to check
 * bus readiness, count and discover control gear, and obtain or reset short addresses. Each
 * operation picks the active handler again and returns an empty or default result when it is not
 * connected. Otherwise it issues DALI reads and writes such as RANDOMISE,
 * QUERY_RANDOM_ADDRESS_H/M/L, DTR0 followed by SET_SHORT_ADDRESS, and RESET. Discovery can fall
 * back to a memory bank read through the DaliModule. Progress goes out through DeviceDiscovered,
 * raised directly, and CommissioningProgressed, forwarded from the handler's CommissioningEvent
 * while commissioning runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using IOLab.Dali;
using System.Collections;

internal class DaliBusController
{
    private const byte BROADCAST_ADDRESS = 0xFF;
    private const byte NO_SHORT_ADDRESS = 0xFF;

    /// <summary>
    /// The list is kept by reference, so changes the owner makes to its contents or to IsActive
    /// decide which handler the next call uses.
    /// </summary>
    private readonly List<DaliIoHandler> _daliIoHandlers;
    /// <summary>
    /// Used only by CheckMemoryBank.
    /// </summary>
    private readonly DaliModule _memoryBankModule;


    internal DaliBusController(List<DaliIoHandler> handlers, DaliModule memoryBankModule)
    {
        _daliIoHandlers = handlers;
        _memoryBankModule = memoryBankModule;
    }

    /// <summary>
    /// Readiness depends on both commands: the reset must return default(DaliResults), and the
    /// short-address reset result must equal (DaliResults)td(2).
    /// </summary>
    public bool CheckBusReady()
    {
        // The handler is picked again on every call; First throws InvalidOperationException if no
        // handler has IsActive set.
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected)
            return ConstantTable.td(2) != 0;

        // Both commands are sent before either result is checked, so the short-address reset goes
        // out even when the reset failed.
        DaliResults resetResult = SendReset((byte)ConstantTable.td(16));
        DaliResults shortAddressResetResult = ResetShortAddress((byte)ConstantTable.td(16));
        if (resetResult != default(DaliResults))
            return ConstantTable.td(2) != 0;
        return shortAddressResetResult == (DaliResults)ConstantTable.td(2);
    }

    /// <summary>
    /// RaiseDeviceDiscovered(td(2)) fires before any bus traffic. The RandomiseAddress result is
    /// offset by td(71) to pick a case. For example, a result of td(71)+2 reaches case 2, which
    /// randomises once more and counts td(1) devices only if that retry returns default.
    /// </summary>
    public NumberOfDevices CountDevices(byte customAddress = BROADCAST_ADDRESS)
    {
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected)
            return (NumberOfDevices)ConstantTable.td(2);

        RaiseDeviceDiscovered(ConstantTable.td(2));

        DaliResults daliResult = RandomiseAddress(customAddress);
        switch ((int)daliResult - ConstantTable.td(71))
        {
            case 0:
                return (NumberOfDevices)ConstantTable.td(3);
            case 1:
                // When the offset is 1, the memory bank read decides between td(1) and td(2)
                // devices.
                if (CheckMemoryBank())
                {
                    RaiseDeviceDiscovered(ConstantTable.td(1));
                    return (NumberOfDevices)ConstantTable.td(1);
                }
                return (NumberOfDevices)ConstantTable.td(2);
            case 2:
                daliResult = RandomiseAddress(customAddress);
                if (daliResult != default(DaliResults))
                    return (NumberOfDevices)ConstantTable.td(3);
                RaiseDeviceDiscovered(ConstantTable.td(1));
                return (NumberOfDevices)ConstantTable.td(1);
            default:
                return (NumberOfDevices)ConstantTable.td(2);
        }
    }

    public DiscoveredDevices DiscoverDevices(CancellationToken cancellationToken)
    {
        // Passes td(2) != 0 as stopAfterOneDevice, while FindFirstShortAddress passes td(1) != 0.
        return DiscoverDevices(cancellationToken, ConstantTable.td(2) != 0);
    }

    /// <summary>
    /// Discovers a device address.
    /// </summary>
    /// <returns>Short address of the discovered device, or null if no device could be discovered.</returns>
    public byte? FindFirstShortAddress(CancellationToken cancellationToken)
    {
        byte? shortAddress = null;

        var discoverResult = DiscoverDevices(cancellationToken, ConstantTable.td(1) != 0);

        // Takes the first entry valued td(1), in the dictionary's enumeration order. Returns null
        // if no entry matches.
        foreach (var deviceInfo in discoverResult.DevicesByShortAddress)
        {
            var shortAddressByte = deviceInfo.Key;
            var numberOfDevices = deviceInfo.Value;
            if (numberOfDevices == (NumberOfDevices)ConstantTable.td(1))
            {
                shortAddress = shortAddressByte;
                break;
            }
        }

        return shortAddress;
    }

    public byte? GetFirstFreeShortAddress()
    {
        // The stop-after-one path resets the short address at td(16) and then reads the handler's
        // address list. Indexing with td(2) throws ArgumentOutOfRangeException if the list has too
        // few elements.
        var discoveredShortAddresses = CommissionDevices(ConstantTable.td(1) != 0, ConstantTable.td(2) != 0);
        if (!discoveredShortAddresses.Any())
            return null;

        return discoveredShortAddresses[ConstantTable.td(2)];
    }

    public List<byte> GetShortAddresses()
    {
        // Differs from GetAllShortAddresses only in the keepExistingShortAddresses flag passed to
        // StartCommissioning.
        return CommissionDevices(ConstantTable.td(2) != 0, ConstantTable.td(2) != 0);
    }

    public List<byte> GetAllShortAddresses()
    {
        return CommissionDevices(ConstantTable.td(2) != 0, ConstantTable.td(1) != 0);
    }

    public List<byte> ResetShortAddresses(List<byte> shortAddresses)
    {
        // Each reset result is ignored. With an empty list only the re-read runs.
        foreach (var shortAddress in shortAddresses)
            ResetShortAddress(shortAddress);
        return GetAllShortAddresses();
    }

    /// <summary>
    /// Each address gets QUERY_CONTROL_GEAR. A td(71) result or a default result increments the
    /// running count and raises DeviceDiscovered. A td(71) result marks the address td(3). Any
    /// other non-default result skips the address. A default result leads to a random-address
    /// query, which yields td(1) on default and td(3) otherwise.
    /// </summary>
    private DiscoveredDevices DiscoverDevices(CancellationToken cancellationToken, bool stopAfterOneDevice)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);

        if (!daliIoHandler.IsConnected)
            return DiscoveredDevices.None;

        RaiseDeviceDiscovered(ConstantTable.td(2));
        var foundDevices = new Dictionary<byte, NumberOfDevices>();
        int numberOfDevicesFound = ConstantTable.td(2);

        foreach (var address in GetBallastAddresses())
        {
            // Cancelling ends the loop early, but the missing-short-address query below still runs
            // unless stopAfterOneDevice is set.
            if (cancellationToken.IsCancellationRequested)
                break;

            byte controlGearReply = (byte)ConstantTable.td(2);
            DaliResults daliResult = daliIoHandler.DaliRead(address, new Dali_QUERY_CONTROL_GEAR(), ref controlGearReply);
            if ((int)daliResult == ConstantTable.td(71) || daliResult == default(DaliResults))
            {
                numberOfDevicesFound += ConstantTable.td(1);
                RaiseDeviceDiscovered(numberOfDevicesFound);
            }
            if ((int)daliResult == ConstantTable.td(71))
                foundDevices[address] = (NumberOfDevices)ConstantTable.td(3);
            else if (daliResult != default(DaliResults))
                continue;
            else
            {
                DaliResults randomAddressResult = QueryRandomAddress(address);
                if (randomAddressResult == default(DaliResults))
                {
                    foundDevices[address] = (NumberOfDevices)ConstantTable.td(1);
                    if (stopAfterOneDevice)
                        return new DiscoveredDevices(foundDevices, (NumberOfDevices)ConstantTable.td(2));
                }
                else
                    foundDevices[address] = (NumberOfDevices)ConstantTable.td(3);
            }
        }

        // Reaching here in single-device mode means no td(1) entry was found, so any td(3) entries
        // collected are dropped.
        if (stopAfterOneDevice)
            return new DiscoveredDevices(new Dictionary<byte, NumberOfDevices>(), (NumberOfDevices)ConstantTable.td(2));

        byte missingShortAddressReply = (byte)ConstantTable.td(2);
        // The broadcast-style query at td(16) sets the reported count: td(71) maps to td(3),
        // default maps to td(1), and anything else maps to td(2).
        DaliResults res = daliIoHandler.DaliRead((byte)ConstantTable.td(16), new Dali_QUERY_MISSING_SHORT_ADDRESS(), ref missingShortAddressReply);
        NumberOfDevices numberOfDevices;
        if ((int)res == ConstantTable.td(71))
            numberOfDevices = (NumberOfDevices)ConstantTable.td(3);
        else if (res == default(DaliResults))
            numberOfDevices = (NumberOfDevices)ConstantTable.td(1);
        else
            numberOfDevices = (NumberOfDevices)ConstantTable.td(2);

        // The memory bank fallback runs only when no address answered and the mapped count equals
        // default(NumberOfDevices).
        if (!foundDevices.Any())
        {
            if (numberOfDevices == default(NumberOfDevices))
            {
                if (CheckMemoryBank())
                    foundDevices.Add((byte)ConstantTable.td(16), (NumberOfDevices)ConstantTable.td(1));
            }
        }

        return new DiscoveredDevices(foundDevices, numberOfDevices);
    }

    /// <summary>
    /// HandleCommissioningProgress is subscribed only for the length of the commissioning call and
    /// removed on both the early return and the normal path. In single-device mode
    /// keepExistingShortAddresses has no effect.
    /// </summary>
    private List<byte> CommissionDevices(bool stopAfterCommissioningOneDevice, bool keepExistingShortAddresses = false)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);
        if (!daliIoHandler.IsConnected)
            return new List<byte>();

        daliIoHandler.CommissioningEvent += HandleCommissioningProgress;
        List<byte> shortAddresses;
        if (stopAfterCommissioningOneDevice)
        {
            DaliResults daliResult = ResetShortAddress((byte)ConstantTable.td(16));
            if (daliResult != default(DaliResults))
            {
                daliIoHandler.CommissioningEvent -= HandleCommissioningProgress;
                return new List<byte>();
            }
            shortAddresses = daliIoHandler.GetShortAddresses();
        }
        else
            shortAddresses = daliIoHandler.StartCommissioning(keepExistingShortAddresses, ConstantTable.td(1) != 0);
        daliIoHandler.CommissioningEvent -= HandleCommissioningProgress;
        return shortAddresses;
    }

    private DaliResults RandomiseAddress(byte address)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);

        // The Wait runs whatever the write returned. A failed write maps to td(0) without
        // querying.
        var randomizeResult = daliIoHandler.DaliWrite(address, new Dali_RANDOMISE(), (byte)ConstantTable.td(2));
        Wait();

        if (randomizeResult != default(DaliResults))
            return (DaliResults)ConstantTable.td(0);

        return QueryRandomAddress(address);
    }


    /// <summary>
    /// Reads the H, M and L bytes in that order and stops at the first decisive result. NoDataAvail
    /// can only come from the H read. The L result is only tested against default. The method
    /// returns td(2) only when all three reads return default. The bytes read are not used.
    /// </summary>
    private DaliResults QueryRandomAddress(byte daliAddress)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);

        byte random_address_h = (byte)ConstantTable.td(2);
        var resultH = daliIoHandler.DaliRead(daliAddress, new Dali_QUERY_RANDOM_ADDRESS_H(), ref random_address_h);
        if (resultH == DaliResults.NoDataAvail)
            return DaliResults.NoDataAvail;
        if ((int)resultH == ConstantTable.td(71))
            return (DaliResults)ConstantTable.td(71);
        if ((int)resultH == ConstantTable.td(0) || (int)resultH == ConstantTable.td(72) || (int)resultH == ConstantTable.td(73))
            return (DaliResults)ConstantTable.td(0);

        byte random_address_m = (byte)ConstantTable.td(2);
        var resultM = daliIoHandler.DaliRead(daliAddress, new Dali_QUERY_RANDOM_ADDRESS_M(), ref random_address_m);
        if ((int)resultM == ConstantTable.td(71))
            return (DaliResults)ConstantTable.td(71);
        if ((int)resultM == ConstantTable.td(0) || (int)resultM == ConstantTable.td(72) || (int)resultM == ConstantTable.td(73))
            return (DaliResults)ConstantTable.td(0);

        byte random_address_l = (byte)ConstantTable.td(2);
        var resultL = daliIoHandler.DaliRead(daliAddress, new Dali_QUERY_RANDOM_ADDRESS_L(), ref random_address_l);

        if (resultH != default(DaliResults) || resultM != default(DaliResults) || resultL != default(DaliResults))
            return (DaliResults)ConstantTable.td(0);

        return (DaliResults)ConstantTable.td(2);
    }

    private bool CheckMemoryBank()
    {
        var res = _memoryBankModule.ReadMemoryLocation((byte)ConstantTable.td(16), (ushort)ConstantTable.td(2), (byte)ConstantTable.td(2), (byte)ConstantTable.td(1));

        // A td(11) result triggers exactly one identical retry. Success means the final result
        // equals td(2).
        if ((int)res.Result == ConstantTable.td(11))
            res = _memoryBankModule.ReadMemoryLocation((byte)ConstantTable.td(16), (ushort)ConstantTable.td(2), (byte)ConstantTable.td(2), (byte)ConstantTable.td(1));
        return (int)res.Result == ConstantTable.td(2);
    }

    private IEnumerable<byte> GetBallastAddresses()
    {
        var ballastAddressBytes = new List<byte>();

        // Enum.GetValues returns values in order of their underlying value. Names containing
        // "Group" are skipped.
        foreach (var address in Enum.GetValues(typeof(DaliAddress)))
        {
            var addressByte = (IOLab.Dali.DaliAddress)address;
            if (!addressByte.ToString().Contains("Group"))
                ballastAddressBytes.Add(ExtractShortAddress((byte)addressByte));
        }

        return ballastAddressBytes;
    }

    /// <summary>
    /// Extracts address component from 8-bit value.
    /// </summary>
    /// <param name="addressByte">Control gear address.</param>
    private byte ExtractShortAddress(byte addressByte)
    {
        // For example, 0x05 becomes 0x02 and 0x04 also becomes 0x02.
        return (byte)(addressByte >> 1);
    }

    public event EventHandler<DiscoverStatusEventArgs> DeviceDiscovered;
    private void HandleCommissioningProgress(object sender, DiscoverStatusEventArgs args)
    {
        // Copying the delegate to a local keeps an unsubscribe between the null check and the call
        // from causing a NullReferenceException.
        var handler = CommissioningProgressed;
        if (handler == null)
            return;
        handler(this, args);
    }

    public event EventHandler<DiscoverStatusEventArgs> CommissioningProgressed;

    private void RaiseDeviceDiscovered(int numberOfDevicesFound)
    {
        var handler = DeviceDiscovered;
        if (handler == null)
            return;

        // Every notification carries the fixed name "DiscoverResult" and the count passed in.
        handler(this, new DiscoverStatusEventArgs("DiscoverResult", numberOfDevicesFound));
    }

    private DaliResults ResetShortAddress(byte shortAddressToReset)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);

        // DTR0 is loaded with td(16) first, then SET_SHORT_ADDRESS is sent. Both writes go out
        // before either result is checked.
        var dtrRes = daliIoHandler.DaliWrite(shortAddressToReset, new Dali_DTR0(), (byte)ConstantTable.td(16));
        var res = daliIoHandler.DaliWrite(shortAddressToReset, new Dali_SET_SHORT_ADDRESS(), (byte)ConstantTable.td(2));

        // A failure of either write collapses to td(0). td(2) is returned only when both writes
        // return default.
        if (dtrRes != default(DaliResults))
            return (DaliResults)ConstantTable.td(0);
        if (res != default(DaliResults))
            return (DaliResults)ConstantTable.td(0);
        return (DaliResults)ConstantTable.td(2);
    }

    private DaliResults SendReset(byte shortAddress)
    {
        var daliIoHandler = _daliIoHandlers.First(x => x.IsActive);

        // The raw write result is returned after the pause, with no mapping.
        var resetResult = daliIoHandler.DaliWrite(shortAddress, new Dali_RESET(), (byte)ConstantTable.td(2));
        Wait();
        return resetResult;
    }

    private void Wait()
    {
        // Blocks the calling thread for td(74) milliseconds. It runs after every RANDOMISE and
        // RESET, so counting and readiness checks take at least that long.
        Thread.Sleep(ConstantTable.td(74));
    }
}
