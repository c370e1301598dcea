using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ZigBee.Zcl
{
    /// <summary>
    /// ZCL attribute data types, by their type id on the wire.
    /// </summary>
    public enum ZclDataType : byte
    {
        UInt16 = 0x21,
        CharString = 0x42
    }

    /// <summary>
    /// A typed attribute value; ToString gives the value as text (numbers in invariant culture).
    /// </summary>
    public class ZclValue
    {
        public ZclValue(ZclDataType type, object data)
        {
            Type = type;
            Data = data;
        }

        public ZclDataType Type { get; private set; }

        public object Data { get; private set; }

        /// <summary>
        /// Reads a value of the given type; a type not known here throws MalformedCommandException,
        /// since its length is unknown.
        /// </summary>
        internal static ZclValue Read(PayloadReader reader, ZclDataType type, ZclCommand command)
        {
            switch (type)
            {
                case ZclDataType.UInt16:
                    return new ZclValue(type, reader.U16());
                case ZclDataType.CharString:
                    byte length = reader.U8();
                    return new ZclValue(type, Encoding.ASCII.GetString(reader.Bytes(length)));
                default:
                    throw new MalformedCommandException("bad data type", command);
            }
        }

        internal void Write(List<byte> payload)
        {
            payload.Add((byte)Type);
            if (Type == ZclDataType.UInt16)
            {
                payload.U16((ushort)Data);
            }
            else
            {
                byte[] text = Encoding.ASCII.GetBytes((string)Data);
                payload.Add((byte)text.Length);
                payload.AddRange(text);
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", Data);
        }
    }

    /// <summary>
    /// One attribute of a cluster; Value is null for an attribute that is only named (a read
    /// request, or a record without a value in a response).
    /// </summary>
    public class ZclAttribute
    {
        public ZclAttribute(ZclClusterId clusterId, ushort attributeId, ZclValue value)
        {
            ClusterId = clusterId;
            AttributeId = attributeId;
            Value = value;
        }

        public ZclClusterId ClusterId { get; private set; }

        public ushort AttributeId { get; private set; }

        public ZclValue Value { get; private set; }

        /// <summary>
        /// The value as text, or null when there is no value.
        /// </summary>
        public string GetValueString()
        {
            return Value == null ? null : Value.ToString();
        }
    }

    /// <summary>
    /// A UInt16 attribute, with a value for writing or without one for reading.
    /// </summary>
    public abstract class ZclUInt16Attribute : ZclAttribute
    {
        protected ZclUInt16Attribute(ZclClusterId clusterId, ushort attributeId)
            : base(clusterId, attributeId, null)
        {
        }

        protected ZclUInt16Attribute(ZclClusterId clusterId, ushort attributeId, ushort value)
            : base(clusterId, attributeId, new ZclValue(ZclDataType.UInt16, value))
        {
        }
    }
}
