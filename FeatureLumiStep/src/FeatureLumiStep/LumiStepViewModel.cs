/*
 * Sealed view model that subscribes to events when constructed and, when copying another model,
 * detaches them around the base copy, then reattaches and signals one change.
 */
using FeatureGenerics.ViewModel;

namespace FeatureLumiStep
{
	public sealed class LumiStepViewModel : LumiStepViewModelData
	{
		public LumiStepViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
				SubscribeEvents();
		}

		public override void Copy(FeatureViewModel model)
		{
				UnsubscribeEvents();

				base.Copy(model);

				SubscribeEvents();

				// One change notification goes out only after the whole copy and resubscription
				// finish.
				InvokeViewModelChanged(true);
		}
	}
}
