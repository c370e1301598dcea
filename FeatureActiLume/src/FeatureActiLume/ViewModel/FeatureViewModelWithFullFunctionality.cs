using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
    /// <summary>
    ///     Class that contains view model with full functionality loading, validation and saving
    /// </summary>
    public abstract class FeatureViewModelWithFullFunctionality : FeatureViewModel
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="featureId">The name of the view model.</param>
        /// <param name="readableName">The readable name for the view model.</param>
        /// <param name="featureVersion">Optional feature version, defaults to 1</param>
        /// <param name="featureIdExtension">Optional feature ID extension.</param>
        protected FeatureViewModelWithFullFunctionality(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        /// <summary>
        ///     Gets the a flag if the view model is enable to have full functionality
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has full functionality; otherwise, <c>false</c>.
        /// </value>
        public bool FullFunctionality { get; set; }

        /// <summary>
        ///     Cloning function
        /// </summary>
        /// <returns> object </returns>
        public override abstract object Clone();

        /// <summary>
        ///     Method to compare against another view model when we want from device.
        /// </summary>
        /// <param name="other">The other view model</param>
        /// <param name="compareEnable">if set to <c>true</c> [compare enable].</param>
        /// <param name="compareConfiguration">if set to <c>true</c> [compare configuration].</param>
        /// <returns>
        ///     true, if equals
        /// </returns>
        public abstract override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration);
    }
}
