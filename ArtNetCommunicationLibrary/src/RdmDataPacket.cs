/*
 * Wraps an ArtRdm packet whose payload is a header followed by an RDM message. The constructor
 * copies the bytes from a decoded offset to the end of the payload into an RdmMessage. The
 * PacketByte properties read single header bytes straight from the payload. GetData writes the
 * message bytes back at the same offset, so changes made through RdmPayload reach the serialized
 * form.
 */
using System;
using Utility;

internal class RdmDataPacket
    : ArtNetPacket
{
    private readonly RdmMessage _rdmData;

    internal RdmDataPacket(byte[] data)
        : base(OpCode.ArtRdm, data)
    {
        // The RDM section runs from the decoded offset to the end of the payload. If the payload
        // is shorter than that offset, the size is negative and the array allocation throws.
        byte[] rdm = new byte[Payload.Length - ValueDecoder.Decode(44)];

        // The bytes are copied into a fresh array, so the RdmMessage edits its own bytes rather
        // than the packet payload until GetData copies them back.
        Array.Copy(Payload, ValueDecoder.Decode(44), rdm, ValueDecoder.Decode(0), rdm.Length);
        _rdmData = new RdmMessage(rdm);
    }

    #region Properties

    internal byte PacketByte0
    {
        get
        {
            return Payload[ValueDecoder.Decode(0)];
        }
    }

    internal byte PacketByte4
    {
        get
        {
            return Payload[ValueDecoder.Decode(4)];
        }
    }

    internal byte PacketByte5
    {
        get
        {
            return Payload[ValueDecoder.Decode(5)];
        }
    }

    internal byte PacketByte3
    {
        get
        {
            return Payload[ValueDecoder.Decode(3)];
        }
    }

    internal byte PacketByte9
    {
        get
        {
            return Payload[ValueDecoder.Decode(9)];
        }
    }

    internal byte PacketByte70
    {
        get
        {
            return Payload[ValueDecoder.Decode(70)];
        }
    }

    internal byte PacketByte6
    {
        get
        {
            return Payload[ValueDecoder.Decode(6)];
        }
    }

    internal byte PacketByte17
    {
        get
        {
            return Payload[ValueDecoder.Decode(17)];
        }
    }

    internal byte PacketByte18
    {
        get
        {
            return Payload[ValueDecoder.Decode(18)];
        }
    }

    internal byte PacketByte19
    {
        get
        {
            return Payload[ValueDecoder.Decode(19)];
        }
    }

    internal byte PacketByte22
    {
        get
        {
            return Payload[ValueDecoder.Decode(22)];
        }
    }

    internal byte PacketByte55
    {
        get
        {
            return Payload[ValueDecoder.Decode(55)];
        }
    }

    internal byte PacketByte56
    {
        get
        {
            return Payload[ValueDecoder.Decode(56)];
        }
    }

    internal byte PacketByte57
    {
        get
        {
            return Payload[ValueDecoder.Decode(57)];
        }
    }

    internal RdmMessage RdmPayload
    {
        get
        {
            return _rdmData;
        }
    }

    #endregion

    internal override byte[] GetData()
    {
        byte[] rdmData = RdmPayload.GetData();
        byte[] rdm = Payload;
        // Writes the whole message back at the offset it came from. The message array keeps the
        // length it had at construction, so this refills exactly the region the constructor read.
        Array.Copy(rdmData, ValueDecoder.Decode(0), rdm, ValueDecoder.Decode(44), rdmData.Length);
        return rdm;
    }
}
