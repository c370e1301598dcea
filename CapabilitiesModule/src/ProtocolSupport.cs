/*
 * Combinable protocol support flags, where All sets each of the four.
 */
using System;

[Flags]
internal enum ProtocolSupport
{
    None = 0,
    Dali = 1 << 0,
    Zigbee = 1 << 1,
    DMX = 1 << 2,
    Nfc = 1 << 3,
    All = Dali | Zigbee | DMX | Nfc
}
