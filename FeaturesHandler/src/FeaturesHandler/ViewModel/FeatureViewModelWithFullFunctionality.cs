/*
 * Abstract base for feature view models that adds a settable FullFunctionality flag and passes its
 * constructor arguments straight to FeatureViewModel.
 */
using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
    public abstract class FeatureViewModelWithFullFunctionality : FeatureViewModel
    {
        protected FeatureViewModelWithFullFunctionality(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        public bool FullFunctionality { get; set; }

        /// <summary>
        /// Redeclared abstract so each concrete subclass must implement cloning and device
        /// comparison itself.
        /// </summary>
        public override abstract object Clone();
        public override abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);
    }
}
