using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Data handler base of the energy meter feature (written from EnergyMeterFeature, its only caller
/// here): a FeatureDataHandlerBase that keeps the script version it was made for.
/// </summary>
internal abstract class FeatureBase : FeatureDataHandlerBase
{
    protected FeatureBase(FeatureViewModel viewModel, IFeatures feature, int scriptVersion) : base(viewModel, feature)
    {
        ScriptVersion = scriptVersion;
    }

    protected int ScriptVersion { get; }
}
