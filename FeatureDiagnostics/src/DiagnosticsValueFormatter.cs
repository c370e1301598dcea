/*
 * Renders driver diagnostics values as text through the base class's three overrides. The factory
 * picks it for any specification but DiiA, and a missing time or single value gives the same
 * resource text.
 */
using System;
using System.Globalization;

using FeatureDiagnostics;

/// <summary>
/// Default value formatter, used for every specification except DiiA.
/// </summary>
internal class DiagnosticsValueFormatter : DiagnosticsValueFormatterBase
{
    internal override string FormatTime(TimeDiagnosticsValue value)
    {
        uint? driverValue = value.DriverValue;

        if (!driverValue.HasValue)
        {
            return Strings.ResourceText7;
        }

        // Hours are not wrapped at 24: 90061 seconds gives 25, 1 and 1.
        TimeSpan span = TimeSpan.FromSeconds(value.DriverValue.Value);

        return string.Format(Strings.ResourceText9, (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    internal override string FormatSingle(SingleDiagnosticsValue value)
    {
        long? driverValue = value.DriverValue;

        if (!driverValue.HasValue)
        {
            return Strings.ResourceText7;
        }

        // The invariant culture keeps local group separators out of the digits.
        var displayValue = value.DriverValue.Value.ToString(CultureInfo.InvariantCulture);

        if (string.IsNullOrEmpty(value.DisplayUnit))
        {
            return displayValue;
        }

        return displayValue + Strings.Separator + value.DisplayUnit;
    }

    internal override string FormatBit(BitDiagnosticsValue value)
    {
        // Only false takes the first text, and any other value takes the second.
        if (false == value.DriverValue)
        {
            return Strings.ResourceText6;
        }

        return Strings.ResourceText10;
    }
}
