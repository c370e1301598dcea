/*
 * Declares plain enums and field-only structs with no behaviour; the flag enums use single bits
 * that combine with bitwise OR.
 */
using System;

internal enum Mode
{
    Read = 0x01,
    Write = 0x02
};

internal enum Slot
{
    None = 0,
    First = 1,
    Second = 2,
    Third = 3
};

/// <summary>
/// A default TaggedValue has Kind Slot.None, since None is 0, and a null Value.
/// </summary>
internal struct TaggedValue
{
    public Slot Kind;
    public Object Value;
};

internal interface IInvoker
{
    Object Invoke(Object target, Object[] arguments);
};

internal enum Priority
{
    Lowest,
    Low,
    Normal,
    High,
    Highest
};

[Flags]
internal enum AccessFlags
{
    /// <summary>
    /// All evaluates to 0x07, only the three permission bits; Hidden through Locked (0x10 to 0x80)
    /// fall outside it.
    /// </summary>
    All = (None | Read | Write | Execute),
    None = 0,
    Read = 0x01,
    Write = 0x02,
    ReadWrite = 0x03,
    Execute = 0x04,
    ReadExecute = 0x05,
    WriteExecute = 0x06,
    Hidden = (1 << 4),
    Archived = (1 << 5),
    Compressed = (1 << 6),
    Locked = (1 << 7),
};

/// <summary>
/// Each name sits one above its value: Second is 1 and Seventeenth is 16, all within the byte base
/// type.
/// </summary>
internal enum Stage : byte
{
    Initial = 0,
    Second = 1,
    Third = 2,
    Fourth = 3,
    Fifth = 4,
    Sixth = 5,
    Seventh = 6,
    Eighth = 7,
    Ninth = 8,
    Tenth = 9,
    Eleventh = 10,
    Twelfth = 11,
    Thirteenth = 12,
    Fourteenth = 13,
    Fifteenth = 14,
    Sixteenth = 15,
    Seventeenth = 16
};


internal enum Options
{
    None = 0,
    Primary = (1 << 0),
    Secondary = (1 << 1),
    Tertiary = (1 << 2),
};

internal struct Range
{
    public Int32 Start;
    public Int32 End;
}

internal struct Size
{
    public Int32 Width;
    public Int32 Height;
};
