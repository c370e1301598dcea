/*
 * Tracks one RDM memory read or write on a device that is split into numbered packets. A caller
 * registers each expected id with AddPacket, stores arriving bytes with SetPacketData, flags each
 * id with MarkPacketReceived, and checks AllPacketsReceived before reading CombinedData. For
 * reads, CombinedData joins the packet bytes. For writes, it returns the bytes given to the
 * constructor. SetResult keeps the latest result that is not None.
 */
using System.Collections.Generic;
using System.Linq;
using ArtNetCommunicationLibrary;

internal class RdmDataRequest
{
    private readonly List<BufferedPacket> _packetBuffer = new List<BufferedPacket>();

    private ResultValue _bufferResult;

    internal RdmDataRequest(DeviceRecord dmxDevice, ushort memorybank, byte address, int numberOfBytes,
        AccessType2 type)
        : this(dmxDevice, memorybank, address, type)
    {
        // Only this read-size constructor sets NumberOfBytes; the data constructor leaves it 0.
        NumberOfBytes = numberOfBytes;
    }

    internal RdmDataRequest(DeviceRecord dmxDevice, ushort memorybank, byte address, IEnumerable<byte> data,
        AccessType2 type)
        : this(dmxDevice, memorybank, address, type)
    {
        // The input is copied into a list, so later changes to the source sequence do not reach
        // the request.
        _bufferData = data.ToList();
    }

    private readonly List<byte> _bufferData = new List<byte>();

    private RdmDataRequest(DeviceRecord dmxDevice, ushort memorybank, byte address,
        AccessType2 type)
    {
        DmxDevice = dmxDevice;
        MemoryBank = memorybank;
        Address = address;
        AccessType = type;
    }

    /// <summary>
    /// Type of access (Either Read or Write)
    /// </summary>
    internal enum AccessType2
    {
        Read,
        Write
    }

    private DeviceRecord _dmxDevice;
    private ushort _memoryBank;
    private byte _address;
    private int _numberOfBytes;
    private AccessType2 _accessType;
    private byte _subAddress;

    internal DeviceRecord DmxDevice
    {
        get => _dmxDevice;
        private set => _dmxDevice = value;
    }

    internal ushort MemoryBank
    {
        get => _memoryBank;
        private set => _memoryBank = value;
    }

    internal byte Address
    {
        get => _address;
        private set => _address = value;
    }

    internal int NumberOfBytes
    {
        get => _numberOfBytes;
        private set => _numberOfBytes = value;
    }

    internal AccessType2 AccessType
    {
        get => _accessType;
        private set => _accessType = value;
    }

    internal byte SubAddress
    {
        get => _subAddress;
        set => _subAddress = value;
    }

    internal byte[] CombinedData
    {
        get
        {
            // Reads rebuild the list on every access, so calling the getter repeatedly does not
            // duplicate bytes. Packets of 3 and 2 bytes, added in that order, give a 5-byte array
            // in AddPacket order, not id order.
            if (AccessType == AccessType2.Read)
            {
                _bufferData.Clear();
                foreach (var x in _packetBuffer)
                    _bufferData.AddRange(x.Data);
            }
            return _bufferData.ToArray();
        }
    }

    internal void AddPacket(byte packetId)
    {
        // Duplicate ids are not rejected. Later lookups update every entry with a matching id.
        _packetBuffer.Add(new BufferedPacket(packetId));
    }

    internal void SetPacketData(byte packetId, byte[] data)
    {
        // An id that was never added is silently ignored.
        foreach (var x in _packetBuffer.Where(x => x.PacketId == packetId))
        {
            x.Data = data.ToList();
        }
    }

    /// <summary>
    /// The id is an int compared against byte ids, so values outside 0–255 never match anything.
    /// </summary>
    internal void MarkPacketReceived(int packetId)
    {
        foreach (var x in _packetBuffer.Where(x => x.PacketId == packetId))
        {
            x.Status = BufferedPacket.PacketStatus.Received;
        }
    }

    /// <summary>
    /// Returns true when no packet is still Unknown, which includes the case where no packets were
    /// added.
    /// </summary>
    internal bool AllPacketsReceived() =>
        _packetBuffer.Any(x => x.Status == BufferedPacket.PacketStatus.Unknown)
            ? false
            : true;

    internal void SetResult(ResultValue result)
    {
        // Passing None does not overwrite an earlier result. Before any call, GetResult returns
        // the default ResultValue.
        if (result != ResultValue.None)
            _bufferResult = result;
    }

    internal ResultValue GetResult() => _bufferResult;
}
