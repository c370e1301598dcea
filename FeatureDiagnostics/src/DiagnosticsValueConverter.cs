namespace FeatureDiagnostics
{
    /// <summary>
    /// Turns diagnostics values into display texts with the formatter that fits the specification.
    /// </summary>
    public static class DiagnosticsValueConverter
    {
        public static string ConvertTimeDiagnosticsValueToDisplayValue(TimeDiagnosticsValue value, DiagnosticsValueSpecification spec)
        {
            return DiagnosticsValueFormatterFactory.CreateValueFormatter(spec).FormatTime(value);
        }

        public static string ConvertSingleDiagnosticsValueToDisplayValue(SingleDiagnosticsValue value, DiagnosticsValueSpecification spec)
        {
            return DiagnosticsValueFormatterFactory.CreateValueFormatter(spec).FormatSingle(value);
        }

        public static string ConvertBitDiagnosticsValueToDisplayValue(BitDiagnosticsValue value, DiagnosticsValueSpecification spec)
        {
            return DiagnosticsValueFormatterFactory.CreateValueFormatter(spec).FormatBit(value);
        }
    }
}
