/*
 * Picks a fixed factory-defaults object for a general sensor from a driver key string and a
 * firmware version string. ResolveDefaults parses the version into three integers, then tests the
 * key against three StringMatchHelper matchers, and the first match picks the private helper that
 * builds the result. No state is shared: each call returns a newly created defaults object.
 */
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults;

internal class DeviceDefaultsResolver : StringMatchHelper
{
  internal static IActiLumeGarraNixeneralDeviceSpecificDefaults ResolveDefaults(string llc, string firmwareVersion)
  {
    // These are filled by ParseVersion through out parameters before any branch reads them.
    int firmwareVersionMajor;
    int firmwareVersionMinor;
    int firmwareVersionMicro;
    // The version is split into three parts here, but only the DALI Zentevik branch compares them.
    VersionParser.ParseVersion(firmwareVersion, out firmwareVersionMajor, out firmwareVersionMinor, out firmwareVersionMicro);
    // The checks run in this order, so a key that satisfies more than one matcher gets the
    // earliest branch's defaults.
    if (StringMatchHelper.IsPrimaryKeyMatch(llc))
      return DeviceDefaultsResolver.ResolveDaliZentevikDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
    if (StringMatchHelper.IsSecondaryKeyMatch(llc))
      return DeviceDefaultsResolver.ResolveDaliOemDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
    if (StringMatchHelper.IsTertiaryKeyMatch(llc))
      return DeviceDefaultsResolver.ResolveOneToTenVZentevikDefaults(firmwareVersionMajor, firmwareVersionMinor, firmwareVersionMicro);
    // If no key matches, the DALI Zentevik 4_1_2 set is returned, so callers never get null.
    return new ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_2();
  }

  private static IActiLumeGarraNixeneralDeviceSpecificDefaults ResolveDaliZentevikDefaults(
    int firmwareVersionMajor,
    int firmwareVersionMinor,
    int firmwareVersionMicro)
  {
    // All three parts must equal arr(8), arr(2) and arr(3) to select 4_1_13. A version that
    // differs in any part, even just the micro part, falls through to 4_1_2.
    if (firmwareVersionMajor == ConstantTable.arr(8)
        && firmwareVersionMinor == ConstantTable.arr(2)
        && firmwareVersionMicro == ConstantTable.arr(3))
      return new ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_13();
    return new ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_2();
  }

  private static IActiLumeGarraNixeneralDeviceSpecificDefaults ResolveDaliOemDefaults(
    int firmwareVersionMajor,
    int firmwareVersionMinor,
    int firmwareVersionMicro)
  {
    // The version arguments are not read, so every OEM key yields the same 4_1_2 set.
    return new ActiLumeGarraNixeneralDaliOemDefaults_4_1_2();
  }

  private static IActiLumeGarraNixeneralDeviceSpecificDefaults ResolveOneToTenVZentevikDefaults(
    int firmwareVersionMajor,
    int firmwareVersionMinor,
    int firmwareVersionMicro)
  {
    // As with the OEM helper, the version is ignored and one class covers every firmware.
    return new ActiLumeGarraNixeneralOneToTenVZentevikDefaults_4_1_2();
  }
}
