using System;
using System.Collections.Generic;
using System.Reflection;

namespace ZigBee.Zcl
{
    /// <summary>
    /// Cluster ids. Basic, Identify, Groups and Commissioning are the ZCL ones; the others are
    /// manufacturer clusters (DataTransfer as the memory-bank operations look it up).
    /// </summary>
    public enum ZclClusterId : ushort
    {
        Basic = 0x0000,
        Identify = 0x0003,
        Groups = 0x0004,
        Commissioning = 0x0015,
        DataTransfer = 0x1122,
        ControlAreaInformation = 0xFC01,
        AreaAssignment = 0xFC02,
        MonitorConfiguration = 0xFC03,
        WakeUp = 0xFC04
    }

    /// <summary>
    /// Status of a sent ZCL command (ZCL status codes).
    /// </summary>
    public enum ZclStatus : byte
    {
        SUCCESS = 0x00,
        FAILURE = 0x01
    }

    /// <summary>
    /// The "disable default response" bit (bit 4) of the frame control field.
    /// </summary>
    public enum ZclDisableDefaultResponse : byte
    {
        Always = 0x00,
        OnlyOnError = 0x10
    }

    /// <summary>
    /// A ZCL frame for one cluster: frame control, [manufacturer code,] sequence number, command id,
    /// payload. Typed commands are built from a received one by their (ZclCommand) constructor,
    /// which throws MatchHeaderException when the header is not theirs.
    /// </summary>
    public class ZclCommand : ZigBeeCommand
    {
        private const byte ClusterSpecific = 0x01;
        private const byte ManufacturerSpecific = 0x04;
        private const byte ServerToClient = 0x08;

        /// <summary>
        /// Decodes a received frame.
        /// </summary>
        public ZclCommand(ZclClusterId clusterId, byte[] frame)
        {
            ClusterId = clusterId;
            FrameControl = frame[0];
            int header = (FrameControl & ManufacturerSpecific) != 0 ? 5 : 3;
            SequenceNumber = frame[header - 2];
            CommandId = frame[header - 1];
            byte[] data = new byte[frame.Length - header];
            Array.Copy(frame, header, data, 0, data.Length);
            Payload = new Payload(data);
        }

        /// <summary>
        /// A command sent from client to server.
        /// </summary>
        protected ZclCommand(ZclClusterId clusterId, bool clusterSpecific, ZclDisableDefaultResponse disableDefaultResponse,
                             byte sequenceNumber, byte commandId, List<byte> payload)
        {
            ClusterId = clusterId;
            FrameControl = (byte)((clusterSpecific ? ClusterSpecific : 0) | (byte)disableDefaultResponse);
            SequenceNumber = sequenceNumber;
            CommandId = commandId;
            Payload = new Payload(payload.ToArray());
        }

        protected ZclCommand(ZclCommand command)
        {
            ClusterId = command.ClusterId;
            FrameControl = command.FrameControl;
            SequenceNumber = command.SequenceNumber;
            CommandId = command.CommandId;
            Payload = command.Payload;
        }

        public ZclClusterId ClusterId { get; private set; }

        public byte FrameControl { get; private set; }

        public byte SequenceNumber { get; private set; }

        public byte CommandId { get; private set; }

        /// <summary>
        /// Encodes the frame (without manufacturer code) for sending.
        /// </summary>
        public byte[] ToBytes()
        {
            List<byte> frame = new List<byte> { FrameControl, SequenceNumber, CommandId };
            frame.AddRange(Payload.Data);
            return frame.ToArray();
        }

        /// <summary>
        /// This command as T, or null when it is not a T or its payload is malformed.
        /// </summary>
        public T As<T>() where T : ZclCommand
        {
            try
            {
                return (T)Activator.CreateInstance(typeof(T), this);
            }
            catch (TargetInvocationException e)
            {
                if (e.InnerException is MatchHeaderException || e.InnerException is MalformedCommandException)
                {
                    return null;
                }
                throw;
            }
        }

        /// <summary>
        /// Throws MatchHeaderException unless the frame has this type, command id and direction;
        /// a null cluster matches any cluster (profile-wide commands).
        /// </summary>
        protected void MatchHeader(ZclClusterId? clusterId, bool clusterSpecific, byte commandId, bool serverToClient)
        {
            if ((clusterId != null && clusterId != ClusterId) || ((FrameControl & ClusterSpecific) != 0) != clusterSpecific
                || CommandId != commandId || ((FrameControl & ServerToClient) != 0) != serverToClient)
            {
                throw new MatchHeaderException("header mismatch", this);
            }
        }

        public override string ToString()
        {
            return string.Format("ZclCommand(Cluster: {0}, FrameControl: 0x{1:X2}, Seq: {2}, Command: 0x{3:X2}, Payload: {4})",
                                 ClusterId, FrameControl, SequenceNumber, CommandId, Payload);
        }
    }

    /// <summary>
    /// Reads little-endian values from a command's payload; running past the end throws
    /// MalformedCommandException.
    /// </summary>
    internal class PayloadReader
    {
        private readonly ZclCommand command;
        private int position;

        public PayloadReader(ZclCommand command, int position = 0)
        {
            this.command = command;
            this.position = position;
        }

        public bool AtEnd
        {
            get { return position >= command.Payload.Data.Length; }
        }

        public byte U8()
        {
            if (AtEnd)
            {
                throw new MalformedCommandException("bad length", command);
            }
            return command.Payload.Data[position++];
        }

        public ushort U16()
        {
            return (ushort)(U8() | (U8() << 8));
        }

        public uint U32()
        {
            return U16() | ((uint)U16() << 16);
        }

        public ulong U64()
        {
            return U32() | ((ulong)U32() << 32);
        }

        public byte[] Bytes(int count)
        {
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = U8();
            }
            return bytes;
        }

        public ushort[] U16List(int count)
        {
            ushort[] list = new ushort[count];
            for (int i = 0; i < count; i++)
            {
                list[i] = U16();
            }
            return list;
        }
    }

    internal static class PayloadWriter
    {
        public static List<byte> U8(this List<byte> payload, byte value)
        {
            payload.Add(value);
            return payload;
        }

        public static List<byte> U16(this List<byte> payload, ushort value)
        {
            payload.Add((byte)value);
            payload.Add((byte)(value >> 8));
            return payload;
        }

        public static List<byte> U32(this List<byte> payload, uint value)
        {
            return payload.U16((ushort)value).U16((ushort)(value >> 16));
        }

        public static List<byte> U16List(this List<byte> payload, IEnumerable<ushort> values)
        {
            foreach (ushort value in values)
            {
                payload.U16(value);
            }
            return payload;
        }
    }
}
