/*
 * Supplies a fixed order-code string as a static default value.
 */
namespace FeatureDeviceInfo
{
    public static class DeviceInfoViewModelDefaults
    {
        #region Properties
        public static string OrderCode { get { return "45-WC4-3BS-1STD-WH-A"; } }
        #endregion
    }
}
