using System;
using FeatureGenerics.ViewModel;
namespace FeatureFenraraIndoor.Outdoor
{
    /// <summary>
    /// Calculation Model for FENRARA Outdoor Measurement.
    /// </summary>
    public sealed class FENRARAOutdoorViewModel : FENRARAOutdoorViewModelData
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorViewModel" /> class.
        /// </summary>
        /// <param name="featureId">The feature id.</param>
        /// <param name="readableName">Name of the feature.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature id extension.</param>
        public FENRARAOutdoorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Handlers are attached here, so every later change to resistance or schedule re-runs
            // validation and correction from the start.
            SubscribeEvents();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Copy values from the specified model. Views, if any already attached to this model, are being updated automatically.
        /// </summary>
        /// <param name="model">The model.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Detach handlers first; otherwise the parameter notifications raised by base.Copy
            // would trigger correction on a half-copied model.
            UnsubscribeEvents();
            base.Copy(model);  // here all parameters will be notified about the change
            // Re-attach only after all values are in place, so the handlers are never registered
            // twice.
            SubscribeEvents();
            // Handlers were detached during the copy, so views are told about the whole change
            // once here.
            InvokeViewModelChanged();  // general view model change event
        }

        /// <summary>
        /// Subscribes to events. It is possible to handle self generated events best-practice by simple subscription in the constructor and unsubscription in the Dispose method.
        /// </summary>
        public override void SubscribeEvents()
        {
            // Each subscription needs a matching removal in UnsubscribeEvents with the same
            // handler, or Copy would stack duplicate handlers.
            Parameters[FENRARAOutdoorParameters.SelectedResistance].ParameterChanged += OnSelectedResistanceChanged;
            Parameters[FENRARAOutdoorParameters.Schedule].ParameterChanged += OnScheduleChanged;
        }

        /// <summary>
        /// Unsubscribes to events. It is possible to handle self generated events best-practice by simple subscription in the constructor and unsubscription in the Dispose method.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            Parameters[FENRARAOutdoorParameters.SelectedResistance].ParameterChanged -= OnSelectedResistanceChanged;
            Parameters[FENRARAOutdoorParameters.Schedule].ParameterChanged -= OnScheduleChanged;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Called when the selected resistance parameter was changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnSelectedResistanceChanged(object sender, EventArgs eventArgs)
        {
            // Resistance-dependent values are set up before validation, so the checks run on
            // current ranges.
            InitSelectedResistance();
            // Validation and correction run before the property change is raised, so listeners see
            // corrected values.
            ValidateAndCorrect();
            InvokePropertyChanged(FENRARAOutdoorParameters.SelectedResistance);
        }

        /// <summary>
        /// Called when the schedule parameter was changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnScheduleChanged(object sender, EventArgs e)
        {
            // A schedule edit may break the start/stop gap, so it is re-checked before notifying.
            ValidateAndCorrect();
            InvokePropertyChanged(FENRARAOutdoorParameters.Schedule);
        }
        #endregion
    }
}
