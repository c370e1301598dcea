/*
 * Connects the DTL unlock feature to the generic feature framework. It creates the device script
 * for the default script id, builds the view model, fills the view model from device properties
 * through DtlUnlockPropertyLoader, and wraps it in a data handler. The plugin keeps the last
 * script, view model and data handler it created in fields. The loader falls back to 0 for missing
 * values and derives FeatureEnabled from driver temperature protection properties.
 */
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Utility;

using R = FeatureDtlUnlock.Strings;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;

namespace FeatureDtlUnlock
{
	/// <inheritdoc />
	public class FeatureDtlUnlock : IFeaturePlugin
	{

		#region Fields

		private DtlUnlockScript _script;
		private DtlUnlockViewModel _viewModel;
		private DtlUnlockDataHandler _dataHandler;

		#endregion //Fields


		#region Properties

		/// <inheritdoc />
		public string FeatureId => Utility.FeatureSet.DtlUnlock.FeatureId;

		#endregion //Properties


		#region Public methods

		/// <inheritdoc />
		public FeatureScript GetScript(string scriptId, CommLayer.ICommunicationManager commManager, object specialParametersObject = null)
		{
			// Only FeatureScripts.Default yields a script; any other id returns null and leaves
			// _script unchanged.
			if (scriptId == FeatureScripts.Default)
			{
				_script = new DtlUnlockScript(commManager);
				return _script;
			}
			return null;
		}

		/// <inheritdoc />
		public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
		{
			// On the first call the flag is false; after that it is copied from the previous view
			// model, so the new instance keeps it.
			bool available = false;
			if (_viewModel != null)
			{
				available = _viewModel.IsUnlockStatusAvailable;
			}
			// The id and name come from FeatureSet constants, not from the featureId and
			// readableName arguments.
			_viewModel = new DtlUnlockViewModel(FeatureSet.DtlUnlock.FeatureId, FeatureSet.DtlUnlock.ShortName, featureVersion);
			_viewModel.IsUnlockStatusAvailable = available;
			return _viewModel;
		}

		/// <inheritdoc />
		public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
		{
			DtlUnlockPropertyLoader.Populate(properties, viewModel);
		}

		/// <inheritdoc />
		public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
		{
			// If the view model is not a DtlUnlockViewModel, the `as` cast passes null to the
			// handler.
			_dataHandler = new DtlUnlockDataHandler(viewModel as DtlUnlockViewModel);
			return _dataHandler;
		}
		#endregion //Public methods
	}

	/// <summary>
	/// Initializer helper methods for DTL_Unlock feature
	/// </summary>
	internal static class DtlUnlockPropertyLoader
	{
		private const int NOTAVAILABLE = 0;

		private const byte DEACTIVATED = 0;
		private const byte UNLOCKED = 0;

		internal static void Populate(IDeviceProperties properties, FeatureViewModel model)
		{
			// A null model throws ArgumentException, and a model of any other type throws
			// InvalidCastException.
			if (model == null)
			{
				throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
			}
			if (!(model is DtlUnlockViewModelData))
			{
				throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
			}
			// Properties that do not implement IPropertiesDtlUnlock arrive here as null, which the
			// overload below treats as a request for default values.
			Populate(properties as IPropertiesDtlUnlock, (DtlUnlockViewModelData)model);
		}

		private static void Populate(IPropertiesDtlUnlock properties, DtlUnlockViewModelData model)
		{
			// This runs before the null check, so FeatureEnabled is set even when the default
			// values are used.
			model.FeatureEnabled = InitializeDriverTemperatureProtectionViewModel(properties as IPropertiesDriverTemperatureProtection);
			if (properties == null)
			{
				//use default values
				model.UnlockCommandValue.Value = UNLOCKED;
				model.LockStatusValue.Value   = UNLOCKED;
				return;
			}
			// A null UnlockCommand or LockStatus falls back to 0 on its own, independently of the
			// other value.
			model.UnlockCommandValue.Value = properties.UnlockCommand ?? UNLOCKED;
			model.LockStatusValue.Value	  = properties.LockStatus ?? UNLOCKED;
		}

		private static bool InitializeDriverTemperatureProtectionViewModel(IPropertiesDriverTemperatureProtection properties)
		{
			if (properties == null)
			{
				return false;//use default values
			}
			// The feature counts as enabled only when MaxStopDim and MaxShutDown are both
			// non-null, non-zero and equal. For example, 5 and 5 gives true, while 5 and 3 gives
			// false, and a null value gives false.
			return !(properties.MaxStopDim == NOTAVAILABLE || (properties.MaxStopDim ?? DEACTIVATED) == DEACTIVATED
				|| properties.MaxShutDown == NOTAVAILABLE || (properties.MaxShutDown ?? DEACTIVATED) == DEACTIVATED || properties.MaxShutDown != properties.MaxStopDim);
		}
	}
}
