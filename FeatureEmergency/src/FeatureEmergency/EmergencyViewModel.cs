using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureEmergency
{
	public sealed class EmergencyViewModel : EmergencyViewModelData
	{
		public EmergencyViewModel(
			string featureId,
			string readableName,
			int featureVersion = 1,
			int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// Subscribe to HV container change events
			SubscribeEvents();
		}

		#region FeatureViewModel Overrides

		/// <summary>
		/// Unsubscribing before the base copy and subscribing after it keeps handlers off the old
		/// containers and attached to the copied ones, so an edit never fires twice.
		/// </summary>
		public override void Copy(FeatureViewModel model)
		{
			// Unsubscribe old events
			UnsubscribeEvents();

			// Call base class copy
			base.Copy(model);

			// Create new events
			SubscribeEvents();

			// Notify listeners about the copied values
			InvokeViewModelChanged(false);
		}

		#endregion
	}
}
