using FeatureDiagnostics;

/// <summary>
/// Class to choose the correct value formatter for a specification.
/// </summary>
internal static class DiagnosticsValueFormatterFactory
{
    /// <summary>
    /// Only the DiiA specification gets a different formatter. NotSet and every other specification
    /// use the default one.
    /// </summary>
    internal static DiagnosticsValueFormatterBase CreateValueFormatter(DiagnosticsValueSpecification spec)
    {
        // The NotSet test is already covered by the inequality, so this branch is taken for
        // everything except DiiA.
        if (DiagnosticsValueSpecification.NotSet == spec || DiagnosticsValueSpecification.DiiA != spec)
        {
            return new DiagnosticsValueFormatter();
        }

        return new DiagnosticValueFormatter();
    }
}
