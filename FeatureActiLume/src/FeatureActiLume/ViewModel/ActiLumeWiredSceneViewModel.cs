using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWiredDefaults;
using NetworkLayout;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// Represents View-ViewModel for the Wired scene of ActiLume.
    /// </summary>
    public sealed class ActiLumeWiredSceneViewModel : ActiLumeWiredSceneViewModelData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActiLumeWiredSceneViewModel"/> class.
        /// </summary>
        /// <param name="featureId">Feature id for the feature.</param>
        /// <param name="readableName">Friendly name for the feature.</param>
        /// <param name="scene">Scene for which the feature holds the data.</param>
        /// <param name="fullFunctionality">Determines whether the model should have full backing data or not.</param>
        /// <param name="featureVersion">Determines the version of the feature packet</param>
        /// <param name="featureIdExtension">Optional extension of the feature id.</param>
        public ActiLumeWiredSceneViewModel(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, scene, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Subscription happens after the base constructor has built the data, so building the
            // initial data raises nothing through these handlers.
            SubscribeEvents();
        }

        /// <summary>
        /// Copy data from the passed model to the current feature view model.
        /// </summary>
        /// <param name="model">The feature view model from which the data needs to be copied.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Handlers are detached while the base copies the data so the copy raises no per-item
            // events, then reattached, and one change is raised at the end.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
