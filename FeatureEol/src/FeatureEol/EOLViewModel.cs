/*
 * Holds the EOL settings as a view model that subscribes to its own events on construction. Copy
 * detaches those events while the base copy overwrites the data, then reattaches them and raises a
 * change notification. The base Copy also raises one.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureEol
{
    public sealed class EOLViewModel : EOLViewModelData
    {
        public EOLViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = default(int?))
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing first keeps the handlers from running while the copied values are
            // applied.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged();
        }
    }
}
