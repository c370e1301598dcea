using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using FeaturesHandler.Export.Enums.Fenrara;
using System;
using System.Collections.Generic;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// View model for an FENRARA Outdoor feature. This includes information about which
    /// resistor is selected.
    /// </summary>
    /// <remarks>This is the extracted view model data class so the extraction can be used within the Export and 
    /// undo/redo.</remarks>
    /// <seealso cref="FeatureGenerics.ViewModel.FeatureViewModel" />

    public class FENRARAOutdoorViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        private const int MIN_TEMPERATURE = 50;

        public static readonly int RDIM_START = 12;
        public static readonly int RDIM_STOP = 13;
        public int MinValueDistance { get; set; } = 2;
        private bool _hasFENRARAExtend;
        private int _maxTemperature = MIN_TEMPERATURE + 40;

        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorViewModelData" /> class. Please use this constructor instead of the
        /// empty public one.
        /// </summary>
        /// <param name="featureId">The name of the feature (e.g. Feature_229).</param>
        /// <param name="readableName">The readable name shown to the user (e.g. <see cref="StringsViewModel.LblFENRARAOutdoorHeading" />).</param>
        /// <param name="featureVersion">The feature version. If parameter is not set the default value is 1.</param>
        /// <param name="featureIdExtension">The feature identifier extension. If parameter is not set the default value is null.</param>
        public FENRARAOutdoorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The delegates are set before the parameters exist; they are only invoked later, by
            // validation.
            ValidateModelDelegate = ValidateModel_ExpertMode;

            CorrectModelDelegate = ViewModelValidator.CorrectMinStart<FENRARAOutdoorSchedule>;

            InitializeParameterDictionary();

            // Limits are set before defaults so the defaults are assigned against the Normal range
            // bounds.
            Correct_Max_StartStop();
            
            Correct_Decimals();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorViewModelData" /> class. Used for clone and copy
        /// </summary>
        /// <param name="model">The copy model.</param>
        private FENRARAOutdoorViewModelData(FENRARAOutdoorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = ValidateModel_ExpertMode;

            CorrectModelDelegate = ViewModelValidator.CorrectMinStart<FENRARAOutdoorSchedule>;

            InitializeParameterDictionary();

            // The field is written directly, not through HasFENRARAExtend, so the setter does not
            // force the resistance to the extended range before the copy.
            _hasFENRARAExtend = model.HasFENRARAExtend;

            MinValueDistance = model.MinValueDistance;

            // This copy runs after MinValueDistance and the extend flag are set, so the copied
            // values keep the source's range settings.
            base.Copy((FeatureViewModel) model);
        }

        /// <summary>
        /// Gets the selected resistance.
        /// </summary>
        /// <value>
        /// The selected resistance.
        /// </value>
        public Parameter<int> SelectedResistance => (Parameter<int>) Parameters[FENRARAOutdoorParameters.SelectedResistance];

        /// <summary>
        /// Gets the FENRARA Outdoor schedule.
        /// </summary>
        /// <value>
        /// The FENRARA Outdoor schedule.
        /// </value>
        public FENRARAOutdoorSchedule Schedule => (FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule];

        /// <summary>
        /// Gets or sets a value indicating whether [has FENRARA extend].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has FENRARA extend]; otherwise, <c>false</c>.
        /// </value>
        public bool HasFENRARAExtend
        {
            get => _hasFENRARAExtend;
            set
            {
                // Setting the same value returns early so the selected resistance is not reset.
                if (_hasFENRARAExtend == value)
                    return;

                _hasFENRARAExtend = value;

                ((Parameter<int>) Parameters[FENRARAOutdoorParameters.SelectedResistance]).Max = _hasFENRARAExtend
                    ? (int) Resistances.ExtendedNoneRange
                    : (int) Resistances.SmallestRange;

                ((Parameter<int>) Parameters[FENRARAOutdoorParameters.SelectedResistance]).Min = (int) Resistances.Normal;

                // Turning the extended mode on always selects the extended range; turning it off
                // leaves the value to be clamped by the new Max.
                if (_hasFENRARAExtend)
                {
                    ((Parameter<int>) Parameters[FENRARAOutdoorParameters.SelectedResistance]).Value = (int) Resistances.ExtendedNoneRange;
                }
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>An identical copy of the view model.</returns>
        public override object Clone()
        {
            return new FENRARAOutdoorViewModelData(this);
        }

        /// <summary>
        /// Gets the available resistances.
        /// </summary>
        /// <returns>A dictionary consisting of the display name of the resistance and the enum of it.</returns>
        public Dictionary<int, string> GetAvailableResistances()
        {
            var availableResistances = new Dictionary<int, string>
            {
                {(int) Resistances.Normal, StringsViewModel.FENRARAOutdoorNormal}
            };

            // Normal and SmallestRange are always offered; ExtendedNoneRange only when the
            // extended mode is on, matching the selection limits.
            availableResistances.Add((int) Resistances.SmallestRange, StringsViewModel.FENRARAOutdoorSmallestRange);

            if (HasFENRARAExtend)
            {
                availableResistances.Add((int)Resistances.ExtendedNoneRange, StringsViewModel.FENRARAOutdoorExtendedNoneRange);
            }

            return availableResistances;
        }

        /// <summary>
        /// Gets the name of the displayable name of the resistance that is selected.
        /// </summary>
        /// <returns>The name of the displayable name of the resistance that is selected.</returns>
        public string GetDisplayableSelectedResistanceName()
        {
            // Throws KeyNotFoundException if the selected value is ExtendedNoneRange while the
            // extended mode is off.
            return GetAvailableResistances()[SelectedResistance.Value];
        }

        /// <summary>
        /// Determines whether the view model data has the same data as the other view model data.
        /// </summary>
        /// <param name="other">The other view model to compare with this view model data.</param>
        /// <param name="compareEnable">if set to <c>true</c> compare the enable value.</param>
        /// <param name="compareConfiguration">if set to <c>true</c> compare all the parameters and sub objects beside enable.</param>
        /// <returns>True if they have the same data, otherwise false.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other model type is never equal.
            if (!(other is FENRARAOutdoorViewModelData model))
            {
                return false;
            }

            return EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sets proper temperature values depending on the selected resistance.
        /// </summary>
        internal void CorrectDistanceBetweenStartStopDimming()
        {
            // Each range sets MinValueDistance and _maxTemperature first, because
            // Correct_Max_StartStop derives all temperature limits from them.
            if (SelectedResistance.Value == (int) Resistances.Normal)
            {
                MinValueDistance = 2;

                _maxTemperature = MIN_TEMPERATURE + 40;

                Correct_Max_StartStop();

                return;
            }

            if (SelectedResistance.Value == (int) Resistances.SmallestRange)
            {
                // With the extended mode the smallest range keeps start and stop 70 apart: with
                // max 91, start may go up to only 21 and stop must be at least 82.
                MinValueDistance = _hasFENRARAExtend ? 70 : 2;

                _maxTemperature = _hasFENRARAExtend ? 91 : (MIN_TEMPERATURE + 40);

                Correct_Max_StartStop();

                return;
            }

            // Any unknown resistance value leaves the limits untouched.
            if (SelectedResistance.Value != (int) Resistances.ExtendedNoneRange)
            {
                return;
            }

            // The extended range uses the default distance, whatever the previous selection set.
            MinValueDistance = 2;

            _maxTemperature = _hasFENRARAExtend ? 91 : (MIN_TEMPERATURE + 40);

            // Fixed values for the extended range: stop 91 and start 53, assigned before the
            // limits are recalculated.
            Schedule.TempStopDim.Value = MIN_TEMPERATURE + (40 + 1);

            Schedule.TempStartDim.Value = (MIN_TEMPERATURE + 2 + 1);

            Correct_Max_StartStop();
        }

        /// <summary>
        /// Copies the values of another model into this one.
        /// </summary>
        /// <param name="model">The model object to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            if (!(model is FENRARAOutdoorViewModelData other))
            {
                throw new ArgumentException("The model has an unexpected type.", nameof(model));
            }

            // The field is assigned directly for the same reason as in the copy constructor: the
            // setter would change the resistance value.
            _hasFENRARAExtend = other.HasFENRARAExtend;

            MinValueDistance = other.MinValueDistance;

            base.Copy((FeatureViewModel) other);
        }

        /// <summary>
        /// Determines whether the extended data of this view model equals the one of the other view model.
        /// </summary>
        /// <param name="other">The other view model.</param>
        /// <returns>True if the extended data is the same, otherwise false.</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            if (!(other is FENRARAOutdoorViewModelData model))
            {
                return false;
            }

            return HasFENRARAExtend == model.HasFENRARAExtend;
        }

        /// <summary>
        /// Initializes the parameter dictionary.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Replaces the whole dictionary, so handlers subscribed on the old parameters no
            // longer fire.
            Parameters = new Dictionary<string, Parameter>
            {
                {FENRARAOutdoorParameters.Schedule, new FENRARAOutdoorSchedule()},

                {
                    FENRARAOutdoorParameters.SelectedResistance, new Parameter<int>(FENRARAOutdoorParameters.SelectedResistance,
                        StringsViewModel.FENRARASelectedResistance)
                }
            };
        }
        
        /// <summary>
        /// Corrects the limits of the selected resistance and of the schedule parameters.
        /// </summary>
        private void Correct_Max_StartStop()
        {
            ((Parameter<int>)Parameters[FENRARAOutdoorParameters.SelectedResistance]).Max =
                _hasFENRARAExtend ? (int)Resistances.ExtendedNoneRange : (int)Resistances.SmallestRange;

            ((Parameter<int>)Parameters[FENRARAOutdoorParameters.SelectedResistance]).Min = (int)Resistances.Normal;

            // Limits with the default distance 2 and max 90: start 12 to 88, stop 14 to 90.
            Schedule.TempStartDim.Min = RDIM_START;

            Schedule.TempStartDim.Max = _maxTemperature - MinValueDistance;

            // The stop minimum is the start minimum plus the distance, so the lowest start still
            // leaves room for a valid stop.
            Schedule.TempStopDim.Min = RDIM_START + MinValueDistance;

            Schedule.TempStopDim.Max = _maxTemperature;

            // Dim level range is 70 to 84, independent of the selected resistance.
            Schedule.DimLevel.Min = MIN_TEMPERATURE + 20;

            Schedule.DimLevel.Max = RDIM_STOP + 70 + 1;
        }

        /// <summary>
        /// Sets the default values of the schedule.
        /// </summary>
        private void Correct_Decimals()
        {
            // Default schedule: the feature is enabled, start 72, stop 27, dim level 70, which is
            // the dim level minimum.
            _enabled = true;

            Schedule.TempStartDim.Value = MIN_TEMPERATURE + 22;
            Schedule.TempStopDim.Value = RDIM_START + 15;
            Schedule.DimLevel.Value = MIN_TEMPERATURE + 20;
        }
    }
}
