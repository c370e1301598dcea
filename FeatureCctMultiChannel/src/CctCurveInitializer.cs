using DeviceLayerInterface;
using FeatureCctMultiChannel;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System.Linq;

/// <summary>
/// Pads the CCT curve list of a multichannel view model up to a fixed maximum so the UI can show
/// that many curves.
/// </summary>
static class CctCurveInitializer
{
    /// <summary>
    /// Maximum Number of CCT curves to be shown in the CCT multichannel UI.
    /// </summary>
    private const int NUMBER_MAX_CURVES = 30;

    /// <summary>
    /// This method adds a given number of cct curve parameters on Cct multichannel 
    /// viewmodel to make sure it can handle the maximum allowed number of curves.
    /// </summary>
    /// <param name="properties">Device data.</param>
    /// <param name="model">CctMultichannel feature viewmodel data.</param>
    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        
        // A null model is rejected before the type check, so callers can tell a missing model from
        // a wrong type.
        if (model == null)
        {
            throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var cctMultiChannelModel = model as CctMultiChannelViewModelData;
        if (cctMultiChannelModel == null)
        {
            throw new System.InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        InitializeCctMultiChannelCurves(cctMultiChannelModel);
    }

    /// <summary>
    /// This method adds a given number of cct curve parameters on Cct multichannel
    /// viewmodel to make sure it can handle the maximum allowed number of curves.
    /// </summary>
    /// <param name="model">CctMultichannel feature viewmodel data.</param>
    static void InitializeCctMultiChannelCurves(CctMultiChannelViewModelData model)
    {
        // Version 1 models are left as they are; only later versions are padded and get a raised
        // active-curve maximum.
        if (model.FeatureVersion > 1)
        {
            model.NumberOfActiveCurves.Max = NUMBER_MAX_CURVES;
            // First() throws on an empty list, so the model must already hold at least one curve;
            // every added curve copies its limits and value.
            var parameterToClone = model.CctCurves.Parameters.First();  
            var numberOfCurves = model.CctCurves.Parameters.Count;
            // A list already at or above 30 curves gets no new curves and is never trimmed. For
            // example, 4 existing curves become 30 after 26 additions.
            while (numberOfCurves < NUMBER_MAX_CURVES)
            {
                var clonedParameter = new CctCurves()
                {
                    CctCurveValueParameter =
                    {
                        Min = parameterToClone.CctCurveValueParameter.Min,
                        Max = parameterToClone.CctCurveValueParameter.Max,
                        Value = parameterToClone.CctCurveValueParameter.Value,
                    },
                    WarmPercentageParameter =
                    {
                        Min = parameterToClone.WarmPercentageParameter.Min,
                        Max = parameterToClone.WarmPercentageParameter.Max,
                        Value = parameterToClone.WarmPercentageParameter.Value,
                    },
                    ColdPercentageParameter =
                    {
                        Min = parameterToClone.ColdPercentageParameter.Min,
                        Max = parameterToClone.ColdPercentageParameter.Max,
                        Value = parameterToClone.ColdPercentageParameter.Value,
                    }
                };
                model.CctCurves.Parameters.Add(clonedParameter);
                numberOfCurves++;
            }
        }
    }
}
