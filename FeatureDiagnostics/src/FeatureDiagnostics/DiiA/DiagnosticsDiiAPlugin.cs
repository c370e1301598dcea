namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// Script ids of the DiiA diagnostics plug-in: the control gear script and the light source script.
    /// </summary>
    public static class DiagnosticsDiiAPlugin
    {
        // No file gives these ids: each reads as its own name.
        public const string DiagnosticsScriptId = "DiagnosticsScriptId";

        public const string DiagnosticsScriptId2 = "DiagnosticsScriptId2";
    }
}
