using System;
using System.Linq;
using CommLayerInterface;
using FeatureDiagnostics;
using FeatureGenerics;
using FeaturesHandler.MasterFeatureHandler;

namespace FeaturesHandler.DataHandler.Diagnostics
{
    /// <summary>
    /// Offers a master feature handler holding one diagnostics feature as a diagnostics data
    /// handler.
    /// </summary>
    public class DiagnosticsMasterFeatureHandlerWrapper : IDiagnosticsDataHandler
    {
        private readonly IMasterFeatureHandler _masterFeatureHandler;

        public DiagnosticsMasterFeatureHandlerWrapper(IMasterFeatureHandler masterFeatureHandler)
        {
            _masterFeatureHandler = masterFeatureHandler;
            _masterFeatureHandler.ActionDone += OnActionDone;
        }

        public event EventHandler<ResultEventArgs> ReadDone;

        /// <summary>
        /// The version of the wrapped diagnostics feature.
        /// </summary>
        public int ScriptVersion
        {
            get { return _masterFeatureHandler.FeatureInfos.First().FeatureSettings.FeatureVersion; }
        }

        public DiagnosticsViewModel DiagnosticsViewModel
        {
            get { return _masterFeatureHandler.FeatureInfos.First().ViewModel as DiagnosticsViewModel; }
        }

        public void ReadConfiguration()
        {
            _masterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Read, false, false);
        }

        /// <summary>
        /// Passes on the result of the read; a feature result other than Ok wins over Ok.
        /// </summary>
        private void OnActionDone(object sender, MasterFeatureHandlerResultEventArgs e)
        {
            var result = e.ResultEventArgs?.FirstOrDefault(r => r.Success != Success.Ok)
                         ?? e.ResultEventArgs?.LastOrDefault()
                         ?? new ResultEventArgs();

            ReadDone?.Invoke(this, result);
        }
    }
}
