/*
 * View model for the dual-channel feature that keeps its event subscriptions in step with its
 * data. It subscribes on construction, and when copying another model it unsubscribes before the
 * base copy and subscribes again afterwards.
 */
using System;
using FeatureGenerics.ViewModel;

namespace FeatureLanralinDualChannel
{
	public sealed class LanralinDualChannelViewModel : LanralinDualChannelViewModelData
	{
		//context constructor
        public LanralinDualChannelViewModel(String featureId, String readableName, int featureVersion = 1,  int? featureIdExtension = null)
            : base(featureId,readableName,featureVersion, featureIdExtension)
		{
			SubscribeEvents();
		}

		/// <summary>
		/// Copies specified model to this one.
		/// </summary>
        public override void Copy(FeatureViewModel model)
		{
			UnsubscribeEvents();
			base.Copy(model);
			var modelData = model as LanralinDualChannelViewModelData;
		
          	if (modelData == null)
				throw new ArgumentException("Copying models of different types!");
			
			SubscribeEvents();
			// Raises one change notification after the copied data and the new subscriptions are
			// in place.
			InvokeViewModelChanged(false);
		}
	}
}
