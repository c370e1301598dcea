using System;

namespace ZigBee
{
    /// <summary>
    /// Base of every command sent to or received from a ZigBee node; it carries the command's
    /// payload bytes.
    /// </summary>
    public abstract class ZigBeeCommand
    {
        public Payload Payload { get; protected set; }
    }

    /// <summary>
    /// The bytes a command carries after its header.
    /// </summary>
    public class Payload
    {
        public Payload(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }

        public override string ToString()
        {
            return BitConverter.ToString(Data);
        }
    }

    /// <summary>
    /// Application profile ids.
    /// </summary>
    public enum ZigbeeNetworkProtocol : ushort
    {
        ZLL = 0xC05E
    }
}
