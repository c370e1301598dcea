/*
 * A scene view model that calls SubscribeEvents on construction and keeps its handlers detached
 * while copying from another model, then raises one change notification.
 */
namespace FeatureActiLume.ViewModel
{
    public sealed class ActiLumeSceneViewModel : ActiLumeSceneViewModelData
    {
        public ActiLumeSceneViewModel(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null) 
            : base(featureId, readableName, scene, fullFunctionality, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// InvokeViewModelChanged is called once with false, only after the handlers are attached
        /// again.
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
