/*
 * Holds the NTC-on-LED-set feature model. It builds on the FENRARA indoor view model, pins several
 * inherited parameters to fixed ranges when constructed, and adds a LANRALIN warning flag that
 * takes part in cloning, copying and comparison. Once SubscribeEvents runs, edits to the minimum
 * value distance or to most schedule properties trigger validation and a property-changed
 * notification. UnsubscribeEvents detaches those same two handlers. Clone fills a fresh instance
 * from the source through a private copy constructor.
 */
namespace FeatureFenraraIndoor.NtcOnLedSet
{
    using System;
    using FeatureGenerics.ViewModel;

    /// <summary>
    /// Holds the NTC-on-LED-set settings on top of the shared FENRARA indoor schedule; the resistance
    /// range validator and corrector are passed to the base so every range check uses them.
    /// </summary>
    public class NtcOnLedSetViewModelData : FENRARAIndoorViewModel
    {
        /// <summary>
        /// Tracks whether the two ParameterChanged handlers are attached, so repeated
        /// SubscribeEvents or UnsubscribeEvents calls neither add a handler twice nor remove one
        /// that is not attached.
        /// </summary>
        private bool _subscribed;

        public NtcOnLedSetViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, ResistanceRangeValidator.ValidateResistanceRanges, ResistanceRangeValidator.CorrectResistanceRanges, featureVersion, featureIdExtension)
        {
            // Applies this feature's fixed ranges and defaults on top of whatever the base
            // constructor set up.
            this.SetDefaultValues();
        }

        /// <summary>
        /// Used only by Clone. It calls base.Copy rather than the Copy override, so the source's
        /// resistance and beta values are kept instead of being reset to 0, and no
        /// view-model-changed event is raised.
        /// </summary>
        private NtcOnLedSetViewModelData(NtcOnLedSetViewModelData model)
            : base(
                model.FeatureId,
                model.ReadableName,
                ResistanceRangeValidator.ValidateResistanceRanges,
                ResistanceRangeValidator.CorrectResistanceRanges,
                model.FeatureVersion,
                model.FeatureIdExtension)
        {
            this.HasEnabled = true;
            this.ShowLanralinWarning = model.ShowLanralinWarning;
            // Builds the parameter dictionary for the new instance before base.Copy fills it from
            // the source.
            this.InitializeParameterDictionary();
            base.Copy(model);
        }

        /// <summary>
        /// Each accessor looks the schedule up in the parameter dictionary and casts it on every
        /// call; a schedule parameter of another type throws InvalidCastException.
        /// </summary>
        public Parameter<int> ResistanceStartDim => ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RStartDim;

        public Parameter<int> ResistanceStopDim => ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RStopDim;

        public Parameter<int> DimLevel => ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).DimLevel;

        public bool ShowLanralinWarning { get; set; }

        /// <summary>
        /// Creates a deep clone of this model.
        /// </summary>
        /// <returns>A deep clone of this model.</returns>
        public override object Clone()
        {
            return new NtcOnLedSetViewModelData(this);
        }

        /// <summary>
        /// Compare two different models if they are equal.
        /// </summary>
        /// <param name="other">Object of type <see cref="NtcOnLedSetViewModelData"/></param>
        /// <param name="compareEnable">Set to true to compare enabled state.</param>
        /// <param name="compareConfiguration">Set to true to compare configuration parameters.</param>
        /// <returns>True if it is equal, false otherwise.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            bool retval = false;
            // A null or differently typed model leaves retval false.
            NtcOnLedSetViewModelData compare = other as NtcOnLedSetViewModelData;

            // When configuration is compared, a differing LANRALIN warning flag makes the models
            // unequal before the base and parameter checks run.
            if (compare != null && (!compareConfiguration || this.ShowLanralinWarning.Equals(compare.ShowLanralinWarning)))
            {
                retval = true;
                // The compound &= evaluates its right side even after a false, so both the base
                // comparison and the parameter comparison always run once the first check passes.
                retval &= base.EqualsViewModelFromDevice(compare, compareEnable, compareConfiguration);
                retval &= this.EqualsWithParams(compare, compareEnable, compareConfiguration);
            }

            return retval;
        }

        public override void Copy(FeatureViewModel model)
        {
            // Only another NtcOnLedSetViewModelData is accepted; anything else, including null,
            // throws ArgumentException.
            if (!(model is NtcOnLedSetViewModelData musicOnLedSet))
            {
                throw new ArgumentException("model is ot of type MusicOnLedSetViewModelData");
            }

            this.ShowLanralinWarning = musicOnLedSet.ShowLanralinWarning;
            // After the base copy, the resistance and beta values are forced back to 0 whatever
            // the source held, matching the 0..0 range SetDefaultValues gives them.
            base.Copy(model);

            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Resistancevalue]).Value = 0;
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Betavalue]).Value = 0;

            // Raised once, after every field has been copied and reset.
            this.InvokeViewModelChanged(false);
        }

        /// <inheritdoc/>
        public override void SubscribeEvents()
        {
            if (!_subscribed)
            {
                // Distance changes go through the Validate bridge; schedule changes go through
                // OnScheduleChanged, which filters by property.
                this.Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged += this.Validate;
                this.Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged += this.OnScheduleChanged;
                _subscribed = true;
            }
        }

        /// <inheritdoc/>
        public override void UnsubscribeEvents()
        {
            if (_subscribed)
            {
                this.Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged -= this.Validate;
                this.Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged -= this.OnScheduleChanged;
                _subscribed = false;
            }
        }

        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var compare = other as NtcOnLedSetViewModelData;
            return compare != null && this.ShowLanralinWarning.Equals(compare.ShowLanralinWarning);
        }

        /// <summary>
        /// Bridges the parameter event to the model's parameterless Validate, then announces
        /// MinValueDistance as changed.
        /// </summary>
        private void Validate(object sender, EventArgs e)
        {
            this.Validate();
            this.InvokePropertyChanged(FENRARAIndoorParameters.MinValueDistance);
        }

        private void OnScheduleChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Changes to the two schedule properties identified by StatusCodes.tb(4) and
            // StatusCodes.tb(1) skip validation; any other schedule change is validated.
            if ((int)eventArgs.PropertyThatChanged != StatusCodes.tb(4)
                && (int)eventArgs.PropertyThatChanged != StatusCodes.tb(1))
            {
                // Handlers are detached while validating so that parameter changes made inside
                // Validate do not re-enter this handler; they are attached again afterwards.
                this.UnsubscribeEvents();
                this.Validate();
                this.SubscribeEvents();
            }

            // The Schedule notification is raised for every schedule change, whether it was
            // validated or not.
            this.InvokePropertyChanged(FENRARAIndoorParameters.Schedule);
        }

        private void SetDefaultValues()
        {
            // The feature starts disabled, with the turn-off point switched off and its resistance
            // range and value pinned to 0.
            this._enabled = false;
            this.HasEnabled = true;

            ((Parameter<bool>)this.Parameters[FENRARAIndoorParameters.HasTurnOffPoint]).Value = false;
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).DimLevel.Min = 0;
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RTurnOff.Min = 0;
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RTurnOff.Max = 0;
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RTurnOff.Value = 0;
            // The warning is off by default. DimLevel's max and default come from StatusCodes.tb,
            // and the resistance and beta ranges below collapse to 0..0, so 0 is their only
            // in-range value, the same value Copy writes.
            this.ShowLanralinWarning = false;
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).DimLevel.Max = StatusCodes.tb(12);
            ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).DimLevel.Value = StatusCodes.tb(20);
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Resistancevalue]).Min = 0;
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Betavalue]).Min = 0;
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Resistancevalue]).Max = 0;
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Betavalue]).Max = 0;
        }
    }
}
