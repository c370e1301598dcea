using FeatureGenerics.ViewModel;

using R = FeatureDtlUnlock.Strings;

namespace FeatureDtlUnlock
{
	/// <summary>
	/// ViewModel class representing DTL_Unlock feature.
	/// </summary>
	public sealed class DtlUnlockViewModel : DtlUnlockViewModelData
	{
		/// <summary>
		/// Constructor which takes FeatureId and ReadableShortName as input parameters
		/// </summary>
		/// <param name="featureId">feature identifier</param>
		/// <param name="readableName">feature name readable for user</param>
		/// <param name="featureVersion">feature version</param>
		/// <param name="featureIdExtension">feature ID extension</param>
		public DtlUnlockViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// Subscribed at construction so that changes are tracked from the start.
			SubscribeEvents();
		}

		#region Public methods

		/// <inheritdoc />
		public override void Copy(FeatureViewModel model)
		{
			// Events are detached while the base class copies values in, so the copy does not
			// raise change notifications for each field. They are reattached afterwards and one
			// change notification is sent at the end.
			UnsubscribeEvents();

			base.Copy(model);
			SubscribeEvents();

			InvokeViewModelChanged(false);
		}
		#endregion //Public methods
	}
}
