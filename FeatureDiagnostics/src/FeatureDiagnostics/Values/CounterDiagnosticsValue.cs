namespace FeatureDiagnostics
{
    /// <summary>
    /// A status byte of a condition, as the DiiA light source diagnostics read it.
    /// </summary>
    public class StatusDiagnosticsValue<T> : DiagnosticsValue
    {
        public T Status { get; set; }
    }

    /// <summary>
    /// A counter (or a reading kept as a counter), with the offset it is shown with.
    /// </summary>
    public class CounterDiagnosticsValue<T> : DiagnosticsValue
    {
        public T DriverValue { get; set; }

        public T Counter { get; set; }

        public int? DisplayValueOffset { get; set; }
    }
}
