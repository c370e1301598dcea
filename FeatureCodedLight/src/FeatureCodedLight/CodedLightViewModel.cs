using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLight
{
    /// <summary>
    /// User interface model representation, allows for easy type casting during initialization with viewmodel 
    /// passed into a constructor.
    /// </summary>
    public sealed class CodedLightViewModel : CodedLightViewModelData
    {
        /// <summary>
        /// CodedLightViewModel constructor.
        /// </summary>
        public CodedLightViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Events are subscribed only after the base constructor has set the initial values.
            SubscribeEvents();
        }

        /// <summary>
        /// Copies the values of the in parameters ViewModel into this ViewModels.
        /// </summary>
        /// <param name="model">ViewModel to all values to be copied from. Casting will occur.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Unsubscribing during the copy keeps change handlers from firing for each copied
            // value; a single change notification follows.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();

            InvokeViewModelChanged(true);
        }
    }
}
