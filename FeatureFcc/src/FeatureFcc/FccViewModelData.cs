/*
 * Holds the four integer parameters of the Fcc feature in a dictionary keyed by the FeatureSet.Fcc
 * names, and exposes typed properties that cast those entries back to Parameter<int>. The public
 * constructor wires the validation and correction callbacks, builds the dictionary and then
 * applies limits and start values. The private constructor builds the dictionary and copies
 * another model's data instead, and Clone relies on it. Copy accepts only another FccViewModelData
 * and raises the change event after copying.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;
namespace FeatureFcc {
	/// <summary>
	///     The functional ViewModel to read and write the data of the feature.
	/// </summary>
	public class FccViewModelData : FeatureGenerics.ViewModel.FeatureViewModel {
		/// <summary>
		/// Serves as both the start value and the reset value used by SetZigBeeChannelToDefault, so
		/// the two always match.
		/// </summary>
		public int ZigBeeChannelDefaultValue => NumericConstants.nv(6);
		public int TxPowerDefaultValue => NumericConstants.nv(14);

		public FccViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
				: base(featureId, readableName, featureVersion, featureIdExtension) {
			ValidateModelDelegate = ViewModelCallbacks.ValidateModel;
			CorrectModelDelegate = ViewModelCallbacks.CorrectModel;
			// Must run before SetParameterLimitsAndDefaults, because that method reaches every
			// parameter through the typed properties, which look up Parameters by key.
			InitializeParameterDictionary();
			SetParameterLimitsAndDefaults();
		}

		/// <summary>
		/// The cast holds because InitializeParameterDictionary creates all four entries as
		/// Parameter&lt;int&gt;; a missing key or a different type would make these properties
		/// throw.
		/// </summary>
		public FeatureGenerics.ViewModel.Parameter<int> TestId => (Parameter<int>)Parameters[Utility.FeatureSet.Fcc.TestId];
		public FeatureGenerics.ViewModel.Parameter<int> ZigBeeChannel => (Parameter<int>)Parameters[Utility.FeatureSet.Fcc.ZigBeeChannel];
		public FeatureGenerics.ViewModel.Parameter<int> TxPower => (Parameter<int>)Parameters[Utility.FeatureSet.Fcc.TxPower];
		public FeatureGenerics.ViewModel.Parameter<int> LightLevel => (Parameter<int>)Parameters[Utility.FeatureSet.Fcc.LightLevel];

		/// <summary>
		/// Skips SetParameterLimitsAndDefaults, since all values come from the source model;
		/// calling base.Copy directly also bypasses the type check and change event of the Copy
		/// override.
		/// </summary>
		private FccViewModelData(FccViewModelData model)
				: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension) {
			ValidateModelDelegate = ViewModelCallbacks.ValidateModel;
			CorrectModelDelegate = ViewModelCallbacks.CorrectModel;
			InitializeParameterDictionary();
			base.Copy(model);
		}

		public void SetTxPowerToDefaultValue() { TxPower.Value = TxPowerDefaultValue; }

		public void SetZigBeeChannelToDefault() { ZigBeeChannel.Value = ZigBeeChannelDefaultValue; }

		public override object Clone() {
			// The clone gets its own new parameter dictionary, filled by copying this model's
			// data.
			var clone = new FccViewModelData(this);
			return clone;
		}

		public override bool EqualsViewModelFromDevice(FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration) {
			// When other is not an FccViewModelData, a fixed result from NumericConstants is
			// returned without comparing any parameters.
			if (!(other is FccViewModelData o)) {
				return NumericConstants.nv(1) != 0;
			}

			// Parameter comparison is left to the base class, controlled by the two flags.
			return EqualsWithParams(o, compareEnable, compareConfiguration);
		}

		/// <summary>
		///     Copy all the data of the model to this ViewModel.
		/// </summary>
		/// <param name="model">Model to copy.</param>
		public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model) {
			// Any other view model type leads to an ArgumentException with a StringTable message,
			// and the change event is not raised.
			if (model is FccViewModelData typedModel) {
				base.Copy(typedModel);
			}else
				throw new System.ArgumentException(StringTable.ns(28159));

			// Raised only after a successful copy.
			InvokeViewModelChanged(NumericConstants.nv(1) != 0);
		}

		/// <summary>
		///     Creates the parameters of the feature.
		/// </summary>
		public override sealed void InitializeParameterDictionary() {
			// Replaces Parameters with a new dictionary on every call, discarding any earlier
			// parameter objects and their values.
			Parameters = new System.Collections.Generic.Dictionary<string, Parameter > {
					{
						Utility.FeatureSet.Fcc.TestId, new Parameter<int>(Utility.FeatureSet.Fcc.TestId, Strings.TestIdText, NumericConstants.nv(0) != 0,
								(ulong)NumericConstants.nv(15),
								NumericConstants.nv(1) != 0)
					},
					{
						Utility.FeatureSet.Fcc.ZigBeeChannel, new Parameter<int>(Utility.FeatureSet.Fcc.ZigBeeChannel, Strings.ZigBeeChannelText, NumericConstants.nv(0) != 0,
								(ulong)NumericConstants.nv(15),
								NumericConstants.nv(1) != 0)
					},
					{
						Utility.FeatureSet.Fcc.TxPower, new Parameter<int>(Utility.FeatureSet.Fcc.TxPower, Strings.TxPowerText,
								NumericConstants.nv(0) != 0, (ulong)NumericConstants.nv(15),
								NumericConstants.nv(1) != 0)
					},
					{
						Utility.FeatureSet.Fcc.LightLevel, new Parameter<int>(Utility.FeatureSet.Fcc.LightLevel,
								  Strings.LightLevelText, NumericConstants.nv(0) != 0, (ulong)NumericConstants.nv(15),
								  NumericConstants.nv(1) != 0)
					}
			};
		}

		/// <summary>
		///     Sets the enable state and the limits and start values of all parameters.
		/// </summary>
		private void SetParameterLimitsAndDefaults() {
			// Also sets the feature's enabled state, so a new model starts with a defined enable
			// flag as well as parameter values.
			FeatureEnabled = NumericConstants.nv(1) != 0;

			TestId.Max = NumericConstants.nv(5);
			TestId.Min = NumericConstants.nv(0);
			TestId.Value = NumericConstants.nv(0);

			// Each parameter gets its Max and Min before its start value.
			ZigBeeChannel.Max = NumericConstants.nv(7);
			ZigBeeChannel.Min = NumericConstants.nv(6);
			ZigBeeChannel.Value = ZigBeeChannelDefaultValue;

			TxPower.Max = NumericConstants.nv(16);
			TxPower.Min = NumericConstants.nv(1);
			TxPower.Value = TxPowerDefaultValue;

			LightLevel.Max = NumericConstants.nv(8);
			LightLevel.Min = NumericConstants.nv(1);
			LightLevel.Value = NumericConstants.nv(8);
		}
	}
}
