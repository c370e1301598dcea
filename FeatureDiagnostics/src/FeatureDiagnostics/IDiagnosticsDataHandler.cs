using System;
using FeatureGenerics;

namespace FeatureDiagnostics
{
    /// <summary>
    /// A handler that reads a device's diagnostics into its view model and tells when the read is done.
    /// </summary>
    public interface IDiagnosticsDataHandler
    {
        event EventHandler<ResultEventArgs> ReadDone;

        int ScriptVersion { get; }

        DiagnosticsViewModel DiagnosticsViewModel { get; }

        void ReadConfiguration();
    }
}
