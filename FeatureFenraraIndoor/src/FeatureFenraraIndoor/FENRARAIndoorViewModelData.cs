/*
 * Holds the editable settings of an indoor lighting feature in a keyed parameter dictionary: a
 * schedule, NTC sensor data (beta, resistance, selected entry), a minimum value distance, a
 * turn-off-point flag and a light-engine flag. The public constructor builds the dictionary, fills
 * in defaults, stores the validator delegates and then derives value limits. The schedule's
 * resistance limits come from the selected sensor entry converted at a fixed low and high
 * temperature. The list of selectable resistances always starts with a user-defined Custom entry,
 * and SelectedResistanceIndex indexes that list. Clone, Copy and a device-side equality check
 * support moving settings between instances.
 */
using System;
using System.Collections.Generic;
using ViewModelValidator = FeatureGenerics.Validator.ViewModelValidator;
using FeatureGenerics.ViewModel;
using SharedStrings = FeatureGenerics.FeatureGenericStrings;
using Utility;

namespace FeatureFenraraIndoor
{
    public class FENRARAIndoorViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Temperatures passed to Calculation.TemperatureToResistance to derive the resistance
        /// limits of the schedule's start, stop and turn-off points.
        /// </summary>
        public const int MIN_TEMP = 50;
        public const int MAX_TEMP = 165;

        /// <summary>
        /// Range applied to the schedule's DimLevel parameter in InitMinMaxDefaults.
        /// </summary>
        public const int MIN_DIMLEVEL = 1;
        public const int MAX_DIMLEVEL = 100;

        /// <summary>
        /// Default value for MinValueDistance, whose own limits are set to 0..9999.
        /// </summary>
        private const int MIN_VALUES_DISTANCE = 5;

        /// <summary>
        /// The call order matters: the dictionary must exist before defaults set parameter values,
        /// and defaults must create the resistance list and set index 0 before InitMinMaxDefaults
        /// reads the selected entry.
        /// </summary>
        public FENRARAIndoorViewModelData(string featureId, string readableName, ViewModelValidator.ValidateModel modelValidator, ViewModelValidator.CorrectModel modelCorrector, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            HasEnabled = true;

            InitializeParameterDictionary();
            InitializeDefaultValues();
            ValidateModelDelegate = modelValidator;
            CorrectModelDelegate = modelCorrector;
            // Runs after InitializeDefaultValues, so the list holds at least the Custom entry and
            // index 0 is valid.
            InitMinMaxDefaults();
        }

        //copy constructor
        private FENRARAIndoorViewModelData(FENRARAIndoorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The clone gets these fixed validator methods rather than the delegates held by the
            // source model.
            ValidateModelDelegate = FenraraIndoorScheduleValidator.LightEngine_OnModelValidate;
            CorrectModelDelegate = FenraraIndoorScheduleValidator.LightEngine_OnModelValueChanged;
            InitializeParameterDictionary();
            // The dictionary is rebuilt first so base.Copy has parameter objects to copy values
            // into.
            base.Copy(model);
            // The field is assigned the source's list reference directly, bypassing the setter, so
            // the clone and the source share one list instance and no Custom entry is inserted
            // again.
            _availableResistances = model.AvailableResistances;
            HasLedLightEngines = model.HasLedLightEngines;
            Startstopdimhasvalue = model.Startstopdimhasvalue;
        }

        public bool HasLedLightEngines { get; set; }

        public FENRARAIndoorSchedule Schedule
        {
            // Each accessor looks the parameter up by key and casts it, so it always reflects the
            // dictionary most recently built by InitializeParameterDictionary.
            get { return (FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]; }
        }

        public Parameter<int> BetaValue
        {
            get { return (Parameter<int>) Parameters[FENRARAIndoorParameters.Betavalue]; }
        }

        public Parameter<int> ResistanceValue
        {
            get { return (Parameter<int>) Parameters[FENRARAIndoorParameters.Resistancevalue]; }
        }

        public Parameter<int> MinValueDistance
        {
            get { return (Parameter<int>) Parameters[FENRARAIndoorParameters.MinValueDistance]; }
        }

        public Parameter<bool> HasTurnOffPoint
        {
            get { return (Parameter<bool>) Parameters[FENRARAIndoorParameters.HasTurnOffPoint]; }
        }

        public Parameter<bool> LightEnginesEnabled
        {
            get { return (Parameter<bool>) Parameters[FENRARAIndoorParameters.LedLightEnginesEnabled]; }
        }

        public Parameter<int> SelectedResistanceIndex
        {
            get { return (Parameter<int>) Parameters[FENRARAIndoorParameters.SelectedResistance]; }
        }

        /// <summary>
        /// Index 0 holds the Custom entry once the setter has run; SelectedResistanceIndex points
        /// into this list.
        /// </summary>
        private readonly List<FenraraIndoorResistance> _availableResistances = new List<FenraraIndoorResistance>();
        public List<FenraraIndoorResistance> AvailableResistances
        {
            get { return _availableResistances; }
            set
            {
                // The list object is reused in place, so holders of the old reference see the new
                // contents.
                _availableResistances.Clear();

                // The Custom entry takes the beta and resistance values current at the moment of
                // assignment; InitMinMaxDefaults later reads BetaValue and ResistanceValue
                // directly for this entry.
                var userResistance = new FenraraIndoorResistance(NtcOptions.Custom, BetaValue.Value, ResistanceValue.Value, 0, false);
                _availableResistances.Add(userResistance);
                _availableResistances.AddRange(value);
                SelectedResistanceIndex.Min = 0;
                // For example, assigning three NTC entries gives a count of 4, so the index range
                // becomes 0..3; the index value itself is not adjusted.
                SelectedResistanceIndex.Max = _availableResistances.Count - 1;
            }
        }

        public enum NtcOptions
        {
            Custom,
            Ntc1,
            Ntc2,
            Ntc3,
            Ntc4
        }

        /// <summary>
        /// Maps each NtcOptions member to a localized display string.
        /// </summary>
        public string GetDisplayableResistanceName(NtcOptions ntcOption)
        {
            switch (ntcOption)
            {
                case NtcOptions.Custom:
                    return Strings.LocalizedText07;
                case NtcOptions.Ntc1:
                    return Strings.LocalizedText03;
                case NtcOptions.Ntc2:
                    return Strings.LocalizedText04;
                case NtcOptions.Ntc3:
                    return Strings.LocalizedText05;
                case NtcOptions.Ntc4:
                    return Strings.LocalizedText06;
                default:
                    // Reached only for values outside the defined members, such as an integer cast
                    // to NtcOptions.
                    throw new ArgumentOutOfRangeException(Strings.LocalizedText08);
            }
        }

        public string GetDisplayableSelectedResistanceName()
        {
            // Throws if SelectedResistanceIndex.Value lies outside the current list.
            var resistanceName = AvailableResistances[SelectedResistanceIndex.Value].Name;
            return GetDisplayableResistanceName(resistanceName);
        }

        public override object Clone()
        {
            return new FENRARAIndoorViewModelData(this);
        }

        /// <summary>
        /// Equals comparison implementation. Please see <see cref="FeatureViewModel.EqualsViewModelFromDevice"/> for more details.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other view model type, or null, compares as unequal.
            var equalValuesToCompare = other as FENRARAIndoorViewModelData;
            if (equalValuesToCompare == null)
            {
                return false;
            }

            var areEqual = true;
            if (compareEnable)
            {
                // The enabled states are compared only when compareEnable is set.
                areEqual &= _enabled == equalValuesToCompare._enabled;
            }
            // When configuration is not compared, only the enabled state counts, if requested.
            if (!compareConfiguration)
            {
                return areEqual;
            }

            // The schedule is skipped here and compared field by field below, so only DimLevel,
            // RStartDim, RStopDim and, conditionally, RTurnOff count.
            areEqual &= ParametersAreEqualExcept(new List<string> { FENRARAIndoorParameters.Schedule }, equalValuesToCompare);
            areEqual &= Schedule.DimLevel.Value == equalValuesToCompare.Schedule.DimLevel.Value;
            areEqual &= Schedule.RStartDim.Value == equalValuesToCompare.Schedule.RStartDim.Value;
            areEqual &= Schedule.RStopDim.Value == equalValuesToCompare.Schedule.RStopDim.Value;
            // RTurnOff is compared only when this instance's HasTurnOffPoint is true; when it is
            // false, turn-off values may differ.
            areEqual &= !HasTurnOffPoint.Value || Schedule.RTurnOff.Value == equalValuesToCompare.Schedule.RTurnOff.Value;
            return areEqual;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Only FENRARAIndoorViewModelData is accepted. The available resistance list is not copied
            // here.
            var valuesToCopy = model as FENRARAIndoorViewModelData;
            if (valuesToCopy == null)
            {
                // A different model type is rejected with an exception instead of a partial copy.
                throw new ArgumentException("The given model is not an 'FENRARAIndoorViewModelData'.");
            }

            base.Copy(valuesToCopy);

            HasLedLightEngines = valuesToCopy.HasLedLightEngines;

            // Listeners are notified once, after all values have been copied.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Replaces the whole dictionary with fresh parameter objects, so any earlier values and
        /// limits are discarded; the constructors call it before touching any parameter.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {
                    FENRARAIndoorParameters.Schedule,
                    new FENRARAIndoorSchedule()
                },
                {
                    FENRARAIndoorParameters.Betavalue,
                    new Parameter<int>(FENRARAIndoorParameters.Betavalue, Strings.LocalizedText10)
                },
                {
                    FENRARAIndoorParameters.Resistancevalue,
                    new Parameter<int>(FENRARAIndoorParameters.Resistancevalue, Strings.LocalizedText15)
                    {
                        Unit = SharedStrings.ViewModel_Ohm
                    }
                },
                {
                    FENRARAIndoorParameters.MinValueDistance,
                    new Parameter<int>(FENRARAIndoorParameters.MinValueDistance, Strings.LocalizedText14)
                },
                {
                    FENRARAIndoorParameters.HasTurnOffPoint,
                    new Parameter<bool>(FENRARAIndoorParameters.HasTurnOffPoint, Strings.LocalizedText12)
                },
                {
                    FENRARAIndoorParameters.SelectedResistance,
                    new Parameter<int>(FENRARAIndoorParameters.SelectedResistance, Strings.LocalizedText19)
                },
                {
                    FENRARAIndoorParameters.LedLightEnginesEnabled,
                    new Parameter<bool>(FENRARAIndoorParameters.LedLightEnginesEnabled, Strings.LocalizedText13)
                }
            };
        }

        protected void InitMinMaxDefaults()
        {
            // Reads the selected entry, so the list must be non-empty and the index in range.
            var selectedResistance = _availableResistances[SelectedResistanceIndex.Value];

            var resistanceType = selectedResistance.Name;

            // A Custom selection uses the user-entered beta and resistance parameters; any other
            // entry uses its own stored values. The series resistor always comes from the entry.
            var beta = resistanceType == NtcOptions.Custom ? BetaValue.Value : selectedResistance.BetaValue;
            var resistanceValue =
                resistanceType == NtcOptions.Custom ? ResistanceValue.Value : selectedResistance.ResistanceValue;

            var resistorValue = selectedResistance.SeriesResistor;
            // The variable with "Min" in its name holds the result for MIN_TEMP and the one with
            // "Max" holds the result for MAX_TEMP.
            var startTempAtMinResistance = Calculation.TemperatureToResistance(MIN_TEMP, beta, resistanceValue, resistorValue);
            var startTempAtMaxResistance = Calculation.TemperatureToResistance(MAX_TEMP, beta, resistanceValue, resistorValue);

            foreach (var param in Parameters)
            {
                switch (param.Key)
                {
                    // Each resistance point takes its Min from the MAX_TEMP result and its Max
                    // from the MIN_TEMP result, so the range is ordered only when the calculation
                    // yields less resistance at the higher temperature.
                    case string key when key == FENRARAIndoorParameters.Schedule:
                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).DimLevel.Min = MIN_DIMLEVEL;
                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).DimLevel.Max = MAX_DIMLEVEL;

                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RStartDim.Min = startTempAtMaxResistance;
                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RStartDim.Max = startTempAtMinResistance;

                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RStopDim.Min = startTempAtMaxResistance;
                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RStopDim.Max = startTempAtMinResistance;

                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RTurnOff.Min = startTempAtMaxResistance;
                        ((FENRARAIndoorSchedule) Parameters[FENRARAIndoorParameters.Schedule]).RTurnOff.Max = startTempAtMinResistance;

                        break;
                    case string key when key == FENRARAIndoorParameters.Betavalue:
                        {
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.Betavalue]).Min = 1;
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.Betavalue]).Max = 9999;
                            break;
                        }
                    case string key when key == FENRARAIndoorParameters.Resistancevalue:
                        {
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.Resistancevalue]).Min = 1;
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.Resistancevalue]).Max = 9999999;
                            break;
                        }
                    case string key when key == FENRARAIndoorParameters.MinValueDistance:
                        {
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.MinValueDistance]).Min = 0;
                            ((Parameter<int>)Parameters[FENRARAIndoorParameters.MinValueDistance]).Max = 9999;
                            break;
                        }
                    // The turn-off flag gets no limits.
                    case string key when key == FENRARAIndoorParameters.HasTurnOffPoint:
                        break;
                    case string key when key == FENRARAIndoorParameters.LedLightEnginesEnabled:
                        {
                            ((Parameter<bool>)Parameters[FENRARAIndoorParameters.LedLightEnginesEnabled]).Min = false;
                            ((Parameter<bool>)Parameters[FENRARAIndoorParameters.LedLightEnginesEnabled]).Max = true;
                            break;
                        }
                    // Matches the range the AvailableResistances setter sets, from 0 to count
                    // minus one.
                    case string key when key == FENRARAIndoorParameters.SelectedResistance:
                        {
                            ((Parameter<int>) Parameters[FENRARAIndoorParameters.SelectedResistance]).Min = 0;
                            ((Parameter<int>) Parameters[FENRARAIndoorParameters.SelectedResistance]).Max = _availableResistances.Count - 1;
                            break;
                        }
                }
            }
        }

        private void InitializeDefaultValues()
        {
            _enabled = true;
            // Assigning an empty list goes through the setter, leaving only the Custom entry, so
            // the count is 1 and the index range is 0..0.
            AvailableResistances = new List<FenraraIndoorResistance>();
            HasLedLightEngines = false;
            MinValueDistance.Value = MIN_VALUES_DISTANCE;
            HasTurnOffPoint.Value = true;
            LightEnginesEnabled.Value = false;
            // Selects the Custom entry, which InitMinMaxDefaults then uses to derive the
            // resistance limits.
            SelectedResistanceIndex.Value = 0;
        }
    }
}
