using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace FeaturesHandler.ViewModel
{
    /// <summary>
    /// View model of the FTT OS DH feature
    /// </summary>
    public sealed class FttOsDhViewModel : MasterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FttOsDhViewModel"/> class.
        /// </summary>
        /// <param name="viewModels">The child feature view models.</param>
        /// <param name="featureId">The feature identifier.</param>
        /// <param name="readableName">The feature readable name.</param>
        /// <param name="featureVersion">The feature version.</param>
        /// <param name="featureIdExtension">The feature supplement identifier.</param>
        public FttOsDhViewModel(List<FeatureViewModel> viewModels, string featureId, string readableName,
            int featureVersion = 1, int? featureIdExtension = null)
            : base(viewModels, featureId, readableName, featureVersion, featureIdExtension)
        {
            // Set the validate model delegate
            ValidateModelDelegate = FeatureViewModelLinker.ValidateOccupancyAndTuning;
            // Both delegates are set before Validate runs below, so the first validation already
            // applies the occupancy and tuning rules.
            CorrectModelDelegate = FeatureViewModelLinker.NormalizeOccupancyAndTuning;

            // Validate the view model
            Validate();

            // Only subscribe events on the created object
            SubscribeEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FttOsDhViewModel"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        private FttOsDhViewModel(FttOsDhViewModel model) : base(model)
        {
            // Set the validate model delegate
            ValidateModelDelegate = FeatureViewModelLinker.ValidateOccupancyAndTuning;
            // The copy constructor does not call Validate or SubscribeEvents, so a clone gets no
            // parameter change handlers until SubscribeEvents is called on it.
            CorrectModelDelegate = FeatureViewModelLinker.NormalizeOccupancyAndTuning;
        }

        /// <summary>
        /// Clones the view model via a different constructor in order to be totally 
        /// independent form the actual.
        /// </summary>
        public override object Clone()
        {
            // Goes through the private copy constructor, which passes the same child view models
            // to the base and sets the same delegates.
            return new FttOsDhViewModel(this);
        }
    }
}
