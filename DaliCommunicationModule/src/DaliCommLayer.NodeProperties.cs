/*
 * Reads identity and version data from a DALI node's memory banks into its DaliNodeInfo, then
 * raises the properties-changed event; it also reports whether a node supports property reading or
 * revealing, and reveals a node by making it blink. ReadNodeProperties first reads a header from
 * memory bank td(22) to get a block and group number. That pair picks the offsets and lengths that
 * the memory bank database returns for the twelve-numbered code and the firmware fields. Nodes
 * with a major DALI version above 1 get a longer device identifier and a hardware version read;
 * for other nodes the hardware version is cleared.
 */
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using NetworkLayout;
using System;
using System.Linq;

internal sealed partial class DaliCommLayer : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region Public Methods

    /// <summary>
    /// Returns without any reads, and without raising the event, when the node lacks a DaliAddress
    /// or a DaliNodeInfo. Every read passes the node's address through _comm and converts the bank
    /// number with the same addressed flag and SupportsSubMemoryBanks setting.
    /// </summary>
    public void ReadNodeProperties(NetworkNode node)
    {
        DaliAddress address = node.Address as DaliAddress;
        if (address == null)
        {
            return;
        }

        DaliNodeInfo nodeInfo = node.NodeInfo as DaliNodeInfo;
        if (nodeInfo == null)
        {
            return;
        }

        // This flag goes into every memory bank conversion below and is true only for major
        // version 2 or higher.
        bool addressed = (nodeInfo.SupportedDaliVersionMajor > 1);
        CommunicationData response;

        // Locate the block and group number, so we can retrieve the rest of the data.
        byte blockNumber = 0x00;
        byte groupNumber = 0x00;

        // Reads td(4) bytes from offset 0 of bank td(22); byte 0 holds the group number and the
        // byte at index td(11) holds the block number.
        response = _comm.Read(address.Address,
                          CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber((ushort)ConstantTable.td(22), addressed, node.SupportsSubMemoryBanks),
                          0x00,
                          (byte)ConstantTable.td(4));
        blockNumber = response.Data[ConstantTable.td(11)];
        groupNumber = response.Data[0x00];
        // When the database does not know this block and group pair for the bank, block 1 and
        // group td(23) are used instead, so the later parameter lookups still find a layout.
        if (!_memoryBanksDatabaseHandler.CheckIfMemoryBankIsSupported(ConstantTable.td(22), blockNumber, groupNumber))
        {
            blockNumber = 0x01;
            groupNumber = (byte)ConstantTable.td(23);
        }

        // A null result means this layout has no entry of that name, and the node's field keeps
        // its previous value.
        MemoryBanksDatabaseHandler.ParameterValues parameterValues = _memoryBanksDatabaseHandler.GetParameterValues(ConstantTable.td(22), blockNumber, groupNumber, "TWELVE_NUMBERED_CODE");
        if (parameterValues != null)
        {
            // Read the TWELVE_NUMBERED_CODE
            response = _comm.Read(address.Address,
                                  CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber((ushort)ConstantTable.td(22), addressed, node.SupportsSubMemoryBanks),
                                  Convert.ToByte(parameterValues.Offset),
                                  Convert.ToByte(parameterValues.BytesToRead));
            if (response.Result == CommunicationResult.Success)
            {
                nodeInfo.TwelveNumberedCode = response.Data;
            }
        }

        if (nodeInfo.SupportedDaliVersionMajor > 1)
        {
            // The device identifier is stored with its bytes reversed, each as two uppercase hex
            // digits; for example, bytes {0x01, 0xAB} become "AB01".
            response = _comm.Read(address.Address,
                                  CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber(0x00, addressed, node.SupportsSubMemoryBanks),
                                  (byte)ConstantTable.td(24),
                                  (byte)ConstantTable.td(25));
            if (response.Result == CommunicationResult.Success)
            {
                // Parse Device Identifier.
                nodeInfo.DeviceIdentifier = response.Data.Reverse().Aggregate(string.Empty, (current, data) => current + data.ToString("X2"));
            }

            response = _comm.Read(address.Address,
                                  CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber(0x00, addressed, node.SupportsSubMemoryBanks),
                                  (byte)ConstantTable.td(26),
                                  (byte)ConstantTable.td(3));
            if (response.Result == CommunicationResult.Success)
            {
                // Byte 0 is the major version and byte 1 the minor; after a failed read both keep
                // their earlier values.
                nodeInfo.HardwareVersionMinor = response.Data[0x01];
                nodeInfo.HardwareVersionMajor = response.Data[0x00];
            }
        }
        else
        {
            // Older nodes read td(4) bytes from the same offset of bank 0, in the same reversed
            // hex format.
            response = _comm.Read(address.Address,
                                  CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber(0x00, addressed, node.SupportsSubMemoryBanks),
                                  (byte)ConstantTable.td(24),
                                  (byte)ConstantTable.td(4));
            if (response.Result == CommunicationResult.Success)
            {
                // Parse Device Identifier.
                nodeInfo.DeviceIdentifier = response.Data.Reverse().Aggregate(string.Empty, (current, data) => current + data.ToString("X2"));
            }

            // The hardware version is not read, so remove it from the node's info.
            nodeInfo.HardwareVersionMajor = null;
            // Clearing both values keeps a hardware version from an earlier read from staying on
            // this node.
            nodeInfo.HardwareVersionMinor = null;
        }

        parameterValues = _memoryBanksDatabaseHandler.GetParameterValues(ConstantTable.td(22), blockNumber, groupNumber, "FIRMWARE_REVISION");
        if (parameterValues != null)
        {
            response = _comm.Read(address.Address,
                              CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber((ushort)ConstantTable.td(22), addressed, node.SupportsSubMemoryBanks),
                              Convert.ToByte(parameterValues.Offset),
                              Convert.ToByte(parameterValues.BytesToRead));
            if (response.Result == CommunicationResult.Success)
            {
                // The first byte is shifted left by td(25) bits and ORed with the second; a failed
                // read sets the revision to null.
                nodeInfo.FirmwareRevision = (response.Data[0x00] << ConstantTable.td(25)) | response.Data[0x01];
            }
            else
            {
                nodeInfo.FirmwareRevision = null;
            }
        }

        parameterValues = _memoryBanksDatabaseHandler.GetParameterValues(ConstantTable.td(22), blockNumber, groupNumber, "FIRMWARE_RELEASE_LEVEL");
        if (parameterValues != null)
        {
            response = _comm.Read(address.Address,
                              CommLayerInterface.MemoryBankConverter.ConvertMemorybankNumber((ushort)ConstantTable.td(22), addressed, node.SupportsSubMemoryBanks),
                              Convert.ToByte(parameterValues.Offset),
                              Convert.ToByte(parameterValues.BytesToRead));
            // Only the first byte is used, taken as a character; for example, 0x42 becomes "B".
            if (response != null && response.Result == CommunicationResult.Success)
            {
                char firmwareRevision = (char)response.Data[0x00];
                nodeInfo.FirmwareReleaseLevel = firmwareRevision.ToString();
            }
        }
        // The node is marked as read and the event is raised even when some of the reads above
        // failed.
        nodeInfo.PropertiesRead = true;
        RaiseReadCompleted();
    }

    public string GetUniqueChipId(NetworkNode node)
    {
        // No chip ID is read; the result is always an empty string.
        return string.Empty;
    }

    public bool SupportsPropertyReading(NetworkNode node)
    {
        if (!IsDaliAddressedNode(node))
        {
            return false;
        }

        // Compares the exact runtime type, so a subclass of DeviceNode returns false.
        if (node.GetType() == typeof(DeviceNode))
        {
            return true;
        }

        return false;
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// The method that "fires" the read completed event.
    /// </summary>
    private void RaiseReadCompleted()
    {
        // The delegate is copied to a local first, so a handler removed between the null check and
        // the call cannot cause a null invocation.
        EventHandler<EventArgs> handler = nodePropertiesChanged;
        if (handler == null)
        {
            return;
        }

        handler(this, new EventArgs());
    }

    #region ICommissioning methods and N/A methods
    /// <summary>
    /// Returns false when revealing is not supported or the address is not a DaliAddress; otherwise
    /// it sends a blink and returns true without checking the outcome.
    /// </summary>
    public bool Reveal(NetworkNode node)
    {
        bool supportsReveal = SupportsRevealing(node);
        if (!supportsReveal)
        {
            return false;
        }

        DaliAddress daliAddress = node.Address as DaliAddress;
        if (daliAddress == null)
        {
            return false;
        }

        _comm.Blink(daliAddress.Address);

        return true;
    }

    public bool SupportsRevealing(NetworkNode node)
    {
        return IsDaliAddressedNode(node);
    }
    #endregion
    #endregion
}
