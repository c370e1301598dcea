using FeatureGenerics.ViewModel;

using Utility;
using static Utility.Validation;

namespace FeatureCodedLight
{
    /// <summary>
    /// User interface model representation, allows for easy type casting during initialization with viewmodel
    /// passed into a constructor.
    /// </summary>
    public class CodedLightViewModelData : FeatureViewModel
    {
        /// <summary>
        /// CodedLightViewModelData constructor.
        /// </summary>
        public CodedLightViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // A new model starts disabled until a device read or file load sets the flag.
            FeatureEnabled = false;
        }

        /// <summary>
        /// Constructor using a copy constructor to create a copy of the Model being passed in
        /// </summary>
        private CodedLightViewModelData(CodedLightViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // The base constructor already set identity and version; Copy then brings over the
            // remaining values from the source.
            Copy(model);
        }

        /// <summary>
        /// Creates a copy of this ViewModel.
        /// </summary>
        public override object Clone()
        {
            // Builds a plain CodedLightViewModelData, not the sealed subclass, so a clone never
            // subscribes events.
            return new CodedLightViewModelData(this);
        }

        /// <summary>
        /// Compares this ViewModel Data against the other ViewModels Data, ignoring items that should not be compared
        /// </summary>
        /// <param name="other">Other ViewModel to be compared against</param>
        /// <returns>True if the data is equal, False otherwise</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Any other view model type compares unequal rather than throwing on the cast.
            if (other is CodedLightViewModelData otherCodedLightViewModel)
                return EqualsWithParams(otherCodedLightViewModel, compareEnable, compareConfiguration);
            return false;
        }

        #region Automatically Implemented Methods - Do Not Delete

        /// <summary>
        /// Copies the values of the in parameters ViewModel into this ViewModels.
        /// </summary>
        /// <param name="model">ViewModel to all values to be copied from. Casting will occur.</param>
        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);

            // Raised after every copy, including the one inside the copy constructor.
            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Helper method used by parameterized viewmodel implementations to initialize their
        /// generic dictionary to hold their parameters.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
        }

        #endregion
    }
}
