/*
 * Sealed view model that hooks up its event handlers when constructed; when copying from another
 * model, it detaches them around the base copy, reattaches them, then raises one change
 * notification.
 */
using System.Collections.Generic;

using FeatureGenerics.ViewModel;

namespace FeaturesHandler.ViewModel
{
	public sealed class ActiLumeWiredGeneralViewModel : ActiLumeWiredGeneralViewModelData
	{
		#region Constructor

		public ActiLumeWiredGeneralViewModel(
			string featureId,
			string readableName,
			List<int> availableModes,
			int featureVersion = 1,
			int? featureIdExtension = null)
			: base(featureId, readableName, availableModes, featureVersion, featureIdExtension)
		{
			SubscribeEvents();
		}

		#endregion

		#region Public methods

		public override void Copy(FeatureViewModel model)
		{
			UnsubscribeEvents();

			base.Copy(model);

			SubscribeEvents();

			// Raised after handlers are reattached, so listeners are notified once of the fully
			// copied state.
			InvokeViewModelChanged(true);
		}

		#endregion
	}
}
