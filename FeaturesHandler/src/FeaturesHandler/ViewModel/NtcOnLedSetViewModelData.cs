using System;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using FeatureFenraraIndoor;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    ///     FENRARA Indoor Feature Data
    /// </summary>
    public class NtcOnLedSetViewModelData : FENRARAIndoorViewModel
    {
        /// <summary>
        /// This guards against attaching the handlers twice, which would run validation twice for
        /// each change.
        /// </summary>
        private bool _subscribed;

        /// <summary>
        ///     Constructor that sets properties and initialize classes.
        /// </summary>
        public NtcOnLedSetViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, ViewModelValidator.Validate, ViewModelValidator.Correction, featureVersion, featureIdExtension)
        {
            this.InitializeParameterDictionary();
        }

        /// <summary>
        ///     Copy Constructor
        /// </summary>
        /// <param name="model"></param>
        private NtcOnLedSetViewModelData(NtcOnLedSetViewModelData model)
            : base(model.FeatureId, model.ReadableName, ViewModelValidator.Validate, ViewModelValidator.Correction, model.FeatureVersion, model.FeatureIdExtension)
        {
            // A clone always has HasEnabled set to true, whatever the source held.
            this.HasEnabled = true;

            this.ShowLanralinWarning = model.ShowLanralinWarning;
            this.InitializeParameterDictionary();

            // The base copy runs after the dictionary is filled, so there are parameters in place
            // for it to copy into.
            base.Copy(model);
        }
        
        /// <summary>
        ///     Gets the resistance start dim parameter of the schedule
        /// </summary>
        public Parameter<int> ResistanceStartDim
        {
            get
            {
                // The schedule entry is expected to be an FENRARAIndoorSchedule; any other type makes
                // this cast throw.
                return ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RStartDim;
            }
        }

        /// <summary>
        ///     Gets the resistance stop dim parameter of the schedule
        /// </summary>
        public Parameter<int> ResistanceStopDim
        {
            get
            {
                return ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).RStopDim;
            }
        }

        /// <summary>
        ///     Gets the dim level parameter of the schedule
        /// </summary>
        public Parameter<int> DimLevel
        {
            get
            {
                return ((FENRARAIndoorSchedule)this.Parameters[FENRARAIndoorParameters.Schedule]).DimLevel;
            }
        }

        public bool ShowLanralinWarning { get; set; }
        
        /// <summary>
        ///     Clone method for the NTC on LED set feature.
        /// </summary>
        /// <returns>A cloned copy of the object.</returns>
        public override object Clone()
        {
            return new NtcOnLedSetViewModelData(this);
        }

        /// <inheritdoc/>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherPar = other as NtcOnLedSetViewModelData;

            if (otherPar == null)
            {
                return false;
            }

            // The warning flag only counts when configuration is compared, and a mismatch returns
            // before the base comparison runs.
            if (compareConfiguration && !this.ShowLanralinWarning.Equals(otherPar.ShowLanralinWarning))
            {
                return false;
            }

            bool isEqual = base.EqualsViewModelFromDevice(otherPar, compareEnable, compareConfiguration);
            // Both comparisons always run, and the result is true only if both agree.
            isEqual &= this.EqualsWithParams(otherPar, compareEnable, compareConfiguration);

            return isEqual;
        }

        /// <summary>
        ///     A copy method used to copy all the properties from another Feature.
        /// </summary>
        /// <param name="model">The Feature to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            var otherModel = model as NtcOnLedSetViewModelData;

            if (otherModel == null)
            {
                // A model of any other type is rejected, rather than copying only part of it.
                throw new ArgumentException(@"Invalid Model");
            }

            this.ShowLanralinWarning= otherModel.ShowLanralinWarning;

            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Betavalue]).Value = 0;
            ((Parameter<int>)this.Parameters[FENRARAIndoorParameters.Resistancevalue]).Value = 0;

            base.Copy(model);

            InvokeViewModelChanged(false);
        }

        /// <summary>
        ///     Subscribes to all the parameter changed events.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!this._subscribed)
            {
                this._subscribed = true;
                // Only the schedule and minimum value distance parameters are watched, since
                // validation depends on those two.
                base.Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged += this.OnParameterChanged;
                base.Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged += this.OnParameterChanged;
            }
        }

        /// <summary>
        ///     Unsubscribes to all the parameter changed events.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (this._subscribed)
            {
                // Detaching uses the same handler that was attached, so the subscribed flag and
                // the actual event lists stay in step.
                base.Parameters[FENRARAIndoorParameters.Schedule].ParameterChanged -= this.OnParameterChanged;
                base.Parameters[FENRARAIndoorParameters.MinValueDistance].ParameterChanged -= this.OnParameterChanged;
                this._subscribed = false;
            }
        }

        /// <summary>
        ///     Function that defines equality for the model subclass.
        /// </summary>
        /// <param name="other">The model to compare to.</param>
        /// <returns>True if the models are equal, otherwise false.</returns>
        public override bool ExtendedEquals(FeatureViewModel other)
        {
            var otherPar = other as NtcOnLedSetViewModelData;

            if (otherPar == null)
            {
                return false;
            }

            var equal = this.ShowLanralinWarning.Equals(otherPar.ShowLanralinWarning);

            return equal;
        }

        /// <summary>
        ///     Triggers the parameters changed event.
        /// </summary>
        private void OnParameterChanged(object sender, EventArgs e)
        {
            this.Validate();
            this.InvokePropertyChanged(FENRARAIndoorParameters.MinValueDistance);
        }
        /// <summary>
        ///     Validates the model when one of the subscribed parameters changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">ParameterChangedEventArgs.</param>
        private void OnParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // A change to the minimum distance revalidates and then reports the schedule as
            // changed, because the schedule's validity depends on that distance.
            if (eventArgs.PropertyThatChanged == ParameterChangedEventArgs.PropertyName.Value)
            {
                this.Validate();
                this.InvokePropertyChanged(FENRARAIndoorParameters.Schedule);
            }
            else if (eventArgs.PropertyThatChanged == ParameterChangedEventArgs.PropertyName.All)
            {
                // Events are detached around a bulk revalidation so that changes made during
                // validation do not call this handler again.
                this.UnsubscribeEvents();
                this.Validate();
                this.SubscribeEvents();
                this.InvokePropertyChanged(FENRARAIndoorParameters.Schedule);
            }
        }
    }
}
