using System;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureDiagnostics
{
    /// <summary>
    /// Base for diagnostics handlers; the script version is stored so a derived handler can choose
    /// behaviour per version.
    /// </summary>
    public abstract class DiagnosticsDataHandlerBase : FeatureDataHandlerBase, IDiagnosticsDataHandler
    {
        // We do not want to actually read result for specific diagnostics, they will be read as they are written to
        // memory banks
        public new event EventHandler<FeatureGenerics.ResultEventArgs> ReadDone
        {
            // Subscribers are silently dropped, so handlers attached through this type never see
            // ReadDone.
            add { }
            remove { }
        }

        public DiagnosticsViewModel DiagnosticsViewModel { get; private set; }
        public int ScriptVersion { get; private set; }

        protected DiagnosticsDataHandlerBase(FeatureViewModel viewModel, IFeatures feature, int scriptVersion) : base(viewModel, feature)
        {
            ScriptVersion = scriptVersion;
            // Throws InvalidCastException if the view model is not a DiagnosticsViewModel.
            DiagnosticsViewModel = (DiagnosticsViewModel) viewModel;
        }
    }
}
