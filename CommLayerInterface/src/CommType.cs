using NetworkLayout;

namespace CommLayerInterface
{
    /// <summary>
    /// The communication protocols a handler can be registered for. The order matters: a protocol's
    /// nodes carry the ProtocolType MemoryBank1 + the CommType value (see AddressSpace and
    /// ToCommDevice), and the scheduler sends commands only on type 1, DALI.
    /// </summary>
    public enum CommType
    {
        Nfc,
        Dali,
        Zigbee,
        ArtNet,
        DaliUart,
        UartAdapter,
        Canweb,
        Internet,
        SerialPort,
        USB,
        Bootloader,
        Wireless,
        Invalid,
        View,
        Interpreter,
        Bluetooth,
        Tcp,
        DaliMesh,
        None,
        DataHandler,
        LPD443,
        MasterDevice,
        GSM,
        UART,
        UPDATE
    }

    /// <summary>
    /// Maps between a protocol and the node type of its address space.
    /// </summary>
    public static class CommTypeExtensions
    {
        /// <summary>
        /// The node type of the protocol's address space, MemoryBank1 + type.
        /// </summary>
        public static ProtocolType AddressSpace(this CommType type)
        {
            return ProtocolType.MemoryBank1 + (int)type;
        }

        /// <summary>
        /// The protocol whose address space holds nodes of this type; the inverse of AddressSpace.
        /// </summary>
        public static CommType ToCommDevice(this ProtocolType type)
        {
            return (CommType)(type - ProtocolType.MemoryBank1);
        }
    }
}
