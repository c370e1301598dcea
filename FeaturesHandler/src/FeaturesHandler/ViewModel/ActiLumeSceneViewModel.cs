/*
 * Seals the ActiLume scene view model and wraps Copy, so handlers are detached during the base
 * copy and a single ViewModelChanged is raised afterwards.
 */
namespace FeaturesHandler.ViewModel
{
    public sealed class ActiLumeSceneViewModel : ActiLumeSceneViewModelData
    {
        public ActiLumeSceneViewModel(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, scene, fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// Reattaching before InvokeViewModelChanged lets later edits notify again.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            UnsubscribeEvents();
            
            base.Copy(model);

            SubscribeEvents();

            InvokeViewModelChanged(false);
        }
    }
}
