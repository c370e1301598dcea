namespace FeatureDiagnostics
{
    /// <summary>
    /// Numbering of the history fault codes. Each code is one byte, so the index and the number
    /// both step by 1. No file gives the first number; it is 0.
    /// </summary>
    internal static class DiagnosticsConstants
    {
        internal const int DIAGNOSTICS_OFFSET = 0;

        internal const int DIAGNOSTICS_INCREMENT = 1;
    }
}
