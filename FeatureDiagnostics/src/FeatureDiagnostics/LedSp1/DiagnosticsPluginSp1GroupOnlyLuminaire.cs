using FeatureGenerics.Scripts;

namespace FeatureDiagnostics.LedSp1
{
    /// <summary>
    /// Identifiers of the LED subset 2 diagnostics scripts. No file gives their text: each reads as
    /// its own name, followed by the postfixes FeatureDiagnostics.GetScript routes by.
    /// </summary>
    public static class DiagnosticsPluginSp1GroupOnlyLuminaire
    {
        public const string DriverScriptIdSubset2 = "DiagnosticsDriverScriptIdSubset2" + DiagnosticsSp1GroupOnlyLuminaire.ScriptIdPostFix + FeatureScript.ScriptIdPostFix;

        public const string DriverScriptIdSubset2V2 = "DiagnosticsDriverScriptIdSubset2V2" + DiagnosticsSp1GroupOnlyLuminaire.ScriptIdPostFix + FeatureScript.ScriptIdPostFix;
    }
}
