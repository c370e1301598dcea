namespace FeatureDiagnostics.LedSp1
{
    /// <summary>
    /// Marks the script ids of the LED subset 2 diagnostics of group-only luminaires. No file gives
    /// its text; it reads as the class name.
    /// </summary>
    public static class DiagnosticsSp1GroupOnlyLuminaire
    {
        public const string ScriptIdPostFix = "_DiagnosticsSp1GroupOnlyLuminaire";
    }
}
