using System.Collections.Generic;

namespace PrivilegesWrapper
{
	/// <summary>
	/// What the program asks the licence: is it activated, and which operations it allows.
	/// </summary>
	public interface IPrivilegesAdapter
	{
		bool IsActivated { get; }

		bool IsDeactivatedByUser { get; }

		bool OperationAllowedOnFeature(Feature feature, FeatureOperation operation);

		bool ShowAllowedOnFeature(Feature feature);

		LicenseGenuineResult IsLicenseGenuine(bool forceCheck);

		ProxyResult UpdateProxySettings(string address);

		Dictionary<string, string> GetDisplayableLicenseDetails();

		string GetDisplayableBackdoorCode();

		string GetDisplayablePluginBackdoorCode();
	}
}
