/*
 * Holds the active cooling feature's parameters (a fan schedule, a beta value in kelvin and a
 * resistance value in ohms) in the base view model's Parameters dictionary, and derives fan start
 * and fan max temperatures from them into TempSchedule. The public constructor builds the
 * dictionary, fills defaults and then sets min/max bounds, in that order, because each step reads
 * entries the previous one created or filled. Clone goes through a private copy constructor that
 * builds its own dictionary and TempSchedule, so the copy shares neither with the source. Copy
 * takes values from another instance, recomputes TempSchedule from the copied resistances and then
 * calls InvokeViewModelChanged.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace FeatureActiveCooling
{
    /// <summary>
    /// This is the Data of the Model-View-ViewModel approach.
    /// The ViewModel contains the features parameters.
    /// </summary>
    public class ActiveCoolingViewModelData : FeatureViewModel
    {
        public const int MIN_TEMP = 0;
        public const int MAX_TEMP = 150;
        public const int MAX_DIMLEVEL = 100;

        public ActiveCoolingViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The enabled flag comes from the ConfigValues entry compared with zero, not from a
            // literal.
            HasEnabled = ConfigValues.nb(0) != 0;

            // TempSchedule is created before anything reads it, since CalculateTempvalues writes
            // into this instance rather than replacing it.
            TempSchedule = new ActiveCoolingTempSchedule();
            // Both delegates are set to ActiveCoolingScheduler methods here and again in the copy
            // constructor, so instances built either way use the same hooks.
            ValidateModelDelegate = ActiveCoolingScheduler.ApplyFanSchedule;
            CorrectModelDelegate = ActiveCoolingScheduler.ValidateAndApplySchedule;
            // The dictionary must exist before InitDefaults and InitMinMaxDefaults, because both
            // index Parameters by key and cast the entries.
            InitializeParameterDictionary();
            InitDefaults();
            // Runs after InitDefaults because the bounds are computed from the default beta,
            // resistance and fan level values just stored.
            InitMinMaxDefaults(ConfigValues.nb(0) != 0);
        }

        /// <summary>
        /// Copy constructor necessary to provide deep copy functionality.
        /// </summary>
        /// <param name="model"></param>
        private ActiveCoolingViewModelData(ActiveCoolingViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A new TempSchedule is created and its two fields copied, so later changes to the
            // clone's temperatures do not affect the source.
            TempSchedule = new ActiveCoolingTempSchedule();
            TempSchedule.FanStart = model.TempSchedule.FanStart;
            TempSchedule.FanMax = model.TempSchedule.FanMax;
            ValidateModelDelegate = ActiveCoolingScheduler.ApplyFanSchedule;
            CorrectModelDelegate = ActiveCoolingScheduler.ValidateAndApplySchedule;
            // Builds a fresh set of Parameter objects for the clone; without this the base copy
            // would have no entries of its own to fill.
            InitializeParameterDictionary();
            // Calls base.Copy, not this class's override, so CalculateTempvalues and
            // InvokeViewModelChanged are not run here; the temperatures come from the TempSchedule
            // fields copied above.
            base.Copy(model);
        }

        /// <summary>
        /// This contains the variable values of the feature.
        /// </summary>
        public ActiveCoolingSchedule Schedule
        {
            // The cast relies on InitializeParameterDictionary having stored an
            // ActiveCoolingSchedule under this key; the same holds for the two getters below.
            get { return (ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]; }
        }

        /// <summary>
        /// This is the beta value
        /// </summary>
        public Parameter<int> BetaValue
        {
            get { return (Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]; }
        }

        /// <summary>
        /// This is the resistance value
        /// </summary>
        public Parameter<int> ResistanceValue
        {
            get { return (Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]; }
        }

        /// <summary>
        /// This contains the calculated temperature values in celsius which are necessary to assign to the device
        /// </summary>
        public ActiveCoolingTempSchedule TempSchedule { get; set; }

        //override the clone functionality and create an own instance, necessary because of deep copy
        public override object Clone()
        {
            // Clone is deep because the copy constructor builds new parameter objects instead of
            // reusing this instance's dictionary.
            return new ActiveCoolingViewModelData(this);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A null argument or another view model type both yield null here.
            ActiveCoolingViewModelData data = other as ActiveCoolingViewModelData;

            if (data == null)
            {
                // In that case the result is the configured flag, not a comparison.
                return ConfigValues.nb(0) != 0;
            }

            // Passes the original argument on; the cast above only decides whether the parameter
            // comparison is attempted.
            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Copies the given model into this model.
        /// Afterwards the temperature values are recalculated.
        /// </summary>
        /// <param name="model">"ActiveCooling Featuremodel."</param>
        public override void Copy(FeatureViewModel model)
        {
            // A null model also fails this cast, so it is rejected with the same
            // ArgumentException.
            ActiveCoolingViewModelData activeCoolingModel = model as ActiveCoolingViewModelData;
            if (activeCoolingModel == null)
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, "ActiveCooling"));
            }

            // Values are copied before the temperatures are recalculated, so the conversion uses
            // the new beta, resistance and schedule resistances.
            base.Copy(activeCoolingModel);
            CalculateTempvalues();
            // Notification comes last, after TempSchedule already holds the recalculated values.
            InvokeViewModelChanged(ConfigValues.nb(0) != 0);
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, so any Parameter object taken from an earlier
            // dictionary is no longer the one the getters return.
            Parameters = new Dictionary<string, Parameter>
            {
                { ActiveCoolingParameters.Schedule, new ActiveCoolingSchedule() },
                {
                    ActiveCoolingParameters.Betavalue,
                    new Parameter<int>(ActiveCoolingParameters.Betavalue, Strings.ResourceText01,
                        ConfigValues.nb(2) != 0, (ulong)ConfigValues.nb(6), ConfigValues.nb(0) != 0)
                    {   Unit = FeatureGenericStrings.ViewModel_Kelvin }
                },
                {
                    ActiveCoolingParameters.Resistancevalue,
                    new Parameter<int>(ActiveCoolingParameters.Resistancevalue, Strings.ResourceText09,
                        ConfigValues.nb(2) != 0, (ulong)ConfigValues.nb(6), ConfigValues.nb(0) != 0)
                    {   Unit = FeatureGenericStrings.ViewModel_Ohm }
                }
            };
        }

        /// <summary>
        /// This calculates the temperature values from the resistance values and assigns them to the temp schedule variable.
        /// </summary>
        protected void CalculateTempvalues()
        {
            // Reads the schedule and the two thermistor parameters straight from the dictionary,
            // so it reflects whatever values were last copied or set.
            ActiveCoolingSchedule activeCoolingSchedule = (ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule];

            int fanStart;
            int fanMax;

            int beta = ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Value;
            int res = ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value;

            // Each schedule resistance is converted to a temperature using the beta value and the
            // reference resistance; both conversions use the same beta and reference.
            fanStart = Calculation.ResistanceToTemperature(activeCoolingSchedule.RFanStartTemperature.Value, beta, res, ConfigValues.nb(0));
            fanMax = Calculation.ResistanceToTemperature(activeCoolingSchedule.RFanMaxTemperature.Value, beta, res, ConfigValues.nb(0));

            // Both results are clipped to the same configured bounds, so a resistance outside the
            // expected range yields the nearest bound rather than an out-of-range temperature.
            fanStart = Validation.Clip(fanStart, ConfigValues.nb(0), ConfigValues.nb(15));
            fanMax = Validation.Clip(fanMax, ConfigValues.nb(0), ConfigValues.nb(15));

            // Only the two fields are assigned; TempSchedule itself stays the same object.
            TempSchedule.FanStart = fanStart;
            TempSchedule.FanMax = fanMax;
        }

        /// <summary>
        /// This is needed to initialize the min max values of the model. It is used when the program first starts or when a new config is loaded.
        /// </summary>
        protected void InitMinMaxDefaults(bool variableScheduleValues)
        {
            // At construction these are the defaults from InitDefaults; on later calls they are
            // the current parameter values.
            int beta = ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Value;
            int resistance;
            int minResistance;
            int maxResistance;
            int fanMinValue;
            int fanStartValue;
            int fanMaxValue;

            resistance = ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value;
            // Two configured temperatures are converted to resistances; the one from tc(0) becomes
            // the upper resistance bound and the one from tc(1) the lower, and both fan
            // temperature resistances share that range.
            maxResistance = Calculation.TemperatureToResistance(ConfigValues.tc(0), beta, resistance, ConfigValues.nb(0));
            minResistance = Calculation.TemperatureToResistance(ConfigValues.tc(1), beta, resistance, ConfigValues.nb(0));

            // With variable values, the three fan levels bound each other so that min, start and
            // max stay in order; otherwise only their upper bounds are set and their lower bounds
            // are left as they were.
            if (variableScheduleValues)
            {
                // The level values are read once, before any bound changes, and those captured
                // numbers are used for all neighbour bounds below.
                fanMinValue = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Value;
                fanStartValue = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Value;
                fanMaxValue = ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Value;

                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Min = ConfigValues.nb(0);

                //forward max settings
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.IsValid)
                {
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Max = fanStartValue;
                }

                // Each neighbour's value becomes a bound only when that neighbour is valid, so an
                // invalid level does not restrict the others.
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.IsValid)
                {
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Min = fanMinValue;
                }

                // FanStartLevel is bounded below by FanMinLevel and above by FanMaxLevel.
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.IsValid)
                {
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Max = fanMaxValue;
                }

                // FanMaxLevel is bounded below by FanStartLevel, and its upper bound is the same
                // configured value that the fixed branch uses for all three levels.
                if (((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.IsValid)
                {
                    ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Min = fanStartValue;
                }
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Max = ConfigValues.nb(7);
            }
            else
            {
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Max = ConfigValues.nb(7);
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Max = ConfigValues.nb(7);
                ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Max = ConfigValues.nb(7);
            }

            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Min = minResistance;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Max = maxResistance;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Min = minResistance;
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Max = maxResistance;

            //Betavalue
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Min = ConfigValues.nb(16);
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Max = ConfigValues.nb(17);

            //Resistancevalue
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Min = ConfigValues.nb(17);
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Max = ConfigValues.nb(18);
        }

        /// <summary>
        /// This is needed to initialize the default values of the model. It is used when the program first starts.
        /// </summary>
        private void InitDefaults()
        {
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMinLevel.Value = ConfigValues.nb(0);
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanStartLevel.Value = ConfigValues.nb(19);
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).FanMaxLevel.Value = ConfigValues.nb(7);
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanStartTemperature.Value = ConfigValues.nb(20);
            ((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]).RFanMaxTemperature.Value = ConfigValues.nb(21);

            //Betavalue
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Value = ConfigValues.nb(22);

            //Resistancevalue
            ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value = ConfigValues.nb(23);
        }
    }
}
