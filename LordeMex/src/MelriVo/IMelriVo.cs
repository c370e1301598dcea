/*
 * Contract for a value editor whose value is a raw byte array with a byte count. It adds a
 * conversion factor and offset, optional bounds, an int-to-text item map, and read and write flags
 * with checkbox change events. Layout properties size its label, unit label and checkbox.
 * ValueStatus grades an outcome from Unknown to Error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace MelriVo
{
    /// <summary>
    /// Declares Dispose itself rather than inheriting IDisposable, so a using block cannot take an
    /// IMelriVo directly.
    /// </summary>
    [ComVisible(false)]
    public interface IMelriVo
    {
        event EventHandler ValueChanged;
        event EventHandler ReadCheckBoxCheckedChanged;
        event EventHandler WriteCheckBoxCheckedChanged;

        byte[] Value { get; set; }
        int NumberOfBytes { get; set; }
        int Count { get; set; }
        double ConversionFactor { get; set; }
        double ConversionOffset { get; set; }
        bool ReadEnabled { get; set; }
        bool WriteEnabled { get; set; }
        string StatusText { get; set; }
        ZentevikStatusBaseControl.DisplayStyle Style { get; set; }
        ZentevikStatusBaseControl.ControlState State { get; set; }
        Dictionary<int, string> EnumItems { get; set; }
        Size MinimumControlSize { get; set; }
        string LabelText { get; set; }
        string UnitLabelText { get; set; }
        string ToolTipText { get; set; }
        bool ShowCheckBox { get; set; }
        bool ShowLabel { get; set; }
        bool ShowUnitLabel { get; set; }
        int LabelWidth { get; set; }
        int UnitLabelWidth { get; set; }
        /// <summary>
        /// These are nullable, so either bound can be absent.
        /// </summary>
        double? MaxValue { get; set; }
        double? MinValue { get; set; }

        bool IsValueCorrectToWrite();
        bool ValidateValues();
        void Dispose();
    }

    /// <summary>
    /// Unknown is 0, so an unset ValueStatus reads as Unknown.
    /// </summary>
    [ComVisible(false)]
    public enum ValueStatus
    {
        Unknown = 0,
        Success = 1,
        Warning = 2,
        Error = 3,
    }
}
