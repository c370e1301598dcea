/*
 * Turns diagnostic values into display strings. Wrapped values whose driver value is a byte are
 * checked against the two sentinel bytes first; single values are then scaled into text and bit
 * values reduced to their lowest bit. Unwrapped single values skip the checks, and unwrapped bit
 * values go to the base formatter.
 */
using FeatureDiagnostics;
using System;
using System.Collections;
using System.Globalization;
internal class DiagnosticValueFormatter : DiagnosticsValueFormatter
{
    private const byte BYTE_TEMPORARY_UNAVAILABLE_MASK = 254;
    private const byte BYTE_UNAVAILABLE_MASK = 255;

    internal override string FormatSingle(SingleDiagnosticsValue value)
    {
        DynamicValueWrapper e = value as DynamicValueWrapper;
        if (e != null)
        {
            // Any wrapped driver type other than byte is not parsed and yields a fixed resource
            // text.
            if (e.DriverValueType != typeof(byte))
            {
                return Strings.ResourceText1;
            }
            // Both the availability flag and the matching sentinel byte are required; a flagged
            // value holding another byte falls through to normal formatting.
            if (value.Availability.HasFlag(ValueAvailability.TemporaryUnavailable) && ((dynamic)e.DriverValue).Equals(BYTE_TEMPORARY_UNAVAILABLE_MASK))
            {
                return Strings.ResourceText7;
            }
            if (value.Availability.HasFlag(ValueAvailability.Unavailable) && ((dynamic)e.DriverValue).Equals(BYTE_UNAVAILABLE_MASK))
            {
                return Strings.ResourceText8;
            }
            SingleDiagnosticsValue singleDiagnosticsValue;
            if ((singleDiagnosticsValue = (e as SingleDiagnosticsValue)) != null)
            {
                singleDiagnosticsValue.DriverValue = (dynamic)e.DriverValue;
                return FormatDisplayValue(singleDiagnosticsValue);
            }
        }
        return FormatDisplayValue(value);
    }

    internal override string FormatBit(BitDiagnosticsValue value)
    {
        DynamicValueWrapper e = value as DynamicValueWrapper;
        if (e != null)
        {
            if (e.DriverValueType != typeof(byte))
            {
                return Strings.ResourceText1;
            }
            if (value.Availability.HasFlag(ValueAvailability.TemporaryUnavailable) && ((dynamic)e.DriverValue).Equals(BYTE_TEMPORARY_UNAVAILABLE_MASK))
            {
                return Strings.ResourceText7;
            }
            if (value.Availability.HasFlag(ValueAvailability.Unavailable) && ((dynamic)e.DriverValue).Equals(BYTE_UNAVAILABLE_MASK))
            {
                return Strings.ResourceText8;
            }
            // BitArray index 0 is the least significant bit of the byte, so 0x03 gives
            // ResourceText10 and 0x02 gives ResourceText6.
            BitArray bitArray = new BitArray(new byte[]
            {
                (byte)e.DriverValue
            });
            if (bitArray[0])
            {
                return Strings.ResourceText10;
            }
            return Strings.ResourceText6;
        }
        // Values that are not wrapped are formatted by the base class.
        return base.FormatBit(value);
    }

    private string FormatDisplayValue(SingleDiagnosticsValue value)
    {
        Nullable<long> driverValue = value.DriverValue;
        if (!driverValue.HasValue)
        {
            return Strings.ResourceText7;
        }
        long displayValue = driverValue.Value;
        Nullable<int> offset = value.DisplayValueOffset;
        if (offset.HasValue)
        {
            // The offset is subtracted before any scaling, so driver value 1250 with offset 50
            // becomes 1200.
            displayValue -= offset.Value;
        }
        string text;
        // Scaling needs both a factor and a digit count; with only one set, the plain integer is
        // printed using invariant culture.
        if (value.DisplayValueScalingFactor.HasValue && value.DisplayNumberOfDecimalDigits.HasValue)
        {
            double scaledValue = displayValue;
            // Continuing the example, a factor of 100 gives 12, which is formatted with a pattern
            // built from the digit count.
            scaledValue = scaledValue / value.DisplayValueScalingFactor.Value;
            text = scaledValue.ToString(string.Format(Strings.NumberFormat, value.DisplayNumberOfDecimalDigits.Value), CultureInfo.CurrentCulture);
        }
        else
        {
            text = displayValue.ToString(CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(value.DisplayUnit))
        {
            // The unit is joined with the separator only when it is non-empty.
            text = text + Strings.Separator + value.DisplayUnit;
        }
        return text;
    }
}
