// The part that holds FeatureCommonData is not in this source tree; these are the constants the
// UART validator takes from it, each worth what its name says.
namespace FeatureCommonData.PowerManagement
{
    public static class DeviceCogsPowerManagementConstants
    {
        /// <summary>Levels of the CoGS mask.</summary>
        public enum MaskCoGSLevel
        {
            ZERO = 0,
            TWO = 2
        }

        /// <summary>Plain numbers.</summary>
        public static class Generic
        {
            public const int ZERO = 0;
        }
    }
}
