using System.Runtime.InteropServices;

namespace LordeMex
{
    /// <summary>
    /// Unknown is 0, so a default-initialized border status is Unknown.
    /// </summary>
    [ComVisible(false)]
    public enum BorderStatus
    {
        Unknown = 0,
        Busy = 1,
        Valid = 2,
        Invalid = 3,
    }

    [ComVisible(false)]
    public enum ButtonState
    {
        Normal = 0,
        MouseOver = 1,
        Pushed = 2,
    }

    /// <summary>
    /// Both is 0, so a default-valued Direction is Both, not None.
    /// </summary>
    [ComVisible(false)]
    public enum Direction
    {
        Both = 0,
        None = 1,
        UpDown = 2,
        LeftRight = 3,
    }

    [ComVisible(false)]
    public enum ErrorState
    {
        Normal = 0,
        Warning = 1,
        Ok = 2,
    }

    [ComVisible(false)]
    public enum LinkedPoint
    {
        None = 0,
        Both = 1,
        NextPoint = 2,
        PrevPoint = 3,
    }

    [ComVisible(false)]
    public enum PlotStyle
    {
        Dots = 0,
        ConnectDots = 1,
        Line = 2,
        Bar = 3,
    }

    [ComVisible(false)]
    public enum ScrollDirection
    {
        Up = 0,
        Down = 1,
    }

    [ComVisible(false)]
    public enum ZPosition
    {
        None = 0,
        Foreground = 1,
        Background = 2,
    }
}
