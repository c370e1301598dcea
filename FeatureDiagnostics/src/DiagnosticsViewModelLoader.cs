/*
 * Copies a device's diagnostics properties into a diagnostics view model. The public entry checks
 * the model's type, then a private overload reads the diagnostics property interface. Properties
 * lacking that interface leave the model unchanged.
 */
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureDiagnostics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Class to load the device properties into a diagnostics view model.
/// </summary>
internal static class DiagnosticsViewModelLoader
{
    internal static void LoadViewModel(IDeviceProperties properties, FeatureViewModel model)
    {
        // A null model throws ArgumentException, and a model of another type throws
        // InvalidCastException naming its feature id.
        if (model == null)
        {
            throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var diagnosticsModel = model as DiagnosticsViewModel;
        if (diagnosticsModel == null)
        {
            throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        // The cast gives null when properties don't implement IPropertiesDiagnostics, and the
        // overload then returns without copying.
        LoadViewModel(properties as IPropertiesDiagnostics, diagnosticsModel);
    }
    
    private static void LoadViewModel(IPropertiesDiagnostics properties, DiagnosticsViewModel model)
    {
        if (properties == null)
        {
            return;
        }

        model.MaximumNominalCurrent = properties.DiagnosticsMaximumNominalCurrent;
        model.MainsStartingVoltage = properties.MainsStartingVoltage;
        model.DiagnosticsBinSetNumber = properties.DiagnosticsBinSetNumber;
        model.MainsNominalHighVoltage = properties.MainsNominalHighVoltage;
        model.MainsPerformanceHighVoltage = properties.MainsPerformanceHighVoltage;
        // Names differ from here on: MaxLedVoltage feeds MaximumLedVoltage, NtcBeta feeds
        // DriverBeta, and NtcResistance feeds DriverResistance.
        model.MaximumLedVoltage = properties.MaxLedVoltage;
        model.MainsNominalLowVoltage = properties.MainsNominalLowVoltage;
        model.DriverBeta = properties.NtcBeta;
        model.MainsPerformanceLowVoltage = properties.MainsPerformanceLowVoltage;
        model.DriverResistance = properties.NtcResistance;
    }
}
