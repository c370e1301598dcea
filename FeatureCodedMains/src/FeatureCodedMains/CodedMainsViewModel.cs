using FeatureGenerics.ViewModel;

namespace FeatureCodedMains
{
    public sealed class CodedMainsViewModel : CodedMainsViewModelData
    {

        public CodedMainsViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        /// <summary>
        /// The data part of this view model; the view model is its own data.
        /// </summary>
        public CodedMainsViewModelData ViewModelData => this;

        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Handlers are detached so the per-field updates made by base.Copy do not each fire
            // change handling mid-copy.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // Raised once after reconnecting, so listeners see the model changed.
            InvokeViewModelChanged(false);
        }
    }
}
