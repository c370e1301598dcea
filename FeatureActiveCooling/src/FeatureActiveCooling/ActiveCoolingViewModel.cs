using System;
using Utility;
using FeatureGenerics.ViewModel;

namespace FeatureActiveCooling
{
    /// <summary>
    /// Class that holds the logic for ViewModel for the Active Cooling feature.
    /// </summary>
    public sealed class ActiveCoolingViewModel : ActiveCoolingViewModelData
    {
        /// <summary>
        /// Active Cooling feature's constructor.
        /// </summary>
        /// <param name="featureId">Feature Id.</param>
        /// <param name="readableName">Readable Name.</param>
        /// <param name="featureVersion">feature version.</param>
        /// <param name="featureIdExtension">Feature Id Extension.</param>
        public ActiveCoolingViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            CalculateTempvalues();
            SubscribeEvents();
        }

        /// <summary>
        /// Copies all data from another Active Cooling ViewModel.
        /// </summary>
        /// <param name="model">The model to copy from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached so the bulk copy does not raise a change event for each
            // parameter; a single ViewModelChanged is raised afterwards instead.
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged(true);
            SubscribeEvents();
        }

        /// <summary>
        /// SubscribeEvents
        /// </summary>
        public override void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ParameterChanged += ParameterChanged;
            }
            TempSchedule.ParameterChanged += new EventHandler(OnTempScheduleChanged);
        }

        /// <summary>
        /// UnsubscribeEvents
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ParameterChanged -= ParameterChanged;
            }
            TempSchedule.ParameterChanged -= new EventHandler(OnTempScheduleChanged);
        }

        /// <summary>
        /// Event that is fired on any parameter change to update ViewModel accordingly.
        /// </summary>
        /// <param name="sender">Reference to View that triggered the event.</param>
        /// <param name="eventArgs">Which property of the parameter changed; the parameter itself is the sender, used to validate ViewModel data.</param>
        protected override void ParameterChanged(object sender, ParameterChangedEventArgs eventArgs)
        {
            // Handlers are detached while this method writes to parameters, so its own changes do
            // not re-enter it; every path must reach the SubscribeEvents at the end.
            UnsubscribeEvents();
            switch (((Parameter)sender).Name)
            {
                case string key76 when key76 == ActiveCoolingParameters.Schedule:
                    CalculateTempvalues();
                    break;
                default:
                    break;
            }
            Validate();


            switch (((Parameter)sender).Name)
            {
                case string key87 when key87 == ActiveCoolingParameters.Resistancevalue:
                    // A second unsubscribe here adds no handlers, because -= on a handler that is
                    // not attached leaves the event unchanged.
                    UnsubscribeEvents();
                    // A new reference resistance resets the min, max and default limits; the
                    // resubscribe and ValidateAndCorrect that follow bring current values inside
                    // the new limits.
                    InitMinMaxDefaults(true);
                    break;
                default:
                    break;
            }


            switch (((Parameter)sender).Name)
            {
                case string key103 when key103 == ActiveCoolingParameters.Resistancevalue:
                    SubscribeEvents();
                    break;
                default:
                    break;
            }

            switch (((Parameter)sender).Name)
            {
                case string key112 when key112 == ActiveCoolingParameters.Resistancevalue:
                    ValidateAndCorrect();
                    UnsubscribeEvents();
                    break;
                default:
                    break;
            }
            // Validation runs again because correcting values after the limit reset can change
            // which values are valid.
            Validate();

            InvokePropertyChanged(((Parameter)sender).Name);

            switch (((Parameter)sender).Name)
            {
                case string key126 when key126 == ActiveCoolingParameters.Schedule:
                    // Schedule edits also change the derived temperature values, so listeners on
                    // TempValues are notified as well.
                    InvokePropertyChanged(ActiveCoolingParameters.TempValues);
                    break;
                default:
                    break;
            }

            SubscribeEvents();
        }

        /// <summary>
        /// ParameterChanged from Schedule
        /// </summary>
        /// <param name="sender">The schedule that changed.</param>
        /// <param name="eventArgs">Event args.</param>
        private void OnTempScheduleChanged(object sender, EventArgs eventArgs)
        {
            // Works on a copy of the schedule so the stored parameter is replaced in one step by
            // Copy below, rather than having its two resistance fields changed one at a time.
            ActiveCoolingSchedule conv = new ActiveCoolingSchedule((ActiveCoolingSchedule)Parameters[ActiveCoolingParameters.Schedule]);
            int beta = ((Parameter<int>)Parameters[ActiveCoolingParameters.Betavalue]).Value;
            int resistance = ((Parameter<int>)Parameters[ActiveCoolingParameters.Resistancevalue]).Value;
            // Fan start and full-speed temperatures are turned into sensor resistance using the
            // current beta and reference resistance, so a later change to either of these is not
            // reflected until the schedule changes again.
            conv.RFanStartTemperature.Value =
                     Calculation.TemperatureToResistance(TempSchedule.FanStart, beta, resistance, ConfigValues.nb(0));
            conv.RFanMaxTemperature.Value =
                     Calculation.TemperatureToResistance(TempSchedule.FanMax, beta, resistance, ConfigValues.nb(0));
            // Copying into the stored schedule parameter can raise its ParameterChanged, which
            // then runs the Schedule branch of ParameterChanged and recalculates the temperature
            // values.
            Parameters[ActiveCoolingParameters.Schedule].Copy(conv);
            InvokePropertyChanged(ActiveCoolingParameters.Schedule);
        }
    }
}
