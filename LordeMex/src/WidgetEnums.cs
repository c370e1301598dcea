/*
 * Shared enumerations for widget state and drawing: border status, button state, directions, error
 * state, linked points, plot style, scroll direction and z-order. None of them carries Flags, so
 * each value names a single state rather than a combination. Several hold look-alike names with
 * distinct values, such as Normal and NORMAL, which compare as different members.
 */
using System.Runtime.InteropServices;

namespace LordeMex
{
    [ComVisible(false)]
    public enum BorderStatus
    {
        /// <summary>
        /// Unknown is 0, so a BorderStatus left unset reads as Unknown.
        /// </summary>
        Unknown = 0,
        Busy = 1,
        Valid = 2,
        Invalid = 3,
        // The statuses below are the further names the widgets and feature views set.
        Normal = 4,
        Disabled = 5,
        None = 6,
        Enabled = 7,
        Configuration = 8,
        Undefined = 9,
        Default = 10,
        /// <summary>
        /// NORMAL (11) and Normal (4) are separate members, so a test for one misses the other.
        /// </summary>
        NORMAL = 11,
        Error = 12,
        Editable = 13,
        Warning = 14,
        Information = 15,
        OK = 16,
        Inactive = 17,
        /// <summary>
        /// InActive differs from Inactive (17) by value, though the names differ only in case.
        /// </summary>
        InActive = 18,
        UnconfirmedError = 19,
        Success = 20,
        On = 21,
        NoBorder = 22,
        M = 23,
        Clean = 24,
        Active = 25,
        Mandatory = 26,
        Status = 27,
        Static = 28,
        Selected = 29,
        Recommended = 30,
        Focused = 31,
        FixedWidget = 32,
        Deselected = 33,
        AdditionalHighlighted = 34,
        Enable = 35,
        Allowed = 36,
        Green = 37,
        Status2 = 38,
        LOST_FOCUS = 39,
        NotSpecified = 40,
        BackedOut = 41,
        Changed = 42,
        Required = 43,
    }

    /// <summary>
    /// It shares its name with System.Windows.Forms.ButtonState, so a file importing both
    /// namespaces must qualify it.
    /// </summary>
    [ComVisible(false)]
    public enum ButtonState
    {
        Normal = 0,
        MouseOver = 1,
        Pushed = 2,
    }

    [ComVisible(false)]
    public enum Direction
    {
        Both = 0,
        None = 1,
        UpDown = 2,
        LeftRight = 3,
        Vertical = 4,
        Free = 5,
        Horizontal = 6,
        Left = 7,
        Down = 8,
        Neither = 9,
        All = 10,
        /// <summary>
        /// NONE (11) is a separate member from None (1).
        /// </summary>
        NONE = 11,
        DownRight = 12,
        DownLeft = 13,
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
        PointRight = 4,
        PointLeft = 5,
        Next = 6,
        Previous = 7,
        Neither = 8,
        Fixed = 9,
        Neighbor = 10,
        FirstPoint = 11,
        LastPoint = 12,
    }

    [ComVisible(false)]
    public enum PlotStyle
    {
        Dots = 0,
        ConnectDots = 1,
        Line = 2,
        Bar = 3,
        LinesAndPoints = 4,
        Lines = 5,
        Dot = 6,
        Points = 7,
        Step = 8,
        Plot = 9,
        BarsUp = 10,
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
        Back = 3,
        Front = 4,
        Unchanged = 5,
    }
}
