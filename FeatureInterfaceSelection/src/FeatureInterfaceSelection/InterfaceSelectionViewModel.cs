using FeatureGenerics.ViewModel;

namespace FeatureInterfaceSelection
{
    /// <summary>
    /// The view model the plug-in hands out; events are detached while a copy is made.
    /// </summary>
    public sealed class InterfaceSelectionViewModel : InterfaceSelectionViewModelData
    {
        public InterfaceSelectionViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// The data part of this view model; the view model is its own data.
        /// </summary>
        public InterfaceSelectionViewModelData ViewModelData => this;

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
        }
    }
}
