using FeatureGenerics.Scripts;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Identifiers of the diagnostics scripts. No file gives their text: each reads as its own
    /// name, and the postfixes FeatureDiagnostics.GetScript routes by are appended where it looks
    /// for them.
    /// </summary>
    public static class DiagnosticsPlugin
    {
        public const string ScriptIdPostFix = "_DiagnosticsPlugin";

        public const string DriverScriptId = "DiagnosticsDriverScriptId";

        public const string DriverScriptId50 = "DiagnosticsDriverScriptId50";

        public const string DriverScriptId60 = "DiagnosticsDriverScriptId60";

        public const string DriverScriptIdSubset1 = "DiagnosticsDriverScriptIdSubset1" + ScriptIdPostFix + FeatureScript.ScriptIdPostFix;

        public const string DriverScriptIdSubset1V2 = "DiagnosticsDriverScriptIdSubset1V2" + ScriptIdPostFix + FeatureScript.ScriptIdPostFix;

        public const string DriverScriptIdSubset1V3 = "DiagnosticsDriverScriptIdSubset1V3" + ScriptIdPostFix + FeatureScript.ScriptIdPostFix;

        public const string DriverScriptIdSubset3 = "DiagnosticsDriverScriptIdSubset3" + FeatureScript.ScriptIdPostFix;

        public const string DriverScriptIdSubset4 = "DiagnosticsDriverScriptIdSubset4" + FeatureScript.ScriptIdPostFix;
    }
}
