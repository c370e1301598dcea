/// <summary>
/// Values matching the Win32 scroll-bar selectors and GetWindowLong style indices.
/// </summary>
internal enum ScrollBarType : uint
{
    SB_HORZ = 0u,
    SB_VERT = 1u,
    Control = 2u,
    SB_BOTH = 3u,
}

internal enum WindowLongIndex
{
    GWL_STYLE = -16,
    GWL_EXSTYLE = -20,
}
