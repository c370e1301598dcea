using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureSrBridgeLoadSpecification
{
	/// <summary>
	/// Parameters of the SR bridge load specification: the power limit (watt) and the minimum lamp
	/// detection dim level (percent).
	/// </summary>
	public class SrBridgeLoadSpecificationViewModelData : FeatureViewModel
	{
		// SrBridgeLoadSpecificationFeatures names no keys for these values; each key reads as its member name.
		private const string PowerLimitKey = "PowerLimit";
		private const string MinimumLampDetectionDimLevelKey = "MinimumLampDetectionDimLevel";

		public SrBridgeLoadSpecificationViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			InitializeParameterDictionary();
		}

		private SrBridgeLoadSpecificationViewModelData(SrBridgeLoadSpecificationViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			InitializeParameterDictionary();

			base.Copy(model);
		}

		public Parameter<int> PowerLimit => (Parameter<int>)Parameters[PowerLimitKey];

		public Parameter<int> MinimumLampDetectionDimLevel => (Parameter<int>)Parameters[MinimumLampDetectionDimLevelKey];

		public override object Clone()
		{
			return new SrBridgeLoadSpecificationViewModelData(this);
		}

		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			if (!(other is SrBridgeLoadSpecificationViewModelData))
			{
				throw new ArgumentException("The view model to compare is no SR bridge load specification view model.");
			}

			return EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		public sealed override void InitializeParameterDictionary()
		{
			Parameters = new Dictionary<string, Parameter>
			{
				{ PowerLimitKey, new Parameter<int>(PowerLimitKey, PowerLimitKey) },
				{ MinimumLampDetectionDimLevelKey, new Parameter<int>(MinimumLampDetectionDimLevelKey, MinimumLampDetectionDimLevelKey) }
			};
		}
	}
}
