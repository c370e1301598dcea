using System.Linq;

namespace FeatureAmpDim
{
    /// <summary>
    /// For Holding Common Data types
    /// </summary>
    public abstract class AmpDimViewModelData : IAmpDimViewModel
    {
        #region Constants
        ///<summary>
        ///Scaler to user entered percent intensity to get range from 0 - 250
        ///</summary>
        internal const int DevicePercentValue = 6;
        /// <summary>
        /// Constant For Device Valid Voltage Ranges
        /// </summary>
        internal static string ValidVoltageRange = LocalizedStrings.Instance[Strings.ValidVoltageRange];
        /// <summary>
        /// Constant For Device Cancel
        /// </summary>
        internal static string Cancel = GalraraResourceProvider.LocalizedCommon.CancelNoColon;
        /// <summary>
        /// Constant For DeVice Quit
        /// </summary>
        internal static string Quit = LocalizedStrings.Instance[Strings.Quit];
        /// <summary>
        /// Constant For Device ValidPercentIntensityRange
        /// </summary>
        internal static string ValidPercentIntensityRange = LocalizedStrings.Instance[Strings.ValidPercentIntensityRange];
        #endregion
    }
}
