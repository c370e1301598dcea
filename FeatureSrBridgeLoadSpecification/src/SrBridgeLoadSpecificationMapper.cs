/*
 * Copies device-reported values onto a bridge load specification view model. The public entry
 * point checks the model, then casts both arguments for a private overload that writes only the
 * properties the device reported.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureSrBridgeLoadSpecification;

internal static class SrBridgeLoadSpecificationMapper
{
	internal static void ApplyProperties(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
			throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

		if (!(model is SrBridgeLoadSpecificationViewModel))
			throw new InvalidCastException(String.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));

		// If properties is not IPropertiesSrBridgeLoadSpecification, the as-cast yields null and
		// the overload returns without changing the model.
		ApplyProperties(properties as IPropertiesSrBridgeLoadSpecification, model as SrBridgeLoadSpecificationViewModelData);
	}

	private static void ApplyProperties(IPropertiesSrBridgeLoadSpecification properties, SrBridgeLoadSpecificationViewModelData model)
	{
		if (properties == null)
			return;

		// Each nullable property is applied only when it has a value, so unreported values leave
		// the model's current value as it was.
		if (properties.SrbMaxPowerLimit != null)
		{
			model.PowerLimit.Max = properties.SrbMaxPowerLimit.Value;
		}
		if (properties.SrbEnabledFeatures != null)
		{
			model.LFITEnabled = properties.SrbEnabledFeatures.Value;
		}
		if (properties.SrbHasEnabled != null)
		{
			model.FeatureEnabled = properties.SrbHasEnabled.Value;
		}
		if (properties.MinLampDetectionDimLevelEnabled != null)
		{
			model.MinimumLampDetectionDimLevelEnabled = properties.MinLampDetectionDimLevelEnabled.Value;
		}
	}
}
