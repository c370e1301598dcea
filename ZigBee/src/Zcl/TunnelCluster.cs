using System.Collections.Generic;

namespace ZigBee.Zcl.TunnelCluster
{
    /// <summary>
    /// Transfer Data (command 0x00 of the DataTransfer cluster, either direction): a data type
    /// byte, then the data. dataType stays null when the command is not a Transfer Data.
    /// </summary>
    public class TransferData : ZclCommand
    {
        public byte? dataType;

        public TransferData(ZclCommand command)
            : base(command)
        {
            if (ClusterId == ZclClusterId.DataTransfer && CommandId == 0x00 && Payload.Data.Length > 0)
            {
                dataType = Payload.Data[0];
            }
        }

        protected TransferData(byte sequenceNumber, byte dataType, List<byte> data)
            : base(ZclClusterId.DataTransfer, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x00, WithDataType(dataType, data))
        {
            this.dataType = dataType;
        }

        private static List<byte> WithDataType(byte first, List<byte> rest)
        {
            rest.Insert(0, first);
            return rest;
        }
    }

    /// <summary>
    /// An ILI message: Transfer Data of data type 0 whose data starts with the opcode (UInt16).
    /// iliOpCode stays null for anything else. A response opcode is its request's with bit 15 set.
    /// </summary>
    public class ILIMessageTunnel : TransferData
    {
        public static class OpCodes
        {
            public const ushort SPI_MB_READ_REQUEST = 0x3F0C;
            public const ushort SPI_MB_READ_RESPONSE = 0xBF0C;
            public const ushort SPI_MB_WRITE_REQUEST = 0x3F0D;
            public const ushort SPI_MB_WRITE_RESPONSE = 0xBF0D;
        }

        /// <summary>
        /// Data type of an ILI message.
        /// </summary>
        private const byte IliDataType = 0x00;

        public ushort? iliOpCode;

        public ILIMessageTunnel(ZclCommand command)
            : base(command)
        {
            if (dataType == IliDataType && Payload.Data.Length >= 3)
            {
                iliOpCode = new PayloadReader(this, 1).U16();
            }
        }

        protected ILIMessageTunnel(byte sequenceNumber, ushort opCode, List<byte> message)
            : base(sequenceNumber, IliDataType, WithOpCode(opCode, message))
        {
            iliOpCode = opCode;
        }

        /// <summary>
        /// Reader placed after data type and opcode.
        /// </summary>
        internal PayloadReader MessageReader()
        {
            return new PayloadReader(this, 3);
        }

        private static List<byte> WithOpCode(ushort opCode, List<byte> message)
        {
            message.InsertRange(0, new List<byte>().U16(opCode));
            return message;
        }
    }

    /// <summary>
    /// Memory bank read: bank, subbank, address and length, one byte each.
    /// </summary>
    public class ReadMemoryBankRequest : ILIMessageTunnel
    {
        public ReadMemoryBankRequest(byte sequenceNumber, byte bank, byte subbank, byte address, byte length)
            : base(sequenceNumber, OpCodes.SPI_MB_READ_REQUEST, new List<byte> { bank, subbank, address, length })
        {
        }
    }

    /// <summary>
    /// Memory bank read response: status, data count, data.
    /// </summary>
    public class ReadMemoryBankResponse : ILIMessageTunnel
    {
        public byte dataCount;

        public ReadMemoryBankResponse(ZclCommand command)
            : base(command)
        {
            PayloadReader reader = MessageReader();
            Status = reader.U8();
            dataCount = reader.U8();
            Data = reader.Bytes(dataCount);
        }

        public byte Status { get; private set; }

        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// Memory bank write: bank, subbank, address, data count, data.
    /// </summary>
    public class WriteMemoryBankRequest : ILIMessageTunnel
    {
        public WriteMemoryBankRequest(byte sequenceNumber, byte bank, byte subbank, byte address, Payload data)
            : base(sequenceNumber, OpCodes.SPI_MB_WRITE_REQUEST, Message(bank, subbank, address, data))
        {
        }

        private static List<byte> Message(byte bank, byte subbank, byte address, Payload data)
        {
            List<byte> message = new List<byte> { bank, subbank, address, (byte)data.Data.Length };
            message.AddRange(data.Data);
            return message;
        }
    }

    /// <summary>
    /// Memory bank write response: status.
    /// </summary>
    public class WriteMemoryBankResponse : ILIMessageTunnel
    {
        public WriteMemoryBankResponse(ZclCommand command)
            : base(command)
        {
            Status = MessageReader().U8();
        }

        public byte Status { get; private set; }
    }
}
