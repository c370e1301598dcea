/*
 * The view model used by the feature adds event subscription on top of the parameter data and
 * keeps it in place across copies.
 */
using Utility;
using FeatureGenerics.ViewModel;

namespace FeatureResetModulesValuesCommand
{
    public sealed partial class ResetModulesValuesCommandViewModel : ResetModulesValuesCommandViewModelData
    {
     #region CONSTRUCTORS
		public ResetModulesValuesCommandViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
		#endregion

     #region PUBLIC METHODS
        /// <summary>
        /// Handlers are detached while the base copy overwrites the values and reattached
        /// afterwards, and then one more change notification is raised.
        /// </summary>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
		#endregion
	}
}
