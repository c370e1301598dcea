/*
 * Holds the configuration of a line switch feature as a set of typed, range-limited parameters,
 * plus four flags that say which options the device offers. Both constructors first build the
 * parameter dictionary, and the typed properties then read from it. The public constructor seeds
 * the ranges and defaults. The private one, used by Clone, copies the flags and calls base.Copy.
 * EqualsViewModelFromDevice compares parameters and ExtendedEquals compares the flags, so checking
 * two models fully means calling both.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

namespace FeatureLineSwitch
{
    public class LineSwitchViewModelData : FeatureViewModel
    {
        public LineSwitchViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = default(int?)) : base(featureId, readableName, featureVersion,
            featureIdExtension)
        {
            // The dictionary must exist before the parameter properties below are touched, because
            // each property is a cast lookup into it.
            InitializeParameterDictionary();
            _enabled = false;

            Note1HighVoltageMaxValue = 50;
            ShowNote2 = false;

            // Every default set here lies inside its Min and Max. For example, HighVoltageLevel
            // starts at 5 within 0 to 5, and MinDimLevel starts at 0 within 0 to 5.
            HighVoltageLevel.Max = 5;
            HighVoltageLevel.Min = 0;
            HighVoltageLevel.Value = 5;

            LowVoltageLevel.Max = 5;
            LowVoltageLevel.Min = 0;
            LowVoltageLevel.Value = 5;

            MinDimLevel.Max = 5;
            MinDimLevel.Min = 0;
            MinDimLevel.Value = 0;

            FadeOnTime.Max = 19;
            FadeOnTime.Min = 0;
            FadeOnTime.Value = 0;

            FadeOffTime.Max = 19;
            FadeOffTime.Min = 0;
            FadeOffTime.Value = 0;

            SwitchOffDelayTime.Max = 20;
            SwitchOffDelayTime.Min = 0;
            SwitchOffDelayTime.Value = 0;

            LevelTwoEnabled.Value = false;

            LevelTwoSwitchOffDelayTime.Max = 33;
            LevelTwoSwitchOffDelayTime.Min = 0;
            LevelTwoSwitchOffDelayTime.Value = 0;

            LevelTwo.Max = 34;
            LevelTwo.Min = 0;
            LevelTwo.Value = 0;
        }

        private LineSwitchViewModelData(LineSwitchViewModelData model) : base(model.FeatureId, model.ReadableName,
            model.FeatureVersion, model.FeatureIdExtension)
        {
            // The clone builds its own dictionary before base.Copy runs, so the copy has the full
            // set of keys to fill. Unlike Copy, this path raises no view-model-changed
            // notification.
            InitializeParameterDictionary();
            HasFadeValues = model.HasFadeValues;
            HasSecondEnabled = model.HasSecondEnabled;
            base.Copy(model);
            ShowNote2 = model.ShowNote2;
            Note1HighVoltageMaxValue = model.Note1HighVoltageMaxValue;
        }

        /// <summary>
        /// Each accessor looks up a key and casts to the generic type that
        /// InitializeParameterDictionary registered for it. A missing key, or a type that does not
        /// match, makes the access fail at run time.
        /// </summary>
        public Parameter<int> HighVoltageLevel => (Parameter<int>)Parameters[ParameterKeys.HighVoltageLevelKey];
        public Parameter<int> LowVoltageLevel => (Parameter<int>)Parameters[ParameterKeys.LowVoltageLevelKey];
        public Parameter<int> MinDimLevel => (Parameter<int>)Parameters[ParameterKeys.MinDimLevelKey];
        public Parameter<int> FadeOnTime => (Parameter<int>)Parameters[ParameterKeys.FadeOnTimeKey];
        public Parameter<int> FadeOffTime => (Parameter<int>)Parameters[ParameterKeys.FadeOffTimeKey];
        public Parameter<int> SwitchOffDelayTime => (Parameter<int>)Parameters[ParameterKeys.SwitchOffDelayTimeKey];
        public Parameter<int> LevelTwoSwitchOffDelayTime => (Parameter<int>)Parameters[ParameterKeys.LevelTwoSwitchOffDelayTimeKey];
        public Parameter<int> LevelTwo => (Parameter<int>)Parameters[ParameterKeys.LevelTwoKey];
        public Parameter<bool> LevelTwoEnabled => (Parameter<bool>)Parameters[ParameterKeys.LevelTwoEnabledKey];

        /// <summary>
        /// These four flags are not in the parameter dictionary. The device mapper sets them, and
        /// only ExtendedEquals compares them, except HasSecondEnabled, which neither equality
        /// method checks.
        /// </summary>
        public bool HasFadeValues { get; set; }
        public bool HasSecondEnabled { get; set; }
        public bool ShowNote2 { get; set; }
        public int Note1HighVoltageMaxValue { get; set; }

        public override object Clone()
        {
            return new LineSwitchViewModelData(this);
        }
        /// <summary>
        /// Returns false when the other model is not a line switch. HasEnabled and FeatureVersion
        /// are always compared. The enable state is compared only on request, and the parameter
        /// values likewise, with MinDimLevel left out of that comparison.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherLineSwitchViewModel = other as LineSwitchViewModelData;

            if (otherLineSwitchViewModel == null)
            {
                return false;
            }

            // Each optional check is combined with &=, so a mismatch found earlier stays false
            // whatever the later checks find.
            var modelsAreEqual = HasEnabled == otherLineSwitchViewModel.HasEnabled &&
                                 FeatureVersion == otherLineSwitchViewModel.FeatureVersion;

            if (compareEnable)
            {
                modelsAreEqual &= FeatureEnabled == otherLineSwitchViewModel.FeatureEnabled;
            }

            if (compareConfiguration)
            {
                modelsAreEqual &= ParametersAreEqualExcept(
                    new List<string>
                    {
                        ParameterKeys.MinDimLevelKey
                    }, otherLineSwitchViewModel);
            }
            return modelsAreEqual;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Any other feature type is rejected with an ArgumentException before any field is
            // changed.
            if (!(model is LineSwitchViewModelData))
            {
                throw new ArgumentException("model not fitting");
            }
            LineSwitchViewModelData otherLineSwitchModel = (LineSwitchViewModelData)model;
            // The line switch flags are copied before base.Copy, and the change event is raised
            // last. By the time listeners react, all fields already hold the new values.
            Note1HighVoltageMaxValue = otherLineSwitchModel.Note1HighVoltageMaxValue;
            HasFadeValues = otherLineSwitchModel.HasFadeValues;
            ShowNote2 = otherLineSwitchModel.ShowNote2;
            HasSecondEnabled = otherLineSwitchModel.HasSecondEnabled;
            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Compares only ShowNote2, Note1HighVoltageMaxValue and HasFadeValues, and stops at the
        /// first difference.
        /// </summary>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherLineSwitchModel = other as LineSwitchViewModelData;
            if (otherLineSwitchModel == null)
            {
                return false;
            }

            if (ShowNote2 != otherLineSwitchModel.ShowNote2)
            {
                return false;
            }

            if (Note1HighVoltageMaxValue != otherLineSwitchModel.Note1HighVoltageMaxValue)
            {
                return false;
            }

            return HasFadeValues == otherLineSwitchModel.HasFadeValues;
        }

        /// <summary>
        /// Sealed, so the calls from both constructors cannot reach an override in a further
        /// subclass while the object is still being built.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Dictionary.Add throws on a repeated key, so each name in ParameterKeys must resolve
            // to a distinct string. Time parameters get a seconds unit, and level parameters a
            // percentage unit.
            var parameters = new Dictionary<string, Parameter>();
            parameters.Add(ParameterKeys.LevelTwoEnabledKey, new Parameter<bool>(ParameterKeys.LevelTwoEnabledKey, "", false, 30, false));
            parameters.Add(ParameterKeys.SwitchOffDelayTimeKey, new Parameter<int>(ParameterKeys.SwitchOffDelayTimeKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Seconds
            });
            parameters.Add(ParameterKeys.FadeOffTimeKey, new Parameter<int>(ParameterKeys.FadeOffTimeKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Seconds
            });
            parameters.Add(ParameterKeys.FadeOnTimeKey, new Parameter<int>(ParameterKeys.FadeOnTimeKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Seconds
            });
            parameters.Add(ParameterKeys.MinDimLevelKey, new Parameter<int>(ParameterKeys.MinDimLevelKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Percentage
            });
            parameters.Add(ParameterKeys.LowVoltageLevelKey, new Parameter<int>(ParameterKeys.LowVoltageLevelKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Percentage
            });
            parameters.Add(ParameterKeys.HighVoltageLevelKey, new Parameter<int>(ParameterKeys.HighVoltageLevelKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Percentage
            });
            parameters.Add(ParameterKeys.LevelTwoSwitchOffDelayTimeKey, new Parameter<int>(ParameterKeys.LevelTwoSwitchOffDelayTimeKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Seconds
            });
            parameters.Add(ParameterKeys.LevelTwoKey, new Parameter<int>(ParameterKeys.LevelTwoKey, "", false, 30, false)
            {
                Unit = FeatureGenericStrings.ViewModel_Percentage
            });

            // Replaces the whole dictionary, which drops any Parameter objects that earlier
            // accessors returned.
            Parameters = parameters;
        }

        /// <summary>
        /// Each key forwards to a shared PropertyNames entry, so the dictionary keys match the
        /// property names used elsewhere.
        /// </summary>
        private static class ParameterKeys
        {
            public static string LowVoltageLevelKey => PropertyNames.LineSwitchLowVoltageLevel;
            public static string HighVoltageLevelKey => PropertyNames.LineSwitchHighVoltageLevel;
            public static string MinDimLevelKey => PropertyNames.LineSwitchMinDimLevel;
            public static string FadeOnTimeKey => PropertyNames.LineSwitchFadeOnTime;
            public static string FadeOffTimeKey => PropertyNames.LineSwitchFadeOffTime;
            public static string SwitchOffDelayTimeKey => PropertyNames.LineSwitchSwitchOffDelayTime;
            public static string LevelTwoSwitchOffDelayTimeKey => PropertyNames.LineSwitchLevelTwoSwitchOffDelayTime;
            public static string LevelTwoKey => PropertyNames.LineSwitchLevelTwo;
            public static string LevelTwoEnabledKey => PropertyNames.LineSwitchLevelTwoEnabled;
        }
    }
}
