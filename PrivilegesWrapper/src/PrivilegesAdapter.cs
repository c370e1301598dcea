using System.Collections.Generic;

namespace PrivilegesWrapper
{
	/// <summary>
	/// Answers every question from the licence library PrivilegesWin32.dll through
	/// <see cref="LicenseManager"/>; nothing is cached, so each answer is the library's current one.
	/// </summary>
	public class PrivilegesAdapter : IPrivilegesAdapter
	{
		private readonly LicenseManager _license = new LicenseManager();

		public bool IsActivated
		{
			get
			{
				return _license.IsActivated;
			}
		}

		public bool IsDeactivatedByUser
		{
			get
			{
				return _license.IsDeactivatedByUser;
			}
		}

		public bool OperationAllowedOnFeature(Feature feature, FeatureOperation operation)
		{
			return _license.IsOperationAllowedOnFeature((LicenseFeature)feature, (LicenseOperation)operation);
		}

		public bool ShowAllowedOnFeature(Feature feature)
		{
			return _license.IsFeatureShowAllowed((LicenseFeature)feature);
		}

		public LicenseGenuineResult IsLicenseGenuine(bool forceCheck)
		{
			return (LicenseGenuineResult)_license.IsLicenseGenuine(forceCheck);
		}

		public ProxyResult UpdateProxySettings(string address)
		{
			return (ProxyResult)_license.UpdateProxySettings(address);
		}

		public Dictionary<string, string> GetDisplayableLicenseDetails()
		{
			return _license.GetDisplayableLicenseDetails();
		}

		public string GetDisplayableBackdoorCode()
		{
			return _license.GetDisplayableBackdoorCode();
		}

		public string GetDisplayablePluginBackdoorCode()
		{
			return _license.GetDisplayablePluginBackdoorCode();
		}
	}
}
