using System.Collections.Generic;

using FeatureGenerics.ViewModel;

namespace FeaturesHandler
{
    /// <summary>
    /// Use an instance of this class to return the results of converting a persistent configuration in the form of XElement or part of
    /// it into a view model. If the conversion fails, Succeeded is false and ErrorMessage contains information about why it
    /// failed. If the conversion succeeds, Succeeded is true and FeatureViewModel contains the view model derived from the persistent
    /// configuration.
    ///
    /// This class is meant for internal use only and must not be used in Features.
    /// </summary>
    public class ViewableConfigConverterResult
    {
        /// <summary>
        /// Constructor used when the conversion from persistent config to model succeeded and thus ErrorMessage is empty, but there is
        /// feature specific data.
        /// </summary>
        public ViewableConfigConverterResult(string featureId, bool succeeded,
                                             List<FeatureViewModel> viewModels) : this(featureId, succeeded)
        {
            // AddRange throws ArgumentNullException when viewModels is null, so callers must pass
            // a list, even an empty one. The items are copied into the list created by the common
            // constructor, so later changes to the caller's list do not reach this result.
            this.FeatureViewModels.AddRange(viewModels);
        }

        /// <summary>
        /// Constructor used when the conversion from persistent config to model succeeded or failed
        /// </summary>
        public ViewableConfigConverterResult(string featureId, bool succeeded,
                                             string errorMessage) : this(featureId, succeeded)
        {
            // ErrorMessage is only assigned through this constructor; the other constructors leave
            // it null, whatever Succeeded is.
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// common constructor
        /// </summary>
        internal ViewableConfigConverterResult(string featureId, bool succeeded)
        {
            this.FeatureId = featureId;
            // Every constructor chains here, so FeatureViewModels is never null after construction
            // and a failed result holds an empty list rather than null.
            this.FeatureViewModels = new List<FeatureViewModel>();
            this.Succeeded = succeeded;
        }

        internal ViewableConfigConverterResult(string featureId, bool succeeded, FeatureViewModel viewModel) : this(featureId, succeeded)
        {
            // A null viewModel is added as a null entry, which gives a list with one null item
            // rather than an empty list.
            this.FeatureViewModels.Add(viewModel);
        }

        /// <summary>
        /// True, if the conversion from Feature config to view model succeeded, false otherwise.
        /// </summary>
        public bool Succeeded { get; internal set; }
        /// <summary>
        /// The reason for the conversion to fail, might be empty or null
        /// </summary>
        public string ErrorMessage { get; internal set; }
        /// <summary>
        /// The id of the feature
        /// </summary>
        public string FeatureId { get; internal set; }
        /// <summary>
        /// A list of configured feature instances in the form of a view models
        /// </summary>
        public List<FeatureViewModel> FeatureViewModels { get; internal set; }
    }
}
