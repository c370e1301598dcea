using System;
using NetworkLayout;
using NfcCommunication;

/// <summary>
/// Discovery and identification of a device via the Nfc communication interface
/// Implements the <see cref="DiscoverService" />
/// </summary>
/// <seealso cref="DiscoverService" />
internal class DeviceDiscovery : DiscoverService
{
    /// <summary>
    /// The block addres (sector 1) of RF for internal read / wrtie commands
    /// </summary>
    private const int RF_BLOCK_ADDRESS_SECTOR_1 = 32;

    /// <summary>
    /// The header version used in MF-UL
    /// </summary>
    private const int HEADER_VERSION_V1 = 1;

    /// <summary>
    /// The device communication adapter
    /// </summary>
    private readonly CommAdapter _adapter;

    /// <summary>
    /// The identification implementation
    /// </summary>
    private readonly IDeviceDetailsPopulator _identification;


    /// <summary>
    /// The device
    /// </summary>
    private DeviceNode _device;


    /// <summary>
    /// Occurs when discovering is done
    /// </summary>
    public event EventHandler DiscoverDone;

    /// <summary>
    /// Occurs when identification is done
    /// </summary>
    public event EventHandler IdentifyDone;

    /// <summary>
    /// Initialized a new instance of the <see cref="DeviceDiscovery" /> class.
    /// </summary>
    /// <param name="adapter">The device communication adapter.</param>
    /// <param name="identification">The implementation of the Identification interface.</param>
    internal DeviceDiscovery(CommAdapter adapter, IDeviceDetailsPopulator identification)
    {
        _adapter = adapter;
        _identification = identification;
    }

    /// <summary>
    /// Discover the tag of the device and add the device node to the root node of the network
    /// </summary>
    /// <param name="rootNode">The root node of the network to add device node to.</param>
    /// <exception cref="System.ArgumentException">
    /// </exception>
    public void Discover(NetworkLayout.NetworkNode rootNode)
    {
        // Remove all nodes from root node for fresh network
        rootNode.ClearNodes();

        // Get protocol type from config
        var type = rootNode.Type;

        // The root is cleared before this check, so a rejected protocol type still leaves the root
        // node empty.
        if ((int)type != ProtocolConstants.qx(8))
        {
            throw new ArgumentException(Strings.LocalizedString13);
        }

        // Turn on RF
        if (_adapter.WriteRfSwitchOn() && _adapter.InventoryIso144443A())
        {
            // Create node for device
            _device = new DeviceNode((ProtocolType)ProtocolConstants.qx(8));

            // Add address to node
            _device.Address = new NullAddress();

            // Identify the tag
            _device.Name = Strings.LocalizedString22;

            _device.NodeInfo = new NfcNodeInfo();

            // Default memory bank type
            _device.MemorybankType = (MemorybankType)ProtocolConstants.qx(6);

            // Select RF
            var resultRfRead = _adapter.ReadBlock(ProtocolConstants.qx(RF_BLOCK_ADDRESS_SECTOR_1), out var uidSectorOne);

            // The && stops uidSectorOne from being indexed when the select fails. In that case the
            // default memory bank type set above is kept.
            if (resultRfRead == ResultValue.SUCCESSFULLY_EXECUTED && uidSectorOne[ProtocolConstants.qx(4)] == ProtocolConstants.qx(4))
            {
                _device.MemorybankType = (MemorybankType)ProtocolConstants.qx(4);
            }

            // Add identified tag to root node
            rootNode.AddNode(_device);
        }

        // Fire event
        OnDiscoverDone();
    }

    /// <summary>
    /// Identify the tag / device
    /// </summary>
    public void Identify()
    {
        // _device is only assigned when the RF switch and the inventory both succeed. A later
        // failed discovery leaves the previous node here, and it is identified again.
        if (_device == null)
        {
            // Fire Event
            OnIdentifyDone();
            return;
        }

        // Identify the tag via NFC
        _identification.PopulateDevice(_device);

        // Fire Event
        OnIdentifyDone();
    }

    /// <summary>
    /// Fires after every discovery that passes the type check, whether or not a node was added.
    /// Handlers must inspect the root node's children.
    /// </summary>
    private void OnDiscoverDone()
    {
        DiscoverDone?.Invoke(this, new EventArgs());
    }

    private void OnIdentifyDone()
    {
        IdentifyDone?.Invoke(this, new EventArgs());
    }
}
