namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// View model for an FENRARA Outdoor feature. This includes information about which
    /// resistor is selected.
    /// </summary>
    /// <seealso cref="FeaturesHandler.ViewModel.FENRARAOutdoorViewModelData" />
    public sealed class FENRARAOutdoorViewModel : FENRARAOutdoorViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FENRARAOutdoorViewModel" /> class. Please use this constructor instead of the
        /// empty public one.
        /// </summary>
        /// <param name="featureId">The name of the feature (e.g. Feature_229).</param>
        /// <param name="readableName">The readable name shown to the user (e.g. <see cref="StringsViewModel.LblFENRARAOutdoorHeading" />).</param>
        /// <param name="featureVersion">The feature version. If parameter is not set the default value is 1.</param>
        /// <param name="featureIdExtension">The feature identifier extension. If parameter is not set the default value is null.</param>
        public FENRARAOutdoorViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Copies the values of another model into this one.
        /// </summary>
        /// <param name="model">The model object to copy from.</param>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached during the base copy so each copied parameter does not trigger
            // correction mid-copy against a half-copied model.
            UnsubscribeEvents();

            base.Copy(model);

            // Resubscribe after the copy because the base copy may leave different parameter
            // objects in the dictionary than the ones subscribed before.
            SubscribeEvents();

            // A single change notification follows the whole copy instead of one per parameter.
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// Subscribes to events.
        /// </summary>
        public override void SubscribeEvents()
        {
            Parameters[FENRARAOutdoorParameters.SelectedResistance].ParameterChanged += OnSelectedResistanceChanged;
            Parameters[FENRARAOutdoorParameters.Schedule].ParameterChanged += OnScheduleChanged;
        }

        /// <summary>
        /// Unsubscribes from events.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            Parameters[FENRARAOutdoorParameters.SelectedResistance].ParameterChanged -= OnSelectedResistanceChanged;
            Parameters[FENRARAOutdoorParameters.Schedule].ParameterChanged -= OnScheduleChanged;
        }

        /// <summary>
        /// Called when <see cref="FENRARAOutdoorParameters.SelectedResistance"/> changes.
        /// </summary>
        private void OnSelectedResistanceChanged(object sender, System.EventArgs eventArgs)
        {
            // Limits must follow the new resistance before validation, otherwise values would be
            // checked against the previous range's bounds.
            CorrectDistanceBetweenStartStopDimming();

            ValidateAndCorrect();

            InvokePropertyChanged(FENRARAOutdoorParameters.SelectedResistance);
        }

        /// <summary>
        /// Called when a <see cref="FENRARAOutdoorParameters.Schedule"/> parameter changes.
        /// This can be used to correct the values after a schedule parameter changes.
        /// </summary>
        private void OnScheduleChanged(object sender, System.EventArgs e)
        {
            // A schedule edit does not change the resistance range, so the limits stay as they are
            // and only validation runs.
            ValidateAndCorrect();

            InvokePropertyChanged(FENRARAOutdoorParameters.Schedule);
        }
    }
}
