using System.Collections.Generic;

namespace ZigBee.Zcl.Foundation
{
    /// <summary>
    /// Read Attributes (profile-wide command 0x00): the attribute ids; the cluster is that of the
    /// attributes.
    /// </summary>
    public class ReadAttributes : ZclCommand
    {
        public ReadAttributes(byte sequenceNumber, params ZclAttribute[] attributes)
            : base(attributes[0].ClusterId, false, ZclDisableDefaultResponse.Always, sequenceNumber, 0x00, Ids(attributes))
        {
        }

        private static List<byte> Ids(ZclAttribute[] attributes)
        {
            List<byte> payload = new List<byte>();
            foreach (ZclAttribute attribute in attributes)
            {
                payload.U16(attribute.AttributeId);
            }
            return payload;
        }
    }

    /// <summary>
    /// Read Attributes Response (0x01): records of attribute id, status and, on status 0, type
    /// and value. A record with another status gives an attribute without value.
    /// </summary>
    public class ReadAttributesResponse : ZclCommand
    {
        public ReadAttributesResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(null, false, 0x01, true);
            List<ZclAttribute> attributes = new List<ZclAttribute>();
            PayloadReader reader = new PayloadReader(this);
            while (!reader.AtEnd)
            {
                ushort attributeId = reader.U16();
                ZclValue value = reader.U8() == (byte)ZclStatus.SUCCESS ? ZclValue.Read(reader, (ZclDataType)reader.U8(), this) : null;
                attributes.Add(new ZclAttribute(ClusterId, attributeId, value));
            }
            Attributes = attributes.ToArray();
        }

        public ZclAttribute[] Attributes { get; private set; }
    }

    /// <summary>
    /// Write Attributes (0x02): records of attribute id, type and value.
    /// </summary>
    public class WriteAttributes : ZclCommand
    {
        public WriteAttributes(byte sequenceNumber, params ZclAttribute[] attributes)
            : base(attributes[0].ClusterId, false, ZclDisableDefaultResponse.Always, sequenceNumber, 0x02, Records(attributes))
        {
        }

        private static List<byte> Records(ZclAttribute[] attributes)
        {
            List<byte> payload = new List<byte>();
            foreach (ZclAttribute attribute in attributes)
            {
                payload.U16(attribute.AttributeId);
                attribute.Value.Write(payload);
            }
            return payload;
        }
    }

    /// <summary>
    /// Write Attributes Response (0x04): a single status byte 0 when all writes succeeded (no
    /// attributes), otherwise one record of status and attribute id per failed attribute.
    /// </summary>
    public class WriteAttributesResponse : ZclCommand
    {
        public WriteAttributesResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(null, false, 0x04, true);
            List<ZclAttribute> attributes = new List<ZclAttribute>();
            PayloadReader reader = new PayloadReader(this);
            if (reader.U8() != (byte)ZclStatus.SUCCESS || !reader.AtEnd)
            {
                reader = new PayloadReader(this);
                while (!reader.AtEnd)
                {
                    reader.U8();
                    attributes.Add(new ZclAttribute(ClusterId, reader.U16(), null));
                }
            }
            Attributes = attributes.ToArray();
        }

        public ZclAttribute[] Attributes { get; private set; }
    }
}
