using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;

namespace FeatureFenraraIndoor.Outdoor
{
	/// <summary>
	/// Contains data for the view and the model.
	/// This is a way to separate the model from the view. Data-bindings from the view will point to this class.
	/// </summary>
	public class FENRARAOutdoorViewModelData : FeatureViewModel
	{
		public static readonly int RDIM_START = StatusCodes.tb(8);
		public static readonly int RDIM_STOP = StatusCodes.tb(9);

        private const int MIN_TEMPERATURE = 50;
        public int MinValueDistance { get; set; } = StatusCodes.tb(6);

		private bool _hasFENRARAExtend;
		private int _maxTemperature = StatusCodes.tb(36);

		public FENRARAOutdoorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			ValidateModelDelegate = ScheduleRules.ValidateSchedule;
			CorrectModelDelegate = ScheduleRules.CorrectSchedule;

			InitializeParameterDictionary();

			InitScheduleLimits();

			SetDefaultValues();
		}

		/// <summary>
		/// Copy constructor used by Clone. The extension flag is written to the field directly so
		/// the property setter does not reset SelectedResistance before base.Copy fills in the
		/// copied values.
		/// </summary>
		private FENRARAOutdoorViewModelData(FENRARAOutdoorViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			ValidateModelDelegate = ScheduleRules.ValidateSchedule;
			CorrectModelDelegate = ScheduleRules.CorrectSchedule;

			InitializeParameterDictionary();

			_hasFENRARAExtend = model.HasFENRARAExtend;

			MinValueDistance = model.MinValueDistance;

			base.Copy(model);
		}

		/// <summary>
		/// Gets the selected resistance parameter.
		/// </summary>
		public Parameter<int> SelectedResistance
		{
			get
			{
                return (Parameter<int>)Parameters[FENRARAOutdoorParameters.SelectedResistance];
			}
		}

		/// <summary>
		/// Gets the schedule parameter.
		/// </summary>
		public FENRARAOutdoorSchedule Schedule
		{
			get
			{
                return (FENRARAOutdoorSchedule)Parameters[FENRARAOutdoorParameters.Schedule];
			}
		}

		/// <summary>
		/// Does the device have an FENRARAOutdoor extend feature? If not, this property should be set to false.
		/// </summary>
		public bool HasFENRARAExtend
		{
			get { return _hasFENRARAExtend; }
			// Changing the flag widens or narrows the selectable resistance range; when the
			// extension appears, the extended mode is selected.
			set
			{
				if (_hasFENRARAExtend != value)
				{
					_hasFENRARAExtend = value;
					SelectedResistance.Max = _hasFENRARAExtend ? StatusCodes.tb(3) : StatusCodes.tb(0);
                    SelectedResistance.Min = StatusCodes.tb(2);
                    if (_hasFENRARAExtend)
                        SelectedResistance.Value = StatusCodes.tb(3);
				}
			}
		}

		public override object Clone()
		{
			return new FENRARAOutdoorViewModelData(this);
		}

		/// <summary>
		/// The keys of this dictionary are the only values GetDisplayableSelectedResistanceName can
		/// look up; the extended entry exists only while HasFENRARAExtend is true.
		/// </summary>
		public Dictionary<int, string> GetAvailableResistances()
		{
			var resistances = new Dictionary<int, string>();
			resistances.Add(StatusCodes.tb(2), Strings.LocalizedText03);
			resistances.Add(StatusCodes.tb(0), Strings.LocalizedText04);
			if (HasFENRARAExtend)
			{
				resistances.Add(StatusCodes.tb(3), Strings.LocalizedText02);
			}

			return resistances;
		}

		public string GetDisplayableSelectedResistanceName()
		{
            // Throws KeyNotFoundException if the selected value is not one of the available
            // resistances, for example an extended value after HasFENRARAExtend was cleared.
            return GetAvailableResistances()[SelectedResistance.Value];
		}

		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			var otherFENRARAOutdoor = other as FENRARAOutdoorViewModelData;
			if (otherFENRARAOutdoor == null)
				return false;
			// Both extension flags go through ConvertResistance, so two flags that convert to the
			// same value count as equal here even if the raw flags differ.
			if (FENRARAOutdoorUtility.ConvertResistance(HasFENRARAExtend) != FENRARAOutdoorUtility.ConvertResistance(otherFENRARAOutdoor.HasFENRARAExtend))
				return false;

			return EqualsWithParams(other, compareEnable, compareConfiguration);
		}

	    /// <summary>
	    /// Picks the temperature ceiling and start/stop gap for the current resistance mode, then
	    /// rebuilds the schedule limits from them. A value matching none of the branches leaves
	    /// every limit unchanged.
	    /// </summary>
	    public void InitSelectedResistance()
	    {
	        var selectedResistance = SelectedResistance.Value;
	        if (selectedResistance == 0)
	        {
	            MinValueDistance = StatusCodes.tb(6);
	            _maxTemperature = StatusCodes.tb(36);
	            InitScheduleLimits();
	        }
	        else if (selectedResistance == StatusCodes.tb(0))
	        {
	            // With the extension, this mode uses a different minimum gap and a different
	            // ceiling than without it.
	            MinValueDistance = HasFENRARAExtend ? StatusCodes.tb(20) : StatusCodes.tb(6);
	            _maxTemperature = HasFENRARAExtend ? StatusCodes.tb(37) : StatusCodes.tb(36);
	            InitScheduleLimits();
	        }
	        else if (selectedResistance == StatusCodes.tb(3))
	        {
	            // MinValueDistance is reset to the default gap in this branch.
	            MinValueDistance = StatusCodes.tb(6);
	            _maxTemperature = HasFENRARAExtend ? StatusCodes.tb(37) : StatusCodes.tb(36);
	            ((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStopDim.Value = StatusCodes.tb(38);
	            ((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStartDim.Value = StatusCodes.tb(39);
	            InitScheduleLimits();
	        }
	    }

		/// <summary>
		/// Copies the feature with max and min parameters.
		/// </summary>
		/// <param name="model">The model.</param>
		public override void Copy(FeatureViewModel model)
		{
			var source = model as FENRARAOutdoorViewModelData;
			if (source == null)
				throw new ArgumentException("Expected data of type: FENRARAOutdoor.FENRARAOutdoorViewModel for parameter model");

			// Set through the field, not the property, so copying does not trigger the setter's
			// change to SelectedResistance.
			_hasFENRARAExtend = source.HasFENRARAExtend;
			MinValueDistance = source.MinValueDistance;

			base.Copy(source);
		}

		/// <summary>
		/// Checks if two instances are the same
		/// </summary>
		/// <param name="other">The other instance to check against</param>
		/// <returns>
		/// <c>true</c> if the two instances are the same.
		/// </returns>
		public override bool ExtendedEquals(FeatureViewModel other)
		{
			var otherFENRARAOutdoor = other as FENRARAOutdoorViewModelData;
			if (otherFENRARAOutdoor == null)
				return false;

			return HasFENRARAExtend == otherFENRARAOutdoor.HasFENRARAExtend;
		}

		public sealed override void InitializeParameterDictionary()
		{
			Parameters = new Dictionary<string, Parameter>
			{
				{FENRARAOutdoorParameters.Schedule, new FENRARAOutdoorSchedule()},
                {FENRARAOutdoorParameters.SelectedResistance, new Parameter<int>(FENRARAOutdoorParameters.SelectedResistance, Strings.LocalizedText25, false, Rights.Realtime, true)},
			};
		}

        /// <summary>
        /// Recomputes every limit from _maxTemperature and MinValueDistance, so callers must set
        /// those two first. TempStartDim may reach at most _maxTemperature - MinValueDistance and
        /// TempStopDim at least TempStartDim.Min + MinValueDistance, which keeps a gap of
        /// MinValueDistance between start and stop.
        /// </summary>
        private void InitScheduleLimits()
		{
			SelectedResistance.Max = HasFENRARAExtend ? StatusCodes.tb(3) : StatusCodes.tb(0);
            SelectedResistance.Min = StatusCodes.tb(2);

			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStartDim.Min = StatusCodes.tb(40);
			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStartDim.Max = _maxTemperature - MinValueDistance;

			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStopDim.Min = StatusCodes.tb(40) + MinValueDistance;
			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStopDim.Max = _maxTemperature;

			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).DimLevel.Min = StatusCodes.tb(20);
			((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).DimLevel.Max = StatusCodes.tb(12);
		}

        private void SetDefaultValues()
        {
            // Enabled by default only if this status code is nonzero.
            _enabled = StatusCodes.tb(0) != 0;

            ((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStartDim.Value = StatusCodes.tb(41);
            ((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).TempStopDim.Value = StatusCodes.tb(42);
            ((FENRARAOutdoorSchedule) Parameters[FENRARAOutdoorParameters.Schedule]).DimLevel.Value = StatusCodes.tb(20);
        }
    }
}
