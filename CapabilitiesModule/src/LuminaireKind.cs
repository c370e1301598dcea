/*
 * Combinable luminaire type flags, where All unites the four single-bit kinds.
 */
using System;

[Flags]
internal enum LuminaireKind
{
    None = 0,
    Led = 1 << 0,
    Hid = 1 << 1,
    Fluo = 1 << 2,
    Control = 1 << 3,
    All = Led | Hid | Fluo | Control
}
