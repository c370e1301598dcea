using System;
using System.Collections.Generic;

namespace FeatureActiLume.ViewModel
{
    /// <inheritdoc/>
    public sealed class ActiLumeWiredGeneralViewModel : ActiLumeWiredGeneralViewModelData
    {
        #region Construction

        /// <summary>
        /// Initializes an instance of <see cref="ActiLumeWiredGeneralViewModel"/> with supplied availableModes
        /// </summary>
        /// <param name="featureId">Feature Id</param>
        /// <param name="readableName">Name of the feature</param>
        /// <param name="availableModes">Available modes of the feature</param>
        /// <param name="featureVersion">Version of the feature</param>
        /// <param name="featureIdExtension">Extension of feature to be used in network with same feature present twice</param>
        public ActiLumeWiredGeneralViewModel(string featureId, string readableName, List<int> availableModes, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, availableModes, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }
        #endregion

        #region Public Methods
        /// <inheritdoc/>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            // Detaching first keeps the base copy from raising a change event for every property
            // it overwrites while the model is only half updated.
            this.UnsubscribeEvents();

            base.Copy(model);

            // Reattaches after the base copy so that later edits are reported again, and repeated
            // copies leave only one subscription.
            this.SubscribeEvents();

            // One change notification for the whole copy, raised only once the copied state is
            // complete.
            this.InvokeViewModelChanged(false);
        }
        #endregion

    }
}
