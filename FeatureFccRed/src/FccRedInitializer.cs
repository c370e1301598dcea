/*
 * Checks that the given view model is an FCC RED view model and fills it from device properties.
 * The supported wireless interface byte is used as a bitmask over the default interface table, and
 * the channel list is taken for the selected interface. The test id mask bytes are expanded into a
 * list of numeric test ids. When either value is missing or yields nothing, the matching parameter
 * is flagged with an error status and message.
 */
using System.Linq;
using DeviceLayerInterface;
using DeviceLayerInterface.FeatureProperties;
using FeatureFccRed;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Module FCC RED implementation
/// </summary>
internal static class FccRedInitializer
{
	/// <summary>
	/// Validates the view model and initialises it with the values obtained from properties
	/// </summary>
	/// <param name="properties">Used to initialise the featuredata at run time</param>
	/// <param name="model">ViewModel to Initialise</param>
	internal static void InitializeFccRedViewModel(IDeviceProperties properties, FeatureViewModel model)
	{
		if (model == null)
		{
			throw new System.ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
		}

		// The pattern match binds the typed view model, which is needed for the calls below.
		if (!(model is FccRedViewModelData viewmodel))
		{
			throw new System.InvalidCastException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
		}

		// If the properties do not implement IPropertiesFccRed, the cast gives null and the view
		// model is left unchanged.
		InitialiseViewModel(properties as IPropertiesFccRed, viewmodel);
	}

	/// <summary>
	/// Initialise view model with the values obtained from properties
	/// </summary>
	/// <param name="properties">Used to initialise the featuredata at run time</param>
	/// <param name="model">ViewModel to Initialise</param>
	private static void InitialiseViewModel(IPropertiesFccRed properties, FccRedViewModelData model)
	{
		// Only initialise Ready properties if we have properties
		if (properties == null)
		{
			return;
		}
		if (!properties.FccRedWirelessInterfaces.HasValue)
		{
			model.SupportedWirelessInterfaces = Constants.Zero;
			model.WirelessInterfacesList = new System.Collections.Generic.Dictionary<int, string> { { Constants.Zero, "No Wireless Interface" } };
			// The channel list uses whatever interface value the model already holds, since this
			// branch does not set it.
			model.ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
			model.WirelessInterface.Status = ParameterStatus.Error;
			model.WirelessInterface.StatusMessage = Strings.WirelessInterfaceStatusMessage;
		}
		else
		{
			model.SupportedWirelessInterfaces = properties.FccRedWirelessInterfaces.Value;
			var wirelessInterfaces = GetInterfaceMatrixFromPropertyResponse(model.SupportedWirelessInterfaces);
			model.WirelessInterfacesList = wirelessInterfaces;
			if (model.WirelessInterfacesList?.Count > 0)
			{
				// The first entry of the filtered interfaces becomes the selected interface, and
				// its channels are loaded to match.
				model.WirelessInterface.Value = (byte)model.WirelessInterfacesList.First().Key;
				model.ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
			}
			else
			{
				model.ChannelList = new System.Collections.Generic.Dictionary<int, string>();
				model.WirelessInterface.Status = ParameterStatus.Error;
				model.WirelessInterface.StatusMessage = Strings.WirelessInterfaceStatusMessage;
			}
		}

		// SupportedTestMaskIds is stored only when the mask has bytes; otherwise it keeps its
		// earlier value.
		if (properties.FccRedTestIdMask != null && properties.FccRedTestIdMask.Count > Constants.Zero)
		{
			model.SupportedTestMaskIds = properties.FccRedTestIdMask;
			model.TestIdList = GetTestMaskFromPropertyResponse(model.SupportedTestMaskIds);
		}
		else
		{
			// Four zero bytes have no bits set, so TestIdList ends up empty and the test id is
			// flagged as an error.
			model.TestIdList = GetTestMaskFromPropertyResponse(new System.Collections.Generic.List<byte> { Constants.Zero, Constants.Zero, Constants.Zero, Constants.Zero });
			model.FrtTestId.Status = ParameterStatus.Error;
			model.FrtTestId.StatusMessage = Strings.FrtTestIdStatusMessage;
		}
	}

	private static System.Collections.Generic.Dictionary<int, string> GetInterfaceMatrixFromPropertyResponse(byte availableInterfaces)
	{
		// Each key of the default interface table is treated as a bit position in the
		// supported-interfaces byte, and only entries whose bit is set are kept.
		System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>> supportedInterfaces = FccRedDefaults.WirelessInterfaces.Where(i => (Calculation.IsBitSet(i.Key, availableInterfaces)));
		return supportedInterfaces.ToDictionary(i => i.Key, i => i.Value);
	}

	private static System.Collections.Generic.List<int> GetTestMaskFromPropertyResponse(System.Collections.Generic.List<byte> supportedTestMaskIds)
	{
		var listOfSupportedTestIds = new System.Collections.Generic.List<int>();

		for (int i = Constants.Zero; i < supportedTestMaskIds.Count; i++)
		{
			// Byte i covers ids from Bits*i upward, so bit j of byte i gives id Bits*i + j; for
			// example, bit j of byte 0 gives id j.
			int currentMask = Constants.Bits * i;

			for (int j = Constants.Zero; j < Constants.Bits; j++)
			{
				var result = supportedTestMaskIds[i];

				if (Calculation.IsBitSet(j, result))
				{
					listOfSupportedTestIds.Add(currentMask + j);
				}
			}
		}

		return listOfSupportedTestIds;
	}
}
