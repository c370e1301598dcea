/*
 * Factory-link view model that subscribes its events once built; its Copy detaches them, runs
 * FactoryLinkViewModelData.Copy, raises a change notification with false, then resubscribes.
 */
using FeatureGenerics.ViewModel;
using FeaturesHandler.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public sealed class FactoryLinkViewModel : FactoryLinkViewModelData
    {
        public FactoryLinkViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            InvokeViewModelChanged(false);
            SubscribeEvents();
        }
                
    } //endclass
} //endnamespace
