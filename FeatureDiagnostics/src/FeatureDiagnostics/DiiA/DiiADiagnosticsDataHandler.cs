using System.Linq;
using Utility;

namespace FeatureDiagnostics.DiiA
{
    /// <summary>
    /// Reads the DiiA diagnostics through the plug-in's control gear or light source script and puts
    /// the values the script collected into the temporary view model.
    /// </summary>
    internal class DiiADiagnosticsDataHandler : DiagnosticsDataHandlerBase
    {
        public DiiADiagnosticsDataHandler(DiagnosticsViewModel viewModel, int scriptVersion) : base(viewModel, FeatureSet.DiiADiagnostics, scriptVersion) { }

        public override void ReadConfiguration()
        {
            var script = (DiagnosticsScriptBase)Script;
            ExecuteReadWriteFunction(() => script.Reload(ReadNode), FeatureSet.DiiADiagnosticsLightSource.Values);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            ((DiagnosticsViewModel)TempModel).Values = ((DiagnosticsScriptBase)Script).CopyValues().ToList();
        }
    }
}
