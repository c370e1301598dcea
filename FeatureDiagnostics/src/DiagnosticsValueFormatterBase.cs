/// <summary>
/// Contract each formatter fulfils to turn time, single and bit diagnostics values into display
/// strings.
/// </summary>
internal abstract class DiagnosticsValueFormatterBase
{
    internal abstract string FormatTime(FeatureDiagnostics.TimeDiagnosticsValue value);

    internal abstract string FormatSingle(FeatureDiagnostics.SingleDiagnosticsValue value);

    internal abstract string FormatBit(FeatureDiagnostics.BitDiagnosticsValue value);
}
