/*
 * Holds the view-model for driver temperature protection. Its four byte parameters (start dim,
 * stop dim, shutdown and dim level) live in the base Parameters dictionary, while the limits and
 * Has flags are plain properties. Each constructor builds the dictionary first, then either
 * applies defaults or copies from another instance, and wires the validator delegates. Copy and
 * the cloning constructor move the same scalar fields and leave parameter values to the base Copy.
 * EqualsViewModelFromDevice compares against a model read from the device, leaving stop dim or
 * shutdown out of the parameter comparison when either reads as 255.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using Utility;

    namespace FeatureDriverTemperatureProtection
    {
        public class DriverTemperatureProtectionViewModelData : FeatureViewModel
        {
            private const int STOP_DIM_SHUTDOWN_MINIMUM_MARGIN = 2;
            private const byte SHUTDOWN_DISABLED_VALUE = 255;
            private const byte STOP_DIM_DISABLED_VALUE = 255;

            public DriverTemperatureProtectionViewModelData(string featureId, string readableName, int featureVersion = 1,
                int? featureIdExtension = null)
                : base(featureId, readableName, featureVersion, featureIdExtension)
            {
                // The dictionary must exist before SetDefaultValues runs, because that method
                // reaches every parameter through Parameters lookups.
                InitializeParameterDictionary();
                SetDefaultValues();
                // Validation and correction are handed to TemperatureProtectionValidator, and the
                // copy constructor wires the same pair.
                ValidateModelDelegate = TemperatureProtectionValidator.ValidateViewModel;
                CorrectModelDelegate = TemperatureProtectionValidator.ApplyViewModelRules;
            }

            /// <summary>
            /// Clone uses this. It builds a fresh parameter dictionary instead of calling
            /// SetDefaultValues, so values come only from the source: the scalar properties here
            /// and the rest from base.Copy at the end.
            /// </summary>
            private DriverTemperatureProtectionViewModelData(DriverTemperatureProtectionViewModelData model)
                : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
            {
                ValidateModelDelegate = TemperatureProtectionValidator.ValidateViewModel;
                CorrectModelDelegate = TemperatureProtectionValidator.ApplyViewModelRules;
                InitializeParameterDictionary();
                HasShutdown = model.HasShutdown;
                HasStopDim = model.HasStopDim;
                ShutDownMaxValue = model.ShutDownMaxValue;
                StopDimMaxValue = model.StopDimMaxValue;
                TMaxStartValue = model.TMaxStartValue;
                TMaxStopValue = model.TMaxStopValue;
                TMaxShutdownValue = model.TMaxShutdownValue;
                base.Copy(model);
            }

            /// <summary>
            /// This is the same 255 that StopDim and ShutDown return while hidden, so a hidden
            /// parameter and one set to 255 compare alike.
            /// </summary>
            public byte ShutDownDisabledValue => 255;

            public byte StopDimDisabledValue => 255;

            public byte ShutDownMaxValue { get; set; }
            public byte StopDimMaxValue { get; set; }
            public byte TMaxStartValue { get; set; }
            public byte TMaxStopValue { get; set; }
            public byte TMaxShutdownValue { get; set; }

            /// <summary>
            /// Each accessor looks up the parameter and casts it on every call, so after
            /// InitializeParameterDictionary replaces the dictionary they return the new objects.
            /// </summary>
            public Parameter<byte> StartDim => (Parameter<byte>)Parameters[FeatureSet.DriverTemperatureProtection.StartDim];

            public DynamicVisibilityParameter<byte> StopDim =>
                (DynamicVisibilityParameter<byte>) Parameters[FeatureSet.DriverTemperatureProtection.StopDim];

            public DynamicVisibilityParameter<byte> ShutDown =>
                (DynamicVisibilityParameter<byte>) Parameters[FeatureSet.DriverTemperatureProtection.ShutDown];

            public Parameter<byte> DimLevel =>
                (Parameter<byte>) Parameters[FeatureSet.DriverTemperatureProtection.DimLevel];

            /// <summary>
            /// Takes the span from DimLevel.Min up to ConfigValues.mm(15), which is also the
            /// default DimLevel.Max. It divides that span by ConfigValues.sl(0) and rounds up, so
            /// with the default Min of 0 the result is mm(15) / sl(0) rounded up.
            /// </summary>
            public int DimDistance => (int) Math.Ceiling((ConfigValues.mm(15) - DimLevel.Min) / ConfigValues.sl(0));

            public int StopDimShutdownMinimumMargin => STOP_DIM_SHUTDOWN_MINIMUM_MARGIN;

            /// <summary>
            /// This flag is only stored and copied here; the ShutDown parameter's visibility is
            /// switched through its own SetHasParameter.
            /// </summary>
            public bool HasShutdown { get; set; }

            public bool HasStopDim { get; set; }

            public override object Clone()
            {
                return new DriverTemperatureProtectionViewModelData(this);
            }

            public override void Copy(FeatureViewModel model)
            {
                // A model of any other type, or null, is rejected before any field is overwritten.
                var source = model as DriverTemperatureProtectionViewModelData;
                if (source == null)
                {
                    throw new ArgumentException(ModelNames.mj(15940));
                }
                
                base.Copy(model);
                TMaxStartValue = source.TMaxStartValue;
                TMaxStopValue = source.TMaxStopValue;
                TMaxShutdownValue = source.TMaxShutdownValue;
                ShutDownMaxValue = source.ShutDownMaxValue;
                StopDimMaxValue = source.StopDimMaxValue;
                HasShutdown = source.HasShutdown;
                HasStopDim = source.HasStopDim;
                // Raised once, after every field has been copied, so listeners see the finished
                // state.
                InvokeViewModelChanged(false);
            }

            public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
            {
                var otherModel = other as DriverTemperatureProtectionViewModelData;
                if (otherModel == null)
                {
                    return false;
                }

                // Version, HasEnabled, FeatureEnabled (only when requested) and the stop dim and
                // shutdown values must all match before any deeper comparison runs.
                bool valuesAreEqual = FeatureVersion == otherModel.FeatureVersion;

                valuesAreEqual &= HasEnabled == otherModel.HasEnabled;
                if (compareEnable)
                {
                    valuesAreEqual &= FeatureEnabled == otherModel.FeatureEnabled;
                }

                valuesAreEqual &= StopDim.Value == otherModel.StopDim.Value;
                valuesAreEqual &= ShutDown.Value == otherModel.ShutDown.Value;

                if (!valuesAreEqual)
                {
                    return false;
                }

                var invalidParams = new List<string>();
                // A value of 255 means the setting is off, or that the parameter is hidden, since
                // a hidden parameter reads 255. The parameter's readable name is then collected so
                // it can be left out of the configuration comparison.
                if (ShutDown.Value.Equals(ShutDownDisabledValue))
                    invalidParams.Add(Strings.LocalizedText08);
                if (StopDim.Value.Equals(StopDimDisabledValue))
                    invalidParams.Add(Strings.LocalizedText10);

                // The ternary binds more loosely than ||, so EqualsWithParams runs when
                // configuration is not compared or no parameter is off. For example, with
                // compareConfiguration true and ShutDown at 255, the call goes to
                // ParametersAreEqualExcept with the shutdown name.
                return valuesAreEqual && (!compareConfiguration || !invalidParams.Any()
                    ? EqualsWithParams(otherModel, compareEnable, compareConfiguration)
                    : ParametersAreEqualExcept(invalidParams, otherModel));
            }

            /// <summary>
            /// Sealed, so subclasses can't change what the constructors call. StopDim and ShutDown
            /// get 255 as their disabled value, and the other two are plain parameters.
            /// </summary>
            public sealed override void InitializeParameterDictionary()
            {
                Parameters = new Dictionary<string, Parameter>
                {
                    {FeatureSet.DriverTemperatureProtection.StartDim, new Parameter<byte>(FeatureSet.DriverTemperatureProtection.StartDim, Strings.LocalizedText09, true, (ulong)ConfigValues.mm(16), false)},
                    {FeatureSet.DriverTemperatureProtection.StopDim, new DynamicVisibilityParameter<byte>(FeatureSet.DriverTemperatureProtection.StopDim, Strings.LocalizedText10, StopDimDisabledValue)},
                    {FeatureSet.DriverTemperatureProtection.ShutDown, new DynamicVisibilityParameter<byte>(FeatureSet.DriverTemperatureProtection.ShutDown, Strings.LocalizedText08, ShutDownDisabledValue)},
                    {FeatureSet.DriverTemperatureProtection.DimLevel, new Parameter<byte>(FeatureSet.DriverTemperatureProtection.DimLevel, Strings.LocalizedText01, true, (ulong)ConfigValues.mm(16), false)},
                };
            }

            private void SetDefaultValues()
            {
                // Sets the base field directly instead of going through a property.
                _enabled = true;
                HasShutdown = true;
                HasStopDim = true;
                ShutDownMaxValue = (byte)ConfigValues.mm(17);
                StopDimMaxValue = (byte)ConfigValues.mm(17);
                TMaxStartValue = (byte)ConfigValues.mm(17);
                // 255 matches the disabled value used for stop dim and shutdown.
                TMaxStopValue = 255;
                TMaxShutdownValue = 255;

                StartDim.Min = (byte)ConfigValues.mm(18);
                StartDim.Max = (byte)ConfigValues.mm(17);
                StartDim.Value = (byte)ConfigValues.mm(19);

                StopDim.Min = (byte)ConfigValues.mm(18);
                // A Max of 255 keeps the disabled value inside StopDim's allowed range, and
                // ShutDown below does the same.
                StopDim.Max = 255;
                StopDim.Value = (byte)ConfigValues.mm(20);

                ShutDown.Min = (byte)ConfigValues.mm(18);
                ShutDown.Max = 255;
                ShutDown.Value = (byte)ConfigValues.mm(21);

                // Dim level defaults to 1, within a range of 0 to ConfigValues.mm(15), the same
                // bound DimDistance uses.
                DimLevel.Min = 0;
                DimLevel.Max = (byte)ConfigValues.mm(15);
                DimLevel.Value = 1;
            }
        }
    }
