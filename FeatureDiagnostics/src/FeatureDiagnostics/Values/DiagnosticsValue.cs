namespace FeatureDiagnostics
{
    using System.Collections.Generic;

    /// <summary>
    /// One diagnostics value as read from a device, with the texts used to show it.
    /// </summary>
    public abstract class DiagnosticsValue
    {
        public string DisplayName { get; set; }

        /// <summary>
        /// Number that tells apart values sharing one display name, such as the history fault codes.
        /// </summary>
        public int? DisplayNameExt { get; set; }

        public string DisplayUnit { get; set; }

        /// <summary>
        /// Which reserved codes of the raw value mean that the value is not available.
        /// </summary>
        public ValueAvailability Availability { get; set; }
    }

    /// <summary>
    /// Reserved codes a raw value may carry instead of a reading.
    /// </summary>
    [System.Flags]
    public enum ValueAvailability
    {
        TemporaryUnavailable = 1,
        Unavailable = 2
    }

    /// <summary>
    /// A numeric value; offset, scaling factor and decimal digits say how it is shown.
    /// </summary>
    public class SingleDiagnosticsValue : DiagnosticsValue
    {
        public long? DriverValue { get; set; }

        public int? DisplayValueOffset { get; set; }

        public int? DisplayValueScalingFactor { get; set; }

        public int? DisplayNumberOfDecimalDigits { get; set; }
    }

    /// <summary>
    /// A duration in seconds.
    /// </summary>
    public class TimeDiagnosticsValue : DiagnosticsValue
    {
        public uint? DriverValue { get; set; }
    }

    /// <summary>
    /// A flag.
    /// </summary>
    public class BitDiagnosticsValue : DiagnosticsValue
    {
        public bool? DriverValue { get; set; }
    }

    /// <summary>
    /// Several values read in one response, such as the bins of a histogram.
    /// </summary>
    public class ListDiagnosticsValue : DiagnosticsValue
    {
        public List<DiagnosticsValueListItem> ListItems { get; set; }
    }

    /// <summary>
    /// One entry of a list value, such as one histogram bin.
    /// </summary>
    public class DiagnosticsValueListItem
    {
        public string DisplayName { get; set; }

        public int DriverValue { get; set; }
    }

    /// <summary>
    /// Bounds of a histogram bin; a missing bound marks the open first or last bin.
    /// </summary>
    public class HistogramBinRange
    {
        public int? Lower { get; set; }

        public int? Upper { get; set; }
    }

    /// <summary>
    /// The specification the values follow; it selects the value formatter.
    /// </summary>
    public enum DiagnosticsValueSpecification
    {
        NotSet,
        DiiA
    }
}
