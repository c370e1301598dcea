/*
 * Bit flags where Mask spans bits zero to two, whose combinations are named.
 */
using System;

[Flags]
internal enum ControlFlags
{
    Mask = 0x7,
    Clear = 0x0,
    Bit0 = 0x1,
    Bit1 = 0x2,
    Bit01 = 0x3,
    Bit2 = 0x4,
    Bit02 = 0x5,
    Bit12 = 0x6,
    Bit4 = 0x10,
    Bit5 = 0x20,
    Bit6 = 0x40,
    Bit7 = 0x80
}
