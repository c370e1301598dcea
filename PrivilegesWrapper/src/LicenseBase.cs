namespace PrivilegesWrapper
{
	/// <summary>
	/// Base of the licence back-ends the adapter asks; LicenseManager, the one that forwards to
	/// PrivilegesWin32.dll, derives from it.
	/// </summary>
	internal abstract class LicenseBase
	{
	}
}
