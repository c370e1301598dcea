using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using Utility;

namespace FeatureEmergency
{
	/// <summary>
	/// Holds the emergency parameters: the emergency level and whether dimming in emergency is
	/// enabled, plus whether the device offers dimming and whether the level is an arc power
	/// (otherwise a percentage).
	/// </summary>
	public class EmergencyViewModelData : FeatureViewModel
	{
		// no file gives these limits; each is the full range of its value
		private const int EmergencyLevelMin = byte.MinValue;
		private const int EmergencyLevelMax = byte.MaxValue;

		public EmergencyViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			InitializeParameterDictionary();
			EmergencyLevel.Min = EmergencyLevelMin;
			EmergencyLevel.Max = EmergencyLevelMax;
			EmergencyLevel.Value = EmergencyLevelMin;
			DimmingEnabled.Value = false;
		}

		/// <summary>
		/// Copy constructor for Clone.
		/// </summary>
		private EmergencyViewModelData(EmergencyViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			InitializeParameterDictionary();
			base.Copy(model);
			HasDimmingOption = model.HasDimmingOption;
			LevelInArcPower = model.LevelInArcPower;
		}

		public Parameter<int> EmergencyLevel => (Parameter<int>)Parameters[FeatureSet.Emergency.EmergencyLevel];

		public Parameter<bool> DimmingEnabled => (Parameter<bool>)Parameters[FeatureSet.Emergency.EmergencyDimmingEnabled];

		/// <summary>
		/// Whether the device offers dimming in emergency; only then is DimmingEnabled read,
		/// written and loaded.
		/// </summary>
		public bool HasDimmingOption { get; set; }

		/// <summary>
		/// True when EmergencyLevel is an arc power value, false when it is a percentage.
		/// </summary>
		public bool LevelInArcPower { get; set; }

		public override object Clone()
		{
			return new EmergencyViewModelData(this);
		}

		/// <summary>
		/// Models of another type never compare equal; otherwise only the parameters are compared.
		/// </summary>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			if (!(other is EmergencyViewModelData))
				return false;
			return EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		public override sealed void InitializeParameterDictionary()
		{
			var parameterList = new Dictionary<string, Parameter>();

			parameterList.Add(FeatureSet.Emergency.EmergencyLevel, new Parameter<int>(FeatureSet.Emergency.EmergencyLevel, ""));
			parameterList.Add(FeatureSet.Emergency.EmergencyDimmingEnabled, new Parameter<bool>(FeatureSet.Emergency.EmergencyDimmingEnabled, ""));

			Parameters = parameterList;
		}
	}
}
