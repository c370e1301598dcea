/*
 * Handles LED diagnostics in two stages. ReadConfiguration copies driver, limit and mains settings
 * from the temporary view model into the script, then runs a reload for ReadNode through
 * ExecuteReadWriteFunction. HandleFeatureDataReceived later takes all of the script's values, adds
 * display-name extensions and stores them in the view model sorted by display name. Both methods
 * return without doing anything when the script is not a DiagnosticsScript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

namespace FeatureDiagnostics
{
    public class DiagnosticsLedDataHandler : DiagnosticsDataHandlerBase
    {
        public DiagnosticsLedDataHandler(DiagnosticsViewModel viewModel, int scriptVersion) : base(viewModel, FeatureSet.DiagnosticsLed, scriptVersion) { }

        public override void ReadConfiguration()
        {
            if ( ! (base.Script is DiagnosticsScript diagnosticsScript))
            {
                return;
            }

            var viewModel = (DiagnosticsViewModel)TempModel;

            // The three setters run before the reload action is built and executed, so the script
            // holds the current view-model values when it reloads.
            diagnosticsScript.SetDriverParameters(viewModel.DriverBeta, viewModel.DriverResistance);
            diagnosticsScript.SetMaximumLimits(viewModel.MaximumNominalCurrent, viewModel.MaximumLedVoltage);
            diagnosticsScript.SetMainsParameters(viewModel.DiagnosticsBinSetNumber, viewModel.MainsStartingVoltage, viewModel.MainsNominalLowVoltage, viewModel.MainsNominalHighVoltage, viewModel.MainsPerformanceLowVoltage, viewModel.MainsPerformanceHighVoltage);

            Action method = () => diagnosticsScript.ReloadDiagnostics(ReadNode);

            base.ExecuteReadWriteFunction(method, FeatureSet.DiagnosticsLed.Values);
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            var viewModel = (DiagnosticsViewModel)TempModel;

            if ( ! (base.Script is DiagnosticsScript diagnosticsScript))
            {
                return;
            }

            IList<DiagnosticsValue> values = diagnosticsScript.GetAllDiagnosticsValues();

            DiagnosticsUtility.AppendDisplayNameExtensions(values);

            viewModel.Values = SortDescription(values);
        }

        private IList<DiagnosticsValue> SortDescription(IEnumerable<DiagnosticsValue> values)
        {
            // A null entry gives a null key, and OrderBy's default string comparer sorts null keys
            // before any text.
            var keySelector = new Func<DiagnosticsValue, string>(value => value?.DisplayName);
            return values.OrderBy(keySelector).ToList();
        }
    }
}
