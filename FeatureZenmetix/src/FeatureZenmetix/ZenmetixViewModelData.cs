/*
 * Holds the settings of one feature instance. Nine typed Parameter objects sit in a string-keyed
 * dictionary, and two double multiply factors are kept as plain properties beside it. The public
 * constructor builds the dictionary, fills in limits and defaults, then attaches the validator
 * delegates. Clone goes through a private constructor that builds a fresh dictionary and takes its
 * values through base.Copy. The typed properties read entries by key and cast them. Copy and
 * EqualsViewModelFromDevice accept only this type: Copy throws on anything else, while the
 * equality check returns false.
 */
namespace FeatureZenmetix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FeatureGenerics;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// ZenmetixViewModelData holds the parameters of the ZENMETIX feature.
    /// </summary>
    public class ZenmetixViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ZenmetixViewModelData"/> class.
        /// </summary>
        /// <param name="featureId">FeatureId</param>
        /// <param name="readableName">ReadableName</param>
        /// <param name="featureVersion">FeatureVersion</param>
        /// <param name="featureIdExtension">FeatureIdExtension</param>
        public ZenmetixViewModelData(
            string featureId,
            string readableName,
            int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Initialize the Parameters dictionary
            InitializeParameterDictionary();
            // Must run after InitializeParameterDictionary, because every property it sets reads
            // its entry from Parameters.
            InitializeDefaultValues();
            // Both constructors attach the same two ZenmetixModelValidator methods, so a clone
            // validates and corrects the same way as its source.
            ValidateModelDelegate = ZenmetixModelValidator.ValidateModel;
            CorrectModelDelegate = ZenmetixModelValidator.CorrectModel;
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ZenmetixViewModelData"/> class.
        /// </summary>
        /// <param name="model">Model to initialise the new instance</param>
        private ZenmetixViewModelData(ZenmetixViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Unlike the public constructor, this path never calls InitializeDefaultValues; it
            // relies on the source for values instead.
            ValidateModelDelegate = ZenmetixModelValidator.ValidateModel;
            CorrectModelDelegate = ZenmetixModelValidator.CorrectModel;
            // The factors are properties of this class, not dictionary entries, so they are copied
            // here by hand before base.Copy.
            ActiveDimLevelMultiplyFactor = model.ActiveDimLevelMultiplyFactor;
            InactiveDimLevelMultiplyFactor = model.InactiveDimLevelMultiplyFactor;

            // Initialize the Parameters dictionary
            InitializeParameterDictionary();

            // Copy the contents from the model
            base.Copy(model);
        }

        /// <summary>
        /// Gets or sets ActiveDimLevelMultiplyFactor
        /// </summary>
        public double ActiveDimLevelMultiplyFactor { get; set; }

        /// <summary>
        /// Gets or sets InactiveDimLevelMultiplyFactor
        /// </summary>
        public double InactiveDimLevelMultiplyFactor { get; set; }

        /// <summary>
        /// Gets the Mode Parameter
        /// </summary>
        public Parameter<int> Mode
        {
            get
            {
                // Casts the entry to Parameter<int>; the key and generic type must match the entry
                // added in InitializeParameterDictionary, or the cast fails.
                return (Parameter<int>)Parameters[ParameterNames.ModeKey];
            }
        }

        /// <summary>
        /// Gets the ActiveDimLevel Parameter
        /// </summary>
        public Parameter<int> ActiveDimLevel
        {
            get
            {
                // Limits are 1 to ConstantLookup.pd(13), with a percentage unit.
                return (Parameter<int>)Parameters[ParameterNames.ActiveDimLevelKey];
            }
        }

        /// <summary>
        /// Gets the InactiveDimLevel Parameter
        /// </summary>
        public Parameter<int> InactiveDimLevel
        {
            get
            {
                // Same limits and unit as ActiveDimLevel, but with a different starting value.
                return (Parameter<int>)Parameters[ParameterNames.InactiveDimLevelKey];
            }
        }

        /// <summary>
        /// Gets the Polarity Parameter
        /// </summary>
        public Parameter<int> Polarity
        {
            get
            {
                // Set up as a 0 or 1 value starting at 0.
                return (Parameter<int>)Parameters[ParameterNames.PolarityKey];
            }
        }

        /// <summary>
        /// Gets the FadeOnTime Parameter
        /// </summary>
        public Parameter<int> FadeOnTime
        {
            get
            {
                // Limits are 1 to ConstantLookup.pd(15), in seconds.
                return (Parameter<int>)Parameters[ParameterNames.FadeOnTimeKey];
            }
        }

        /// <summary>
        /// Gets the HoldOffDelay Parameter
        /// </summary>
        public Parameter<int> HoldOffDelay
        {
            get
            {
                // Limits are 1 to ConstantLookup.pd(17), in seconds.
                return (Parameter<int>)Parameters[ParameterNames.HoldOffDelayKey];
            }
        }

        /// <summary>
        /// Gets the FadeOffTime Parameter
        /// </summary>
        public Parameter<int> FadeOffTime
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.FadeOffTimeKey];
            }
        }

        /// <summary>
        /// Gets the SwitchOffDelay Parameter
        /// </summary>
        public Parameter<int> SwitchOffDelay
        {
            get
            {
                return (Parameter<int>)Parameters[ParameterNames.SwitchOffDelayKey];
            }
        }

        /// <summary>
        /// Gets the EnableOutputOff Parameter
        /// </summary>
        public Parameter<bool> EnableOutputOff
        {
            get
            {
                // The only bool entry, so it is cast to Parameter<bool>; casting it to
                // Parameter<int> like the others would throw.
                return (Parameter<bool>)Parameters[ParameterNames.EnableOutputOffKey];
            }
        }

        /// <inheritdoc />
        public override object Clone()
        {
            // The private constructor builds a new dictionary with new Parameter objects, so the
            // clone never holds the same entries as this instance.
            return new ZenmetixViewModelData(this);
        }

        /// <inheritdoc />
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Using "as" turns null or another feature's view model into a plain false instead of
            // an exception.
            var otherCondition = other as ZenmetixViewModelData;
            if (otherCondition == null)
            {
                return false;
            }

            // Both flags pass straight to the base comparison, which decides which parts are
            // compared.
            return EqualsWithParams(otherCondition, compareEnable, compareConfiguration);
        }

        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            // Same type check as EqualsViewModelFromDevice, but here a mismatch is an error.
            var condition = model as ZenmetixViewModelData;
            if (condition == null)
            {
                // Also reached when model is null, since "as" yields null for it.
                throw new ArgumentException("The view model parameter is incompatible.");
            }

            // The factors are set before base.Copy and the change event, so listeners see a fully
            // copied model.
            ActiveDimLevelMultiplyFactor = condition.ActiveDimLevelMultiplyFactor;
            InactiveDimLevelMultiplyFactor = condition.InactiveDimLevelMultiplyFactor;

            // Called through base to avoid recursing into this override.
            base.Copy(model);

            // Raised once, after the factors and dictionary values are both in place.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initializes the parameter dictionary with reset values.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each key string is also passed as the parameter's own name. All nine entries share
            // the same remaining constructor arguments. Dim levels get a percentage unit, the four
            // time values get seconds, and Mode, Polarity and EnableOutputOff have none. The
            // method is sealed because both constructors call it; a further subclass cannot
            // override it and run before its own constructor.
            Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>
            {
                { ParameterNames.ModeKey, new Parameter<int>(ParameterNames.ModeKey, Strings.ModeLabel, false, (ulong)ConstantLookup.pd(21), true) },
                {
                    ParameterNames.ActiveDimLevelKey,
                    new Parameter<int>(ParameterNames.ActiveDimLevelKey, Strings.ActiveDimLevelLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    ParameterNames.InactiveDimLevelKey,
                    new Parameter<int>(ParameterNames.InactiveDimLevelKey, Strings.InactiveDimLevelLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                { ParameterNames.PolarityKey, new Parameter<int>(ParameterNames.PolarityKey, Strings.PolarityLabel, false, (ulong)ConstantLookup.pd(21), true) },
                {
                    ParameterNames.FadeOnTimeKey,
                    new Parameter<int>(ParameterNames.FadeOnTimeKey, Strings.FadeOnTimeLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterNames.HoldOffDelayKey,
                    new Parameter<int>(ParameterNames.HoldOffDelayKey, Strings.HoldOffDelayLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterNames.FadeOffTimeKey,
                    new Parameter<int>(ParameterNames.FadeOffTimeKey, Strings.FadeOffTimeLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterNames.SwitchOffDelayKey,
                    new Parameter<int>(ParameterNames.SwitchOffDelayKey, Strings.SwitchOffDelayLabel, false, (ulong)ConstantLookup.pd(21), true)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Seconds
                    }
                },
                {
                    ParameterNames.EnableOutputOffKey,
                    new Parameter<bool>(ParameterNames.EnableOutputOffKey, Strings.EnableOutputOffLabel, false, (ulong)ConstantLookup.pd(21), true)
                }
            };
            // Replaces the whole dictionary, so any Parameter objects held from before no longer
            // belong to this model.
            Parameters = parameters;
        }

        /// <summary>
        /// Sets the default limits and values of the parameters.
        /// </summary>
        private void InitializeDefaultValues()
        {
            // Writes the base field directly rather than through a property.
            _enabled = true;

            // Both factors start from the same lookup value.
            ActiveDimLevelMultiplyFactor = ConstantLookup.vj(2);
            InactiveDimLevelMultiplyFactor = ConstantLookup.vj(2);

            // Mode limits follow the keys of ZenmetixViewModelDefaults.Modes; with keys 1 and 0 this
            // gives Min 0 and Max 1.
            Mode.Max = ZenmetixViewModelDefaults.Modes.Keys.Max();
            Mode.Min = ZenmetixViewModelDefaults.Modes.Keys.Min();
            // First() takes the first key enumerated. For the freshly built Modes dictionary that
            // is the first key added, 1, so Mode starts at 1 within 0..1. Each read of Modes
            // builds a new dictionary, so these three lines work on three separate copies.
            Mode.Value = ZenmetixViewModelDefaults.Modes.Keys.First();

            ActiveDimLevel.Max = ConstantLookup.pd(13);
            ActiveDimLevel.Min = 1;
            // Starts at its upper limit.
            ActiveDimLevel.Value = ConstantLookup.pd(13);

            InactiveDimLevel.Max = ConstantLookup.pd(13);
            InactiveDimLevel.Min = 1;
            // The starting value comes from a different lookup than the limit on the line above.
            InactiveDimLevel.Value = ConstantLookup.pd(22);

            Polarity.Max = 1;
            Polarity.Min = 0;
            // Polarity is a plain two-state value: 0 or 1, starting at 0.
            Polarity.Value = 0;

            FadeOnTime.Max = ConstantLookup.pd(15);
            FadeOnTime.Min = 1;
            // The fade times start at their minimum of 1.
            FadeOnTime.Value = 1;

            HoldOffDelay.Max = ConstantLookup.pd(17);
            HoldOffDelay.Min = 1;
            HoldOffDelay.Value = 1;

            // Shares the same upper limit as FadeOnTime.
            FadeOffTime.Max = ConstantLookup.pd(15);
            FadeOffTime.Min = 1;
            FadeOffTime.Value = 1;

            // Shares the same upper limit as HoldOffDelay.
            SwitchOffDelay.Max = ConstantLookup.pd(17);
            SwitchOffDelay.Min = 1;
            SwitchOffDelay.Value = 1;

            // No limits are set for this bool parameter, only its starting value.
            EnableOutputOff.Value = true;
        }

        /// <summary>
        /// Each key is used both to build the dictionary and to read it back, so changing one
        /// string here changes both sides together.
        /// </summary>
        private static class ParameterNames
        {
            /// <summary>
            /// Expression-bodied, so each read returns the same literal. These strings also become
            /// the Parameter names given at construction.
            /// </summary>
            public static string ModeKey => "Mode";
            public static string ActiveDimLevelKey => "ActiveDimLevel";
            public static string InactiveDimLevelKey => "InactiveDimLevel";
            public static string PolarityKey => "Polarity";
            public static string FadeOnTimeKey => "FadeOnTime";
            public static string HoldOffDelayKey => "HoldOffDelay";
            public static string FadeOffTimeKey => "FadeOffTime";
            public static string SwitchOffDelayKey => "SwitchOffDelay";
            public static string EnableOutputOffKey => "EnableOutputOff";
        }
    }
}
