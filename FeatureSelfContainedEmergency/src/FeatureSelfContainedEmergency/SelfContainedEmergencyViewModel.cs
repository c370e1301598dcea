using System;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureSelfContainedEmergency
{
    /// <summary>
    /// ViewModel class for the Self-Contained Emergency (SCE) feature, containing all feature specific data.
    /// </summary>
    public sealed class SelfContainedEmergencyViewModel : SelfContainedEmergencyViewModelData
    {
        #region Constructors

        /// <summary>
        /// SelfContainedEmergencyViewModel constructor.
        /// </summary>
        /// <param name="featureId">Representing the feature that the viewmodel belongs to.</param>
        /// <param name="readableName">The readable name of the feature used for diagnostic messages.</param>
        /// <param name="featureVersion">The feature version number.</param>
        /// <param name="featureIdExtension">The library ID when feature is not in simulation mode.</param>
        public SelfContainedEmergencyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Subscribe to query result and viewmodel command result events.
            SubscribeEvents();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Overrides the copy method with code specific to the FeatureSelfContainedEmergency feature.
        /// </summary>
        /// <param name="model">The object to copy feature specific data from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribe events before copying to avoid subscribing twice
            UnsubscribeEvents();

            // The argument must be a SelfContainedEmergencyViewModelData; any other
            // FeatureViewModel, or null, makes the cast yield null and the copy is refused with an
            // ArgumentException. This check runs after UnsubscribeEvents, so when it throws, the
            // instance is left unsubscribed and receives no further query or command result events
            // until SubscribeEvents runs again.
            SelfContainedEmergencyViewModelData viewModel = model as SelfContainedEmergencyViewModelData;
            // Throwing here happens before base.Copy, so a rejected argument leaves the existing
            // feature data untouched; only the event subscriptions have changed.
            if (viewModel == null) throw new ArgumentException(ErrorCodes.ReceivedNullReference);

            // Retrieve serialized ViewModel.
            base.Copy(model);

            // Resubscribe because we unsubscribed earlier
            SubscribeEvents();

            // Notify the Feature that ViewModel has changed.
            base.InvokeViewModelChanged(true);
        }

        #endregion
    }
}
