/*
 * Gives field-level access to one RDM message. The message is held in a byte array that the
 * constructor stores as given and GetData returns as is. Properties read single bytes, two
 * multi-byte groups, a two-byte value, and a payload whose size comes from the Length byte. The
 * two trailer bytes sit just after that variable-size section, so their offsets move with Length.
 * Setting DataByte44 refreshes the trailer checksum; the other setters write only their own bytes.
 */
using System;
using Utility;

internal class RdmMessage
{
    private readonly byte[] _data;

    internal RdmMessage(byte[] data)
    {
        _data = data;
    }

    internal byte DataByte0
    {
        get
        {
            return _data[ValueDecoder.Decode(0)];
        }
    }

    internal byte DataByte4
    {
        get
        {
            return _data[ValueDecoder.Decode(4)];
        }
    }

    internal byte[] PartA
    {
        get
        {
            // Gathers bytes from scattered decoded offsets into a new array. Each call allocates a
            // fresh array, so changing the returned array does not alter the message.
            byte[] uid = new byte[ValueDecoder.Decode(6)];

            uid[ValueDecoder.Decode(0)] = _data[ValueDecoder.Decode(5)];
            uid[ValueDecoder.Decode(4)] = _data[ValueDecoder.Decode(3)];
            uid[ValueDecoder.Decode(5)] = _data[ValueDecoder.Decode(9)];
            uid[ValueDecoder.Decode(3)] = _data[ValueDecoder.Decode(70)];
            uid[ValueDecoder.Decode(9)] = _data[ValueDecoder.Decode(6)];
            uid[ValueDecoder.Decode(70)] = _data[ValueDecoder.Decode(17)];

            return uid;
        }
    }

    internal byte[] PartB
    {
        get
        {
            byte[] uid = new byte[ValueDecoder.Decode(6)];

            uid[ValueDecoder.Decode(0)] = _data[ValueDecoder.Decode(18)];
            uid[ValueDecoder.Decode(4)] = _data[ValueDecoder.Decode(19)];
            uid[ValueDecoder.Decode(5)] = _data[ValueDecoder.Decode(22)];
            uid[ValueDecoder.Decode(3)] = _data[ValueDecoder.Decode(55)];
            uid[ValueDecoder.Decode(9)] = _data[ValueDecoder.Decode(56)];
            uid[ValueDecoder.Decode(70)] = _data[ValueDecoder.Decode(57)];

            return uid;
        }

        // Writes each element back to the offset the getter reads it from, so a get after a set
        // returns the values set. The trailer bytes are not recalculated.
        set
        {
            _data[ValueDecoder.Decode(18)] = value[ValueDecoder.Decode(0)];
            _data[ValueDecoder.Decode(19)] = value[ValueDecoder.Decode(4)];
            _data[ValueDecoder.Decode(22)] = value[ValueDecoder.Decode(5)];
            _data[ValueDecoder.Decode(55)] = value[ValueDecoder.Decode(3)];
            _data[ValueDecoder.Decode(56)] = value[ValueDecoder.Decode(9)];
            _data[ValueDecoder.Decode(57)] = value[ValueDecoder.Decode(70)];
        }
    }

    internal byte DataByte44
    {
        get
        {
            return _data[ValueDecoder.Decode(44)];
        }

        set
        {
            _data[ValueDecoder.Decode(44)] = value;
            CalculateChecksum();
        }
    }

    internal byte DataByte45
    {
        get
        {
            return _data[ValueDecoder.Decode(45)];
        }
    }

    internal byte DataByte46
    {
        get
        {
            return _data[ValueDecoder.Decode(46)];
        }
    }

    internal byte DataByte47
    {
        get
        {
            return _data[ValueDecoder.Decode(47)];
        }
    }

    internal byte DataByte48
    {
        get
        {
            return _data[ValueDecoder.Decode(48)];
        }
    }

    internal byte DataByte49
    {
        get
        {
            return _data[ValueDecoder.Decode(49)];
        }

        set
        {
            _data[ValueDecoder.Decode(49)] = value;
        }
    }

    internal int ValueWord
    {
        get
        {
            // The first byte is shifted left by a decoded amount and the second is added to it, so
            // the first byte carries the higher weight.
            return (_data[ValueDecoder.Decode(50)] << ValueDecoder.Decode(18)) + _data[ValueDecoder.Decode(51)];
        }
    }

    internal byte Length
    {
        get
        {
            return _data[ValueDecoder.Decode(52)];
        }
    }

    internal byte[] Payload
    {
        get
        {
            // The size comes from the message's own Length byte. If Length exceeds the bytes
            // remaining after the copy's start offset, Array.Copy throws.
            byte[] data = new byte[Length];

            Array.Copy(_data, ValueDecoder.Decode(32), data, ValueDecoder.Decode(0), data.Length);

            return data;
        }
    }

    internal byte TrailerByte4
    {
        get
        {
            // The trailer position is the Length field's offset plus Length plus a decoded step,
            // so it follows the variable-size payload.
            return _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(4)];
        }
    }

    internal byte TrailerByte5
    {
        get
        {
            return _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(5)];
        }
    }

    internal byte[] GetData()
    {
        return _data;
    }

    private void CalculateChecksum()
    {
        // Fixed values go into both trailer bytes before the sum is taken, because the checksum is
        // computed over the whole array, trailer included. Without this step, the previous
        // checksum would feed into the new one.
        _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(4)] = (byte)ValueDecoder.Decode(53);
        _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(5)] = (byte)ValueDecoder.Decode(0);

        ushort checksum = Calculation.Calculate16BitAdditiveCrc(_data);
        // The checksum is split into a masked low byte and a shifted high byte. The high byte is
        // stored in the first trailer position.
        byte lo = (byte)(checksum & ValueDecoder.Decode(33));
        byte hi = (byte)(checksum >> ValueDecoder.Decode(18));

        _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(4)] = hi;
        _data[ValueDecoder.Decode(52) + Length + ValueDecoder.Decode(5)] = lo;
    }
}
