using System;

class BlockRecord : ArtNetPacket
{
    internal BlockRecord(byte[] data) : base((OpCode)ValueDecoder.zd(65), data) { }

    internal byte Tag { get { return Payload[ValueDecoder.zd(3)]; } }

    internal byte Generation { get { return Payload[ValueDecoder.zd(57)]; } }

    internal byte BlockSize { get { return Payload[ValueDecoder.zd(47)]; } }

    internal byte[] DataBlock
    {
        get
        {
            // Length is BlockSize times a fixed factor. A BlockSize of zero gives an empty array.
            byte[] dataBlock = new byte[BlockSize * ValueDecoder.zd(6)];
            // Array.Copy throws if the payload holds fewer bytes past the start offset than the
            // length BlockSize asks for.
            Array.Copy(Payload, ValueDecoder.zd(48), dataBlock, ValueDecoder.zd(0), dataBlock.Length);
            return dataBlock;
        }
    }
}
