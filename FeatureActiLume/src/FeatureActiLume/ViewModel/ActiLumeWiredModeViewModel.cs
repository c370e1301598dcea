using System;
using System.Linq;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    /// ViewModel for mode on wired ActiLume device.
    /// </summary>
    public sealed class ActiLumeWiredModeViewModel : ActiLumeWiredModeViewModelData
    {
        #region public Constructor

        /// <summary>
        /// initialise an instance of the ActiLumeWiredModeViewModel class.
        /// </summary>
        /// <param name="featureId">The identifier of the feature for this ViewModel</param>
        /// <param name="readableName">The readable name of the feature</param>
        /// <param name="mode">The mode this viewmodel represents</param>
        /// <param name="numberOfModes">The number of modes that this device has</param>
        /// <param name="fullFunctionality">Whether the device is full functionality</param>
        /// <param name="featureVersion">The feature version of the ViewModel.</param>
        /// <param name="featureIdExtension">The extension id for this ViewModel.</param>
        /// <exception cref="ArgumentException">Any mandatory field is null or empty.</exception>
        public ActiLumeWiredModeViewModel(string featureId,
                                   string readableName,
                                   int mode,
                                   int numberOfModes,
                                   bool fullFunctionality,
                                   int featureVersion = 1,
                                   int? featureIdExtension = null)
            : base(featureId, readableName, mode, numberOfModes, fullFunctionality, featureVersion, featureIdExtension)
        {
            // Group-based linking, mode-based linking and group 5 all share the same rule: only
            // modes 1 to 8 inclusive get them, and mode 0 or anything above 8 gets none.
            HasGroupBasedLinking = mode >= 1 && mode <= 8;
            HasModeBasedLinking = mode >= 1 && mode <= 8;
            HasGroup5 = mode >= 1 && mode <= 8;

            SubscribeEvents();
        }

        #endregion public Constructor
        /// <summary>
        /// Copies the data from the <see cref="ActiLumeWiredModeViewModelData"/> to this
        /// </summary>
        /// <param name="model">The model from which to copy.</param>
        /// <exception cref="ArgumentException"><paramref name="model"/> is not an instace of <see cref="ActiLumeWiredModeViewModelData"/></exception>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Events are detached during the copy so the many property changes made by the base
            // copy do not each raise a change notification.
            UnsubscribeEvents();
            base.Copy(model);
            // Handlers must be reattached before the single change notification below, or later
            // edits would go unreported.
            SubscribeEvents();
            // One change is reported for the whole copy, after the model is complete and
            // consistent.
            InvokeViewModelChanged(false);
        }
    }
}
