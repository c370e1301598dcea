/*
 * Holds the editable state of the LumiStep feature: a dim period and a dim level, each a typed
 * Parameter kept in the base class's Parameters dictionary. The constructors build that dictionary
 * and attach the validators. The public constructor also seeds values and ranges, taking the
 * period range from LumiStepViewModelDefaults. Clone and Copy move values between instances, and
 * device defaults can later switch the enabled flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.Helpers;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator.ViewModelValidator;

[assembly: CLSCompliant(false)]
namespace FeatureLumiStep
{
    public class LumiStepViewModelData : FeatureViewModel
    {
        public LumiStepViewModelData
            (string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) :
            base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Configurations builds a new dictionary on each get, so reading it once keeps the
            // three lookups below on one instance.
            var configurations = LumiStepViewModelDefaults.Configurations;

            // The dictionary must exist before DimPeriod and DimLevel are touched, because both
            // properties cast entries looked up from it.
            InitializeParameterDictionary();
            _enabled = true;

            // With the shown defaults the keys are 6 and 8, so the range becomes 6 to 8 and the
            // value is the first key enumerated.
            DimPeriod.Value = configurations.Keys.First();
            DimPeriod.Min = configurations.Keys.Min();
            DimPeriod.Max = configurations.Keys.Max();

            DimLevel.Value = 1;
            DimLevel.Min = 0;
            DimLevel.Max = 5;

            ValidateModelDelegate = LumiStepModelValidator.Validate;
            CorrectModelDelegate = LumiStepModelValidator.ValidateViewModel;
        }

        /// <summary>
        /// Used only by Clone. The delegates and a fresh dictionary are set up before base.Copy
        /// fills in the source's values, and calling base.Copy rather than the override raises no
        /// change notification during construction.
        /// </summary>
        private LumiStepViewModelData(LumiStepViewModelData model) :
            base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = LumiStepModelValidator.Validate;
            CorrectModelDelegate = LumiStepModelValidator.ValidateViewModel;

            InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Defines the warmup period; that is, how long the system remains at a low level before running at high
        /// level.
        /// </summary>
        public Parameter<int> DimPeriod => (Parameter<int>)Parameters[ParameterNames.PeriodKey];

        /// <summary>
        /// Defines how much energy the system should use in dim mode in relation to its defined maximum.
        /// </summary>
        public Parameter<int> DimLevel => (Parameter<int>)Parameters[ParameterNames.LevelKey];

        #region specific methods

        /// <summary>
        /// Setter only: applies just the Enabled flag from the device defaults and leaves the
        /// parameter values untouched.
        /// </summary>
        internal ILumiStepDeviceSpecificDefaults DeviceDefaults
        {
            set
            {
                _enabled = value.Enabled;
            }
        }

        #endregion

        #region Overriden methods

        public override object Clone()
        {
            return new LumiStepViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            // Any other view model type, or null, counts as different; otherwise the base class
            // compares the parameters using the given flags.
            return (other is LumiStepViewModelData) ?  base.EqualsWithParams(other, compareEnable, compareConfiguration) : false;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            // Raises the change notification after the copy, so listeners see the new values.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Replaces Parameters with a new dictionary holding only the two keys, so any earlier
        /// parameter values are discarded.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            var dictionary = new Dictionary<string, Parameter>(); // init the parameters

            dictionary.Add(ParameterNames.PeriodKey, new Parameter<int>(ParameterNames.PeriodKey, Strings.PeriodDisplayName, true, 0, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Hours
            });

            dictionary.Add(ParameterNames.LevelKey, new Parameter<int>(ParameterNames.LevelKey, Strings.LevelDisplayName, true, 0, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Percentage
            });

            Parameters = dictionary;
        }

        private static class ParameterNames
        {
            public static string PeriodKey => FeatureGenericsCommonNames.DimPeriodName;
            public static string LevelKey => FeatureGenericsCommonNames.DimLevelName;
        }

        #endregion
    }

    /// <summary>
    /// Provides the feature's configuration defaults.
    /// </summary>
    public static class LumiStepViewModelDefaults
    {
        /// <summary>
        /// Maps each allowed dim period value to its display label; a new dictionary is returned on
        /// each access, so a caller can change it without affecting others.
        /// </summary>
        public static Dictionary<int, string> Configurations
        {
            get
            {
                var configurations = new Dictionary<int, string>();

                configurations.Add(6, "SteadyON");
                configurations.Add(8, "30min Dim Period");

                return configurations;
            }
        }
    }
}
